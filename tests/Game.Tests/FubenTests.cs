/*
 * Covers the dungeon windows: the tower floors and their team rules, the rescue and floor-clear
 * requests, and the dungeon list's four pickers. It also covers the five-element choice, the field
 * dungeon, and the team start with its invitation. Helpers read labels, click by visible text, and
 * build one info reply shared by the picker tests. Tests that open the team window close it again
 * with Open ("fuBenTeam", -1).
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;

public class FubenTests
{
	/// <summary>
	/// Fails with the object's name, rather than with a null reference, when nothing active has
	/// that name.
	/// </summary>
	static string Text (GameHarness game, string name)
	{
		GameObject go = game.Find (name);
		Assert.True (go != null, "no " + name);
		return go.GetComponent<UILabel> ().text;
	}

	static void ClickText (GameHarness game, string root, string text)
	{
		// && binds tighter than ||, so a component matches as a UILabel with that text or as a
		// Button whose getText equals it. First throws when nothing under root matches, and the
		// click then gets two frames to take effect.
		Component c = game.Find (root).GetComponentsInChildren<Component> ().First (w => w is UILabel && ((UILabel)w).text == text || w is Button && ((Button)w).getText () == text);
		UICamera.Click (c.gameObject);
		game.Frames (2);
	}

	/// <summary>
	/// Four groups, 22000, 23000, 24000 and 24110, each with four ids g + i*10 whose left_times is
	/// i; e.g. 22030 has left_times 3.
	/// </summary>
	static readonly string Info = "\"10400901\": [{\"id\": 50400901, \"fields\": {\"strength\": 20, \"left_strength_buy\": 3, \"script_list\": ["
		+ string.Join (", ", new[] { 22000, 23000, 24000, 24110 }.SelectMany (g => Enumerable.Range (0, 4).Select (i => "{\"id\": " + (g + i * 10) + ", \"left_times\": " + i + "}")))
		+ "]}}]";

	static int Cells (string list)
	{
		// Uses GameObject.Find directly, since no harness is passed, and counts the MagicItem
		// cells under the named list.
		return GameObject.Find (list).GetComponentsInChildren<MagicItem> ().Length;
	}

	[Fact]
	public void MagicTowerShowsTheChosenFloorAndTeamsUpWithinTheLevel ()
	{
		using (GameHarness game = new GameHarness ()) {
			game.Open ("MagicTowerWindow");
			Assert.Equal ("推荐战力:5000", Text (game, "MagicTowerWindow/content/lblPower"));
			Assert.Equal ("需要等级:40级", Text (game, "MagicTowerWindow/content/lblLevel"));
			Assert.Equal (2, Cells ("awards"));
			// floor2 raises only the level alert on the team button and opens no fuBenTeam module;
			// floor0 then passes and opens it for 28101.
			game.Click ("floor2");
			Assert.Equal ("需要等级:2转50级", Text (game, "MagicTowerWindow/content/lblLevel"));
			Assert.Equal (3, Cells ("awards"));
			game.Click ("MagicTowerWindow/content/btnTeam");
			Assert.Equal ("等级不足", Text (game, "alertLabel"));
			Assert.Null (ModuleConfig.getInstance ().getModule ("fuBenTeam", false));
			game.Click ("floor0");
			game.Click ("MagicTowerWindow/content/btnTeam");
			game.Frames (2);
			Assert.Equal ("镇魔塔", Text (game, "fuBenTeam/content/lblName"));
			Assert.Equal (28101, FuBenTeamWindow.selectedId);
			// Index -1 closes the team window opened above.
			game.Open ("fuBenTeam", -1);
		}
	}

	[Fact]
	public void SavePeopleSendsTheMover ()
	{
		using (GameHarness game = new GameHarness ()) {
			AppFacade.getInstance ().SendNotification ("sSavePeople", 55);
			Assert.Equal (55, ((Proto10400937)game.Request (10400937)).mover_id);
		}
	}

	[Fact]
	public void ClearedFloorCountsDownThenChallengesTheNextFloor ()
	{
		// Two replies to 10400909: 80400901 for scene 28101, then 80400909 with time 90, score 300
		// and count 2, which the countdown window shows.
		string script = "\"10400909\": [{\"id\": 80400901, \"fields\": {\"scene_id\": 28101}}, {\"id\": 80400909, \"fields\": {\"time\": 90, \"score\": 300, \"count\": 2}}]";
		using (GameHarness game = new GameHarness (script)) {
			AppFacade.getInstance ().SendNotification ("sExchallengeFuben", new List<int> { 28101, 0, 0 });
			Assert.True (game.Until (() => game.Find ("MagicCountDownWindow") != null));
			string[] texts = game.Find ("MagicCountDownWindow").GetComponentsInChildren<UILabel> ().Select (l => l.text).ToArray ();
			Assert.Equal (new[] { "用时90秒 积分300", "2秒后进入下一层" }, texts);
			Assert.False (GlobalVar.mapClickCollider.enabled);
			// When the count of 2 runs out, the window sends 10400909 again for the next floor,
			// with 28101 becoming 28201.
			Assert.True (game.Until (() => game.Received (10400909) == 2));
			Assert.Equal (new List<int> { 28201, 0, 0 }, ((Proto10400909)game.Request (10400909)).param);
		}
	}

	[Fact]
	public void PickersShowTheirTiersAndStartATeamWithinTheRules ()
	{
		using (GameHarness game = new GameHarness (Info)) {
			game.Open ("fubenList");
			Assert.True (game.Until (() => game.Find ("DragonDenPanel") != null));
			// Twenty more frames let the cells and gift icons built after the info reply appear.
			game.Frames (20);
			Assert.Equal ("[ffffff]体力:10/[ffffff]20[-][-]", Text (game, "DragonDenPanel/lblScore"));
			DragonDenCell[] cells = game.Find ("DragonDenPanel").GetComponentsInChildren<DragonDenCell> ();
			// Each entry tells whether a cell's background is gray; cells 2 and 3 are expected
			// gray.
			Assert.Equal (new[] { false, false, true, true }, cells.Select (c => c.GetComponentInChildren<SimpleBg> ().color == Color.gray));
			Assert.Equal (3, game.Find ("DragonDenPanel/gift_container").GetComponentsInChildren<ToolImage> ().Length);
			game.Click ("DragonDenPanel/btnTeam");
			Assert.NotNull (ModuleConfig.getInstance ().getModule ("fuBenTeam", false));
			Assert.Equal (new[] { 22000, 1 }, new[] { FuBenTeamWindow.selectedId, FuBenTeamWindow.grade });
			game.Open ("fuBenTeam", -1);
			// cells[3] is the fourth tier of group 22000, id 22000 + 3*10 = 22030, the id the
			// mop-up request carries after vipType is set to 104.
			UICamera.Click (cells [3].gameObject);
			game.Click ("DragonDenPanel/btnTeam");
			Assert.Equal ("等级不足，无法挑战", Text (game, "alertLabel"));
			PlayerData.getInstance ().data.vipType = 104;
			game.Click ("DragonDenPanel/btnMopup");
			ClickText (game, "myAlert", MyAlert.OK_STR);
			Assert.Equal (22030, ((Proto10400906)game.Request (10400906)).id);
			game.Click ("DragonDenPanel/btnPlus");
			ClickText (game, "DragonDenPanel", "1 [u]体力购买[-]");
			Assert.Equal ("[ffffff]隐龙神窟[-]体力购买", Text (game, "fubenBuyWindow/content/lblTitle"));
			Assert.Equal ("今日可购买次数:3", Text (game, "fubenBuyWindow/content/lblLeft"));
			game.Click ("fubenBuyWindow/content/btnBuy");
			Assert.Equal (22000, ((Proto10400911)game.Request (10400911)).id);
			// The expected time label for each of tabs 1 to 3; tab 2's markup differs from the
			// others.
			string[] times = { "[-][001a2c]今日可以进入次数：1/3[-]", "[-][001a2c]今日可以进入次数：[-][-][06ff00]1/3[-]", "[-][001a2c]今日可以进入次数：1/3[-]" };
			string[] pickers = { "BuryGodPanel", "DemonPanel", "FiveElementsPanel" };
			for (int tab = 1; tab <= 3; tab++) {
				game.Click ("tab" + tab);
				game.Frames (2);
				Assert.Equal (times [tab - 1], Text (game, pickers [tab - 1] + "/lblTime"));
			}
			ClickText (game, "FiveElementsPanel", "规则说明");
			Assert.Equal ("五行试练：选择五行属性挑战。", Text (game, "introduceLabel"));
		}
	}

	[Fact]
	public void PickerWaitsForTheInfoAndRefusesAFullBag ()
	{
		// code 1 marks the info reply as an error, and after it no picker panel appears.
		using (GameHarness game = new GameHarness ("\"10400901\": [{\"id\": 50400901, \"code\": 1}]")) {
			game.Open ("fubenList");
			Assert.True (game.Until (() => game.Received (10400901) == 1));
			game.Frames (30);
			Assert.Null (game.Find ("DragonDenPanel"));
		}
		using (GameHarness game = new GameHarness (Info)) {
			System.Collections.Hashtable bag = PackListUtil.getInstance ().getDataProvides (Const.PackType.bag);
			// Fills every slot up to packCounts so that no free slot is left. The bag is emptied
			// right after the click, and the alert asserted next is the one that click raised.
			for (int i = 0; i < PackListUtil.getInstance ().packCounts; i++)
				bag [i] = new ToolVO ();
			game.Open ("fubenList");
			Assert.True (game.Until (() => game.Find ("DragonDenPanel") != null));
			game.Click ("tab1");
			ClickText (game, "BuryGodPanel", "开始组队");
			bag.Clear ();
			Assert.Equal ("请预留1格背包空间后挑战", Text (game, "alertLabel"));
			Assert.Null (ModuleConfig.getInstance ().getModule ("fuBenTeam", false));
		}
	}

	[Fact]
	public void FiveElementsChoiceSendsThePropertyClicked ()
	{
		// 80400929 is pushed in answer to the 10400901 request that sFubenInfo sends, offering
		// properties 1 and 3.
		string script = "\"10400901\": [{\"id\": 80400929, \"fields\": {\"property\": [1, 3]}}]";
		using (GameHarness game = new GameHarness (script)) {
			AppFacade.getInstance ().SendNotification ("sFubenInfo");
			Assert.True (game.Until (() => game.Find ("property3") != null));
			Assert.Equal ("金", game.Find ("property1").GetComponent<Button> ().getText ());
			game.Click ("property3");
			Assert.Equal (3, ((Proto10400929)game.Request (10400929)).property);
			game.Frames (2);
			Assert.Null (game.Find ("FiveElementsWindow"));
		}
	}

	[Fact]
	public void FieldDungeonShowsItsRewardsAndEnters ()
	{
		using (GameHarness game = new GameHarness ()) {
			game.Open ("GreenFieldFubenWindow");
			Assert.Equal (7, game.Find ("GreenFieldFubenWindow").GetComponentsInChildren<ToolImage> ().Length);
			game.Click ("进入");
			Assert.True (game.Until (() => game.Received (10400908) == 1));
			Assert.Null (game.Find ("GreenFieldFubenWindow"));
		}
	}

	[Fact]
	public void TeamStartCountsDownAndTheInvitationIsAnsweredOrTimesOut ()
	{
		string script = "\"10400910\": [{\"id\": 80400907}]";
		using (GameHarness game = new GameHarness (script)) {
			FuBenTeamWindow.selectedId = 24110;
			FuBenTeamWindow.grade = 2;
			// Sets the team window's statics by hand, with the fuben config entry for 24110,
			// before opening it.
			FuBenTeamWindow.myData = (Dictionary<string, object>)JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("fuben"), "24110");
			game.Open ("fuBenTeam");
			game.Click ("fuBenTeam/content/btnStart");
			// Thirty-one frames into the countdown the button reads 14, and the start request
			// carries id 24110 and grade 2.
			game.Frames (31);
			Assert.Equal ("14", game.Find ("fuBenTeam/content/btnStart").GetComponent<Button> ().getText ());
			Proto10400910 start = (Proto10400910)game.Request (10400910);
			Assert.Equal (new[] { 24110, 2 }, new[] { start.id, start.grade });
			Assert.True (game.Until (() => game.Find ("FubenTeamConfirm/content/desLabel") != null));
			Assert.Equal ("队长邀请你进入副本", Text (game, "FubenTeamConfirm/content/desLabel"));
			ClickText (game, "FubenTeamConfirm", "接受");
			Assert.Equal (1, ((Proto10400907)game.Request (10400907)).choose);
			// After 25*30 frames the button reads 开始 again. A second start brings the invitation
			// back, and leaving it unanswered for 31*30 frames sends choose 0 without a click.
			game.Frames (25 * 30);
			Assert.Equal ("开始", game.Find ("fuBenTeam/content/btnStart").GetComponent<Button> ().getText ());
			game.Click ("fuBenTeam/content/btnStart");
			Assert.True (game.Until (() => game.Find ("FubenTeamConfirm/content/desLabel") != null));
			game.Frames (31 * 30);
			Assert.True (game.Until (() => game.Received (10400907) == 2));
			Assert.Equal (0, ((Proto10400907)game.Request (10400907)).choose);
		}
	}
}
