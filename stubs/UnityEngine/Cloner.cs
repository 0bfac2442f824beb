// Instantiate for the engine stand-in: copies a hierarchy as Unity does, each component a new instance with its fields copied and inner references pointed at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	static class Cloner {
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			if (ReferenceEquals(original, null) || original.destroyed) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject;
			if (source == null && original is Component) source = ((Component)original).gameObject;
			if (source == null) return CloneAsset(original);
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Engine.BeginDefer();
			try {
				GameObject root = CloneObject(source, null, map);
				root.name = source.name + "(Clone)";
				if (position.HasValue) root.transform.localPosition = position.Value;
				if (rotation.HasValue) root.transform.localRotation = rotation.Value;
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map)) {
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				}
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map)) {
					if (pair.Value is Component && !(pair.Value is Transform) && !root.isAsset) Engine.ComponentAdded((Component)pair.Value);
				}
				return (Object)map[original];
			} finally {
				Engine.EndDefer();
			}
		}

		// A texture, material or other asset: a plain copy of its fields.
		static Object CloneAsset(Object original) {
			Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			map[original] = copy;
			for (Type t = original.GetType(); t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Fields)) f.SetValue(copy, Copy(f.GetValue(original), map));
			}
			copy.instanceId = new Object().instanceId;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneObject(GameObject source, Transform parent, Dictionary<object, object> map) {
			GameObject go = new GameObject(source.name);
			map[source] = go;
			map[source.transform] = go.transform;
			go.tag = source.tag;
			go.layer = source.layer;
			go.isStatic = source.isStatic;
			go.keepOnLoad = false;
			if (!source.activeSelf) go.SetActive(false);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				go.components.Add(copy);
				map[c] = copy;
			}
			for (int i = 0; i < source.transform.childCount; i++) {
				CloneObject(source.transform.GetChild(i).gameObject, go.transform, map);
			}
			return go;
		}

		static bool IsEngineType(Type t) {
			return t.Assembly == typeof(Object).Assembly;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map) {
			for (Type t = source.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(Fields)) {
					if (f.IsInitOnly || f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object value = f.GetValue(source);
					if (!engine && !Serialized(f.FieldType)) continue;
					f.SetValue(target, Copy(value, map));
				}
			}
			// Behaviour's enabled flag travels with the component.
			Behaviour b = source as Behaviour;
			if (b != null && !b.enabled) ((Behaviour)target).SetEnabledRaw(false);
		}

		/// <summary>As Unity's serializer leaves them: a script's serialized strings, arrays, lists and plain classes are never null.</summary>
		internal static void FillSerialized(Component c) {
			for (Type t = c.GetType(); t != null && !IsEngineType(t); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Fields)) {
					if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					if (!Serialized(f.FieldType) || f.GetValue(c) != null || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(c, "");
					else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (!ft.IsValueType) f.SetValue(c, Activator.CreateInstance(ft));
				}
			}
		}

		// What Unity would serialize on a script: plain values, strings, enums, structs, objects, and arrays and lists of them.
		static bool Serialized(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			return t.GetCustomAttribute<SerializableAttribute>() != null;
		}

		static object Copy(object value, Dictionary<object, object> map) {
			if (value == null || value is string || value.GetType().IsValueType) return value;
			object mapped;
			if (map.TryGetValue(value, out mapped)) return mapped;
			if (value is Object) return value;
			Type t = value.GetType();
			if (t.IsArray) {
				Array a = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				map[value] = copy;
				for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList) {
				IList copy = (IList)Activator.CreateInstance(t);
				map[value] = copy;
				foreach (object o in (IList)value) copy.Add(Copy(o, map));
				return copy;
			}
			if (value is IDictionary) {
				IDictionary copy = (IDictionary)Activator.CreateInstance(t);
				map[value] = copy;
				foreach (DictionaryEntry e in (IDictionary)value) copy[e.Key] = Copy(e.Value, map);
				return copy;
			}
			if (!IsEngineType(t) && t.GetCustomAttribute<SerializableAttribute>() == null) return value;
			object clone = RuntimeHelpers.GetUninitializedObject(t);
			// A plain object reached twice maps to a single clone, so shared references stay
			// shared, unlike Unity's serializer, which gives each field its own copy of a
			// serializable class.
			map[value] = clone;
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType) {
				// Every field is copied, including private ones without SerializeField, whereas
				// Unity carries over only the serialized fields of a serializable class.
				foreach (FieldInfo f in b.GetFields(Fields)) f.SetValue(clone, Copy(f.GetValue(value), map));
			}
			return clone;
		}
	}
}
