// Stand-in for the Ultimate Mobile plug-in's camera and local notifications: the screenshot save
// reports success; notifications are recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T s_Instance;

	public static T instance
	{
		get
		{
			if (s_Instance == null)
			{
				var go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				s_Instance = go.AddComponent<T>();
			}
			return s_Instance;
		}
	}
}

public class UM_ImageSaveResult
{
	public UM_ImageSaveResult(bool succeeded)
	{
		IsSucceeded = succeeded;
	}

	public bool IsSucceeded { get; private set; }
}

public class UM_Camera : SA_Singleton<UM_Camera>
{
	public event Action<UM_ImageSaveResult> OnImageSaved;

	public void SaveScreenshotToGallery()
	{
		// Nothing is captured or saved, and OnImageSaved fires before this call returns, where the
		// plug-in captures the screen and saves it to the gallery.
		Debug.Log("[UM_Camera] screenshot saved to the gallery");
		if (OnImageSaved != null)
			OnImageSaved(new UM_ImageSaveResult(true));
	}
}

public class UM_NotificationController : SA_Singleton<UM_NotificationController>
{
	public readonly List<string> scheduled = new List<string>();

	public void CancelAllLocalNotifications()
	{
		scheduled.Clear();
	}

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		scheduled.Add(title + ": " + message + " in " + seconds + " s");
		Debug.Log("[UM_Notification] " + scheduled[scheduled.Count - 1]);
		return scheduled.Count;
	}
}
