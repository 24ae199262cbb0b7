/*
 * Friend panel that exposes scene references for searching, listing and answering friend requests,
 * and fills the player summary fields. Each list pairs a LoopScroll with an item array. The
 * methods here only write counts and profile values into labels.
 */
using UnityEngine;

public class UI_FriendMenu : UI_FloatMenu 
{
	public UILabel m_FriendCount;
	//顯示數量of存在好友
	public GameObject m_JumpToSeachButton;
	public UIInput m_SeachInput;
	public GameObject m_NormalSeachButton;
	public GameObject m_ExSeachButton;
	public GameObject m_ExistFriendPage;
	public GameObject m_NoFriendPage;
	public GameObject m_RequireFriendPage;
	public GameObject m_NoRequirePage;
	public GameObject m_ResponseFriendPage;
	public GameObject m_NoResponsePage;
	public GameObject m_FbInviteButton;
	public GameObject m_FbShareButton;

	public LoopScroll m_ExistLoopScroll;
	public FriendExistItem[] m_ExistItem;
	//指向Prefab
	public LoopScroll m_SearchLoopScroll;
	public FriendSearchItem[] m_SearchItem;
	//指向Prefab
	public LoopScroll m_RequireLoopScroll;
	public FriendRequireItem[] m_RequireItem;
	//指向Prefab
	public LoopScroll m_ResponseLoopScroll;
	public FriendResponseItem[] m_ResponseItem;
	//指向Prefab
	public UILabel m_PlayerName;
	public SpriteNumber m_PlayerLevel;
	public UITexture m_Playerhead;
	public UILabel m_TotalEarn;
	public UILabel m_MaxEarn;

	public void SetFriendCount(int i_count)
	{
		m_FriendCount.text = i_count.ToString();
	}
	
	public void SetPlayerAll(string i_name,Texture i_head,int i_level,long i_totalearn,long i_maxearn)
	{
		m_PlayerName.text = i_name;
		// A null head texture keeps whatever image the texture already shows rather than clearing
		// it.
		if(i_head!=null)
		{
			m_Playerhead.mainTexture = i_head;
		}
		// The level goes to SpriteNumber as a string of digits, while the earnings are written as
		// plain ToString text without grouping.
		m_PlayerLevel.SetNumber(i_level.ToString());
		m_TotalEarn.text = i_totalearn.ToString();
		m_MaxEarn.text = i_maxearn.ToString();
	}
}
