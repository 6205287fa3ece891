/*
 * Drives the soul-element window through GameHarness. Each test starts a scripted server whose
 * replies fill the window, clicks its controls, and checks both the labels and the requests the
 * server received. open waits for the value label to fill before it returns. close tears down in a
 * fixed order because the pack singleton and the mastery window's static instance outlive the
 * harness. Info is the shared info reply, and tests append further reply lists after it.
 */
using System.Collections;
using System.Linq;
using Proto;
using UnityEngine;
using Xunit;

public class FightSoulTests
{
	// Elements 1..5 at levels 2, 1, 1, 1, 5; the lowest mastery process is 1.
	const string Info = "\"11403410\": [{\"id\": 51403410, \"fields\": {\"value\": 900, \"soul_info\": [{\"id\": 1, \"lvl\": 2, \"process\": 2}, {\"id\": 2, \"lvl\": 1, \"process\": 1}, {\"id\": 3, \"lvl\": 1, \"process\": 3}, {\"id\": 4, \"lvl\": 1, \"process\": 2}, {\"id\": 5, \"lvl\": 5, \"process\": 2}]}}]";


	/// <summary>
	/// Opens the window and waits, up to the harness's default 1000 frames, until lblFSValue is
	/// non-empty. Every later assertion therefore sees the info reply already applied, and an empty
	/// label after that fails the test here.
	/// </summary>
	static GameHarness open (string script)
	{
		GameHarness game = new GameHarness (script);
		game.Open ("FightSoulWindow");
		Assert.True (game.Until (() => game.Text ("lblFSValue") != ""));
		return game;
	}

	static void close (GameHarness game)
	{
		// Sends a further menuOpen for the window with index 0 and category 2. The mastery
		// window's instance and the bag of pack type 0 are static and would carry into the next
		// test, so they are cleared before Dispose.
		game.Open ("FightSoulWindow", 0, 2);
		if (FightSoulMasterWindow.instance != null)
			FightSoulMasterWindow.instance.destroy ();
		PackListUtil.getInstance ().getDataProvides (0).Clear ();
		game.Dispose ();
	}

	[Fact]
	public void OpenShowsValueElementsSumsAndTheFirstElement ()
	{
		GameHarness game = open (Info);
		// The value 900 comes from the info reply; image0 shows the level-2 element and image3 the
		// level-5 one.
		Assert.Equal ("900", game.Text ("lblFSValue"));
		Assert.Equal ("2级", game.Text ("image0/lblLvl"));
		Assert.Equal ("5级", game.Text ("image3/lblLvl"));
		Assert.Equal ("攻击：+30\n命中：+5\n暴击：+10\n生命：+600", game.Text ("lblProp"));
		Assert.Equal ("防御：+60\n闪避：+5\n抗暴：+5", game.Text ("fightSoulPanel/lblProp2"));
		Assert.Equal ("金魂", game.Text ("lblName1"));
		close (game);
	}

	[Fact]
	public void SelectingAnElementShowsItsLevelCostAndNextStats ()
	{
		GameHarness game = open (Info);
		game.Click ("image4");
		Assert.Equal ("木魂", game.Text ("lblName2"));
		Assert.Equal ("Lv1", game.Text ("lblLv1"));
		Assert.Equal ("Lv2", game.Text ("lblLv2"));
		Assert.Contains ("200源力值", game.Text ("lblCost"));
		Assert.Equal ("生命：+100\n抗暴：+5", game.Text ("lblProp1"));
		Assert.Equal ("生命：+200\n抗暴：+10", game.Text ("fightSoulUpgradePanel/lblProp2"));
		close (game);
	}

	[Fact]
	public void UpgradeSendsTheElementAndTheReplyUpdatesLevelValueAndMastery ()
	{
		// The upgrade reply raises element 2 to level 2 with process 3. The processes become 2, 3,
		// 3, 2, 2, so the lowest moves from 1 to 2 and the mastery window shows the second tier.
		GameHarness game = open (Info + ", \"11403412\": [{\"id\": 51403412, \"fields\": {\"value\": 700, \"soul_info\": {\"id\": 2, \"lvl\": 2, \"process\": 3}}}]");
		game.Click ("image4");
		game.Click ("fightSoulUpgradePanel/升级");
		Assert.Equal (2, ((Proto11403412)game.Request (11403412)).id);
		Assert.True (game.Until (() => game.Text ("lblFSValue") == "700"));
		Assert.Equal ("2级", game.Text ("image4/lblLvl"));
		Assert.Equal ("Lv3", game.Text ("lblLv2"));
		// SelectingAnElement shows 生命 +100 at Lv1 and +200 at Lv2 for this element, so the summed
		// 生命 goes from 600 to 600 - 100 + 200 = 700.
		Assert.EndsWith ("生命：+700", game.Text ("lblProp"));
		game.Click ("masterImage.");
		Assert.Equal ("[ffd000]圣纹精通·二阶[-]", game.Text ("itemNameText"));
		close (game);
	}

