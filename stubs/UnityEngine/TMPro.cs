// Stand-in for TextMesh Pro's text components (TMPro): they hold their text; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		string m_Text = "";

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}

	public class TextMeshProUGUI : TMP_Text { }
}
