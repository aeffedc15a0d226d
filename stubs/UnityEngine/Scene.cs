// Stand-in for UnityEngine.SceneManagement: a scene holds what the host registered for its name
// (Host.RegisterScene); LoadScene takes effect at the end of the frame, Single unloading every scene
// but the DontDestroyOnLoad objects.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1,
	}

	public struct Scene
	{
		internal sealed class Data
		{
			public readonly string name;
			public readonly int buildIndex;
			public bool isLoaded;
			public bool additive;
			public Data(string name, int buildIndex)
			{
				this.name = name;
				this.buildIndex = buildIndex;
			}
		}

		internal readonly Data m_Data;
		internal Scene(Data data) { m_Data = data; }

		public string name { get { return m_Data?.name; } }
		public int buildIndex { get { return m_Data == null ? -1 : m_Data.buildIndex; } }
		public bool isLoaded { get { return m_Data != null && m_Data.isLoaded; } }
		public bool IsValid() { return m_Data != null; }
		public GameObject[] GetRootGameObjects() { return Host.Roots(m_Data); }
		public int rootCount { get { return Host.Roots(m_Data).Length; } }

		public static bool operator ==(Scene a, Scene b) { return a.m_Data == b.m_Data; }
		public static bool operator !=(Scene a, Scene b) { return a.m_Data != b.m_Data; }
		public override bool Equals(object o) { return o is Scene s && s == this; }
		public override int GetHashCode() { return m_Data == null ? 0 : m_Data.GetHashCode(); }
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static void RaiseLoaded(Scene s, LoadSceneMode mode) { sceneLoaded?.Invoke(s, mode); }

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Host.QueueLoad(sceneName, -1, mode == LoadSceneMode.Additive); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { Host.QueueLoad(null, sceneBuildIndex, mode == LoadSceneMode.Additive); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			Scene.Data d = Host.QueueLoad(sceneName, -1, mode == LoadSceneMode.Additive);
			return new AsyncOperation { m_Done = () => d.isLoaded };
		}

		public static int sceneCount { get { return Host.s_Scenes.Count; } }
		public static Scene GetSceneAt(int index) { return new Scene(Host.s_Scenes[index]); }
		public static Scene GetActiveScene() { return new Scene(Host.ActiveScene); }
	}
}
