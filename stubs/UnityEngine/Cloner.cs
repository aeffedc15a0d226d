// Stand-in for Unity's Instantiate: copies a GameObject tree with its components' serialized fields
// (public or [SerializeField], and all of the engine types' own state); references into the copied
// tree point at the copies, as in Unity. Fields Unity does not serialize keep their initial values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static GameObject Clone(GameObject source, Transform parent, bool worldPositionStays)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyTree(source, map, pairs);
			copy.name = source.name + "(Clone)";
			foreach (var p in pairs) CopyFields(p.Key, p.Value, p.Key.GetType(), map);
			copy.transform.m_Parent = null;
			copy.m_Scene = Host.CreationScene;
			if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
			foreach (var p in pairs)
			{
				if (!(p.Value is Transform)) Host.ComponentAdded(p.Value);
			}
			return copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var copy = new GameObject(source.name);
			copy.SetActiveSilently(source.activeSelf);
			map[source] = copy;
			for (int i = 0; i < source.m_Components.Count; ++i)
			{
				Component from = source.m_Components[i];
				Component to = i == 0 ? copy.transform : (Component)Activator.CreateInstance(from.GetType(), true);
				to.m_GameObject = copy;
				if (i > 0) copy.m_Components.Add(to);
				map[from] = to;
				pairs.Add(new KeyValuePair<Component, Component>(from, to));
			}
			foreach (Transform child in source.transform.m_Children)
			{
				GameObject c = CopyTree(child.gameObject, map, pairs);
				c.transform.m_Parent = copy.transform;
				copy.transform.m_Children.Add(c.transform);
			}
			return copy;
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsNotSerialized || f.Name.StartsWith("m_Parent") || f.Name == "m_Children") continue;
					if (!IsEngineType(t) && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object v = Copy(f.GetValue(from), map, IsEngineType(t));
					if (v != Skip) f.SetValue(to, v);
				}
			}
		}

		static readonly object Skip = new object();

		static object Copy(object v, Dictionary<object, object> map, bool engine)
		{
			if (v == null || v is string) return v;
			if (v.GetType().IsValueType)
			{
				Type vt = v.GetType();
				if (vt.IsPrimitive || vt.IsEnum || !IsEngineType(vt)) return v;
				object boxed = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
				CopyFields(v, boxed, vt, map);
				return boxed;
			}
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			// Delegates and UnityEvents keep the copy's initial value here, whereas Unity copies a
			// UnityEvent's persistent listeners.
			if (v is Delegate || v is UnityEventBase) return Skip;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; ++i) r.SetValue(Copy(a.GetValue(i), map, engine), i);
				return r;
			}
			Type t = v.GetType();
			if (v is IList list && JsonUtility.IsList(t))
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (object e in list) r.Add(Copy(e, map, engine));
				return r;
			}
			if (t.IsSerializable || engine)
			{
				// A plain object reached from two fields gives one shared copy here, whereas Unity
				// serializes such fields by value, giving each its own copy.
				if (map.TryGetValue(v, out object done)) return done;
				object r = JsonUtility.Create(t);
				map[v] = r;
				CopyFields(v, r, t, map);
				return r;
			}
			return Skip;
		}

		/// <summary>As Unity's loader does: a serialized field of a string, array, List or [Serializable]
		/// class type is never null in a new component.</summary>
		internal static void InitSerializedFields(object o, int depth = 0)
		{
			if (depth > 6) return;
			for (Type t = o.GetType(); t != null && !IsEngineType(t) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!JsonUtility.Serialized(f) || f.GetValue(o) != null) continue;
					Type ft = f.FieldType;
					object v = null;
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (JsonUtility.IsList(ft)) v = Activator.CreateInstance(ft);
					else if (ft.IsClass && !ft.IsAbstract && !ft.ContainsGenericParameters && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft)
						&& !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						v = Activator.CreateInstance(ft);
						InitSerializedFields(v, depth + 1);
					}
					if (v != null) f.SetValue(o, v);
				}
			}
		}

		internal static object CloneAsset(Object original)
		{
			// The fields are copied shallowly, so reference fields still point at the original's
			// objects; Unity's Instantiate makes a serialized copy.
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
		}
	}
}
