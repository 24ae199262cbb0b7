/*
 * Keeps a UILabel's text and an optional UISprite's sprite name in the current language. It
 * refreshes in Awake and on Language.OnLanguageUpdate, and it refreshes the label alone on each
 * enable.
 */
using UnityEngine;

namespace TextLocalization
{
	public class LocalizedLabel : MonoBehaviour
	{
		/// <summary>
		/// The localization key passed to Language.text, not the displayed text.
		/// </summary>
		public string Text;
		
        UILabel label;
        UISprite showUISprite;
        public UISprite twUISprite;
        public UISprite engUISprite;

        /// <summary>
        /// Replaces the key and refreshes at once.
        /// </summary>
        public void changeText(string text)
        {
            Text = text;
            UpdateLocalized();
        }

		void Awake()
		{
            label = this.GetComponent<UILabel>();
            showUISprite = this.GetComponent<UISprite>();
			Language.OnLanguageUpdate += UpdateLocalized;
			UpdateLocalized();
		}

        void OnEnable()
        {
            if (label != null)
            {
                label.text = Language.text(Text);
            }
        }

		void OnDestroy()
		{
			Language.OnLanguageUpdate -= UpdateLocalized;
		}
		
		void UpdateLocalized()
		{
            if (label != null)
            {
                label.text = Language.text(Text);
            }
            if(showUISprite != null)
            {
                // English uses engUISprite when it is set. Every other case, including English
                // without it, uses twUISprite, which must then be assigned.
                if(SystemSettings.SettingData.instance.language == "en" && engUISprite != null)
                {
                    showUISprite.spriteName = engUISprite.spriteName;
                }
                else
                {
                    showUISprite.spriteName = twUISprite.spriteName;
                }
            }
		}
	}
}
