/*
 * Swaps the sprite of the SpriteRenderer on this object to the entry of sprites that matches the
 * current language. It refreshes on Start, on every enable and on each
 * SettingData.onLanguageUpdate.
 */
using UnityEngine;

public class LocalizedSpriteRender : MonoBehaviour {

    /// <summary>
    /// Index 1 is used for en, and index 0 for zh-tw and for every other language, so jp also shows
    /// entry 0.
    /// </summary>
    public Sprite[] sprites;
    public bool pixelPerfect;

    SpriteRenderer renderer;

    // Use this for initialization
    void Start()
    {
        checkLocalization();
        SystemSettings.SettingData.instance.onLanguageUpdate += checkLocalization;
    }

    void OnDestroy()
    {
        SystemSettings.SettingData.instance.onLanguageUpdate -= checkLocalization;
    }

    void Update()
    {

    }

    void OnEnable()
    {
        checkLocalization();
    }

    void checkLocalization()
    {
        if (MjGameControl.instance == null)
        {
            return;
        }
        if (renderer == null)
        {
            renderer = this.GetComponent<SpriteRenderer>();
        }
        if (SystemSettings.SettingData.instance.language == "zh-tw")
        {
            renderer.sprite = sprites[0];
        }
        else if (SystemSettings.SettingData.instance.language == "en")
        {
            renderer.sprite = sprites[1];
        }
        else
        {
            renderer.sprite = sprites[0];
        }
    }
}
