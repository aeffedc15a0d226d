namespace CoreSystem
{
	/// <summary>
	/// クリックを外から起こせるもの
	/// </summary>
	public interface ICallButtonEvent
	{
		void ExecuteClick();
	}
}
