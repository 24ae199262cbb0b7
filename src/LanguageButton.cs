using UnityEngine;
using DarkTonic.MasterAudio;

public class LanguageButton : MonoBehaviour {
	public string lang;
	UISprite mySprite;
	// Use this for initialization
	void Start () {
		mySprite = this.GetComponent<UISprite>();
	}
	
	void OnPress(bool pressed){
		if(pressed){
			mySprite.color = Color.grey;
		}else{
			MasterAudio.PlaySoundAndForget("Click");
            // The parent must carry a SysSettingBar. The language applies on release.
            transform.parent.GetComponent<SysSettingBar>().chooseLanguage(lang);

        }
	}
}
