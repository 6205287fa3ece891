/*
 * Checks the heart window and its skill window against scripted replies, reusing the label helpers
 * from GodRingTests. Info sets the heart at level 2 with progress 300. open builds a harness,
 * opens HeartWindow and returns only after the power label reads 24, which equals (10 + 100 / 50)
 * * 2 for health 100 and attack 10. Each test disposes its harness, and the constructor drops the
 * heart mediator that an earlier test may have left.
 */
using System.Linq;
using Proto;
using Xunit;

public class HeartTests
{
	const string Info = "\"11403101\": [{\"id\": 51403101, \"fields\": {\"level\": 2, \"progress\": 300}}]";

	public HeartTests()
	{
		AppFacade.getInstance().RemoveMediator(HeartMediator.NAME);
	}

	static string[] stars(GameHarness h)
	{
		// Reads the sprites of star0 to star9; tests take the last character of each name as the
		// star's digit, so every name must end in a single digit.
		return Enumerable.Range(0, 10).Select(i => h.Find("HeartPropertyPanel/star" + i).GetComponent<UISprite>().spriteName).ToArray();
	}

	static GameHarness open(string script)
	{
		GameHarness h = new GameHarness(script);
		h.Open("HeartWindow");
		Assert.True(h.Until(() => GodRingTests.text(h, "HeartPropertyPanel/lblForce") == "24"));
		return h;
	}

	[Fact]
	public void OpenShowsCostProgressStarsStatsAndPower()
	{
		using (GameHarness h = open(Info))
		{
			string[] texts = GodRingTests.texts(h, "HeartPropertyPanel");
			// Level 2: cost.2 is 3 fruits and 3000 copper; attr 0 and 1 give health 100, attack 10.
			Assert.Contains("消耗：[c800ff]心法果[-]×[ff0000]3[-]", texts);
			Assert.Contains("3000", texts);
			Assert.Contains("300/1000", texts);
			Assert.Equal("生命：100\n攻击：10\n防御：0\n暴击：0\n抗暴：0\n命中：0\n闪避：0[-]", GodRingTests.text(h, "HeartPropertyPanel/lblProp"));
			Assert.Equal("[00ff00]+8", GodRingTests.text(h, "lblNextProp"));
			// At level 2 the first two stars carry digit 3 and the other eight carry 0.
			Assert.Equal(new[] { 3, 3, 0, 0, 0, 0, 0, 0, 0, 0 }, stars(h).Select(s => s[s.Length - 1] - '0'));
			Assert.Equal(1, h.Received(11403101));
		}
	}

	[Fact]
	public void UpgradeShortOfFruitAsksThenBuys()
	{
		// The upgrade reply lifts the heart to level 3 and clears progress.
		string up = "\"11403102\": [{\"id\": 51403101, \"fields\": {\"level\": 3, \"progress\": 0}}]";
		using (GameHarness h = open(Info + ", " + up))
		{
			h.Click("HeartPropertyPanel/btnUpgrade");
			// Short of fruit, the first click only raises the prompt, so no upgrade request has
			// been received yet.
			Assert.Equal(0, h.Received(11403102));
			h.Click("NoMoreTipsWindow/content/" + MyAlert.OK_STR);
			Assert.Equal(1, ((Proto11403102)h.Request(11403102)).auto_buy);
			Assert.True(h.Until(() => GodRingTests.text(h, "lblNextProp") == "[00ff00]+150"));
			// At level 3, three stars use petSoulStar3.
			Assert.Equal(3, stars(h).Count(s => s == "petSoulStar3"));
		}
	}

	[Fact]
	public void UpgradeShortOfFruitWithThePromptMutedBuysAtOnce()
	{
		// Muting the masterpiece prompt makes the upgrade buy without asking; the flag is cleared
		// afterwards so later tests see the prompt.
		NoMoreTipsWindow.tipsDic2["masterpiece"] = true;
		using (GameHarness h = open(Info))
		{
			h.Click("HeartPropertyPanel/btnUpgrade");
			Assert.Equal(1, ((Proto11403102)h.Request(11403102)).auto_buy);
			Assert.Null(h.Find("NoMoreTipsWindow"));
		}
		NoMoreTipsWindow.tipsDic2.Clear();
	}

	[Fact]
	public void SkillWindowShowsTheSkillUpgradesItAndClosingAsksForTheHeart()
	{
		string skill = "\"11403104\": [{\"id\": 51403102, \"fields\": {\"skill_level\": 2, \"cost_item\": 5}}], \"11403103\": [{\"id\": 51403103}]";
		using (GameHarness h = open(Info + ", " + skill))
		{
			h.Click("skill0");
			// The first skill's request carries skill 420000021, and the reply gives level 2 and a
			// cost of 5.
			Assert.Equal(420000021, ((Proto11403104)h.Request(11403104)).skill_id);
			Assert.True(h.Until(() => GodRingTests.text(h, "lblCurrLvl") == "Lv.2"));
			Assert.Equal("Lv.3", GodRingTests.text(h, "lblNextLvl"));
			Assert.Equal("受到伤害降低[ffff00]4[-]%", GodRingTests.text(h, "lblDesc"));
			Assert.Equal("受到伤害降低[00ff00]6[-]%", GodRingTests.text(h, "lblDesc1"));
			Assert.Equal("消耗：[c800ff]心法残页[-]×[ff0000]5[-]", GodRingTests.text(h, "lblCost"));
			h.Click("HeartSkillWindow/content/提升");
			Assert.Equal(420000021, ((Proto11403103)h.Request(11403103)).skil_id);
			// The upgrade's reply asks for the skill again.
			Assert.True(h.Until(() => h.Received(11403104) == 2));
			// The heart requests are counted before closing, so only the one caused by the close
			// is awaited.
			int asked = h.Received(11403101);
			h.Click("HeartSkillWindowParent/frameGo/closeButton");
			Assert.True(h.Until(() => h.Received(11403101) == asked + 1));
		}
	}

	[Fact]
	public void LockedSkillShowsItsHintAndNoUpgrade()
	{
		using (GameHarness h = open(Info))
		{
			// skill3's window shows its hint label and leaves out both the upgrade button and the
			// cost.
			h.Click("skill3");
			Assert.True(h.Until(() => h.Find("HeartSkillWindow/content/lbl4") != null));
			Assert.Null(h.Find("HeartSkillWindow/content/提升"));
			Assert.Null(h.Find("lblCost"));
		}
	}
}
