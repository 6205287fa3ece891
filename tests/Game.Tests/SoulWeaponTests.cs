/*
 * Checks the soul weapon window against scripted server replies. The info reply fills stats, the
 * level, skill slots and red dots. A skill slot opens the skill window, whose upgrade sends a
 * request and redraws from the reply, and a locked slot shows a hint instead. Every test opens
 * through open, which waits for the power label before any assert. The constructor drops any
 * mediator a previous test left registered, since xUnit builds a new class instance for each test.
 */
using Proto;
using UnityEngine;
using Xunit;

public class SoulWeaponTests
{
	// Skills 1 and 2 unlocked, skill 2 at the top level.
	const string Info = "\"11403401\": [{\"id\": 51403401, \"fields\": {\"level\": 2, \"skill_list\": [420000041, 420000042], \"skill_level_list\": [3, 30]}}, {\"id\": 81400110}]";

	public SoulWeaponTests()
	{
		AppFacade.getInstance().RemoveMediator(SoulWeaponMediator.NAME);
	}

	/// <summary>
	/// Waits for the power label to read 536, so every later check runs after the info reply has
	/// been drawn; the assert fails if the wait gives up first.
	/// </summary>
	static GameHarness open(string script)
	{
		GameHarness h = new GameHarness(script);
		h.Open("SoulWeaponWindow");
		Assert.True(h.Until(() => GodRingTests.text(h, "soulweaponPropertyPanel/lblForce") == "536"));
		return h;
	}

	/// <summary>
	/// Clicks the skill slot by its child index under skill_bb, 0 being the first, then runs two
	/// frames so the click's effects are drawn.
	/// </summary>
	static void clickSkill(GameHarness h, int i)
	{
		UICamera.Click(h.Find("skill_bb").transform.GetChild(i).gameObject);
		h.Frames(2);
	}

	[Fact]
	public void OpenShowsStatsLevelSkillsDotsAndCrit()
	{
		// The tips table is static, so the two entries that switch on the skill dots are set
		// before opening and cleared in finally, which keeps them out of other tests.
		TipsIconVo.tipsStatue[1067] = TipsIconVo.tipsStatue[1068] = 1;
		try
		{
			using (GameHarness h = open(Info))
			{
				// Level 2: health 1400, attack 140, defence 70, crit 20, toughness 10.
				Assert.Equal("生命：1400\n攻击：140\n防御：70\n暴击：20\n抗暴：10\n命中：0\n闪避：0", GodRingTests.text(h, "soulweaponPropertyPanel/lblProp"));
				Assert.Equal("一阶二星", GodRingTests.text(h, "soulweaponModel/lvLabel"));
				Assert.NotNull(h.Find("soulweaponModel/soulweapon01"));
				Assert.NotNull(h.Find("s1/tipsSprite"));
				// Skill 2 is at its top level, so its dot stays off.
				Assert.Null(h.Find("s2/tipsSprite"));
				// Skills 3 and 4 are not in skill_list, and their s3g and s4g objects are
				// expected.
				Assert.NotNull(h.Find("s3g"));
				Assert.NotNull(h.Find("s4g"));
				Assert.True(h.Until(() => h.Find("SoulWeaponWindow/content/GodRingCrit/critLabel") != null));
				// Opening with -1 closes the window, and closing must also unregister its
				// mediator.
				h.Open("SoulWeaponWindow", -1);
				Assert.Null(AppFacade.getInstance().RetrieveMediator(SoulWeaponMediator.NAME));
			}
		}
		finally
		{
			TipsIconVo.tipsStatue.Clear();
		}
	}

	[Fact]
	public void SkillWindowShowsUpgradesAndClosingShowsTheModelAgain()
	{
		string skill = "\"11403404\": [{\"id\": 51403404, \"fields\": {\"skill_level\": 2, \"cost_item\": 4}}], \"11403403\": [{\"id\": 51403404, \"fields\": {\"skill_level\": 3, \"cost_item\": 5}}]";
		using (GameHarness h = open(Info + ", " + skill))
		{
			clickSkill(h, 0);
			// Slot 0 maps to the first id in skill_list, 420000041.
			Assert.Equal(420000041, ((Proto11403404)h.Request(11403404)).skill_id);
			Assert.True(h.Until(() => GodRingTests.text(h, "lblCurrLvl") == "Lv.2"));
			// The model stays hidden while the skill window is open.
			Assert.Null(h.Find("soulweaponModel/soulweapon01"));
			Assert.Equal("剑魂·斩", GodRingTests.text(h, "SoulWeaponSkillWindow/content/skillname"));
			Assert.Equal("攻击时附加[ffff00]6[-]点伤害", GodRingTests.text(h, "lblDesc"));
			Assert.Equal("攻击时附加[00ff00]9[-]点伤害", GodRingTests.text(h, "lblDesc1"));
			// The count 4 comes from cost_item in the 11403404 reply.
			Assert.Equal("消耗：[c800ff]剑魂石[-]×[ff0000]4[-]", GodRingTests.text(h, "lblCost"));
			h.Click("SoulWeaponSkillWindow/content/提升");
			Assert.Equal(420000041, ((Proto11403403)h.Request(11403403)).skill_id);
			Assert.True(h.Until(() => GodRingTests.text(h, "lblCurrLvl") == "Lv.3"));
			h.Click("SoulWeaponSkillWindowParent/frameGo/closeButton");
			// Closing the skill window asks for the info again, so 11403401 is received a second
			// time before the model comes back.
			Assert.True(h.Until(() => h.Received(11403401) == 2 && h.Find("soulweaponModel/soulweapon01") != null));
		}
	}

	[Fact]
	public void LockedSkillShowsTheSoulWeaponHint()
	{
		using (GameHarness h = open(Info))
		{
			// Slot 3 is the fourth skill, which skill_list does not unlock.
			clickSkill(h, 3);
			Assert.True(h.Until(() => h.Find("SoulWeaponSkillWindow/content/lbl4") != null));
			Assert.Equal(UrlManager.ModuleAtlasPath("soulweapon", "lbl4", "uiatlas"), h.Find("SoulWeaponSkillWindow/content/lbl4").GetComponent<UIAtlasSimpleBg>().Url);
			Assert.Null(h.Find("SoulWeaponSkillWindow/content/提升"));
		}
	}
}
