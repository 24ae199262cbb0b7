/*
 * Shows the store price for one SKU and starts an in-app purchase of it when the button is
 * released.
 */
using UnityEngine;

public class BuyGemBut : MonoBehaviour
{
	public string sku;
	public UILabel _get_sku;
	public string priceString = "";
	[HideInInspector] public UISprite mySprite;
	static BuyGemBut lastButt;

	// Use this for initialization
	void Start ()
	{
		_get_sku.text = ZalladexIAP.IapController.instance.getPriceString (sku);
		mySprite = GetComponent<UISprite> ();

		string skuStringTemp = ZalladexIAP.IapController.instance.getPriceString (sku);

		// A price string of one character or less leaves priceString at "".
		if (skuStringTemp.Length > 1) {
			priceString = skuStringTemp;
		}

	}

	void OnPress (bool pressed)
	{
		if (pressed) {
			return;
		}
		lastButt = this;

		ZalladexIAP.IapController.instance.buy (sku);
	}
}
