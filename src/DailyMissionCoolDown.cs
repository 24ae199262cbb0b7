/*
 * Shows in a UILabel how long remains until the next daily reset at 02:00 server time, refreshed
 * once a second. OnEnable starts the coroutine and OnDisable stops it, so the label only updates
 * while the object is active. English shows the raw TimeSpan; other languages build localized
 * hour, minute and second parts.
 */
using UnityEngine;
using System.Collections;
using System;
using TextLocalization;

public class DailyMissionCoolDown : MonoBehaviour {

	public UILabel m_TimeText;
	string m_NowTimeText;
	Coroutine m_CoolTimeRoutine;

	// Use this for initialization
	void Start () {

		m_TimeText.text = string.Empty;
	}

	void OnEnable()
	{
		m_CoolTimeRoutine = StartCoroutine (CheckCoolTime());
	}
	
	void OnDisable()
	{
		if (m_CoolTimeRoutine != null)
		{
			StopCoroutine (m_CoolTimeRoutine);
			m_CoolTimeRoutine = null;
		}
	}
	
	IEnumerator CheckCoolTime()
	{
		while(true)
		{
			m_NowTimeText = ZallaDexLogin.GameServer.ServerTime.ToString ();

			// The reset falls at 02:00 of the server's day.
			DateTime checkTime = ZallaDexLogin.GameServer.ServerTime.Date;
		
			checkTime = checkTime.AddHours (2);

			// Once past 02:00 today, the target is 02:00 tomorrow; for example, at 15:30 the
			// countdown becomes 10:30:00.
			if(ZallaDexLogin.GameServer.ServerTime > checkTime)
			{
				checkTime = checkTime.AddHours(24);
			}

			string updateTime = checkTime.ToString();
			
			// Both times pass through default DateTime.ToString, which drops fractions of a
			// second, so the countdown shows whole seconds.
			DateTime now = Convert.ToDateTime(m_NowTimeText);
			DateTime reset = Convert.ToDateTime(updateTime);
			TimeSpan coolDown = reset.Subtract(now);
			
			if(SystemSettings.SettingData.instance.language == "en")
			{
				m_TimeText.text = Language.text("questDailyCoolDown") + coolDown;
			}else{
				m_TimeText.text =  Language.text("questDailyCoolDown")+ coolDown.Hours.ToString("00") + Language.text("hour") + " " + coolDown.Minutes.ToString("00")
					+ Language.text("minute")+" "+ coolDown.Seconds.ToString("00") + Language.text("sec") + Language.text("questDailyCoolDown02");
			}
			
			yield return new WaitForSeconds(1f);
		}
	}
}
