/*
 * Drives the masterpiece window through the harness: each test builds a scripted server reply for
 * the item's level, opens the window, clicks controls and checks label text, sprites and the
 * requests sent. The open helper waits until the window's static data and quality label are
 * filled, then runs three more frames before any check. The close helper shuts both sub-windows
 * and the window, then clears the static data and tip dictionaries so state set by one test cannot
 * reach the next. Every test ends with close because that static state outlives the harness.
 */
using System.Linq;
using Proto;
using UnityEngine;
using Xunit;

public class MasterpieceTests
{
	/// <summary>
	/// Builds the scripted reply to the info request: one item at the given level with progress 400
	/// and two pills used; tests append further replies after it.
	/// </summary>
	static string info (int lvl)
	{
		return "\"11401707\": [{\"id\": 51401707, \"fields\": {\"fairy_info\": [{\"id\": 1, \"lvl\": " + lvl + ", \"process\": 400}], \"drug_used\": 2}}]";
	}

	/// <summary>
	/// True when any label under root has exactly this text, so the check does not depend on where
	/// the label sits.
	/// </summary>
	static bool shows (GameObject root, string text)
	{
		return root.GetComponentsInChildren<UILabel> ().Any (l => l.text == text);
	}


	static GameHarness open (int lvl, string script = "")
	{
		GameHarness game = new GameHarness (info (lvl) + script);
		game.Open ("MasterpieceWindow");
		Assert.True (game.Until (() => MasterpieceWindow.data != null && game.Text ("lblQuality") != ""));
		game.Frames (3);
		return game;
	}

	static void close (GameHarness game)
	{
		// A third argument of 2 asks the menu to close a module, as MenuTests also shows.
		foreach (string m in new[] { "MasterpieceTalent", "MasterpieceSoul", "MasterpieceWindow" })
			game.Open (m, 0, 2);
		MasterpieceWindow.data = null;
		TipsIconVo.tipsStatue.Clear ();
		NoMoreTipsWindow.tipsDic2.Clear ();
		game.Dispose ();
	}

	[Fact]
	public void OpenShowsLevelShapeStarsProgressCostStatsWithPillsPowerAndRedDot ()
	{
		// Marking tip 1065 before opening is what puts the red dot on the talent button that is
		// checked at the end.
		TipsIconVo.tipsStatue [1065] = 1;
		GameHarness game = open (12);
		GameObject panel = game.Find ("masterpiecePanel");
		Assert.Equal ("二阶二星", game.Text ("lblQuality"));
		Assert.Equal ("赤霄", game.Text ("lblShapeName"));
		Assert.True (game.Until (() => game.Find ("masterpieceModel/masterpiece02") != null));
		// Of the ten star sprites, level 12 lights two, which matches the star count in the
		// quality text.
		Assert.Equal (2, Enumerable.Range (0, 10).Count (i => game.Find ("masterpiecePanel/star" + i).GetComponent<UISprite> ().spriteName == "petSoulStar3"));
		// Progress 400 comes from the reply and is shown against a threshold of 1000.
		Assert.True (shows (panel, "400/1000"));
		Assert.True (shows (panel, "消耗：[00b4ff]仙器石[-]×3"));
		Assert.True (shows (panel, "6500"));
		Assert.Equal ("生命：1300\n攻击：130\n防御：130\n暴击：60\n抗暴：60\n命中：60\n闪避：60[-]", game.Text ("masterpiecePanel/lblProp"));
		Assert.Equal ("1292", game.Text ("masterpiecePanel/lblForce"));
		Assert.NotNull (game.Find ("talent/tipsSprite"));
		close (game);
	}

	[Fact]
	public void UpgradeAsksToBuyWhatIsShortAndTheReplyRaisesTheLevel ()
	{
		// The scripted upgrade reply raises the level to 13 and sets progress to 100, and the last
		// two checks read both values back.
		GameHarness game = open (12, ", \"11401708\": [{\"id\": 51401708, \"fields\": {\"fairy_info\": {\"id\": 1, \"lvl\": 13, \"process\": 100}}}]");
		game.Click ("masterpiecePanel/btnUpgrade");
		// The prompt offers 30 gold for the missing stones, and only OK sends the request with
		// auto_buy 1.
		Assert.True (shows (game.Find ("NoMoreTipsWindow"), "材料不足，是否花费30元宝自动购买？"));
		game.Click ("NoMoreTipsWindow/content/" + MyAlert.OK_STR);
		Proto11401708 sent = (Proto11401708)game.Request (11401708);
		Assert.Equal (new[] { 1, 1 }, new[] { sent.auto_buy, sent.pre_act_id });
		Assert.True (game.Until (() => game.Text ("lblQuality") == "二阶三星"));
		Assert.True (shows (game.Find ("masterpiecePanel"), "100/1000"));
		close (game);
	}

