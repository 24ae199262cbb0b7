/*
 * Keeps a single UniWebView, created on first use of instance, that opens pages full screen over
 * the load screen. Load shows the load screen and starts the request. The view's events then show
 * the page when loading succeeds, or hide the view and the load screen when the page sends "close"
 * or the view asks to close.
 */
using System;
using UnityEngine;

public class SharedWebView{
		private static bool toInit = true;
		private static SharedWebView _instance;
		private UniWebView webview;

	
		public SharedWebView(){
				GameObject web = new GameObject();
				webview = web.AddComponent<UniWebView>();
				webview.OnReceivedMessage += OnReceivedMessage;
				webview.OnLoadComplete += OnLoadComplete;
				webview.OnWebViewShouldClose += OnWebViewShouldClose;
				webview.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
				webview.InsetsForScreenOreitation += InsetsForScreenOreitation;
				webview.backButtonEnable = false;
		}
		
		public static SharedWebView instance{
				get{
						if(toInit){
								_instance = new SharedWebView();
								toInit = false; 
						}
					
					return _instance;
				}
		}

		/// <summary>
		/// The load screen stays up until the page sends "close" or the view is closed; a failed load
		/// hides it.
		/// </summary>
		public void Load( string url ){
				LoadScreen.Show(0);
				webview.url = url; 
				webview.Load();
		}

        void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
        {
                if (success)
                {
                        webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
                }
                else
                {
                        LoadScreen.instance.Hide(0);
                }
        }

	
	void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
		if(string.Equals(message.path,  "close"))
		{
				webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
				LoadScreen.instance.Hide(0);	
		}
	}
	
	void OnEvalJavaScriptFinished(UniWebView webView, string result) {
		
	}
	
	bool OnWebViewShouldClose(UniWebView webView){
		webview.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
		LoadScreen.instance.Hide(0);
		// Returning false keeps the view alive after hiding it, so the shared instance can load
		// later pages.
		return false;
	}
	
	UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation) { 
			// Zero insets let the view cover the whole screen in every orientation.
			return new UniWebViewEdgeInsets(0, 0, 0, 0); 
		} 
}
