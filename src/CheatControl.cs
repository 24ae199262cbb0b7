/*
 * Runs the in-game cheat item panel, split into spy, draw and special tabs indexed 0 to 2.
 * SelectPanel fills the button slots for a tab, SelectSkill shows the chosen item and decides
 * whether it can be used, and Use spends one item on the server, after which OnItemUsed applies
 * the effect. Draw and special effects are kept in static fields so they outlast the panel, and
 * Reset clears them.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using TextLocalization;
using ZallaDexLogin;

public class CheatButton : MBehaviour
{
	public UISprite back;
	public UISprite sprite;
	public UISprite activated;

	void OnClick ()
	{
		MasterAudio.PlaySoundAndForget ("Click");
		CheatControl.Instance.SelectSkill (this);
	}
}

public class CheatControl : SubPanelControl
{
	public static CheatControl Instance = null;
	/// <summary>
	/// Eight slots; tabs with fewer items hide the rest.
	/// </summary>
	public CheatButton[] buttons = new CheatButton[8];
	
	public UILabel descrption;
	public UILabel qty;
	public UISprite useButton;
	public UILabel buttonText;

	private CheatButton lastbutton;
	private int idx;

	/// <summary>
	/// Draw cheat chosen this round; while it is not none, no other draw item can be used.
	/// </summary>
	public static CheatDraw cheatDraw;
	private static bool flowerDrawn = false;
	
	public static bool ShowDanger = false;
	public static bool SureWin = false;
	public static bool CannotLose = false;
	public static bool ChowAll = false;
	private bool[] availableSuit = null;
	private int[] reservableTile = null;
	private bool opened;

	/// <summary>
	/// Rows follow the tab index; each entry is the sprite name, the item key used with the server
	/// and localization, and the name of its pooled effect.
	/// </summary>
	string[][] itemList = {
		new string[]{ "SPY001", "SPY002", "SPY003", "SPY004", "SPY005", "SPY006" },
		new string[]{ "DR001", "DR002", "DR003", "DR004", "DR005" },
		new string[]{ "SP001", "SP002", "SP003", "SP004", "SP005" }
	};

	string[] ON = { "SeeBtn_On", "DrawBtn_On", "SpecBtn_On" };
	
	string[] OFF = { "SeeBtn_Off", "DrawBtn_Off", "SpecBtn_Off" };

	/// <summary>
	/// Clears every cheat flag and the chosen draw suit; these are static, so they carry over
	/// between uses of the panel until this is called.
	/// </summary>
	public static void Reset ()
	{
		cheatDraw = CheatDraw.none;
		flowerDrawn = false;
		ShowDanger = false;
		SureWin = false;
		ChowAll = false;
		CannotLose = false;
	}

	new void Awake()
	{
		Instance = this;
		// Registers a pooled effect for every item so OnItemUsed can play it by name.
		foreach (string item in itemList[0])
		{
			ObjectPool.instance.RegisterObj<GFX>( item ,"GFX/");
		}
		foreach (string item in itemList[1])
		{
			ObjectPool.instance.RegisterObj<GFX>( item ,"GFX/");
		}
		foreach (string item in itemList[2])
		{
			ObjectPool.instance.RegisterObj<GFX>( item ,"GFX/");
		}

	}

	void OnEnable ()
	{
		// Refreshes which suits can still be reserved before any tab is rebuilt.
		MjGameControl.CheckSuit (out availableSuit, out reservableTile);
		// The first enable only marks the panel opened; later enables rebuild the current tab so
		// the selection and active markers are fresh.
		if (opened) {
			SelectPanel (idx);
		} else {
			opened = true;
		}
	}

	public void Use ()
	{
		if (lastbutton == null) {
			return;
		}

		Loading.Show();

		// The effect is applied only in OnItemUsed, after the server confirms the use of one item.
		GameServer.itemQuery(new ItemQuery(ItemAction.use,lastbutton.name,1),OnItemUsed);

	}

	void OnItemUsed (string error, string message)
	{
		Loading.Hide();
		if(error != null)
		{
			return;
		}

		if (idx == 0) {
						
			if (lastbutton.name == "SPY001") {
				// Players 1 to 3 are the opponents; SPY001 to SPY003 act on all three with 8, 4
				// and 2.
				for (int i = 1; i < 4; i ++) {
					MjGameControl.instance.players [i].Spy (8);
								}
						} else if (lastbutton.name == "SPY002") {
				for (int i = 1; i < 4; i ++) {
					MjGameControl.instance.players [i].Spy (4);
								}
						} else if (lastbutton.name == "SPY003") {
				for (int i = 1; i < 4; i ++) {
					MjGameControl.instance.players [i].Spy (2);
								}
						} else if (lastbutton.name == "SPY004") {
				// Random.Range with ints excludes the upper bound, so this picks player 1, 2 or 3.
				MjGameControl.instance.players [Random.Range(1,4)].Spy (-1);
						} else if (lastbutton.name == "SPY005") {
				MjGameControl.instance.players [Random.Range(1,4)].Spy (12);
						} else if (lastbutton.name == "SPY006") {
				MjGameControl.instance.players [Random.Range(1,4)].Spy (6);
						}
				} else if (idx == 1) {
				if (lastbutton.name == "DR001") {
					cheatDraw = CheatDraw.character;
					MjGameControl.ReserveTile (reservableTile[0]);
				} else if (lastbutton.name == "DR002") {
					cheatDraw = CheatDraw.circle;
					MjGameControl.ReserveTile (reservableTile[1]);
				} else if (lastbutton.name == "DR003") {
					cheatDraw = CheatDraw.bamboo;
					MjGameControl.ReserveTile (reservableTile[2]);
				} else if (lastbutton.name == "DR004") {
					cheatDraw = CheatDraw.wind;
					MjGameControl.ReserveTile (reservableTile[3]);
				} else {
					cheatDraw = CheatDraw.flower;
					MjGameControl.ReserveTile (reservableTile[4]);
					flowerDrawn = true;
				}
						} else if (idx == 2) {
				if (lastbutton.name == "SP001") {
					ShowDanger = true;
					MjGameControl.instance.players [0].ShowLosingTiles ();
				} else if (lastbutton.name == "SP002") {
					CannotLose = true;
				} else if (lastbutton.name == "SP003") {
					SureWin = true;
				} else if (lastbutton.name == "SP004") {
					MjGameControl.instance.players [0].SwapDraw ();
				} else if (lastbutton.name == "SP005") {
					ChowAll = true;
				}
			}

		MjGameControl.instance.players [0].PlayGFXNoSound (lastbutton.name);
		MjGameControl.instance.cheatButton.SetActive (true);
		SetActive (false);
	}

	public void SelectSkill (CheatButton skill)
	{
		// Clicking the item that is already selected does nothing.
		if (lastbutton == skill) {
			return;
		}

		if (lastbutton != null) {
			lastbutton.back.spriteName = OFF [idx];
		}
		
		lastbutton = skill;
		descrption.text = Language.text (skill.name) + '\n' + Language.text (skill.name + "Des");
		skill.back.spriteName = ON [idx];
		useButton.SetActive (true);
		// An item missing from the server list, or with a count of 0 or less, can't be used.
		if (GameServer.ItemList[skill.name] == null || GameServer.ItemList[skill.name].AsInt <= 0) {
			qty.text = Language.text ("qty") + "0";
			useButton.collider.enabled = false;
			useButton.color = Color.grey;
			buttonText.color = Color.grey;
		} else {
			qty.text = Language.text ("qty") + (string)GameServer.ItemList[skill.name];
			bool usable = true;
			// A draw item is usable only when no draw cheat is set yet, the flower item hasn't
			// been used, and its suit is available; e.g. DR002 needs availableSuit[1].
			if (idx == 1) {
				usable = cheatDraw == CheatDraw.none	&&
				         !(flowerDrawn	&&	skill.name == "DR005")	&&
				         ((availableSuit[0]	&&	skill.name == "DR001")	||
				          (availableSuit[1]	&&	skill.name == "DR002")	||
				          (availableSuit[2]	&&	skill.name == "DR003")	||
				          (availableSuit[3]	&&	skill.name == "DR004")	||
				          (availableSuit[4]	&&	skill.name == "DR005")
				);
			} else if (idx == 2) {
				// A special item is blocked once its flag is set; SP004 has no flag and stays
				// usable. Spy items are usable whenever the count is positive.
				usable = !(	ShowDanger	&&	skill.name == "SP001" ||
				           (SureWin	&&	skill.name == "SP003")	||
				            (CannotLose	&&	skill.name == "SP002")	||
				           (ChowAll	&&	skill.name == "SP005")
				);
			}
			useButton.collider.enabled = usable;
			useButton.color = usable ? Color.white : Color.grey;
			buttonText.color = usable ? Color.white : Color.grey;
		}
	}

	public override void SelectPanel (int _idx)
	{
		idx = _idx;
		// Slots past the tab's item count are hidden, e.g. slots 5 to 7 for the draw tab with its
		// five items.
		for (int i = 0; i < 8; i ++) {
			if(i >= itemList[_idx].Length){
				buttons [i].SetActive (false);
			} else {
				buttons [i].SetActive (true);
				buttons [i].sprite.spriteName = itemList [_idx] [i];
				buttons [i].back.spriteName = OFF [_idx];
				// The GameObject name becomes the item key read by SelectSkill and OnItemUsed.
				buttons [i].name = itemList [_idx] [i];
				// The activated marker shows effects already in force; spy items and SP004 never
				// show it.
				if (idx == 1) {
					if (buttons [i].name == "DR001") {
						buttons [i].activated.enabled = cheatDraw == CheatDraw.character;
					} else if (buttons [i].name == "DR002") {
						buttons [i].activated.enabled = cheatDraw == CheatDraw.circle;
					} else if (buttons [i].name == "DR003") {
						buttons [i].activated.enabled = cheatDraw == CheatDraw.bamboo;
					} else if (buttons [i].name == "DR004") {
						buttons [i].activated.enabled = cheatDraw == CheatDraw.wind;
					} else if (buttons [i].name == "DR005") {
						buttons [i].activated.enabled = cheatDraw == CheatDraw.flower;
					} else {
						buttons [i].activated.enabled = false;
					}
				} else if (idx == 2) {
					if (buttons [i].name == "SP001") {
						buttons [i].activated.enabled = ShowDanger;
					} else if (buttons [i].name == "SP002") {
						buttons [i].activated.enabled = CannotLose;
					} else if (buttons [i].name == "SP003") {
						buttons [i].activated.enabled = SureWin;
					} else if (buttons [i].name == "SP005") {
						buttons [i].activated.enabled = ChowAll;
					} else {
						buttons [i].activated.enabled = false;
					}
				} else {
					buttons [i].activated.enabled = false;
				}
			}
		}

		lastbutton = null;
		Clear ();

	}

	private void Clear ()
	{
		if (lastbutton != null) {
			lastbutton.back.spriteName = OFF [idx];
		}
		lastbutton = null;
		descrption.text = "";
		qty.text = "";
		useButton.SetActive (false);
	}


}
