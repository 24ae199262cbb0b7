// Stand-in for the Tapjoy offerwall button: it keeps the reward and close callbacks; no offerwall
// is shown here.
using System;
using UnityEngine;

public class OfferwallButton : MonoBehaviour
{
	static Action<int> s_OnGem;
	static Action s_OnClosed;

	public static void SetGemCallback(Action<int> callback)
	{
		s_OnGem = callback;
	}

	public static void SetTapjoyCallback(Action callback)
	{
		s_OnClosed = callback;
	}

	public static void PreloadTapjoy()
	{
	}
}
