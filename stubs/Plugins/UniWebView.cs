// Stand-in for the UniWebView plug-in: no browser here; Load logs the URL and reports success for
// a well-formed absolute URL, failure for any other; Show and Hide log.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
	public delegate UniWebViewEdgeInsets InsetsForScreenOrientationDelegate(UniWebView webView, UniWebViewOrientation orientation);

	public event ReceivedMessageDelegate OnReceivedMessage;
	public event LoadCompleteDelegate OnLoadComplete;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
	public event InsetsForScreenOrientationDelegate InsetsForScreenOreitation;

	public bool backButtonEnable = true;
	public string url;

	public void Load()
	{
		Debug.Log("[UniWebView] load " + url);
		// OnLoadComplete is raised before Load returns, where UniWebView raises it once the page
		// has finished loading.
		if (OnLoadComplete != null)
		{
			bool valid = Uri.IsWellFormedUriString(url, UriKind.Absolute);
			OnLoadComplete(this, valid, valid ? null : "Invalid URL");
		}
	}

	public void Show(bool fade, UniWebViewTransitionEdge edge, float duration, Action finishAction)
	{
		// finishAction is never called, where UniWebView calls it when the show transition ends.
		Debug.Log("[UniWebView] show " + url);
	}

	public void Hide(bool fade, UniWebViewTransitionEdge edge, float duration, Action finishAction)
	{
		// As with Show, finishAction is ignored.
		Debug.Log("[UniWebView] hide");
	}
}

public struct UniWebViewMessage
{
	public string path;
}

public enum UniWebViewTransitionEdge
{
	None,
	Top,
	Left,
	Bottom,
	Right
}

public enum UniWebViewOrientation
{
	Portrait,
	LandScape
}

public class UniWebViewEdgeInsets
{
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}
}
