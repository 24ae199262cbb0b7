/*
 * In Awake, fills each DailyItem's count label from the GameServer.CheckinList entry at the same
 * index. Amounts below 2 show nothing; others get thousands separators.
 */
using UnityEngine;
using ZallaDexLogin;

public class UI_DailyMenu : UI_FloatMenu
{
	public DailyItem[] m_Item;
	
	void Awake()
	{
		for(int i=0; i<m_Item.Length; i++)
		{
			if(GameServer.CheckinList[i].amount < 2)
			{
				m_Item[i].m_Count.text = string.Empty;
				
			}else if(GameServer.CheckinList[i].rewardType == 0 &&
			   GameServer.CheckinList[i].rewardEnum == 0)
			{
				m_Item[i].m_Count.text = GameServer.CheckinList[i].amount.ToString("N0");
                
            }else{
				m_Item[i].m_Count.text = GameServer.CheckinList[i].amount.ToString("N0");
            }
		}
	}
}
