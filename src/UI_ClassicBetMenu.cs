/*
 * A float menu whose buttons pass bet values to the Init callback; ResetBet relabels and rebinds
 * them whenever the bet list changes.
 */
using UnityEngine;
using System;

public class UI_ClassicBetMenu : UI_FloatMenu
{
    public GameObject[] m_SetButton;
    public SpriteNumber[] m_SpriteNumber;
    private Action<int> d_OnSetClick;
    public void Init(Action<int> i_callback)
    {
        base.Init();
        this.d_OnSetClick = i_callback;
    }
    public void ResetBet(int[] i_bet)
    {
        for (int i = 0; i < this.m_SetButton.Length; i++)
        {
            // Buttons beyond the bet array are hidden.
            this.m_SetButton[i].SetActive(i < i_bet.Length);
            if (i < i_bet.Length)
            {
                // A per-iteration copy gives each handler its own value. Assigning onClick
                // replaces the earlier handler, so repeated ResetBet calls don't stack, and
                // m_SpriteNumber must be as long as m_SetButton.
                int _value = i_bet[i];
                this.m_SpriteNumber[i].SetNumber(_value.ToString());
                UIEventListener.Get(this.m_SetButton[i]).onClick = delegate(GameObject i_go)
                {
                    if (this.d_OnSetClick != null)
                    {
                        this.d_OnSetClick(_value);
                    }
                };
            }
        }

    }
}
