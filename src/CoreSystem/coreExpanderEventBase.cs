using UnityEngine;
using UnityEngine.EventSystems;

namespace CoreSystem
{
	/// <summary>
	/// エクスパンダー共通の状態(選択・ドラッグ中の対象、ボタン番号、効果音)
	/// </summary>
	public class coreExpanderEventBase : UIBehaviour
	{
		/// <summary>
		/// 表示状態
		/// </summary>
		public enum SelectionState
		{
			Normal,
			Highlighted,
			Pressed,
			Disabled,
		}

		/// <summary>
		/// 最後に選択された(ドラッグ中の)オブジェクト
		/// </summary>
		public static GameObject selectTarget = null;
		/// <summary>
		/// ドロップ先
		/// </summary>
		public static GameObject selectTargetDrop = null;
		/// <summary>
		/// 通常選択された最後のオブジェクト(フォーカスの戻り先)
		/// </summary>
		public static GameObject backupSelectTarget = null;

		/// <summary>
		/// イベントで渡すボタン番号
		/// </summary>
		public int buttonIndex;

		/// <summary>
		/// 選択されてもフォーカスを backupSelectTarget に戻す
		/// </summary>
		public bool Defocus;

		/// <summary>
		/// ドラッグで運ぶデータ
		/// </summary>
		public object DragData;

		/// <summary>
		/// ポインターが入っても選択を移さない
		/// </summary>
		[SerializeField]
		protected bool m_SingleMode;

		/// <summary>
		/// ポインターが入っている間だけ表示する補助オブジェクト
		/// </summary>
		[SerializeField]
		protected GameObject m_HelperTarget;

		protected SoundManager5 m_SoundTarget;
	}
}
