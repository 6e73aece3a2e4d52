// Stand-in for Unity's cloning behind Object.Instantiate: copies a GameObject hierarchy, remapping references inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			// Only GameObjects and Components can be cloned here; any other Object fails the cast,
			// whereas Unity's Instantiate copies any Object.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, null, map);
			root.name = source.name + "(Clone)";
			root.transform.localPos = position ?? source.transform.position;
			root.transform.localRot = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			Engine.AwakeTree(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
			Transform s = source.transform, t = go.transform;
			t.SetParent(parent);
			t.localPos = s.localPos;
			t.localRot = s.localRot;
			t.scale = s.scale;
			map[source] = go;
			map[s] = t;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component k = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(k);
				map[c] = k;
			}
			foreach (Transform child in s.children) CopyTree(child.gameObject, t, map);
			return go;
		}

		// Stand-in components keep all their state in fields; scripts get what Unity serializes: public fields of serializable types.
		static void CopyFields(Component source, Component clone, Dictionary<object, object> map)
		{
			bool engine = source.GetType().Assembly == typeof(Object).Assembly;
			if (source is Behaviour) ((Behaviour)clone).enabled = ((Behaviour)source).enabled;
			// Private fields marked SerializeField are not copied, unlike Unity, which serializes
			// them along with public ones.
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					if (engine || (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType)))
						f.SetValue(clone, CopyValue(f.GetValue(source), map));
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine" || UserSerializable(t);
		}

		static bool UserSerializable(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object)
			{
				if (map.TryGetValue(value, out mapped)) return mapped;
				return value is Material ? new Material((Material)value) : value;
			}
			Type t = value.GetType();
			if (value is Array)
			{
				Array a = (Array)value, r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)value) r.Add(CopyValue(e, map));
				return r;
			}
			if (t.IsValueType || !UserSerializable(t)) return value;
			object copy = RuntimeHelpers.GetUninitializedObject(t);
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(Fields)) f.SetValue(copy, CopyValue(f.GetValue(value), map));
			return copy;
		}
	}
}
