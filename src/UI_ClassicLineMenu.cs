/*
 * A float menu whose buttons each pass a preset line count to the Init callback.
 */
using UnityEngine;
using System;

public class UI_ClassicLineMenu : UI_FloatMenu
{
    public int[] m_LineCount;
    public GameObject[] m_SetButton;
    public SpriteNumber[] m_SpriteNumber;
    private Action<int> d_OnSetClick;
    public void Init(Action<int> i_callback)
    {
        base.Init();
        this.d_OnSetClick = i_callback;
        for (int i = 0; i < this.m_SetButton.Length; i++)
        {
            // Copied into a per-iteration local so each handler reports its own button's value;
            // m_LineCount and m_SpriteNumber need at least as many entries as m_SetButton.
            int _value = this.m_LineCount[i];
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
