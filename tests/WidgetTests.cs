/*
 * Drives Unity components through a scripted `Session` and checks the state they leave behind.
 * Most tests build a session from prefab or component names, then send text commands through
 * `Run`. Commands include click, drag, set, call, active, key and wait. Assertions read labels,
 * visibility, transforms and shared save data such as `MjSave.instance`. Some tests restart the
 * session with `Start`, and its later checks depend on what earlier commands changed.
 */
using System.Linq;
using TelroTro;
using UnityEngine;
using Xunit;
using ZallaDexLogin;
using static Session;

/// <summary>Widgets, scene tools, waypoints, mahjong helpers and the ads controller.</summary>
public class WidgetTests
{
	[Fact]
	public void ShopButtonsExchangeGemsAndSendPurchasesToBilling()
	{
		var s = new Session("BuyCoinBut", "BuyGemBut");
		s.Run("click BuyCoinBut");
		Assert.Equal("100", Label("BuyCoinBut/gemCosttext"));
		// The 100-gem cost read above and the 100000 coins named in the message below match this
		// change, giving 50 gems and 150000 coins.
		Assert.Equal(new long[] { 50, 150000 }, new[] { MjSave.instance.gem, MjSave.instance.coin });
		Assert.Equal("You earned 100000coins", Label("UI_FloatMessage/m_Message"));
		// Raising the cost to 1000 gems, more than the 50 now held, makes the button refuse the
		// exchange and show a message.
		s.Run("set BuyCoinBut BuyCoinBut.gemCost 1000", "click BuyCoinBut");
		Assert.Equal("Not enough gems", Label("UI_FloatMessage/m_Message"));
		Assert.Equal("US$4.99", Label("BuyGemBut/_get_sku"));
		// A gem purchase is routed to billing by its product id, and here the payment does not
		// complete, so the gem count stays at 50.
		Assert.Contains("p5cfslot.gem.60: payment not completed", s.Run("click BuyGemBut"));
		Assert.Equal(50, MjSave.instance.gem);
	}

	[Fact]
	public void AWebLinkLoadsItsPageUnlessThePressWasADrag()
	{
		var s = new Session("WebviewButton");
		s.Run("set WebviewButton WebviewButton.url http://www.slotgame.example/news", "wait 0.1");
		// A drag that starts on the link must not count as a click, so no page load is logged.
		Assert.DoesNotContain("[UniWebView] load", s.Run("drag WebviewButton"));
		Assert.Contains("[UniWebView] load http://www.slotgame.example/news", s.Run("click WebviewButton"));
		Assert.True(Shown("LoadScreen/Overlay"));
		// A page that fails to load takes the load screen away.
		s.Run("set WebviewButton WebviewButton.url news", "click WebviewButton");
		Assert.False(Shown("LoadScreen/Overlay"));
	}

	[Fact]
	public void LocalizedTextAndSpritesFollowTheLanguage()
	{
		var s = new Session("SysSettingBar");
		s.Run("click SysSettingBar/LanguageButton_zh-tw");
		// Restarting after choosing zh-tw checks that the chosen language still applies to
		// components created later.
		s.Start(null, "MjGameControl", "SysSettingBar", "LocalizedLabel", "LocalizedSprite", "LocalizedSpriteRender");
		s.Run("set LocalizedLabel LocalizedLabel.Text playerName", "wait 0.1");
		// Under zh-tw the localized sprite and renderer use entry 0 of their lists, and switching
		// to English moves both to entry 1.
		Assert.Equal("MJAtlases[0]", Get<UISprite>("LocalizedSprite").atlas.name);
		Assert.Equal("sprites[0]", Get<SpriteRenderer>("LocalizedSpriteRender").sprite.name);
		s.Run("click SysSettingBar/LanguageButton_en");
		Assert.Equal("Name", Label("LocalizedLabel"));
		Assert.Equal("MJAtlases[1]", Get<UISprite>("LocalizedSprite").atlas.name);
		Assert.Equal("sprites[1]", Get<SpriteRenderer>("LocalizedSpriteRender").sprite.name);
		s.Run("click SysSettingBar/LanguageButton_zh-tw");
		Assert.Equal("名字", Label("LocalizedLabel"));
	}

