/*
 * While enabled, enlarges myButton to 1.25 and raises its depth; disabling reverses both. Awake
 * exposes defaultPortrait statically.
 */
using UnityEngine;

public class MjFriend : MonoBehaviour
{
	private static MjFriend instance;
	public static Texture DefaultPortrait {get {return instance.defaultPortrait;}}

	public UIWidget myButton;
	public Texture defaultPortrait;

	void Awake()
	{
		instance=this;
	}

	void OnEnable()
	{
		NguiUtil.TweenSize(myButton,1.25f,8);
		myButton.depth++;
	}

	void OnDisable()
	{
		NguiUtil.TweenSize(myButton,1f,8);
		myButton.depth--;
	}
}
