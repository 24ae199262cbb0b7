/*
 * Empty MonoBehaviour; its Start and Update do nothing.
 */
using UnityEngine;

/**** 收到金錢對話窗口 ****/
public class UI_CheckEarnCoin : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