	[Fact]
	public void SmallWidgetsShowTheirValuesAndEffects()
	{
		var s = new Session("AchieveLabel", "DailyMissionCoolDown", "CloudButton", "LeaderBoardBoardButton", "TabSwitchButton", "SpriteNumber", "SpeciaRot", "SpriteGFX");
		Assert.Equal("0", Label("AchieveLabel"));
		// Turning the label off and on again makes it read the achievement value again, changing
		// the text from 0 to 12.
		s.Run("set AchieveLabel AchieveLabel.achieve slotwin", "active AchieveLabel false", "active AchieveLabel true");
		Assert.Equal("12", Label("AchieveLabel"));
		s.Run("wait 0.5");
		// Half a second into their effects, the rotating object has grown to between 1.05 and 1.1
		// times its size, and the sprite effect has faded and shrunk to about half.
		Assert.InRange(Find("SpeciaRot").transform.localScale.x, 1.05f, 1.1f);
		Assert.InRange(Get<SpriteRenderer>("SpriteGFX").color.a, 0.4f, 0.6f);
		Assert.InRange(Find("SpriteGFX").transform.localScale.x, 0.4f, 0.6f);
		s.Run("wait 0.6");
		Assert.Matches("^New missions in \\d\\d:\\d\\d:\\d\\d$", Label("DailyMissionCoolDown/m_TimeText"));
		s.Run("click CloudButton", "click LeaderBoardBoardButton/neigbor[1]");
		Assert.Equal(Color.grey, Get<UISprite>("CloudButton").color);
		Assert.Equal(Color.white, Get<UISprite>("LeaderBoardBoardButton/mySprite").color);
		// Clicking a neighbour's board button tints that button and leaves the player's own sprite
		// white.
		Assert.NotEqual(Color.white, Get<UISprite>("LeaderBoardBoardButton/neigbor[1]/mySprite").color);
		Assert.Equal("Gina", Label("LeaderBoardBoardButton/boardController/rows[0]/m_PlayerName"));
		s.Run("call TabSwitchButton SwitchOn", "call SpriteNumber SetNumber 12345");
		Assert.True(Shown("TabSwitchButton/m_Active[0]"));
		Assert.False(Shown("TabSwitchButton/m_Inactive[0]"));
		Assert.Equal("12345", s.Number("SpriteNumber"));
		// For 12345 only the first dot object is active and the second is not.
		Assert.Equal(new[] { true, false }, Get<SpriteNumber>("SpriteNumber").m_Dot.Take(2).Select(d => d.activeSelf));
	}

