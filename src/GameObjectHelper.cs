/*
 * Gives a UI object's scripts short access to its own components and to shared singletons.
 * CanvasGroup, RectTransform, GraphicRaycaster, SpriteRenderer, Text and Image are looked up on
 * first access and kept in fields, while the EventSystem, sound manager and modal control are read
 * from their static accessors on every access.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CoreSystem;

/// <summary>
/// ゲームオブジェクトのヘルパークラス、あまり使用されていない
/// </summary>
public class GameObjectHelper : MonoBehaviour {
	private CanvasGroup     m_canvasGroup;
	private RectTransform   m_rectTransform;
	private UnityEngine.UI.GraphicRaycaster  m_graphicRaycaster;
	private SpriteRenderer  m_spriteRenderer;
	private Text            m_text;
	private Image           m_image;

	// GetSetのフィールド
	public Vector2 storPosition { get; set; }
	public UnityEngine.EventSystems.EventSystem eventSystem { get { return EventSystem.current;} }
	/// <summary>
	/// The ?? keeps a component once it is found; if the component is absent, the field stays null
	/// and GetComponent runs again on each access.
	/// </summary>
	public CanvasGroup canvasGroup { get { m_canvasGroup = m_canvasGroup ?? GetComponent<CanvasGroup>();return m_canvasGroup; } }
	public RectTransform rectTransform { get { m_rectTransform = m_rectTransform ?? GetComponent<RectTransform>();return m_rectTransform; } }
	public CoreSystem.SoundManager5 soundManager { get{ return SoundManager5.Instance; } }
	public UnityEngine.UI.GraphicRaycaster graphicRaycaster { get { m_graphicRaycaster = m_graphicRaycaster ?? GetComponent<UnityEngine.UI.GraphicRaycaster>();return m_graphicRaycaster; } }
	public SpriteRenderer spriteRenderer { get { m_spriteRenderer = m_spriteRenderer ?? GetComponent<SpriteRenderer>();return m_spriteRenderer; } }
	public Text text { get { m_text = m_text ?? GetComponent<Text>();return m_text; } }
	public Image image { get { m_image = m_image ?? GetComponent<Image>();return m_image; } }
	public CoreModalControl modalControl { get { return CoreModalControl.Instance; } }

	//-------------------------------

	void Start () {
	}
	
	void Update () {
	}
}
