/*
 * Shows one achievement value from GameServer.Achieve on the attached UILabel each time the object
 * is enabled, or "0" when that entry is null.
 */
using UnityEngine;
using ZallaDexLogin;

public class AchieveLabel : MonoBehaviour
{
	public string achieve;
	
	UILabel label;
	
	void Awake()
	{
		label = GetComponent<UILabel>();
	}
	
	void OnEnable()
	{
		if(GameServer.Achieve[achieve] == null)
		{
			label.text = "0";
		}
		else
		{
			label.text = (string)GameServer.Achieve[achieve];	
		}

	}
}
