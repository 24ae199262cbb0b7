/*
 * Describes what each scene holds through a SceneBuilder whose settings are keyed by "Type.field"
 * names: array sizes, inspector values, fields to skip and per-type tweaks that run on a
 * component. Builder gathers the settings both scenes use, and BuildSlot and OpenBuilder each
 * start from a fresh Builder and add their own on top. Register ties scene 0 to BuildSlot, which
 * places its roots, calls Drain and then wires fields that need the made objects. Many tweaks
 * capture the builder and call b.Add, so the parts they add come from that same builder.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using WaypointSystem;
using ZallaDexLogin;

/// <summary>
/// What the game's scenes hold, as a designer would have placed it: scene 0 (the slot game) and the
/// screens the "open" command places.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene(0, "Slot", BuildSlot);
	}

	/// <summary>Fills a new scene's fields as the scene files would: sizes, inspector values and shared parts.</summary>
	public static SceneBuilder Builder()
	{
		// A fresh builder on every call, so settings one scene adds never reach the other.
		var b = new SceneBuilder();
		// The head text is the prefix Player.Describe cuts from each digit's sprite name when it
		// prints a SpriteNumber.
		b.Sizes["SpriteNumber.m_Number"] = 10;
		b.Sizes["SpriteNumber.m_Dot"] = 3;
		b.Values["SpriteNumber.m_HeadText"] = "Num_";
		b.Values["UI_FloatMessage.m_MaxTime"] = 2f;
		b.Sizes["TabSwitchButton.m_Active"] = 1;
		b.Sizes["TabSwitchButton.m_Inactive"] = 1;
		b.Skip.Add("UISprite.atlas");
		// Components the scripts fetch from their own object or from a field's object.
		Needs(b, typeof(PayLineBall), typeof(UISprite));
		Needs(b, typeof(AltalixDrawLine), typeof(MeshFilter));
		Needs(b, typeof(AchieveLabel), typeof(UILabel));
		Needs(b, typeof(TextLocalization.LocalizedLabel), typeof(UILabel));
		Needs(b, typeof(LocalizedSprite), typeof(UISprite));
		Needs(b, typeof(CloudButton), typeof(UISprite));
		Needs(b, typeof(LanguageButton), typeof(UISprite));
		Needs(b, typeof(MjRoomItem), typeof(UISprite));
		Needs(b, typeof(WebviewButton), typeof(UISprite));
		Needs(b, typeof(BuyCoinBut), typeof(UISprite));
		Needs(b, typeof(BuyGemBut), typeof(UISprite));
		Needs(b, typeof(LocalizedSpriteRender), typeof(SpriteRenderer));
		Needs(b, typeof(SpriteGFX), typeof(SpriteRenderer));
		Needs(b, typeof(RepeatSpriteBoundary), typeof(MjTextureController));
		Needs(b, typeof(UIPanel), typeof(UIScrollView));
		// Each fruit item gets a UISprite on its own object; scene 0 sizes m_FruitItem to 7.
		b.Tweaks[typeof(SpinFruit)] = c => Each(((SpinFruit)c).m_FruitItem, t => t.gameObject.AddComponent<UISprite>());
		b.Tweaks[typeof(SpecialMode)] = c =>
		{
			// Result objects get a UISprite and start hidden; reef objects only start hidden.
			Each(((SpecialMode)c).m_Result, go => go.AddComponent<UISprite>().gameObject.SetActive(false));
			Each(((SpecialMode)c).m_Reef, go => go.SetActive(false));
		};
		b.Tweaks[typeof(UI_ClassicMain)] = c =>
		{
			((UI_ClassicMain)c).m_AutoButton.AddComponent<UISprite>();
			((UI_ClassicMain)c).m_SpinButton.AddComponent<UISprite>();
		};
		// These panelTrans fields are skipped here and then set by the tweaks below to each
		// panel's myPanel transform.
		b.Skip.UnionWith(new[] { "TrophyPanel.panelTrans", "DailyPanel.panelTrans" });
		b.Tweaks[typeof(TrophyPanel)] = c => ((TrophyPanel)c).panelTrans = ((TrophyPanel)c).myPanel.transform;
		b.Tweaks[typeof(DailyPanel)] = c => ((DailyPanel)c).panelTrans = ((DailyPanel)c).myPanel.transform;
		b.Tweaks[typeof(CheckinButt)] = c => ((CheckinButt)c).tick.enabled = false;
		b.Tweaks[typeof(TrophyButt)] = c => Button(((TrophyButt)c).collectButton.gameObject, (TrophyButt)c, "Collect");
		b.Tweaks[typeof(DailyButt)] = c => Button(((DailyButt)c).collectButton.gameObject, (DailyButt)c, "Collect");
		b.Skip.Add("UI_WriteMail.m_SendMail");
		// m_SendMail, skipped just above, is filled with a SendMail the builder adds to the mail
		// screen's own object.
		b.Tweaks[typeof(UI_WriteMail)] = c => ((UI_WriteMail)c).m_SendMail = (SendMail)b.Add(c.gameObject, typeof(SendMail));
		// With false the jackpot keeps its local position, now taken relative to the title.
		b.Tweaks[typeof(UI_LobbyPlayer)] = c => ((UI_LobbyPlayer)c).m_jackpot.transform.SetParent(((UI_LobbyPlayer)c).m_TitleJackPot.transform, false);
		// FixID and FixCoin run whenever these inputs change, which Player's "type" command causes
		// by executing onChange.
		b.Tweaks[typeof(SendMail)] = c =>
		{
			((SendMail)c).receiverID.onChange.Add(new EventDelegate((SendMail)c, "FixID"));
			((SendMail)c).coin.onChange.Add(new EventDelegate((SendMail)c, "FixCoin"));
		};
		b.Tweaks[typeof(P5UI_220_Rank)] = c => b.Add(((P5UI_220_Rank)c).m_CompareTitle.gameObject, typeof(TextLocalization.LocalizedLabel));
		return b;
	}

	static void Needs(SceneBuilder b, Type script, Type component)
	{
		// Wraps Add in a tweak, so the component is added to the script's own object whenever a
		// script of that type is tweaked.
		b.Tweaks[script] = c => b.Add(c.gameObject, component);
	}

	static void Each<T>(T[] items, Action<T> action)
	{
		foreach (T item in items)
			action(item);
	}

	static GameObject Child(Component parent, string name)
	{
		// With worldPositionStays false the new object keeps its default local position, rotation
		// and scale, now relative to the parent.
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	// ---- scene 0: the slot game ----

	static void BuildSlot()
	{
		SceneBuilder b = Builder();
		b.Shared.UnionWith(new[] { typeof(SlotGameControl), typeof(AudioContorl), typeof(UI_CheckWin), typeof(UI_RuleMenu), typeof(UI_LevelUP), typeof(UI_FloatMessage), typeof(UI_LobbyPlayer), typeof(UI_WriteMail) });
		b.Inactive.AddRange(new[] { typeof(UI_FloatMenu), typeof(UI_LevelUP), typeof(UI_SpModeMessage), typeof(GetMoney), typeof(UI_FloatMessage), typeof(SpecialMode), typeof(UI_WriteMail), typeof(ClassicControl), typeof(UI_LobbyPlayer), typeof(UI_MachineMenu), typeof(UI_LobbyMenu), typeof(AltalixDrawLine) });
		b.InactiveFields.UnionWith(new[] { "SlotGameControl.m_SlotBG", "SlotGameControl.m_LobbyBG", "SlotGameControl.m_LoadingMask", "UI_LobbyPlayer.m_MailNoReadMark", "UI_AccInfo.m_GpNotButton", "UI_AccInfo.m_FbNotButton" });
		// Each field skipped here is set by BuildSlot itself after Drain: the two buttons and
		// mailPanel from menus, m_CheckWinObj per machine, and m_ItemList through Rows.
		b.Skip.UnionWith(new[] { "SlotGameControl.m_TrophyButt", "SlotGameControl.m_DailyButt", "ClassicControl.m_CheckWinObj", "LoopScroll.m_ItemList", "SlotHUD.mailPanel" });
		b.Sizes["SlotGameControl.m_SlotGameControl"] = 10;
		b.Sizes["ClassicControl.m_SpinFruit"] = 5;
		b.Sizes["ClassicControl.m_PayLineBall"] = 20;
		b.Sizes["SpinFruit.m_FruitItem"] = 7;
		b.Values["SpinFruit.m_Speed"] = 1000f;
		b.Values["SpinFruit.m_Size"] = 100f;
		b.Values["SpinFruit.m_Turntable"] = 1f;
		b.Sizes["PayLineBall.m_Number"] = 2;
		b.Values["PayLineBall.m_OnBG"] = "Ball_On";
		b.Values["PayLineBall.m_OffBG"] = "Ball_Off";
		b.Values["PayLineBall.m_OnHeadTxt"] = "BallNum_On_";
		b.Values["PayLineBall.m_OffHeadTxt"] = "BallNum_Off_";
		b.Sizes["AltalixDrawLine.m_Point"] = 5;
		b.Values["AltalixDrawLine.m_Speed"] = 2000f;
		b.Values["AltalixDrawLine.m_LineSize"] = 10f;
		b.Values["UI_ClassicLineMenu.m_LineCount"] = new[] { 1, 5, 10, 15, 20 };
		// Chained assignment gives both arrays the same size, five, matching the five entries of
		// m_LineCount.
		b.Sizes["UI_ClassicLineMenu.m_SetButton"] = b.Sizes["UI_ClassicLineMenu.m_SpriteNumber"] = 5;
		b.Sizes["UI_ClassicBetMenu.m_SetButton"] = b.Sizes["UI_ClassicBetMenu.m_SpriteNumber"] = 5;
		b.Values["UI_ClassicAutoMenu.m_AutoCount"] = new[] { 10, 20, 50, 100 };
		b.Sizes["UI_ClassicAutoMenu.m_SetButton"] = b.Sizes["UI_ClassicAutoMenu.m_SpriteNumber"] = 4;
		b.Sizes["UI_SpModeMessage.m_Special"] = 10;
		b.Sizes["SpecialMode.m_Result"] = 15;
		b.Sizes["SpecialMode.m_Reef"] = 5;
		b.Values["SpecialMode.m_SpriteName"] = new[] { "Special_0", "Special_1", "Special_2" };
		b.Sizes["AudioContorl.m_Music"] = 2;
		b.Sizes["AudioContorl.m_Sounds"] = 13;
		b.Sizes["UI_CheckWin.m_WinTexture"] = 4;
		b.Sizes["UI_RuleMenu.m_PageA"] = b.Sizes["UI_RuleMenu.m_PageB"] = b.Sizes["UI_RuleMenu.m_PageC"] = b.Sizes["UI_RuleMenu.m_PageD"] = 10;
		b.Sizes["UI_MachineMenu.m_Item"] = 10;
		b.Sizes["UI_GameRoom.m_Item"] = 4;
		b.Sizes["UI_ShopMenu.m_BuyStoneItem"] = b.Sizes["UI_ShopMenu.m_BuyCoinItem"] = 6;
		b.Sizes["UI_MailMenu.m_MailItem"] = 6;
		b.Sizes["UI_FriendMenu.m_TabButton"] = 4;
		b.Sizes["UI_FriendMenu.m_ExistItem"] = b.Sizes["UI_FriendMenu.m_RequireItem"] = b.Sizes["UI_FriendMenu.m_ResponseItem"] = 5;
		b.Sizes["UI_FriendMenu.m_SearchItem"] = 7;
		b.Sizes["UI_LadderMenu.m_TabButton"] = 2;
		b.Sizes["UI_LadderMenu.m_Item"] = 8;
		b.Sizes["UI_DailyMenu.m_Item"] = 7;
		b.Values["LoopScroll.m_itemSize"] = 60f;

		var sgc = b.Root<SlotGameControl>();
		b.Add(Child(sgc, "WinningResult"), typeof(WinningResult));
		var hud = (SlotHUD)b.Add(Child(sgc, "SlotHUD"), typeof(SlotHUD));
		// Drain comes before the wiring below, which reads objects reached through sgc's fields,
		// such as m_MissionMenu and m_SlotGameControl.
		b.Drain();

		sgc.m_TrophyButt = sgc.m_MissionMenu.m_Trophy.button;
		sgc.m_DailyButt = sgc.m_MissionMenu.m_Daily.button;
		hud.mailPanel = sgc.m_MailMenu.gameObject;
		// The pay line table is read from the "slot" text resource at slots.Classic.payLine; entry
		// l, reel r holds a row value.
		JSONNode payLines = JSONNode.Parse(((TextAsset)Resources.Load("slot")).text)["slots"]["Classic"]["payLine"];
		for (int m = 0; m < sgc.m_SlotGameControl.Length; m++)
		{
			ClassicControl machine = sgc.m_SlotGameControl[m];
			machine.m_MachineID = m;
			machine.m_CheckWinObj = machine.m_CheckWin.gameObject;
			for (int l = 0; l < machine.m_PayLineBall.Length; l++)
			{
				PayLineBall ball = machine.m_PayLineBall[l];
				// Balls are numbered from 1 with two digits, "01" to "20" for 20 balls.
				ball.m_NumText = (l + 1).ToString("00");
				// The five points of a line sit 200 apart in x, from -400 at reel 0 to 400 at reel
				// 4, and y is (1 - row) * 150: row 0 gives 150, row 1 gives 0, row 2 gives -150.
				for (int reel = 0; reel < 5; reel++)
					ball.m_DrawLine.m_Point[reel].localPosition = new Vector3((reel - 2) * 200, (1 - payLines[l][reel].AsInt) * 150, 0);
			}
		}
		for (int i = 0; i < sgc.m_GameRoom.m_Item.Length; i++)
			sgc.m_GameRoom.m_Item[i].m_RoomLevel = i;
		// Three parallel tables, one entry per shop slot; both item arrays are sized 6 above to
		// match the loop.
		int[] gemItems = { 10, 60, 120, 300, 600, 850 };
		int[] gemsGot = { 100, 600, 1200, 3300, 7200, 12750 };
		int[] gemCosts = { 1, 100, 600, 1000, 3000, 7000 };
		for (int i = 0; i < 6; i++)
		{
			ShopItem stone = sgc.m_ShopMenu.m_BuyStoneItem[i];
			// For slot 1 the stone item gets key "p5cfslot.gem.60" and count 600, and the coin
			// item costs 100, has key "coin100" and gives 100 times GameServerRate.
			stone.m_Key = "p5cfslot.gem." + gemItems[i];
			stone.m_GetCount = gemsGot[i];
			ShopItem coin = sgc.m_ShopMenu.m_BuyCoinItem[i];
			coin.m_Cost = gemCosts[i];
			coin.m_GetCount = gemCosts[i] * GameServerRate();
			coin.m_Key = "coin" + gemCosts[i];
		}
		Rows(sgc.m_MailMenu.m_MailLoopScroll, sgc.m_MailMenu.m_MailItem);
		Rows(sgc.m_FriendMenu.m_ExistLoopScroll, sgc.m_FriendMenu.m_ExistItem);
		Rows(sgc.m_FriendMenu.m_SearchLoopScroll, sgc.m_FriendMenu.m_SearchItem);
		Rows(sgc.m_FriendMenu.m_RequireLoopScroll, sgc.m_FriendMenu.m_RequireItem);
		Rows(sgc.m_FriendMenu.m_ResponseLoopScroll, sgc.m_FriendMenu.m_ResponseItem);
		Rows(sgc.m_LadderMenu.m_LoopScroll, sgc.m_LadderMenu.m_Item);
		FriendPages(sgc.m_FriendMenu);
		Tabs(sgc.m_FriendMenu);
		Tabs(sgc.m_LadderMenu);
	}

	/// <summary>Each friend tab shows its page: friends, search, sent requests, own profile.</summary>
	static void FriendPages(UI_FriendMenu menu)
	{
		// One page per tab, each the first m_Active object of that tab (size 1 from Builder),
		// renamed "Tab0Page" to "Tab3Page" and moved under the menu, so Find paths reach them by
		// those names.
		var pages = new Transform[menu.m_TabButton.Length];
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i] = menu.m_TabButton[i].m_Active[0].transform;
			pages[i].name = "Tab" + i + "Page";
			pages[i].SetParent(menu.transform, false);
		}
		Move(pages[0], menu.m_ExistFriendPage, menu.m_NoFriendPage, menu.m_JumpToSeachButton, menu.m_ResponseFriendPage, menu.m_NoResponsePage);
		Move(menu.m_ExistFriendPage.transform, menu.m_ExistLoopScroll.gameObject);
		Move(menu.m_ExistFriendPage.transform, Array.ConvertAll(menu.m_ExistItem, item => item.gameObject));
		Move(menu.m_ResponseFriendPage.transform, menu.m_ResponseLoopScroll.gameObject);
		Move(menu.m_ResponseFriendPage.transform, Array.ConvertAll(menu.m_ResponseItem, item => item.gameObject));
		// The response page and its empty note start hidden, so page 0 opens on existing friends.
		menu.m_ResponseFriendPage.SetActive(false);
		menu.m_NoResponsePage.SetActive(false);
		Move(pages[1], menu.m_SeachInput.gameObject, menu.m_NormalSeachButton, menu.m_ExSeachButton, menu.m_SearchLoopScroll.gameObject);
		Move(pages[1], Array.ConvertAll(menu.m_SearchItem, item => item.gameObject));
		Move(pages[2], menu.m_RequireFriendPage, menu.m_NoRequirePage);
		Move(menu.m_RequireFriendPage.transform, menu.m_RequireLoopScroll.gameObject);
		Move(menu.m_RequireFriendPage.transform, Array.ConvertAll(menu.m_RequireItem, item => item.gameObject));
		Move(pages[3], menu.m_PlayerName.gameObject, menu.m_PlayerLevel.gameObject, menu.m_Playerhead.gameObject, menu.m_TotalEarn.gameObject, menu.m_MaxEarn.gameObject);
	}

	static void Move(Transform parent, params GameObject[] objects)
	{
		foreach (GameObject go in objects)
			go.transform.SetParent(parent, false);
	}

	/// <summary>The shop's coin items give what the server's exchange gives for their gems.</summary>
	static int GameServerRate()
	{
		// Reads gemToCoin from the ServerData resource embedded with GameServer; it is read anew
		// on each call, six times during BuildSlot.
		using (var data = new System.IO.StreamReader(typeof(GameServer).Assembly.GetManifestResourceStream("ZallaDex.ServerData.json")))
			return JSONNode.Parse(data.ReadToEnd())["gemToCoin"].AsInt;
	}

	static void Rows(LoopScroll scroll, Component[] items)
	{
		scroll.m_ItemList = Array.ConvertAll(items, item => item.transform);
	}

	static void Tabs(UI_FloatMenu menu)
	{
		// Tabs are numbered by position and only the first starts switched on; the friend and
		// ladder menus both pass here as UI_FloatMenu.
		for (int i = 0; i < menu.m_TabButton.Length; i++)
		{
			menu.m_TabButton[i].m_Index = i;
			if (i == 0)
				menu.m_TabButton[i].SwitchOn();
			else
				menu.m_TabButton[i].SwitchOff();
		}
	}

	// ---- the screens "open" places ----

	/// <summary>Builds the scene for the open command: each screen with what its scene gives it.</summary>
	public static SceneBuilder OpenBuilder()
	{
		// Used by Player's Start for --open and by the "open" command; every call starts from a
		// fresh Builder.
		SceneBuilder b = Builder();
		b.Sizes["MainHall.m_ItemList"] = 3;
		b.Sizes["P5UI_301_InTime.m_ItemList"] = 4;
		b.Sizes["P5UI_300_NormalGame.m_ItemList"] = 3;
		b.Sizes["P5UI_220_Rank.m_ItemList"] = 10;
		b.Sizes["SubPanelControl.switches"] = 3;
		b.Sizes["MjHUD.LobbyContents"] = 2;
		b.Sizes["LeaderBoardController.rows"] = 10;
		b.Sizes["ButtonRadioSwitchPanel.pages"] = 2;
		b.Sizes["LocalizedSpriteRender.sprites"] = 2;
		b.Sizes["P5UI_DeskTab.m_ItemList"] = b.Sizes["P5UI_FlowerTab.m_ItemList"] = 1;
		// One entry naming "Slot", the scene Register ties to BuildSlot, with additive set.
		b.Values["AsyncSceneLoader.scenes"] = new[] { new AsyncSceneLoader.SceneData { name = "Slot", additive = true } };
		b.Values["BuyCoinBut.gemCost"] = 100;
		b.Values["BuyGemBut.sku"] = "p5cfslot.gem.60";
		b.Tweaks[typeof(CamAspectRatioAdjust)] = c => c.transform.localPosition = new Vector3(10, 0, 0);
		b.Values["RepeatSpriteBoundary.x"] = 1;
		b.Values["RepeatSpriteBoundary.y"] = 1;
		b.Values["ButtonRadioSwitchPanel.page"] = 1;
		b.Values["AltalixDrawLine.m_Speed"] = 2000f;
		b.Values["SysSettingBar.m_MaxTime"] = 0.3f;
		b.Values["SysSettingBar.m_OpenPos"] = new Vector3(-300, 0, 0);
		// Several of these are set by the tweaks below instead: panelTrans by FriendRows,
		// boardController and neigbor by the board button tweak, and body by the DiceRoll tweak.
		b.Skip.UnionWith(new[] { "SubPanelButton.control", "ExistFriendPanel.panelTrans", "SearchFriendPanel.panelTrans", "InviteFriendPanel.panelTrans", "WaypointAgent.currentWaypoint", "WaypointAgent.destinationWaypoint", "LeaderBoardBoardButton.neigbor", "LeaderBoardBoardButton.boardController", "DiceRoll.body" });
		b.InactiveFields.UnionWith(new[] { "MjRoomList.showPlayer", "MjRoomList.template", "MjHUD.checkinPanel", "MjHUD.mailPanel", "ExistFriendPanel.sendMail" });
		// Each switch is linked back to the cheat control with its own index, and the use button
		// calls Use on click.
		b.Tweaks[typeof(CheatControl)] = c =>
		{
			var cheat = (CheatControl)c;
			for (int i = 0; i < cheat.switches.Length; i++)
			{
				cheat.switches[i].control = cheat;
				cheat.switches[i].idx = i;
			}
			Button(cheat.useButton.gameObject, cheat, "Use");
		};
		b.Tweaks[typeof(P5UI_310_Mission)] = c => Button(((P5UI_310_Mission)c).m_ReceiveButton, (P5UI_310_Mission)c, "Collect");
		b.Tweaks[typeof(MjBank)] = c => Button(((MjBank)c).upgradeButton, (MjBank)c, "Upgrade");
		b.Tweaks[typeof(MjProfile)] = c =>
		{
			Button(((MjProfile)c).fbBindButton, (MjProfile)c, "bindFB");
			Button(((MjProfile)c).gBindButton, (MjProfile)c, "bindG");
		};
		b.Tweaks[typeof(ExistFriendPanel)] = c =>
		{
			FriendRows(b, c, ((ExistFriendPanel)c).buttons, ((ExistFriendPanel)c).myPanel, ((ExistFriendPanel)c).m_DataScrollView, t => ((ExistFriendPanel)c).panelTrans = t);
			b.Add(((ExistFriendPanel)c).sendMail, typeof(SendMail));
		};
		b.Tweaks[typeof(SearchFriendPanel)] = c => FriendRows(b, c, ((SearchFriendPanel)c).buttons, ((SearchFriendPanel)c).myPanel, ((SearchFriendPanel)c).m_DataScrollView, t => ((SearchFriendPanel)c).panelTrans = t);
		b.Tweaks[typeof(InviteFriendPanel)] = c => FriendRows(b, c, ((InviteFriendPanel)c).buttons, ((InviteFriendPanel)c).myPanel, ((InviteFriendPanel)c).m_DataScrollView, t => ((InviteFriendPanel)c).panelTrans = t);
		b.Tweaks[typeof(FriendButt)] = c =>
		{
			var row = (FriendButt)c;
			Button(row.m_deleteButton, row, "OnDelButtonClick");
			Button(row.m_inviteButton, row, "OnInviteButtonClick");
			Button(row.m_acceptButton, row, "OnAcceptButtonClick");
			Button(row.m_refuseButton, row, "OnRefuseButtonClick");
			Button(row.m_cancelButton, row, "OnCancelButtonClick");
		};
		b.Tweaks[typeof(MjHUD)] = c => b.Add(((MjHUD)c).checkinPanel, typeof(CheckinTab));
		// Three children named "LanguageButton_zh-tw", "LanguageButton_en" and
		// "LanguageButton_jp", each given its lang after Add returns.
		b.Tweaks[typeof(SysSettingBar)] = c =>
		{
			foreach (string lang in new[] { "zh-tw", "en", "jp" })
				((LanguageButton)b.Add(Child(c, "LanguageButton_" + lang), typeof(LanguageButton))).lang = lang;
		};
		b.Tweaks[typeof(StartHandControl)] = c =>
		{
			foreach (string skill in new[] { "SH001", "SH002" })
				b.Add(Child(c, skill), typeof(UISprite));
			Button(((StartHandControl)c).useButton.gameObject, (StartHandControl)c, "Use");
		};
		b.Tweaks[typeof(LeaderBoardBoardButton)] = c =>
		{
			// A row of three board buttons over one board.
			var button = (LeaderBoardBoardButton)c;
			// A button whose boardController is already set is taken as part of a row and left
			// alone; the neighbours get the shared controller right after they are added.
			if (button.boardController != null)
				return;
			button.boardController = (LeaderBoardController)b.Add(Child(c, "boardController"), typeof(LeaderBoardController));
			for (int i = 0; i < 2; i++)
			{
				// Names such as "neigbor[0]" are plain names to Find, which reads only '@'
				// suffixes.
				button.neigbor[i] = (LeaderBoardBoardButton)b.Add(Child(c, "neigbor[" + i + "]"), typeof(LeaderBoardBoardButton));
				button.neigbor[i].boardController = button.boardController;
			}
			// Each neighbour lists the other two, so all three buttons know one another.
			button.neigbor[0].neigbor = new[] { button, button.neigbor[1] };
			button.neigbor[1].neigbor = new[] { button, button.neigbor[0] };
		};
		// The body is a Rigidbody added to the dice's own object.
		b.Tweaks[typeof(DiceRoll)] = c => ((DiceRoll)c).body = c.gameObject.AddComponent<Rigidbody>();
		b.Tweaks[typeof(WaypointAgent)] = c =>
		{
			// A small graph A - B - C - D, with a branch B - E, placed as the scene holds it.
			string[] names = { "WP_A", "WP_B", "WP_C", "WP_D", "WP_E" };
			Vector3[] places = { new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 0, 4), new Vector3(8, 0, 4), new Vector3(4, 0, -4) };
			var nodes = new Waypoint[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				// The nodes are new objects with no parent, and a new set is made for every
				// WaypointAgent that gets tweaked.
				nodes[i] = new GameObject(names[i]).AddComponent<Waypoint>();
				nodes[i].transform.position = places[i];
			}
			// Only WP_D is turned, 90 degrees about y.
			nodes[3].transform.rotation = Quaternion.Euler(0, 90, 0);
			Link(nodes[0], nodes[1]);
			Link(nodes[1], nodes[2]);
			Link(nodes[2], nodes[3]);
			Link(nodes[1], nodes[4]);
		};
		return b;
	}

	/// <summary>
	/// A friend panel's rows scroll in its data view; the panel sits in the friend tab, which gives
	/// the rows their default portrait.
	/// </summary>
	static void FriendRows(SceneBuilder b, Component panel, FriendButt[] rows, UIPanel scroll, GameObject dataView, Action<Transform> setPanelTrans)
	{
		// panelTrans is set to the scroll panel before it moves under the data view; each row then
		// records the panel as its manager and moves under the scroll.
		setPanelTrans(scroll.transform);
		scroll.transform.SetParent(dataView.transform, false);
		foreach (FriendButt row in rows)
		{
			row.m_ManagerPanel = panel.gameObject;
			row.transform.SetParent(scroll.transform, false);
		}
		// Every call makes its own "MjFriend" object and puts the panel under it, so each friend
		// panel gets a separate parent.
		var tab = new GameObject("MjFriend");
		b.Add(tab, typeof(MjFriend));
		panel.transform.SetParent(tab.transform, false);
	}

	static void Button(GameObject go, MonoBehaviour target, string method)
	{
		// UIButton runs onClick when its object is clicked, so a "click" from Player on it calls
		// method on target.
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
	}

	static void Link(Waypoint a, Waypoint b)
	{
		// Links both ways, so the graph has no direction.
		a.neighbor.Add(b);
		b.neighbor.Add(a);
	}
}
