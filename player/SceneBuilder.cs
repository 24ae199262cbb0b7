using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds objects as a Unity scene holds them: every serialized field of a component is filled with
/// a child object named after the field (array elements "field[i]"), breadth first, with the sizes,
/// inspector values and shared references a scene gives; a field of the component's own type
/// points at the component, and fields hidden from the inspector stay empty. Art (textures,
/// sprites) is blank.
/// </summary>
public class SceneBuilder
{
	/// <summary>Array sizes by "Type.field".</summary>
	public readonly Dictionary<string, int> Sizes = new Dictionary<string, int>();
	/// <summary>Inspector values by "Type.field".</summary>
	public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
	/// <summary>Fields left for the scene's wiring, by "Type.field".</summary>
	public readonly HashSet<string> Skip = new HashSet<string>();
	/// <summary>Types the scene holds once: every field of the type points at the first one made.</summary>
	public readonly HashSet<Type> Shared = new HashSet<Type>();
	/// <summary>Objects holding these types start inactive (menus, dialogs and effects until opened).</summary>
	public readonly List<Type> Inactive = new List<Type>();
	/// <summary>GameObject fields, by "Type.field", that start inactive.</summary>
	public readonly HashSet<string> InactiveFields = new HashSet<string>();
	/// <summary>What a component of the type needs beside its fields, done once its fields are filled.</summary>
	public readonly Dictionary<Type, Action<Component>> Tweaks = new Dictionary<Type, Action<Component>>();

	readonly Dictionary<Type, Object> m_Made = new Dictionary<Type, Object>();
	readonly Queue<Component> m_Queue = new Queue<Component>();

	public T Root<T>(string name = null) where T : Component
	{
		return (T)Root(typeof(T), name);
	}

	public Component Root(Type type, string name = null)
	{
		Component c = Add(new GameObject(name ?? type.Name), type);
		Drain();
		return c;
	}

	/// <summary>Adds a component to an object and fills its fields.</summary>
	public Component Add(GameObject go, Type type)
	{
		Component c = go.GetComponent(type) ?? go.AddComponent(type);
		if (Shared.Contains(type) && !m_Made.ContainsKey(type))
			m_Made[type] = c;
		foreach (Type t in Inactive)
		{
			if (t.IsInstanceOfType(c))
				go.SetActive(false);
		}
		m_Queue.Enqueue(c);
		return c;
	}

	public void Drain()
	{
		while (m_Queue.Count > 0)
			Fill(m_Queue.Dequeue());
	}

	static IEnumerable<string> Keys(Type type, FieldInfo f)
	{
		for (Type t = type; t != null && t != f.DeclaringType.BaseType; t = t.BaseType)
			yield return t.Name + "." + f.Name;
	}

	bool Find<T>(Dictionary<string, T> dict, Type type, FieldInfo f, out T value)
	{
		foreach (string key in Keys(type, f))
		{
			if (dict.TryGetValue(key, out value))
				return true;
		}
		value = default(T);
		return false;
	}

	bool Has(HashSet<string> set, Type type, FieldInfo f)
	{
		foreach (string key in Keys(type, f))
		{
			if (set.Contains(key))
				return true;
		}
		return false;
	}

	void Fill(Component c)
	{
		Type type = c.GetType();
		foreach (FieldInfo f in Object.SerializedFields(type))
		{
			if (Has(Skip, type, f) || f.IsDefined(typeof(HideInInspector), false))
				continue;
			object value;
			if (Find(Values, type, f, out value))
			{
				f.SetValue(c, value is Array ? ((Array)value).Clone() : value);
				continue;
			}
			Type ft = f.FieldType;
			object current = f.GetValue(c);
			if (typeof(Object).IsAssignableFrom(ft))
			{
				if ((Object)current == null)
					f.SetValue(c, ft.IsInstanceOfType(c) ? c : Make(ft, f.Name, c.transform, Has(InactiveFields, type, f)));
			}
			else if (ft.IsArray)
			{
				Type element = ft.GetElementType();
				var old = current as Array;
				int size;
				if (!Find(Sizes, type, f, out size))
					size = old == null ? 0 : old.Length;
				Array array = Array.CreateInstance(element, size);
				for (int i = 0; i < size; i++)
				{
					object item = old != null && i < old.Length ? old.GetValue(i) : null;
					if (typeof(Object).IsAssignableFrom(element) && (Object)item == null)
						item = Make(element, f.Name + "[" + i + "]", c.transform, false);
					array.SetValue(item, i);
				}
				f.SetValue(c, array);
			}
			else if (ft == typeof(string) && current == null)
			{
				f.SetValue(c, string.Empty);
			}
			else if (ft == typeof(AnimationCurve) && current == null)
			{
				f.SetValue(c, new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
			}
		}
		for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
		{
			Action<Component> tweak;
			if (Tweaks.TryGetValue(t, out tweak))
				tweak(c);
		}
	}

	Object Make(Type type, string name, Transform parent, bool inactive)
	{
		Object made;
		if (Shared.Contains(type) && m_Made.TryGetValue(type, out made))
			return made;
		if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent, false);
			if (inactive)
				go.SetActive(false);
			if (type == typeof(GameObject))
				return go;
			if (type == typeof(Transform))
				return go.transform;
			return Add(go, type);
		}
		Object asset = type == typeof(Texture2D) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(type, true);
		asset.name = name;
		return asset;
	}
}
