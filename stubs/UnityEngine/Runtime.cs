// Stand-in for Unity's runtime services: Time (a fixed 1/60 s a frame), Application (paths from
// UNITY_DATA_PATH and UNITY_PERSISTENT_DATA_PATH, Quit), Debug (prints), Resources (reads
// Assets/Resources: text assets from .txt/.csv/.tsv/.bytes, a blank placeholder for missing art,
// null for a prefab) and the asset types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Runs the game's clock, paths, logging and resource loading on a fixed frame step, and reads
	/// text resources from disk.
	/// </summary>
	public static class Time
	{
		public const float frameTime = 1f / 60f;
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		static double s_Time;

		/// <summary>
		/// Unlike Unity, which measures each frame, this is always 1/60 s times timeScale;
		/// realtimeSinceStartup likewise counts frames rather than reading a clock.
		/// </summary>
		public static float deltaTime { get { return frameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return frameTime; } }
		public static float time { get { return (float)s_Time; } }
		public static float realtimeSinceStartup { get { return frameCount * frameTime; } }

		internal static void Reset()
		{
			frameCount = 0;
			s_Time = 0;
			timeScale = 1f;
		}

		internal static void Advance()
		{
			++frameCount;
			s_Time += (double)frameTime * timeScale;
		}
	}

	public static class Application
	{
		public static string dataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
				return Path.GetFullPath(string.IsNullOrEmpty(p) ? "Assets" : p).Replace('\\', '/');
			}
		}

		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "unity3d", "game");
				Directory.CreateDirectory(p);
				return p.Replace('\\', '/');
			}
		}

		public static void Quit() { Host.QuitRequested = true; }
		public static void CancelQuit() { Host.QuitRequested = false; }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return Environment.GetEnvironmentVariable("UNITY_DEBUG_BUILD") == "1"; } }

		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); } }
	}

	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".csv", ".tsv", ".bytes" };

		static string Root { get { return Application.dataPath + "/Resources/"; } }

		static TextAsset LoadText(string file)
		{
			return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
		}

		/// <summary>A blank placeholder for art that is not in the repository.</summary>
		static bool IsArt(Type t)
		{
			return t == typeof(Sprite) || t == typeof(Texture) || t == typeof(Texture2D) || t == typeof(AudioClip)
				|| t == typeof(Font) || t == typeof(Material) || t == typeof(MovieTexture);
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = s_TextExtensions.Select(e => Root + path + e).FirstOrDefault(File.Exists);
				if (file != null) return LoadText(file);
			}
			// An art type gives a new blank object named after the path, whether or not a file
			// exists, where Unity returns null for an asset it cannot find.
			if (IsArt(systemTypeInstance))
			{
				var o = (Object)Activator.CreateInstance(systemTypeInstance, true);
				o.name = path;
				return o;
			}
			return null;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string dir = Root + path;
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
				.Where(f => s_TextExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
				.OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => (Object)LoadText(f)).ToArray();
		}
	}
}
