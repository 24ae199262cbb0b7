/*
 * Each time the object is enabled, fades and scales its SpriteRenderer over duration seconds,
 * sampling both curves at timer/duration; scale multiplies the Awake-time scale, and updates stop
 * once timer reaches duration.
 */
using UnityEngine;

public class SpriteGFX : MBehaviour {
	
	public AnimationCurve alphaCurve;
	public AnimationCurve scaleCurve;

	public float duration = 1f; 

	public bool ignoreTimeScale;	

	SpriteRenderer sprite;
	
	Vector3 startSize;
	
	float inverse;
	float timer;

	void Awake () 
	{
		sprite = GetComponent<SpriteRenderer>();

		startSize = transform.localScale;

		inverse = 1f/duration;
	}

	void OnEnable()	
	{
		timer = 0;	
	}

	// Update is called once per frame
	void Update () 
	{		
		if (timer >= duration)				
			return;			

		timer += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

		sprite.color = new Color(1,1,1, alphaCurve.Evaluate(timer*inverse));

		transform.localScale = startSize * scaleCurve.Evaluate(timer*inverse);
	}
}
