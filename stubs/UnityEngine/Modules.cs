// Stand-in for the rest of Unity's modules that the game calls: camera, lights, input (no device),
// screen and quality settings, animation, particles, render textures, asset bundles, JsonUtility.
// They keep their fields and do real maths; nothing is drawn, read from a device or heard.
// The display (Screen.currentResolution) has a size of its own, 1920x1080, the largest window size;
// SetResolution changes the window only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	/// <summary>A perspective view from its transform (rotation and position; scale plays no part)
	/// onto the screen, with a vertical fieldOfView in degrees.</summary>
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
		}

		static float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>Half the height of the view at distance z in front of the camera.</summary>
		float HalfHeight(float z)
		{
			return z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(p.z);
			return new Vector3(0.5f + p.x / (2f * h * aspect), 0.5f + p.y / (2f * h), p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			var p = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * p;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public float spotAngle = 30f;
	}

	public enum KeyCode
	{
		Return = 13,
		Space = 32,
		KeypadEnter = 271,
		F5 = 286,
		F6 = 287,
		F7 = 288,
		F8 = 289,
		F12 = 293,
		RightShift = 303,
		LeftShift = 304,
	}

	/// <summary>No device: every key and button reads as not pressed, every axis as 0.</summary>
	public static class Input
	{
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
		public static float GetAxisRaw(string axisName) { return 0f; }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool anyKeyDown { get { return false; } }
		public static int touchCount { get { return 0; } }
		public static bool touchSupported { get { return false; } }
		public static void ResetInputAxes() { }
	}

	public sealed class TouchScreenKeyboard
	{
		/// <summary>No device: there is no keyboard to open.</summary>
		public static TouchScreenKeyboard Open(string text) { return null; }
	}

	public struct Resolution
	{
		public int width;
		public int height;
		public int refreshRate;
	}

	/// <summary>The game's window: 1280x720 until SetResolution; the display keeps its own 1920x1080.</summary>
	public static class Screen
	{
		static int s_Width = 1280, s_Height = 720;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static bool fullScreen { get; set; }

		public static Resolution currentResolution
		{
			get { return new Resolution { width = 1920, height = 1080, refreshRate = 60 }; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
			fullScreen = fullscreen;
		}
	}

	public static class QualitySettings
	{
		static int s_Level;
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = index; }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static Rendering.GraphicsDeviceType graphicsDeviceType { get { return Rendering.GraphicsDeviceType.Null; } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static int graphicsMemorySize { get { return 0; } }
	}

	/// <summary>Plays clips by name; a clip has no length here, so it plays until Stop.</summary>
	public sealed class Animation : Behaviour
	{
		readonly List<string> m_Playing = new List<string>();

		public bool isPlaying { get { return m_Playing.Count > 0; } }

		public bool Play(string animation)
		{
			m_Playing.Clear();
			m_Playing.Add(animation);
			return true;
		}

		public void Stop() { m_Playing.Clear(); }

		/// <summary>The clips are art that is not here: each name has a blank clip of no length.</summary>
		public AnimationState this[string name] { get { return new AnimationState { clip = new AnimationClip { name = name } }; } }
	}

	public sealed class AnimationClip : Object
	{
		public float length;
	}

	public sealed class AnimationState
	{
		public AnimationClip clip;
	}

	/// <summary>Nothing is emitted or drawn.</summary>
	public sealed class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}

	public sealed class LineRenderer : Renderer
	{
		Color m_StartColor = Color.white, m_EndColor = Color.white;
		Vector3[] m_Positions = new Vector3[2];

		public void SetColors(Color start, Color end)
		{
			m_StartColor = start;
			m_EndColor = end;
		}

		public void SetVertexCount(int count) { System.Array.Resize(ref m_Positions, count); }

		/// <summary>Sets as many points as the vertex count holds (two unless SetVertexCount changed it).</summary>
		public void SetPositions(Vector3[] positions) { System.Array.Copy(positions, m_Positions, System.Math.Min(positions.Length, m_Positions.Length)); }
	}

	/// <summary>Set up in the scene in Unity: the host gives it its terrainData.</summary>
	public sealed class Terrain : Behaviour
	{
		public TerrainData terrainData;
		public float heightmapPixelError = 5f;
		public float basemapDistance = 1000f;
	}

	public sealed class TerrainData : Object
	{
		public Vector3 size;
	}

	public enum FilterMode
	{
		Bilinear = 1,
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}

		public void DiscardContents() { }
	}

	public static class Graphics
	{
		/// <summary>Nothing is drawn.</summary>
		public static void Blit(Texture source, RenderTexture dest) { }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();

		/// <summary>The same id for the same name, for the whole run.</summary>
		public static int PropertyToID(string name)
		{
			if (!s_Ids.TryGetValue(name, out int id)) s_Ids[name] = id = s_Ids.Count + 1;
			return id;
		}
	}

	public sealed class MaterialPropertyBlock { }

	/// <summary>Unity's own bundle format cannot be read here: loading gives null, as for a missing or damaged file.</summary>
	public class AssetBundle : Object
	{
		AssetBundle() { }

		public static AssetBundle LoadFromFile(string path)
		{
			if (File.Exists(path)) Debug.LogError("Unable to read header from archive file: " + path);
			return null;
		}

		public Object LoadAsset(string name, Type type) { return null; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	/// <summary>JSON of the fields Unity serializes: public or [SerializeField], not static, of
	/// primitive, string, enum (as a number), array, List or [Serializable] class and struct types.</summary>
	public static class JsonUtility
	{
		const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			var chain = new List<Type>();
			for (Type b = t; b != null && b != typeof(object) && b != typeof(Object) && b != typeof(MonoBehaviour); b = b.BaseType) chain.Insert(0, b);
			return chain.SelectMany(b => b.GetFields(Instance | BindingFlags.DeclaredOnly))
				.Where(f => Serialized(f) && Serializable(f.FieldType));
		}

		/// <summary>Unity's rule for a field it serializes (the field's type aside); the cloner's too.</summary>
		internal static bool Serialized(FieldInfo f) { return !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null); }

		internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && !IsList(t.GetElementType()) && Serializable(t.GetElementType());
			if (IsList(t)) return !t.GetGenericArguments()[0].IsArray && !IsList(t.GetGenericArguments()[0]) && Serializable(t.GetGenericArguments()[0]);
			if (typeof(Object).IsAssignableFrom(t) || typeof(IEnumerable).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t == typeof(object)) return false;
			return t.IsSerializable || t.Assembly == typeof(Object).Assembly;
		}

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			using (var ms = new MemoryStream())
			{
				using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint }))
				{
					WriteObject(w, obj);
				}
				return Encoding.UTF8.GetString(ms.ToArray());
			}
		}

		static void WriteObject(Utf8JsonWriter w, object obj)
		{
			(obj as ISerializationCallbackReceiver)?.OnBeforeSerialize();
			w.WriteStartObject();
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				w.WritePropertyName(f.Name);
				WriteValue(w, f.GetValue(obj), f.FieldType);
			}
			w.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter w, object v, Type t)
		{
			if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
			else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
			else if (t == typeof(char)) w.WriteNumberValue((char)v);
			else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
			else if (t == typeof(float)) w.WriteNumberValue((float)v);
			else if (t == typeof(double)) w.WriteNumberValue((double)v);
			else if (t == typeof(ulong)) w.WriteNumberValue((ulong)v);
			else if (t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
			else if (t.IsArray || IsList(t))
			{
				Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				w.WriteStartArray();
				if (v != null)
				{
					foreach (object x in (IEnumerable)v) WriteValue(w, x, e);
				}
				w.WriteEndArray();
			}
			else WriteObject(w, v ?? Create(t));
		}

		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrEmpty(json)) return default(T);
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				object obj = Create(typeof(T));
				ReadObject(doc.RootElement, ref obj);
				return (T)obj;
			}
		}

		static void ReadObject(JsonElement e, ref object obj)
		{
			if (e.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON parse error: an object was expected.");
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				if (e.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(obj, ReadValue(v, f.FieldType, f.GetValue(obj)));
			}
			(obj as ISerializationCallbackReceiver)?.OnAfterDeserialize();
		}

		static object ReadValue(JsonElement e, Type t, object current)
		{
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : current;
			if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True || (e.ValueKind != JsonValueKind.False && current is bool b && b);
			if (t.IsEnum) return Enum.ToObject(t, e.GetInt64());
			if (t.IsPrimitive) return t == typeof(char) ? (object)(char)e.GetInt32() : Convert.ChangeType(e.GetDouble(), t);
			if (t.IsArray || IsList(t))
			{
				if (e.ValueKind != JsonValueKind.Array) return current;
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var items = e.EnumerateArray().Select(x => ReadValue(x, et, Default(et))).ToList();
				if (t.IsArray)
				{
					Array a = Array.CreateInstance(et, items.Count);
					for (int i = 0; i < items.Count; ++i) a.SetValue(items[i], i);
					return a;
				}
				var list = (IList)Activator.CreateInstance(t);
				foreach (object x in items) list.Add(x);
				return list;
			}
			object obj = current ?? Create(t);
			ReadObject(e, ref obj);
			return obj;
		}

		/// <summary>A new instance; one without a parameterless constructor is made without running any.</summary>
		internal static object Create(Type t)
		{
			return t.IsValueType || t.GetConstructor(Instance, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		static object Default(Type t)
		{
			return t == typeof(string) ? "" : t.IsValueType || t.IsArray || IsList(t) ? null : Create(t);
		}
	}
}

namespace UnityEngine.Rendering
{
	public enum GraphicsDeviceType
	{
		Null = 4,
	}
}
