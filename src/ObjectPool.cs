using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out pooled objects by key and takes released ones back for reuse. The pool and what it
/// holds last across scene loads. Prefabs are art, so a new pooled object is a blank one holding
/// the requested behaviour.
/// </summary>
public class ObjectPool : MonoBehaviour
{
	static ObjectPool _instance;

	Dictionary<string, string> m_Prefabs = new Dictionary<string, string>();
	Dictionary<string, Stack<MBehaviour>> m_Free = new Dictionary<string, Stack<MBehaviour>>();
	Dictionary<MBehaviour, string> m_Keys = new Dictionary<MBehaviour, string>();

	public static ObjectPool instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("ObjectPool");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<ObjectPool>();
			}
			return _instance;
		}
	}

	/// <summary>Registers the prefab at folder + name under the key name.</summary>
	public void RegisterObj<T>(string name, string folder) where T : MBehaviour
	{
		m_Prefabs[name] = folder + name;
	}

	/// <summary>An active object holding T: a released one when there is one, else a new one.</summary>
	public T GetObj<T>(string key) where T : MBehaviour
	{
		if (!m_Prefabs.ContainsKey(key))
		{
			Debug.LogError("ObjectPool: nothing registered as " + key);
			return null;
		}
		Stack<MBehaviour> free;
		MBehaviour obj = null;
		while (obj == null && m_Free.TryGetValue(key, out free) && free.Count > 0)
			obj = free.Pop();
		if (obj == null)
		{
			GameObject go = new GameObject(key);
			DontDestroyOnLoad(go);
			obj = go.AddComponent<T>();
			m_Keys[obj] = key;
		}
		obj.gameObject.SetActive(true);
		return (T)obj;
	}

	public void Release(MBehaviour obj)
	{
		obj.gameObject.SetActive(false);
		string key;
		if (!m_Keys.TryGetValue(obj, out key))
			return;
		if (!m_Free.ContainsKey(key))
			m_Free[key] = new Stack<MBehaviour>();
		m_Free[key].Push(obj);
	}
}
