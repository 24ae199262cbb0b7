/*
 * A float menu whose buttons each pass a preset count to the Init callback.
 */
using UnityEngine;
using System;

public class UI_ClassicAutoMenu : UI_FloatMenu
{
    public int[] m_AutoCount;
    public GameObject[] m_SetButton;
    public SpriteNumber[] m_SpriteNumber;
    private Action<int> d_OnSetClick;
    public void Init(Action<int> i_callback)
    {
        base.Init();
        this.d_OnSetClick = i_callback;
        for (int i = 0; i < this.m_SetButton.Length; i++)
        {
            // Copied into a per-iteration local so each click handler reports its own button's
            // count; m_AutoCount and m_SpriteNumber must be at least as long as m_SetButton.
            int _value = this.m_AutoCount[i];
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
