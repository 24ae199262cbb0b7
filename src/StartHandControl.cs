/*
 * Lets the player pick one start-of-hand cheat item and shows its description and stock from the
 * server item list. On Use it records the item in MjGameControl.startCheat and spends one on the
 * server without waiting for the reply.
 */
using UnityEngine;
using TextLocalization;
using ZallaDexLogin;

public class StartHandControl : MBehaviour
{
	public UILabel descrption;
	public UILabel qty;
	public UISprite useButton;
	public UILabel buttonText;

	private UISprite lastbutton;
	
	string ON = "TuMiKoMiBtn_On";
	string OFF = "TuMiKoMiBtn_Off";

	/// <summary>
	/// Reopening the panel drops any earlier selection; Clear needs a non-null lastbutton.
	/// </summary>
	void OnEnable ()
	{
		if (lastbutton != null) {
			Clear();
		}
	}

	private void Clear ()
	{
		lastbutton.spriteName = OFF;
		lastbutton = null;
		descrption.text = "";
		qty.text = "";
		useButton.SetActive (false);
	}

	public void SelectSkill (UISprite skill)
	{
		if (lastbutton == skill) {
			return;
		}
		
		if (lastbutton != null) {
			lastbutton.spriteName = OFF;
		}

		lastbutton = skill;
		descrption.text = Language.text (skill.name) + '\n' + Language.text (skill.name + "Des");
		skill.spriteName = ON;
		useButton.SetActive (true);
		// A missing entry or a count of 0 or less disables the Use button.
		if (GameServer.ItemList[skill.name] == null || GameServer.ItemList[skill.name].AsInt <= 0) {
			qty.text = Language.text ("qty") + "0";
			useButton.collider.enabled = false;
			useButton.color = Color.grey;
			buttonText.color = Color.grey;
		} else {
			qty.text = Language.text ("qty") + (string)GameServer.ItemList[skill.name];
			useButton.collider.enabled = true;
			useButton.color = Color.white;
			buttonText.color = Color.white;
		}
	}

	public void Use ()
	{
		if (lastbutton == null) {
			return;
		}

		// startCheat is set before the server call, and the reply is not waited on.
		MjGameControl.startCheat = lastbutton.name;
		GameServer.itemQuery(new ItemQuery(ItemAction.use,MjGameControl.startCheat,1),GameServer.EmptyCallback);
		SetActive (false);
	}

	public void Cancel ()
	{
		SetActive (false);
	}




}
