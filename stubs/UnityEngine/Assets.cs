// Stand-in for Unity's asset types. The art is not in the repository: Resources hands out blank
// placeholders of these types, named after their path; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32 = 5,
		RGBA32 = 4,
		RGB24 = 3,
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Texture2D() { }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		/// <summary>
		/// format and mipChain are ignored in this stub, unlike Unity, which allocates the texture
		/// in that format with or without mipmaps; pixels here are always kept as Color values.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		Color[] m_Pixels;
		public int anisoLevel = 1;
		public FilterMode filterMode = FilterMode.Bilinear;

		public Color[] GetPixels()
		{
			if (m_Pixels == null || m_Pixels.Length != width * height) m_Pixels = new Color[width * height];
			return (Color[])m_Pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			if (colors.Length < width * height) throw new ArgumentException("Array size must be at least width*height");
			m_Pixels = (Color[])colors.Clone();
		}

		public bool Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_Pixels = null;
			return true;
		}

		/// <summary>The pixels as an RGBA PNG file.</summary>
		public byte[] EncodeToPNG()
		{
			Color[] p = GetPixels();
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				for (int y = height - 1; y >= 0; --y)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; ++x)
					{
						Color32 c = p[y * width + x];
						z.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
					}
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] ihdr = { 0, 0, 0, 0, 0, 0, 0, 0, 8, 6, 0, 0, 0 };
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(ihdr, 0, 4), width);
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(ihdr, 4, 4), height);
			PngChunk(png, "IHDR", ihdr);
			PngChunk(png, "IDAT", raw.ToArray());
			PngChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void PngChunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(head, 0, 4), data.Length);
			for (int i = 0; i < 4; ++i) head[4 + i] = (byte)type[i];
			uint crc = 0xFFFFFFFFu;
			for (int i = 4; i < 8 + data.Length; ++i)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; ++k) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
			}
			crc ^= 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(tail, crc);
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			s.Write(tail, 0, 4);
		}

		/// <summary>
		/// Both Apply overloads do nothing in this stub; in Unity they upload the pixels set since
		/// the last call to the GPU.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		/// <summary>Nothing is drawn: the screen reads as black.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			Color[] p = GetPixels();
			for (int y = 0; y < (int)source.height && destY + y < height; ++y)
				for (int x = 0; x < (int)source.width && destX + x < width; ++x) p[(destY + y) * width + destX + x] = Color.black;
			m_Pixels = p;
		}

		/// <summary>Reads the size of a PNG (IHDR) or JPEG (SOF) image; false for other data.</summary>
		public bool LoadImage(byte[] data)
		{
			// Unlike Unity, which decodes the image into the texture, this stub loads no pixels,
			// so GetPixels then gives the old pixels or, after a size change, a blank array.
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				return true;
			}
			for (int i = 2; data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length;)
			{
				if (data[i] != 0xFF) return false;
				byte marker = data[i + 1];
				if (marker >= 0xC0 && marker <= 0xC3)
				{
					height = (data[i + 5] << 8) | data[i + 6];
					width = (data[i + 7] << 8) | data[i + 8];
					return true;
				}
				i += 2 + ((data[i + 2] << 8) | data[i + 3]);
			}
			return false;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
		}
	}

	public class AudioClip : Object
	{
		/// <summary>A placeholder holds no sound.</summary>
		public float length { get { return 0f; } }
	}

	public class Font : Object { }

	public class Material : Object
	{
		Dictionary<int, Texture> m_Textures = new Dictionary<int, Texture>();
		public Vector2 mainTextureOffset;
		internal Material() { }
		internal Material(Material source)
		{
			name = source.name + " (Instance)";
			mainTextureOffset = source.mainTextureOffset;
			m_Textures = new Dictionary<int, Texture>(source.m_Textures);
		}
		public void SetTexture(int nameID, Texture value) { m_Textures[nameID] = value; }
	}

	public class MovieTexture : Texture
	{
		AudioClip m_AudioClip;
		/// <summary>A placeholder holds no frames: 0 seconds.</summary>
		public float duration { get { return 0f; } }
		public AudioClip audioClip { get { return m_AudioClip ?? (m_AudioClip = new AudioClip { name = name }); } }
		/// <summary>
		/// Play and Stop do nothing here; in Unity they start and stop the movie.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		Material m_Material;
		bool m_Own;
		/// <summary>The renderer's own copy of its material, made on the first read (a default one when none is set).</summary>
		public Material material
		{
			get
			{
				if (!m_Own)
				{
					m_Material = m_Material != null ? new Material(m_Material) : new Material { name = "Default-Material" };
					m_Own = true;
				}
				return m_Material;
			}
			set { m_Material = value; m_Own = value == null; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
