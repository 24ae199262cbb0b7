/*
 * Lobby header showing the player's avatar, name, level, currency and navigation buttons. Its show
 * and hide methods toggle paired objects, so exactly one object of each pair stays visible.
 */
using UnityEngine;
using Tapjoy;

public class UI_LobbyPlayer : MonoBehaviour 
{
	public UITexture m_HeadTexture;
	public UILabel m_PlayerName;
	public UILabel m_PlayerLevel;
	public SpriteNumber m_Coin;
	public SpriteNumber m_Stone;
	public Texture m_DefaultAvatar;
	public GameObject m_AccInfoButton;
	public GameObject m_StoneButton;
	public GameObject m_ShopButton;
	public GameObject m_MissionButton;
	public GameObject m_MailButton;
	public GameObject m_SettingButton;
	public GameObject m_FriendButton;
	public GameObject m_LobbyButton;
	public GameObject m_MailNoReadMark;

	public GameObject m_TitleLogo;
	public GameObject m_TitleJackPot;
	public SpriteNumber m_jackpot;

	public void OpenUI()
	{
		this.gameObject.SetActive(true);
	}
	
	public void CloseUI()
	{
		this.gameObject.SetActive(false);
	}

	public void SetLevel(string i_level)
	{
		m_PlayerLevel.text = "Lv "+i_level;
	}

	public void ChangeButton(bool i_isGame)
	{
		// Inside a game the lobby button replaces the friend button, and outside a game the
		// reverse.
		m_LobbyButton.SetActive(i_isGame);
		m_FriendButton.SetActive(!i_isGame);
	}

	public void SetHead(string i_fbid)
	{
		Texture pic = null;
		// The shared profile picture is used only when it exists and the id is non-empty;
		// otherwise the default avatar is shown. The id only gates this choice and is not used to
		// load anything.
		if(ZallaDexLogin.GameServer.ProfilePic!=null&&i_fbid!=string.Empty&&i_fbid!=null)
		{
			pic = ZallaDexLogin.GameServer.ProfilePic;
			m_HeadTexture.mainTexture = pic;
		}
		else
		{
			m_HeadTexture.mainTexture = m_DefaultAvatar;
		}
	}

	public void SetTitle(bool i_show)
	{
		m_TitleLogo.SetActive(i_show);
		m_TitleJackPot.SetActive(!i_show);
	}
}
