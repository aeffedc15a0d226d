using UnityEngine;
using System.Collections.Generic;

namespace BattleSystem
{
	/// <summary>
	/// 戦闘エフェクトのプレハブ一覧と、12 枠（0-5 自軍、6-11 敵軍）の着弾位置。
	/// </summary>
	public class EffectData : MonoBehaviour
	{
		public List<GameObject> effects;	// エフェクト番号順、[0] は代替
		public List<Transform> unit;		// 枠ごとの位置

		/// <summary>
		/// 枠の描画順。段（枠 % 3）が下ほど手前：上段 3、中段 5、下段 7。
		/// ユニット画像はその 1 つ下、エフェクトはこの値に置く。
		/// </summary>
		public static int LevelOrder(int slot)
		{
			return (slot % 3) * 2 + 3;
		}
	}
}
