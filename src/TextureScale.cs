using UnityEngine;

/// <summary>
/// Resizes a texture in place.
/// </summary>
public class TextureScale
{
	/// <summary>
	/// Nearest neighbour: each new pixel takes the source pixel its position falls on.
	/// </summary>
	public static void Point(Texture2D tex, int newWidth, int newHeight)
	{
		Color[] texColors = tex.GetPixels();
		Color[] newColors = new Color[newWidth * newHeight];
		float ratioX = (float)tex.width / newWidth;
		float ratioY = (float)tex.height / newHeight;
		int w = tex.width;

		for (int y = 0; y < newHeight; y++)
		{
			int thisY = (int)(ratioY * y) * w;
			int yw = y * newWidth;
			for (int x = 0; x < newWidth; x++)
			{
				newColors[yw + x] = texColors[thisY + (int)(ratioX * x)];
			}
		}

		tex.Resize(newWidth, newHeight);
		tex.SetPixels(newColors);
		tex.Apply();
	}
}
