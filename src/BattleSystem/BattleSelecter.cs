using UnityEngine;

namespace BattleSystem
{
	/// <summary>
	/// デバッグ用の戦場選択（FieldSelecter が読み書きする）。
	/// </summary>
	public class BattleSelecter : MonoBehaviour
	{
		public bool time;	// true で夜（地形データの後半 100 件）
		public int fields;	// 選んだ地形データの番号
	}
}
