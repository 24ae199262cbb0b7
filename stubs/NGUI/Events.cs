// Stand-in for the NGUI UI kit: click listeners, buttons and event delegates. A tap (see the
// player) sends OnPress(true), OnPress(false) and OnClick to the object's scripts.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}
}

/// <summary>A callback, or a target script and the name of its public method to call.</summary>
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	[System.NonSerialized] Callback m_Callback;

	EventDelegate()
	{
	}

	public EventDelegate(Callback call)
	{
		m_Callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if (m_Callback != null)
		{
			m_Callback();
			return;
		}
		if (target == null || string.IsNullOrEmpty(methodName))
			return;
		MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, System.Type.EmptyTypes, null);
		if (m == null)
			Debug.LogError("Could not find method '" + methodName + "' on " + target.GetType());
		else
			m.Invoke(target, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray())
			del.Execute();
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (enabled)
			EventDelegate.Execute(onClick);
	}
}
