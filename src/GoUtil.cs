using System;
using System.Collections;
using UnityEngine;

/// <summary>Helpers for showing and hiding objects, and for running a callback later.</summary>
public static class GoUtil
{
	public static void SetActive(GameObject[] objects, bool active)
	{
		foreach (GameObject go in objects)
			go.SetActive(active);
	}

	public static void SetActive<T>(T[] components, bool active) where T : Component
	{
		foreach (T c in components)
			c.gameObject.SetActive(active);
	}

	/// <summary>Shows or hides a component's object, as for labels and sprites.</summary>
	public static void SetActive(this Component component, bool active)
	{
		component.gameObject.SetActive(active);
	}

	/// <summary>Calls back after the delay, in game time or, when realtime, in unscaled time.</summary>
	public static void Delay(Action callback, float seconds, bool realtime)
	{
		Runner.instance.StartCoroutine(Wait(callback, seconds, realtime));
	}

	static IEnumerator Wait(Action callback, float seconds, bool realtime)
	{
		float end = (realtime ? Time.unscaledTime : Time.time) + seconds;
		while ((realtime ? Time.unscaledTime : Time.time) < end)
			yield return null;
		callback();
	}

	/// <summary>Runs Delay's coroutines for code that has no behaviour of its own.</summary>
	class Runner : MonoBehaviour
	{
		static Runner _instance;

		public static Runner instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject go = new GameObject("GoUtil");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<Runner>();
				}
				return _instance;
			}
		}
	}
}