	[Fact]
	public void SceneToolsLoadScenesAndFollowTheScreen()
	{
		var s = new Session("AsyncSceneLoader", "AutoLoadScene", "CamAspectRatioAdjust", "UIViewport", "RepeatSpriteBoundary");
		s.Run("set UIViewport/topLeft Transform.position -0.5,0.5,0", "set UIViewport/bottomRight Transform.position 0.5,-0.5,0", "wait 0.2");
		Assert.True(Shown(SGC));
		Assert.True(MjInit.audioLoaded);
		// The expected x is 10 × (1280/720) / 0.5625, about 31.605, compared to three decimal
		// places.
		Assert.Equal(10 * (1280f / 720f) / 0.5625f, Find("CamAspectRatioAdjust").transform.localPosition.x, 3);
		Rect rect = Get<Camera>("UIViewport").rect;
		// With corners at ±0.5 the viewport is centred: x 0.359 plus width 0.281 ends near 0.640,
		// and y 0.25 plus height 0.5 ends at 0.75.
		Assert.Equal(new[] { 0.359f, 0.25f, 0.281f, 0.5f }, new[] { rect.x, rect.y, rect.width, rect.height }.Select(v => (float)System.Math.Round(v, 3)));
		Assert.Equal(10, Get<MjTextureController>("RepeatSpriteBoundary").wallrenderers.Count);
		s.Run("wait 3.5");
		// After 3.5 more seconds a second root with the same scene name exists, and the
		// auto-loader object no longer exists, so finding it throws.
		Assert.Equal(2, Engine.Roots.Count(r => r.name == SGC));
		Assert.Throws<System.ArgumentException>(() => Find("AutoLoadScene"));

		s.Start(null, "ConversionScene");
		Assert.True(Shown(SGC + "/m_LoginBG"));
		s.Start(null, "AndroidQuitDialog");
		// Once the dialog is activated, pressing Escape opens the quit prompt.
		s.Run("set AndroidQuitDialog AndroidQuitDialog.activated true", "wait 0.1", "key Escape");
		Assert.Equal("Leave the game?", Label("AndroidDialog/Message"));
		s.Run("click AndroidDialog/YesButton");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void AnAgentWalksTheFoundPathAndTurnsToItsDestination()
	{
		var s = new Session("WaypointAgent");
		s.Run("wait 0.1", "call WaypointAgent SetPath WP_D", "wait 1");
		Vector3 first = Find("WaypointAgent").transform.position;
		// One second after a path is set, the agent has moved along positive x and stays at z 0.
		Assert.True(first.x > 0 && first.z == 0);
		// A target with no waypoint leaves the walk as it was.
		Assert.DoesNotContain("Exception", s.Run("call WaypointAgent SetPath WP_Z", "wait 10"));
		Transform agent = Find("WaypointAgent").transform;
		// The walk ends within 0.2 units of (8, 0, 4), turned within one degree of the target's
		// rotation, and no longer moving.
		Assert.True((agent.position - new Vector3(8, 0, 4)).magnitude <= 0.2f);
		Assert.True(Quaternion.Angle(agent.rotation, Find("WP_D").transform.rotation) <= 1);
		Assert.False(Get<WaypointSystem.WaypointAgent>("WaypointAgent").IsMoving);
	}

	[Fact]
	public void MahjongHelpersPlaceDiscardsRollDiceAndSwitchTheLobby()
	{
		var s = new Session(3, "MjGameControl", "MjHUD", "MjDiscard", "DiceRoll", "MjFriend", "MjCheckLobby");
		s.Run("call MjDiscard Discard 5", "call MjDiscard Discard 5");
		// Two discards of face 5 leave 2 in its tile count, and the second one lands in slot @1.
		Assert.Equal(2, MjGameControl.TileLeft[5]);
		Assert.Equal(new Vector3(-5.796f, 1.98f, 0), Find("MjDiscard/faceup@1").transform.localPosition);
		Assert.Equal(5, MjDiscard.LastTile.face);
		s.Run("call DiceRoll roll 0,10,0", "wait 2");
		DiceRoll dice = Get<DiceRoll>("DiceRoll");
		Assert.True(dice.isDone);
		Assert.InRange(dice.face, 1, 6);
		// The friend button is scaled to 1.25 while the component is active, and disabling the
		// component puts the scale back to 1.
		Assert.Equal(1.25f, Find("MjFriend/myButton").transform.localScale.x);
		s.Run("active MjFriend false");
		Assert.Equal(1f, Find("MjFriend/myButton").transform.localScale.x);
		// The lobby contents stay hidden while the lobby check is active and appear once it is
		// disabled.
		Assert.False(Shown("MjHUD/LobbyContents[0]"));
		s.Run("active MjCheckLobby false");
		Assert.True(Shown("MjHUD/LobbyContents[0]"));
	}

	[Fact]
	public void TheAdsControllerShowsOneAdPerCooldownAndScalesRewards()
	{
		var s = new Session();
		s.Login();
		AdsController.init("key");
		Assert.Contains("[AppLovin] interstitial shown", s.Capture(() => Assert.True(AdsController.showApplovin())));
		// A second ad right after the first is refused, even from the other ad network, until 121
		// seconds have passed.
		Assert.False(AdsController.showAdmob());
		s.Run("wait 121");
		long coins = MjSave.instance.coin;
		Assert.Contains("[AdMob] interstitial shown", s.Capture(() => Assert.True(AdsController.showAdmob())));
		// Showing this ad adds 5 coins.
		Assert.Equal(coins + 5, MjSave.instance.coin);
		// Gem amounts map to ratios: 0 gives 1, 700 gives 5 and 12750 gives 20.
		Assert.Equal(new[] { 1, 5, 20 }, new[] { 0, 700, 12750 }.Select(AdsController.GemBoughtMapRatio));
	}
}
