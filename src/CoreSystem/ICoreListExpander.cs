using UnityEngine;

namespace CoreSystem
{
	/// <summary>
	/// coreListExpander の持ち主(描画とナビゲーションを受け持つ)
	/// </summary>
	public interface ICoreListExpander
	{
		/// <summary>
		/// Listのアイテムが使い回しされます
		/// n はデータ番号、-1 は空きの枠(非表示にしてください)
		/// b は内容が同じでも描き直す
		/// </summary>
		void OnSetDrawData(GameObject g, int n, bool b);

		/// <summary>
		/// 表示中のすべてのGameObjectを並び順で渡します
		/// </summary>
		void OnSetNavigation(GameObject[] g);
	}
}
