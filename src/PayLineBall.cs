/*
 * Switches a pay-line marker between lit and unlit sprites and starts or hides its drawn line to
 * match, with context-menu helpers calling SetLight.
 */
using UnityEngine;

public class PayLineBall : MonoBehaviour
{
    public string m_OnBG;
    public string m_OffBG;
    public string m_OnHeadTxt;
    public string m_OffHeadTxt;

    public string m_NumText;
    public AltalixDrawLine m_DrawLine;
    public  UISprite[] m_Number;


    public void SetLight(bool i_isLight)
    {
        if (i_isLight == true)
        {
            // An empty background name leaves the current sprite unchanged.
            if (!string.IsNullOrEmpty(m_OnBG))
            {
                GetComponent<UISprite>().spriteName = m_OnBG;
            }
            for (int i = 0; i < m_Number.Length; i++)
            {
                // Each number sprite takes the prefix plus the m_NumText character at its index,
                // so m_NumText needs at least as many characters as m_Number has entries.
                m_Number[i].spriteName = m_OnHeadTxt + m_NumText[i];
            }
            // Lighting restarts the line animation from its first point.
            m_DrawLine.StartDraw();
        }
        else
        {
            if (!string.IsNullOrEmpty(m_OffBG))
            {
                GetComponent<UISprite>().spriteName = m_OffBG;
            }
            for (int i = 0; i < m_Number.Length; i++)
            {
                m_Number[i].spriteName = m_OffHeadTxt + m_NumText[i];
            }
            m_DrawLine.CloseLine();
            
        }
    }

    [ContextMenu("On")]
    void On()
    {
        SetLight(true);
    }
    [ContextMenu("Off")]
    void Off()
    {
        SetLight(false);
    }

}
