/*
 * Drives the god ring windows end to end through GameHarness, feeding scripted replies and
 * checking the labels and the requests that come back. Each harness is built from a script whose
 * keys are mostly message ids and whose arrays list the messages tied to them. A test opens or
 * triggers a window, clicks by scene path and waits with Until for the screen to settle. Info
 * holds one ring at level 1 and is shared by most tests, which append to it or rewrite it. The
 * text and texts helpers are also used by the heart and instrument tests.
 */
using Proto;
using UnityEngine;
using Xunit;

public class GodRingTests
{
	/// <summary>
	/// Ring is embedded in Info, and TopLevelHidesTheUpgrade rewrites its level by text
	/// replacement, so the spacing in "level": 1 must stay exactly as written.
	/// </summary>
	const string Ring = "{\"id\": 130000001, \"level\": 1, \"process\": 350, \"select\": 0}";
	const string Info = "\"11403301\": [{\"id\": 51403301, \"fields\": {\"ring_id\": [130000001], \"ring_info\": [" + Ring + "]}}]";

	// A window the last test's scene reset took away leaves its mediator behind.
	public GodRingTests()
	{
		AppFacade.getInstance().RemoveMediator(GodRingMediator.NAME);
	}

	/// <summary>
	/// Returns null when nothing sits at path, so tests can wait for a label to appear; a found
	/// object without a UILabel throws instead.
	/// </summary>
	internal static string text(GameHarness h, string path)
	{
		GameObject go = h.Find(path);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	/// <summary>The texts of every label under path.</summary>
	internal static string[] texts(GameHarness h, string path)
	{
		// GetComponentsInChildren includes nested labels, so Contains checks can match any label
		// in the subtree; a missing path throws.
		return System.Array.ConvertAll(h.Find(path).GetComponentsInChildren<UILabel>(), l => l.text);
	}

	[Fact]
	public void OpenShowsTheRingsSkillStatsAndPower()
	{
		using (GameHarness h = new GameHarness(Info))
		{
			h.Open("GodRing");
			// Level 1 of type 1: health 600, attack 60, defence 25 -> (60 + 25 + 600 / 50) * 2.
			Assert.True(h.Until(() => text(h, "GodRingPanel/lblForce") == "194"));
			Assert.Equal(1, h.Received(11403301));
			Assert.Contains(130000001, GodRingUtil.godRingIdList);
			Assert.Equal("生命：600\n攻击：60\n防御：25[-]", text(h, "GodRingPanel/lblProp"));
			Assert.Contains("当前等阶效果：攻击时有[ffff00]5%[-]的几率造成双倍伤害\n下一等阶效果：攻击时有[00ff00]8%[-]的几率造成双倍伤害", texts(h, "GodRingPanel"));
		}
	}

	[Fact]
	public void UpgradeSendsTheWayAndShowsTheNewLevel()
	{
		// The upgrade reply raises the ring to level 2 and resets process to 0.
		string up = "\"11403303\": [{\"id\": 51403303, \"fields\": {\"ring_info\": {\"id\": 130000001, \"level\": 2, \"process\": 0, \"select\": 1}}}, {\"id\": 81400110}]";
		using (GameHarness h = new GameHarness(Info + ", " + up))
		{
			h.Open("GodRing");
			Assert.True(h.Until(() => text(h, "GodRingPanel/lblForce") == "194"));
			h.Click("GodRingPanel/btnUpgrade");
			h.Click("GodRingUpgradePanel/box1");
			// Picking box1 sends the way request at once, and its select of 1 matches the box.
			Proto11403302 way = (Proto11403302)h.Request(11403302);
			Assert.Equal(130000001, way.ring_id);
			Assert.Equal(1, way.select);
			// Ten upgrades at level 1 cost 10 x 2 stones, none in the bag.
			Assert.Contains("消耗：[00b4ff]铸炼石[-]×[ff0000]20[-]", texts(h, "GodRingUpgradePanel"));
			h.Click("GodRingUpgradePanel/btnUpgrade");
			// Short of stones: nothing is sent until the prompt is confirmed, which buys them.
			Assert.False(h.Until(() => h.Received(11403303) > 0, 30));
			h.Click("NoMoreTipsWindow/content/" + MyAlert.OK_STR);
			Proto11403303 sent = (Proto11403303)h.Request(11403303);
			// The sent upgrade keeps select 1 from the chosen way and auto_buy 1 from the
			// confirmed prompt.
			Assert.Equal(1, sent.select_type);
			Assert.Equal(1, sent.auto_buy);
			Assert.True(h.Until(() => text(h, "GodRingUpgradePanel/lblLvl") == "神戒等级：[ffcc00]2"));
			Assert.True(h.Until(() => h.Find("GodRingCrit/critLabel") != null));
		}
	}

	[Fact]
	public void NewRingPromptOpensGodRingWhereTheRingIsWornAndTheWornRingLeavesTheBag()
	{
		string bag = "{\"id\": 80100003, \"fields\": {\"items\": [{\"id\": 130000002, \"amount\": AMOUNT, \"index\": 3}]}}";
		string push = "\"connect\": [" + bag.Replace("AMOUNT", "1") + ", {\"id\": 81400113, \"fields\": {\"ring_id\": 130000002, \"item_bind\": 1}}]";
		// The push puts one of ring 130000002 in bag slot 3 and announces it; the wear reply
		// resends that bag item with amount 0, which empties the slot.
		using (GameHarness h = new GameHarness(push + ", " + Info + ", \"11403304\": [" + bag.Replace("AMOUNT", "0") + ", {\"id\": 51403304}]"))
		{
			Assert.True(h.Until(() => h.Find("NewBieEquip/content/btnEquip") != null));
			Assert.Equal("立刻穿戴", texts(h, "NewBieEquip/content/btnEquip")[0]);
			h.Click("NewBieEquip/content/btnEquip");
			// The ring of the prompt is selected: it lies in the bag, so it can be worn.
			Assert.True(h.Until(() => h.Find("GodRing/content/btnWear") != null));
			h.Click("GodRing/content/btnWear");
			Proto11403304 wear = (Proto11403304)h.Request(11403304);
			Assert.Equal(130000002, wear.ring_id);
			// pack_index 3 is the index the bag item carried in the push.
			Assert.Equal(3, wear.pack_index);
			// The open window asks again and no longer lists the ring as one in the bag.
			Assert.True(h.Until(() => h.Received(11403301) == 3 && h.Find("GodRing/content/ring130000002") == null));
			Assert.Null(h.Find("GodRing/content/btnWear"));
		}
	}

	[Fact]
	public void RebirthPushShowsOnItsPlayer()
	{
		// A user player with role id 99 is added to the world before the harness starts, so the
		// push's target_id can find it, and it is removed after the harness is disposed.
		AssemblyCSharp.ThingUtil.addAnimal(new AssemblyCSharp.AnData { roleId = 99, kind = AssemblyCSharp.AnKind.USER });
		AssemblyCSharp.UserPlayer p = (AssemblyCSharp.UserPlayer)AssemblyCSharp.ThingUtil.getThingById(99);
		using (GameHarness h = new GameHarness("\"connect\": [{\"id\": 81400112, \"fields\": {\"target_id\": 99}}]"))
			Assert.True(h.Until(() => p.rebirthShown));
		AssemblyCSharp.ThingUtil.removeThing(99);
	}

	[Fact]
	public void FailedUpgradeKeepsTheLevel()
	{
		// The upgrade reply carries code 3 and no fields, so no new level reaches the window.
		using (GameHarness h = new GameHarness(Info + ", \"11403303\": [{\"id\": 51403303, \"code\": 3}]"))
		{
			h.Open("GodRing");
			Assert.True(h.Until(() => text(h, "GodRingPanel/lblForce") == "194"));
			h.Click("GodRingPanel/btnUpgrade");
			h.Click("GodRingUpgradePanel/btnUpgrade");
			h.Click("NoMoreTipsWindow/content/" + MyAlert.OK_STR);
			h.Request(11403303);
			// Waits out the whole limit so the error reply is handled before the level label is
			// read.
			h.Until(() => false, 30);
			Assert.Equal("神戒等级：[ffcc00]1", text(h, "GodRingUpgradePanel/lblLvl"));
		}
	}

	[Fact]
	public void TopLevelHidesTheUpgrade()
	{
		// Raising the level to 100 through string replacement depends on Ring's exact spacing.
		using (GameHarness h = new GameHarness(Info.Replace("\"level\": 1", "\"level\": 100")))
		{
			h.Open("GodRing");
			h.Click("GodRingPanel/btnUpgrade");
			Assert.True(h.Until(() => text(h, "GodRingUpgradePanel/lblLvl") == "神戒等级：[ffcc00]100"));
			Assert.Null(h.Find("GodRingUpgradePanel/btnUpgrade"));
			// The hint is compared with the text LanUtil returns for 110959, so the check follows
			// the language table rather than a literal.
			Assert.Contains(LanUtil.getValue(110959), texts(h, "GodRingUpgradePanel"));
		}
	}
}
