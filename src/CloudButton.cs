/*
 * Greys the attached UISprite on press and plays the "Click" sound through MasterAudio on release;
 * Start caches the sprite first.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class CloudButton : MonoBehaviour {
	public bool on = false;
	UISprite mySprite;
	// Use this for initialization
	void Start () {
		mySprite = this.GetComponent<UISprite>();
	}
	
	void OnPress(bool pressed){
		if(pressed){
			mySprite.color = Color.grey;
		}
        else{
			MasterAudio.PlaySoundAndForget("Click");
		}
	}
}
