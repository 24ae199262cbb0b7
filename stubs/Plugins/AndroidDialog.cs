// Stand-in for the Android native dialog plug-in: the dialog is a GameObject with its title,
// message and yes/no buttons; a tap on a button closes it and raises ActionComplete.
using System;
using UnityEngine;

public enum AndroidDialogResult
{
	YES,
	NO,
	CLOSED
}

public class AndroidDialog : MonoBehaviour
{
	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		var go = new GameObject("AndroidDialog");
		AndroidDialog dialog = go.AddComponent<AndroidDialog>();
		dialog.Label("Title", title);
		dialog.Label("Message", message);
		dialog.Button("YesButton", yes, AndroidDialogResult.YES);
		dialog.Button("NoButton", no, AndroidDialogResult.NO);
		return dialog;
	}

	GameObject Label(string name, string text)
	{
		var go = new GameObject(name);
		go.transform.parent = transform;
		go.AddComponent<UILabel>().text = text;
		return go;
	}

	void Button(string name, string text, AndroidDialogResult result)
	{
		UIEventListener.Get(Label(name, text)).onClick = delegate
		{
			Destroy(gameObject);
			if (ActionComplete != null)
				ActionComplete(result);
		};
	}
}
