/*
 * Base class for UI components. It caches the common components on the same GameObject, exposes
 * game-wide singletons, and offers helpers that fill a field from a child path or from Resources
 * only while that field is still unset. Derived classes override the two virtual hooks to gather
 * their child parts; here the hooks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using CoreSystem;

/// <summary>
/// 部品の基底クラス。階層下の部品取得(Reset/SetControlComponents)とよく使うコンポーネントの参照を持つ。
/// Unityのメッセージ(Awake/Start/Update/Reset...)は派生側が持つので、ここでは宣言しない。
/// </summary>
public abstract class ComponentsBase : MonoBehaviour {
	private CanvasGroup     m_canvasGroup;
	private RectTransform   m_rectTransform;
	private SpriteRenderer  m_spriteRenderer;
	private Text            m_uiText;

	// 表示中か
	public bool isShow { get; set; }

	// ユーザーデータ
	protected userDataSet _userData { get { return GameDatas.Instance.userData; } }
	protected systemDataSet _systemData { get { return GameDatas.Instance.systemData; } }

	// GetSetのフィールド
	public Vector2 storPosition { get; set; }
	public EventSystem eventSystem { get { return EventSystem.current; } }
	/// <summary>
	/// Each of these getters calls GetComponent on first use and then reuses the stored reference.
	/// If the component is missing, the getter returns null.
	/// </summary>
	public CanvasGroup canvasGroup { get { m_canvasGroup = m_canvasGroup ?? GetComponent<CanvasGroup>(); return m_canvasGroup; } }
	public RectTransform rectTransform { get { m_rectTransform = m_rectTransform ?? GetComponent<RectTransform>(); return m_rectTransform; } }
	public SpriteRenderer spriteRenderer { get { m_spriteRenderer = m_spriteRenderer ?? GetComponent<SpriteRenderer>(); return m_spriteRenderer; } }
	public Text uiText { get { m_uiText = m_uiText ?? GetComponent<Text>(); return m_uiText; } }
	public SoundManager5 soundManager { get { return SoundManager5.Instance; } }
	public CoreModalControl modalControl { get { return CoreModalControl.Instance; } }

	//-------------------------------

	// 階層下の部品取得をやり直す
	public virtual void ResetControlComponents() {
	}

	// 階層下の部品を登録する
	public virtual void SetControlComponents() {
	}

	// 未設定なら子の path から取得する
	protected T CheckComponents<T>(T current, string path) where T : Component {
		// A field that is already set wins. Otherwise transform.Find resolves the path relative to
		// this object, and a missing child gives null instead of an error.
		if (current != null) return current;
		Transform t = transform.Find(path);
		return (t != null) ? t.GetComponent<T>() : null;
	}

	protected GameObject CheckGameObjects(GameObject current, string path) {
		if (current != null) return current;
		Transform t = transform.Find(path);
		return (t != null) ? t.gameObject : null;
	}

	// 未設定ならResourcesからミキサーを取得する
	protected AudioMixer CheckAttachAudio(AudioMixer current, string name) {
		// Resources.Load gives null when no mixer of that name exists under Resources.
		if (current != null) return current;
		return Resources.Load<AudioMixer>(name);
	}

	// 0-255のRGBと0-1のアルファから色を作る
	protected static Color exColor(float r, float g, float b, float a) {
		// Only the colour channels are divided by 255: exColor(255, 128, 0, 1) gives about (1,
		// 0.502, 0, 1).
		return new Color(r / 255f, g / 255f, b / 255f, a);
	}
}