	[Fact]
	public void WearSendsTheShapeAndTheReplyTurnsTheButtonToTakeOff ()
	{
		GameHarness game = open (12, ", \"11401709\": [{\"id\": 51401709, \"fields\": {\"select_icon\": 2}}]");
		game.Click ("btnWear");
		Proto11401709 sent = (Proto11401709)game.Request (11401709);
		// Type 1 wears the shape; select_icon 2 is the shape shown by the model masterpiece02.
		Assert.Equal (new[] { 1, 1, 2 }, new[] { sent.type, sent.pre_act_id, sent.select_icon });
		Assert.True (game.Until (() => game.Find ("btnWear").GetComponent<Button> ().getText () == "卸下"));
		game.Click ("btnWear");
		// The second click sends a second request with the same id, this time with type 0.
		Assert.True (game.Until (() => game.Received (11401709) == 2));
		Assert.Equal (0, ((Proto11401709)game.Request (11401709)).type);
		close (game);
	}

	[Fact]
	public void PillsShowTheirUseAndTheReplyAddsTheirBonus ()
	{
		GameHarness game = open (12, ", \"11401710\": [{\"id\": 51401710, \"fields\": {\"drug_used\": 3}}]");
		game.Click ("talent");
		// Two of ten pills are used before the reply; the reply's count of 3 updates this label
		// and raises life from 1300 to 1350.
		Assert.Equal ("[252922](当前已使用个数:2/10)", game.Text ("lblSate"));
		Assert.True (shows (game.Find ("MasterpieceTalent"), "消耗：[c800ff]资质丹[-]×1"));
		game.Click ("MasterpieceTalent/使用");
		game.Request (11401710);
		Assert.True (game.Until (() => game.Text ("lblSate") == "[252922](当前已使用个数:3/10)"));
		Assert.StartsWith ("生命：1350\n", game.Text ("masterpiecePanel/lblProp"));
		close (game);
	}

	[Fact]
	public void SoulSkillsShowTheSelectedSlotAndUpgradeIt ()
	{
		// Level 20 opens the soul panel, while level 5 is refused in the last test.
		GameHarness game = open (20, ", \"11401711\": [{\"id\": 51401711, \"fields\": {\"skill_info\": {\"id\": 3002, \"lvl\": 2, \"process\": 0}}}]");
		game.Click ("MasterpieceSoul");
		Assert.True (game.Until (() => game.Text ("MasterpieceSoulPropPanel/lblProp") != ""));
		Assert.Equal ("LV:1", game.Text ("MasterpieceSoulPropPanel/lblLvl"));
		Assert.Equal ("攻击：10\n[-]", game.Text ("MasterpieceSoulPropPanel/lblProp"));
		Assert.Equal ("当前等阶效果：攻击提升[ffff00]5%[-]\n下一等阶效果：攻击提升[00ff00]10%[-]", game.Find ("MasterpieceSoulPropPanel").GetComponentsInChildren<UILabel> ().First (l => l.text.StartsWith ("当前")).text);
		game.Click ("skill2");
		// Selecting slot 2 shows the gain its next level would add.
		Assert.Equal ("[00ff00]+10\n[-]", game.Text ("MasterpieceSoulPropPanel/lblNextProp"));
		game.Click ("MasterpieceSoulPropPanel/btnUpgrade");
		game.Click ("NoMoreTipsWindow/content/" + MyAlert.OK_STR);
		Proto11401711 sent = (Proto11401711)game.Request (11401711);
		Assert.Equal (new[] { 3002, 1 }, new[] { sent.skill_id, sent.auto_buy });
		Assert.True (game.Until (() => game.Text ("MasterpieceSoulPropPanel/lblLvl") == "LV:2"));
		close (game);
	}

	[Fact]
	public void PreviewShowsTheShapeOnThePlayerAndAClickOutsideClosesIt ()
	{
		GameHarness game = open (12);
		Assert.True (game.Until (() => game.Find ("masterpieceModel/masterpiece02") != null));
		game.Click ("lblShapeName");
		Assert.True (shows (game.Find ("MasterpiecePreview"), "赤霄"));
		// While the preview is shown, the window's own model is removed; a click on the preview
		// parent closes the preview and brings the model back.
		Assert.Null (game.Find ("masterpieceModel/masterpiece02"));
		UICamera.Click (game.Find ("MasterpiecePreviewParent"));
		game.Frames (2);
		Assert.Null (game.Find ("MasterpiecePreview"));
		Assert.NotNull (game.Find ("masterpieceModel/masterpiece02"));
		close (game);
	}

	[Fact]
	public void PillsAreRefusedBelowTheirTierAndSkillsBelowLevelTwenty ()
	{
		GameHarness game = open (5);
		game.Click ("talent");
		Assert.Equal ("仙器达到2阶时开启", game.Text ("alertLabel"));
		game.Click ("MasterpieceSoul");
		Assert.Equal ("二阶十星开启", game.Text ("alertLabel"));
		// Both lookups return null, which shows that the refused clicks created neither window.
		Assert.True (ModuleConfig.getInstance ().getModule ("MasterpieceTalent", false) == null);
		Assert.True (ModuleConfig.getInstance ().getModule ("MasterpieceSoul", false) == null);
		close (game);
	}
}
