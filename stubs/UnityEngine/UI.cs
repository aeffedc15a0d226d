// Stand-in for UnityEngine.UI and the canvas types of UnityEngine: the widgets hold their values and
// raise their events when called; a click or a selection sent through ExecuteEvents reaches them.
// Nothing is drawn or laid out.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight,
	}

	public sealed class Canvas : Behaviour
	{
		public bool pixelPerfect;
	}

	/// <summary>Holds alpha, interactable and blocksRaycasts; a group that is not interactable makes
	/// the Selectables below it not interactable.</summary>
	public sealed class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public Sprite overrideSprite;
		public float fillAmount = 1f;

		/// <summary>Sizes the RectTransform to the shown sprite's pixel size.</summary>
		public void SetNativeSize()
		{
			Sprite shown = overrideSprite != null ? overrideSprite : sprite;
			if (shown == null) return;
			rectTransform.sizeDelta = new Vector2(shown.rect.width, shown.rect.height);
		}
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	}

	/// <summary>A label: its text and font; the preferred size is estimated from the text and fontSize.</summary>
	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";

		public Font font;
		public int fontSize = 14;
		public TextAnchor alignment = TextAnchor.UpperLeft;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		/// <summary>The widest line: a full-width character takes fontSize, any other half of it.</summary>
		public float preferredWidth
		{
			get
			{
				float widest = 0f;
				foreach (string line in m_Text.Split('\n'))
				{
					float w = 0f;
					foreach (char c in line) w += c >= '\u1100' ? fontSize : fontSize * 0.5f;
					widest = Mathf.Max(widest, w);
				}
				return widest;
			}
		}

		/// <summary>fontSize for each line of text.</summary>
		public float preferredHeight
		{
			get { return m_Text.Length == 0 ? 0f : m_Text.Split('\n').Length * fontSize; }
		}
	}

	/// <summary>The Selectables that input moves to from one; null where there is none.</summary>
	public struct Navigation
	{
		public Selectable selectOnUp;
		public Selectable selectOnDown;
		public Selectable selectOnLeft;
		public Selectable selectOnRight;
	}

	public struct ColorBlock
	{
		public Color normalColor;
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite;
		public Sprite pressedSprite;
		public Sprite disabledSprite;
	}

	/// <summary>A widget that can be selected: interactable (with the CanvasGroups above it), its
	/// navigation, and Select(), which makes it the EventSystem's selection.</summary>
	public class Selectable : UIBehaviour, ISelectHandler
	{
		[SerializeField] Navigation m_Navigation;
		[SerializeField] ColorBlock m_Colors = new ColorBlock { normalColor = Color.white };
		[SerializeField] SpriteState m_SpriteState;
		[SerializeField] Graphic m_TargetGraphic;
		[SerializeField] bool m_Interactable = true;

		public Navigation navigation { get { return m_Navigation; } set { m_Navigation = value; } }
		public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; } }
		public SpriteState spriteState { get { return m_SpriteState; } set { m_SpriteState = value; } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
		public Image image { get { return m_TargetGraphic as Image; } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
				{
					if (g.enabled && !g.interactable) return false;
				}
			}
			return true;
		}

		public virtual void Select()
		{
			EventSystem es = EventSystem.current;
			if (es == null || es.alreadySelecting) return;
			es.SetSelectedGameObject(gameObject);
		}

		public virtual void OnSelect(BaseEventData eventData) { }

		internal bool CanAct() { return IsActive() && IsInteractable(); }
	}

	/// <summary>A left click or a submit invokes onClick when the button is active and interactable.</summary>
	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && CanAct()) m_OnClick.Invoke();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			if (CanAct()) m_OnClick.Invoke();
		}
	}

	/// <summary>isOn raises onValueChanged when it changes; a left click or a submit flips it. In an
	/// active group the others go off when it goes on, and the last one on stays on unless the group
	/// allows switching off.</summary>
	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool m_IsOn;
		[SerializeField] ToggleGroup m_Group;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				if (m_Group != null) m_Group.m_Toggles.Remove(this);
				m_Group = value;
				Register();
			}
		}

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				bool grouped = m_Group != null && m_Group.isActiveAndEnabled && IsActive();
				if (!value && grouped && !m_Group.allowSwitchOff && !m_Group.AnyOtherOn(this)) return;
				m_IsOn = value;
				if (value && grouped) m_Group.NotifyToggleOn(this);
				onValueChanged.Invoke(m_IsOn);
			}
		}

		void Register()
		{
			if (m_Group == null || !isActiveAndEnabled) return;
			if (!m_Group.m_Toggles.Contains(this)) m_Group.m_Toggles.Add(this);
			if (m_IsOn && m_Group.isActiveAndEnabled) m_Group.NotifyToggleOn(this);
		}

		protected override void OnEnable() { Register(); }

		protected override void OnDisable()
		{
			if (m_Group != null) m_Group.m_Toggles.Remove(this);
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && CanAct()) isOn = !isOn;
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			if (CanAct()) isOn = !isOn;
		}
	}

	/// <summary>Keeps at most one of its enabled toggles on.</summary>
	public class ToggleGroup : UIBehaviour
	{
		internal readonly List<Toggle> m_Toggles = new List<Toggle>();

		public bool allowSwitchOff;

		internal void NotifyToggleOn(Toggle on)
		{
			foreach (Toggle t in m_Toggles.ToArray())
			{
				if (t != on) SwitchOff(t);
			}
		}

		internal bool AnyOtherOn(Toggle except)
		{
			foreach (Toggle t in m_Toggles)
			{
				if (t != except && t.isOn) return true;
			}
			return false;
		}

		void SwitchOff(Toggle t)
		{
			bool keep = allowSwitchOff;
			allowSwitchOff = true;
			t.isOn = false;
			allowSwitchOff = keep;
		}

		public void SetAllTogglesOff()
		{
			foreach (Toggle t in m_Toggles.ToArray()) SwitchOff(t);
		}
	}

	/// <summary>value is clamped to minValue..maxValue (rounded when wholeNumbers); a change raises onValueChanged.</summary>
	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] float m_Value;

		public SliderEvent onValueChanged = new SliderEvent();

		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value); } }
		public float value { get { return m_Value; } set { Set(value); } }

		void Set(float v)
		{
			v = Mathf.Clamp(v, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers) v = Mathf.Round(v);
			if (v == m_Value) return;
			m_Value = v;
			onValueChanged.Invoke(v);
		}
	}

	/// <summary>value is clamped to 0..1; a change raises onValueChanged.</summary>
	public class Scrollbar : Selectable
	{
		public class ScrollEvent : UnityEvent<float> { }

		[SerializeField] float m_Value;

		public ScrollEvent onValueChanged = new ScrollEvent();

		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	/// <summary>Setting text to a new value raises onValueChanged. Nothing is typed here.</summary>
	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }

		[SerializeField] string m_Text = "";

		public OnChangeEvent onValueChanged = new OnChangeEvent();

		public string text
		{
			get { return m_Text; }
			set
			{
				string v = value ?? "";
				if (v == m_Text) return;
				m_Text = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	/// <summary>value (clamped to the options) raises onValueChanged when it changes; the caption shows
	/// the chosen option's text.</summary>
	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;

			public OptionData(string text) { this.text = text; }
		}

		public class DropdownEvent : UnityEvent<int> { }

		[SerializeField] List<OptionData> m_Options = new List<OptionData>();
		[SerializeField] int m_Value;
		[SerializeField] Text m_CaptionText;

		public DropdownEvent onValueChanged = new DropdownEvent();

		public List<OptionData> options { get { return m_Options; } }
		public Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; RefreshShownValue(); } }

		public int value
		{
			get { return m_Value; }
			set
			{
				int v = Mathf.Clamp(value, 0, Mathf.Max(0, m_Options.Count - 1));
				if (v == m_Value) return;
				m_Value = v;
				RefreshShownValue();
				onValueChanged.Invoke(v);
			}
		}

		public void RefreshShownValue()
		{
			if (m_CaptionText == null) return;
			m_CaptionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text : "";
		}
	}

	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode
		{
			ConstantPixelSize,
			ScaleWithScreenSize,
			ConstantPhysicalSize,
		}

		public enum ScreenMatchMode
		{
			MatchWidthOrHeight,
			Expand,
			Shrink,
		}

		public ScaleMode uiScaleMode = ScaleMode.ConstantPixelSize;
		public ScreenMatchMode screenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
		public Vector2 referenceResolution = new Vector2(800f, 600f);
	}

	public class GraphicRaycaster : UIBehaviour { }
}
