/*
 * Trades gems for coins through the game server. A released press checks the local gem balance
 * first, then asks the server to exchange, and the callback updates the local save only when the
 * server reports no error.
 */
using UnityEngine;

public class BuyCoinBut : MonoBehaviour
{
	public int gemCost;

	[HideInInspector] public UISprite mySprite;
	static BuyCoinBut lastButt;
	
	public UILabel gemCosttext;

	// Use this for initialization
	public void Start ()
	{
		mySprite = GetComponent<UISprite> ();
		gemCosttext.text = gemCost.ToString();
	}

	public void OnTransactionCompleted (string error, string message)
	{
		LoadScreen.instance.Hide (0);
		if (error == null) {
			MjSave.pay (new ItemCost (InGameCurrency.gem, gemCost));
			// message carries the number of coins granted; int.Parse throws if it is not an
			// integer string.
			MjSave.earnCurrency (InGameCurrency.coin, int.Parse (message));
			UI_FloatMessage.OpenUI (TextLocalization.Language.text ("earn") + message + TextLocalization.Language.text ("coin"));
		}
	
	}

	

	public void OnPress (bool pressed)
	{
		if (pressed) {
			return;
		}
		lastButt = this;

		LoadScreen.Show (0);

		if (MjSave.instance.gem < gemCost) {
			LoadScreen.instance.Hide (0);
			UI_FloatMessage.OpenUI (TextLocalization.Language.text ("buyfail"));
		} else {

			ZallaDexLogin.GameServer.currencyExchange ("gem", "coin", gemCost, OnTransactionCompleted);

		}


	}
}
