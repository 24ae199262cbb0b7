/*
 * Updates the main slot panel's bet, line, auto and spin widgets. The three setters swap button
 * and caption sprite names by state. They choose the caption with an _EN suffix when the saved
 * language is "en" and the plain one otherwise. A missing UISprite component or caption sprite is
 * skipped rather than failing. SetFreeCount and SetSpinBtn both write the spin button, so
 * whichever runs last decides its look.
 */
using UnityEngine;

public class UI_ClassicMain : MonoBehaviour
{
    /// <summary>
    /// 押
    /// </summary>
    public SpriteNumber m_TotalBet;
    /// <summary>
    /// 得點
    /// </summary>
    public SpriteNumber m_EarnMoney;
    /// <summary>
    /// 卡牌按鈕
    /// </summary>
    public GameObject m_TableButton;
    /// <summary>
    /// 玩法按鈕
    /// </summary>
    public GameObject m_LineButton;
    /// <summary>
    /// 玩法線數
    /// </summary>
    public SpriteNumber m_LineCount;
    /// <summary>
    /// 押注按鈕
    /// </summary>
    public GameObject m_BetButton;
    /// <summary>
    /// 元ベット
    /// </summary>
    public SpriteNumber m_SingleBet;
    /// <summary>
    /// 自動按鈕
    /// </summary>
    public GameObject m_AutoButton;
    /// <summary>
    /// 自動數
    /// </summary>
    public SpriteNumber m_AutoCount;
    /// <summary>
    /// 自動按鈕文字
    /// </summary>
    public UISprite m_AutoTxt;
    /// <summary>
    /// 選牌按鈕
    /// </summary>
    public GameObject m_SpinButton;
    /// <summary>
    /// Free數
    /// </summary>
    public SpriteNumber m_FreeCount;
    /// <summary>
    /// 選牌按鈕文字
    /// </summary>
    public UISprite m_SpinTxt;
    /// <summary>
    /// 設定自動數
    /// </summary>
    public void SetAutoCount(int i_value)
    {
        // A positive count shows the number with the On sprites; zero or a negative count hides
        // the number and shows the Off sprites.
        if (i_value > 0)
        {
            this.m_AutoCount.gameObject.SetActive(true);
            this.m_AutoCount.SetNumber(i_value.ToString());
            UISprite sprite = m_AutoButton.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = "AutoSpinBtn_On";
            }
            // The language is read on every call, so a changed setting shows on the next state
            // update.
            if (SystemSettings.SettingData.instance.language == "en")
            {
                if (m_AutoTxt != null)
                {
                    m_AutoTxt.spriteName = "AutoSpinTxt_On_EN";
                }

            }
            else
            {
                if (m_AutoTxt != null)
                {
                    m_AutoTxt.spriteName = "AutoSpinTxt_On";
                }
            }
        }
        else
        {
            this.m_AutoCount.gameObject.SetActive(false);
            UISprite sprite = m_AutoButton.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = "AutoSpinBtn_Off";
            }
            if (SystemSettings.SettingData.instance.language == "en")
            {
                if (m_AutoTxt != null)
                {
                    m_AutoTxt.spriteName = "AutoSpinTxt_Off_EN";
                }

            }
            else
            {
                if (m_AutoTxt != null)
                {
                    m_AutoTxt.spriteName = "AutoSpinTxt_Off";
                }
            }
        }
    }
    /// <summary>
    /// 設定Free數
    /// </summary>
    public void SetFreeCount(int i_value, bool i_mode)
    {
        // Free mode with a count of zero or more shows the count and the Free sprites, so (0,
        // true) displays 0. Leaving free mode with a count of zero or less only hides the count
        // and leaves the spin sprites to SetSpinBtn.
        if (i_value >= 0 && i_mode)
        {
            this.m_FreeCount.gameObject.SetActive(true);
            this.m_FreeCount.SetNumber(i_value.ToString());
            UISprite sprite = m_SpinButton.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = "SpinBtn_Free";
            }
            if (SystemSettings.SettingData.instance.language == "en")
            {
                if (m_SpinTxt != null)
                {
                    m_SpinTxt.spriteName = "SpinTxt_Free_EN";
                }

            }
            else
            {
                if (m_SpinTxt != null)
                {
                    m_SpinTxt.spriteName = "SpinTxt_Free";
                }
            }
        }
        else if (i_value <= 0 && !i_mode)
        {
            this.m_FreeCount.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 設定轉輪按鈕
    /// </summary>
    public void SetSpinBtn(bool i_isOn)
    {
        // Only sprite names change here; the button's GameObject and click handling are left
        // alone.
        if (i_isOn)
        {
            UISprite sprite = m_SpinButton.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = "SpinBtn_On";
            }
            if (SystemSettings.SettingData.instance.language == "en")
            {
                if (m_SpinTxt != null)
                {
                    m_SpinTxt.spriteName = "SpinTxt_On_EN";
                }

            }
            else
            {
                if (m_SpinTxt != null)
                {
                    m_SpinTxt.spriteName = "SpinTxt_On";
                }
            }

        }
        else
        {
            UISprite sprite = m_SpinButton.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = "SpinBtn_Off";
            }

            if (SystemSettings.SettingData.instance.language == "en")
            {
                if (m_SpinTxt != null)
                {
                    m_SpinTxt.spriteName = "SpinTxt_Off_EN";
                }

            }
            else
            {
                if (m_SpinTxt != null)
                {
                    m_SpinTxt.spriteName = "SpinTxt_Off";
                }
            }
        }
    }
}
