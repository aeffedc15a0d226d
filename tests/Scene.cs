using System.Reflection;

/// <summary>What the tests share: a fresh game, as the game itself starts one.</summary>
static class Scene
{
	/// <summary>A fresh GameDatas (its singleton field cleared, then GetInstance) holding a new
	/// game's user data, as GameDatas.loadProcessStart makes it.</summary>
	public static GameDatas NewGame()
	{
		typeof(GameDatas).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameDatas.GetInstance();
		GameDatas gd = GameDatas.Instance;
		gd.userData.OnExternalLoad(gd);
		gd.userData.OnInitialization();
		gd.userData.OnPostInitialization();
		return gd;
	}
}
