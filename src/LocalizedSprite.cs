/*
 * Switches the atlas of the UISprite on this object to match the current language, picking from
 * the UI or MJ atlas arrays held by MjGameControl.instance. It refreshes on every enable and on
 * each SettingData.onLanguageUpdate. The handler is added in Awake and removed in OnDestroy, so it
 * also runs while the object is disabled.
 */
using UnityEngine;

public class LocalizedSprite : MonoBehaviour {

    /// <summary>
    /// True selects UIAtlases and false selects MJAtlases; both arrays are indexed 0 = zh-tw, 1 =
    /// en, 2 = jp.
    /// </summary>
    public bool isUIAtlas;
    public bool pixelPerfect;

    UISprite sprite;

	// Use this for initialization
	void Awake () {
        SystemSettings.SettingData.instance.onLanguageUpdate += checkLocalization;
	}

    void OnDestroy()
    {
        SystemSettings.SettingData.instance.onLanguageUpdate -= checkLocalization;
    }
	
    void OnEnable()
    {
        checkLocalization();
    }

    void checkLocalization()
    {
        // Without the game controller there are no atlases to choose from, so nothing changes
        // until a later enable or language event.
        if (MjGameControl.instance == null)
        {
            return; 
        }
        if (sprite == null)
        {
            sprite = this.GetComponent<UISprite>();
        }
        if (SystemSettings.SettingData.instance.language == "zh-tw")
        {
            sprite.atlas = isUIAtlas ? MjGameControl.instance.UIAtlases[0] : MjGameControl.instance.MJAtlases[0];
        }
        else if (SystemSettings.SettingData.instance.language == "en")
        {
            sprite.atlas = isUIAtlas ? MjGameControl.instance.UIAtlases[1] : MjGameControl.instance.MJAtlases[1];
        }
        else if (SystemSettings.SettingData.instance.language == "jp")
        {
            sprite.atlas = isUIAtlas ? MjGameControl.instance.UIAtlases[2] : MjGameControl.instance.MJAtlases[2];
        }
        else
        {
            // Any language other than the three listed falls back to index 0, the same atlas as
            // zh-tw.
            sprite.atlas = isUIAtlas ? MjGameControl.instance.UIAtlases[0] : MjGameControl.instance.MJAtlases[0];
        }
        
        // Resizes the sprite to its native size in the atlas just chosen.
        if (pixelPerfect)
        {
            sprite.MakePixelPerfect();
        }
    }
}
