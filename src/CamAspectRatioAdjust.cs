using UnityEngine;

// The purpose of this script is to runtime optimze positions of the objects relative to thier parent CAM object
public class CamAspectRatioAdjust : MonoBehaviour {

	/// <summary>
	/// Static, so the first instance's orientation decides the fix for all later instances.
	/// </summary>
	private static bool init = false;
	private static bool needFix = false;

	public enum orientationType
	{
		vertical, horizontal
	};

	public orientationType orientation;

	// run-time initialization
	private static float fixRate = 1f;
	private static void initialize(orientationType orient)
	{
		float aspectRate = (float)Screen.width / (float)Screen.height;
		// For horizontal, height acts as width, so the ratio is inverted.
		if (orient == orientationType.horizontal)
		{   // your camera is facing the sky
			// your height is your relative 'width'
			aspectRate = 1f / aspectRate;
		}
		// your game only support 16:9 or wider aspect ratio, below that we need to make some adjust
		if (aspectRate > 0.563f) //0.563 = 9 / 16
		{
			needFix = true;
			// your game takes fullscreen horizontally at max, 
			// therefore 16/9 serves as fixRate = 1
			fixRate = aspectRate / (0.5625f);//16f/9f
		}
		init = true;
	}

	void Start()
	{
		if (!init)
		{
			initialize(this.orientation);
		}
		if (needFix)
		{
			// Scales the position relative to the parent, so objects move outward on narrower
			// screens.
			transform.localPosition *= fixRate;
		}
	}

}
