/*
 * Drives one main hall stage button. Setup fills the value labels, the optional requirement
 * labels, the grey tint and a stage number built from sprites. A press released without a drag
 * calls d_OnItemClick with the stage index. The number uses a four-sprite layout, or a
 * three-sprite layout when the language is English, and 20 is drawn from fixed sprites in both.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class MainHallButton : MBehaviour
{
	public GameObject m_CoinUp;
	public GameObject m_ExpUp;
	public UITexture buttonTexture;
	public UILabel m_TaiValue;
	public UILabel m_DeValue;
	public UILabel m_Condition;
	public UILabel m_needCoin;
	public GameObject grey;
	public System.Action<int> d_OnItemClick;

    public UISprite[] tw_word = new UISprite[4];
    public UISprite[] en_word = new UISprite[3];
    private UISprite[] m_word = new UISprite[4];
    private static string[] numSprite = new string[] { "PICCmn08j", "PICCmn08a", "PICCmn08b", "PICCmn08c", "PICCmn08d", "PICCmn08e", "PICCmn08f", "PICCmn08g", "PICCmn08h", "PICCmn08i" };


    private string m_Key;
	private bool active;
	private bool isDragged;
	private int stage;

    /// <summary>
    /// Chooses the sprite set for the current language and shows only that set's parent, so m_word
    /// holds four entries outside English and three in English.
    /// </summary>
    private void UpdateLocalized()
    {
        m_word = (SystemSettings.SettingData.instance.language == "en") ? en_word : tw_word;
        tw_word[0].transform.parent.gameObject.SetActive(SystemSettings.SettingData.instance.language != "en");
        en_word[0].transform.parent.gameObject.SetActive(SystemSettings.SettingData.instance.language == "en");
    }
    public void Setup(int i_Tai,int i_De,string i_Condition,string i_needCoin ,int i_Stage,string i_key,bool _active)
    {
        active = _active;
		m_Key=i_key;
		stage=i_Stage;
        UpdateLocalized();
        grey.SetActive (false);
		buttonTexture.color=active ? Color.white : Color.grey;
		m_TaiValue.text = StringFunction.MjCoinString (i_Tai);
		m_DeValue.text = StringFunction.MjCoinString (i_De);
		
		// A null condition means the stage is open, so both requirement labels are hidden.
		if (i_Condition != null)
		{
			m_Condition.text = i_Condition;
			m_needCoin.text = i_needCoin;
			m_Condition.SetActive(true);
			m_needCoin.SetActive(true);
		}
		else
		{
			m_Condition.SetActive(false);
			m_needCoin.SetActive(false);
		}

		// Stage indices start at 0, so index 13 is drawn as 14.
		SetStageWord (i_Stage + 1);

		for (int i = 0; i < m_word.Length; i++)
			m_word [i].color=active ? Color.white : Color.grey;
	}

    /// <summary>
    /// Splits the number into tens and units, e.g. 14 gives tens 1 and units 4.
    /// </summary>
    private void SetStageWord(int i_num)
    {
		int tens = i_num / 10;
		int units = i_num % 10;
        if (SystemSettings.SettingData.instance.language == "en")
        {
            SetStageWordEn(i_num, tens, units);
            return;
        }
        // For 20, all four slots get fixed sprites, and the third slot changes for Japanese.
        if (i_num == 20)
        {
            m_word[1].gameObject.SetActive(true);
            m_word[0].transform.localPosition = Vector3.right * -96f;
            m_word[3].transform.localPosition = Vector3.right * 96f;
            m_word[1].transform.localPosition = new Vector3(-32f, 0f, 0f);
            m_word[2].transform.localPosition = new Vector3(32f, 0f, 0f);
            m_word[0].spriteName = "PICCmn09e";
            m_word[1].spriteName = "PICCmn09f";
            m_word[2].spriteName = (SystemSettings.SettingData.instance.language == "jp") ? "PICCmn09c" : "PICCmn09b";
            m_word[3].spriteName = "PICCmn09g";
            for (int k = 0; k < m_word.Length; k++)
            {
                m_word[k].MakePixelPerfect();
            }
            return;
        }
        m_word[0].spriteName = "PICCmn09a";
        m_word[3].spriteName = "PICCmn09b";
        // Above 10, four slots sit at 96 and 32 units from centre. Up to 10, the tens slot is
        // hidden and the others move in to 68 units and the centre.
        if (i_num > 10)
        {
            m_word[1].gameObject.SetActive(true);
			m_word[0].transform.localPosition = Vector3.right * -96f;
			m_word[3].transform.localPosition = Vector3.right * 96f;
            m_word[1].transform.localPosition = new Vector3(-32f, 0f, 0f);
            m_word[2].transform.localPosition = new Vector3(32f, 0f, 0f);
        }
        else
        {
            m_word[1].gameObject.SetActive(false);
			m_word[0].transform.localPosition=Vector3.right*-68f;
			m_word[3].transform.localPosition=Vector3.right*68f;
            m_word[2].transform.localPosition = Vector3.zero;
        }
		m_word[1].spriteName=numSprite[tens];
		// A tens digit of 1 uses the zero-index sprite, so 14 shows numSprite[0] then
		// numSprite[4].
		if (tens == 1)
			m_word[1].spriteName=numSprite[0];
		// For 10 the tens slot is hidden and units is 0, so the middle slot shows numSprite[0].
		m_word[2].spriteName=numSprite[units];

		for (int i=0; i<m_word.Length; i++)
			m_word[i].MakePixelPerfect();
    }

    private void SetStageWordEn(int i_num, int tens, int units)
    {
        // In English, 20 shows only the middle slot, centred, with a fixed sprite.
        if (i_num == 20)
        {
            m_word[0].gameObject.SetActive(false);
            m_word[1].gameObject.SetActive(true);
            m_word[2].gameObject.SetActive(false);
            m_word[1].spriteName = "PICCmn09f";
            m_word[1].transform.localPosition = Vector3.zero;
            for (int k = 0; k < m_word.Length; k++)
            {
                m_word[k].MakePixelPerfect();
            }
            return;
        }
        m_word[0].gameObject.SetActive(true);
        m_word[0].spriteName = "PICCmn09b";
        m_word[2].gameObject.SetActive(true);
        // Above 10, the tens digit sits at 70 and the units at 117. Otherwise the units moves to
        // 94.
        if (i_num > 10)
        {
            m_word[1].gameObject.SetActive(true);
			m_word[0].transform.localPosition=Vector3.right*-51f;
			m_word[1].transform.localPosition=new Vector3(70f,0f,0f);
			m_word[2].transform.localPosition=new Vector3(117f,0f,0f);

        }
        else
        {
            m_word[1].gameObject.SetActive(false);
            m_word[0].transform.localPosition = Vector3.right * -51f;
            m_word[2].transform.localPosition = new Vector3(94f, 0f, 0f);
        }

        // Unlike the other layout, a tens digit of 1 keeps numSprite[1] here.
        m_word[1].spriteName = numSprite[tens];
        m_word[2].spriteName = numSprite[units];
        for (int j = 0; j < m_word.Length; j++)
        {
            m_word[j].MakePixelPerfect();
        }
    }

	/// <summary>
	/// Any drag during a press marks it, so the release is not taken as a click.
	/// </summary>
	void OnDrag(Vector2 delta)
	{
		isDragged=true;

	}

	/// <summary>
	/// Inactive buttons ignore presses. Pressing down clears the drag flag, so only a drag within
	/// this press can cancel the click.
	/// </summary>
	void OnPress(bool pressed)
	{
		if (!active)
			return;

		if (pressed)
		{

			isDragged=false;
		}
		else
		{
			if (isDragged)
				return;
            MasterAudio.PlaySoundAndForget("Click");
            if (d_OnItemClick != null)
				d_OnItemClick.Invoke (this.stage);
		}
	}
}
