using UnityEngine;
using ZallaDexLogin;

/// <summary>One leaderboard row: rank, picture, name with title, and the compared value.</summary>
public class RankItem : MonoBehaviour
{
	public UILabel m_Rank;
	public UITexture m_Head;
	public UILabel m_PlayerName;
	public UISprite m_TitleBack;
	public UISprite m_Title;
	public UILabel m_CompareValue;
	string m_fbid;

	public void Setup(int i_rank, string i_fbid, string i_playerName, string i_titleId, string i_compareValue)
	{
		gameObject.SetActive(true);
		m_Rank.text = i_rank.ToString();
		m_PlayerName.text = i_playerName;
		m_Title.spriteName = i_titleId;
		m_TitleBack.spriteName = MjConfig.Instance.titleBack[i_titleId];
		m_CompareValue.text = i_compareValue;
		m_Head.mainTexture = null;
		// A picture that arrives after the row shows another player is dropped.
		m_fbid = i_fbid;
		if (!string.IsNullOrEmpty(i_fbid))
			GameServer.LoadFbProfilePic(i_fbid, (error, pic) => { if (m_fbid == i_fbid) OnLoadFbPicture(error, pic); });
	}

	void OnLoadFbPicture(string error, Texture2D pic)
	{
		m_Head.mainTexture = pic;
	}

	public void Disable()
	{
		gameObject.SetActive(false);
	}
}
