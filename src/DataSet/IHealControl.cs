/*
 * Shared by anything that can be healed by a fraction of its lost HP, with a matching cost.
 */
namespace DataSet
{
	/// <summary>
	/// 治療できるもの（ユニット・師団・全体）
	/// </summary>
	public interface IHealControl
	{
		int GetHealthCost(float per);
		void Heal(float per);
	}
}