	[Fact]
	public void RefineSendsTheCheckedBagSlotsOfTheLoginsBagAndOnlyTheSpentItemsLeaveIt ()
	{
		string items = "[{\"id\": 201500001, \"amount\": 7, \"index\": 0}, {\"id\": 201500002, \"amount\": 3, \"index\": 1}, {\"id\": 201500001, \"amount\": 5, \"index\": 2}]";
		string login = GameHarness.Login.Replace ("\"bind_gold\": 50", "\"bind_gold\": 50, \"items\": " + items);
		string spent = "[{\"id\": 201500001, \"amount\": 0, \"index\": 0}]";
		// The 11403411 reply is a bag push that sets slot 0 to amount 0, then the new value 1650;
		// slots 1 and 2, though sent for refining, stay in the bag.
		GameHarness game = open (login + ", " + Info + ", \"11403411\": [{\"id\": 80100003, \"fields\": {\"items\": " + spent + "}}, {\"id\": 51403411, \"fields\": {\"value\": 1650}}]");
		game.Click ("AllSelect");
		game.Click ("btnRefine");
		Assert.Equal (new[] { 0, 1, 2 }, ((Proto11403411)game.Request (11403411)).index);
		Assert.True (game.Until (() => game.Text ("lblFSValue") == "1650"));
		// Three slots minus the emptied slot 0 leave a count of 2 and a refine list of indices 1
		// and 2.
		Assert.Equal (2, PackListUtil.getInstance ().currCounts);
		Assert.Equal (new[] { 1, 2 }, FightSoulUtil.getRefineList ().Select (vo => vo.index));
		close (game);
	}

	[Fact]
	public void MasteryWindowShowsTheTierBonusesAndTierZeroAsNotActive ()
	{
		GameHarness game = open (Info);
		game.Click ("masterImage.");
		Assert.Equal ("[ffd000]圣纹精通·一阶[-]", game.Text ("itemNameText"));
		Assert.Equal ("[ff8000]精通效果:[-]\n[00ff00]当前所有圣纹+5%[-]\n[ff8000]下一级效果:[-]\n[00ff00]当前所有圣纹+10%[-]\n[ff0000]所有圣纹等阶等于2级时激活[-]", game.Text ("desLabel"));
		Assert.Null (game.Find ("lblDisable"));
		// After a frame for the destroy, reopening with showWindow (0) shows tier zero: lblDisable
		// appears and the next-tier line asks for level 1.
		FightSoulMasterWindow.instance.destroy ();
		game.Frames (1);
		FightSoulMasterWindow.getInstance ().showWindow (0);
		game.Frames (2);
		Assert.NotNull (game.Find ("lblDisable"));
		Assert.EndsWith ("等于1级时激活[-]", game.Text ("desLabel"));
		close (game);
	}

	[Fact]
	public void CheckBoxesKeepTheRefineListAndSelectAllTurnsToDeselectAll ()
	{
		// Seeds bag slots 0 and 1 before opening, so the window builds its cells from them; close
		// clears this bag afterwards.
		Hashtable bag = PackListUtil.getInstance ().getDataProvides (0);
		for (int i = 0; i < 2; i++) {
			ToolVO vo = MoreUtil.PackVo ("201500002");
			vo.index = i;
			vo.counts = 1;
			bag [i] = vo;
		}
		GameHarness game = open (Info);
		FightSoulImage [] images = game.Find ("pack").GetComponentsInChildren<FightSoulImage> ();
		Assert.Equal (12, images.Length);
		// The check box of cell 1 has no unique name, so it is found as the first child with a
		// BoxCollider and clicked through UICamera.
		GameObject box = images [1].transform.Cast<Transform> ().First (t => t.GetComponent<BoxCollider> () != null).gameObject;
		UICamera.Click (box);
		game.Frames (5);
		Assert.Equal (new[] { 1 }, FightSoulPanel.refineList);
		// One checked item of 201500002 yields 200 and 40 in the tips.
		Assert.Equal ("可获得源力值:200\n可获得经验值:40", game.Text ("lblTips"));
		Assert.Equal ("全选", game.Find ("AllSelect").GetComponent<Button> ().getText ());
		// With not every cell checked, the button offers select-all. Pressing it flips the text to
		// deselect-all, and pressing again empties refineList and restores the text.
		game.Click ("AllSelect");
		game.Frames (5);
		Assert.Equal ("取消全选", game.Find ("AllSelect").GetComponent<Button> ().getText ());
		game.Click ("AllSelect");
		game.Frames (5);
		Assert.Empty (FightSoulPanel.refineList);
		Assert.Equal ("全选", game.Find ("AllSelect").GetComponent<Button> ().getText ());
		close (game);
	}
}
