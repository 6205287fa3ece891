/*
 * Exercises the instrument window, its seal and smelt windows and the new-instrument prompt
 * against scripted replies. Info holds one owned instrument of type 1 at quality 0 and seal level
 * 0 with process 40. open opens the window and waits for InstrumentCell4 to exist before
 * returning. The constructor removes all three mediators and unmutes the InstrumentSeal prompt, so
 * each test starts with fresh windows and sees the buy prompt. withPieces seeds the shared bag for
 * the smelt test and restores it afterwards.
 */
using System.Collections.Generic;
using Proto;
using Xunit;

public class InstrumentTests
{
	// The wind instrument (type 1), lowest quality, seal level 0 at 40 of 100.
	const string Info = "\"11403801\": [{\"id\": 51403801, \"fields\": {\"list\": [{\"type\": 1, \"additionals\": [5, -3], \"quality\": 0, \"seal_lv\": 0, \"seal_process\": 40}]}}]";

	public InstrumentTests()
	{
		foreach (string m in new[] { InstrumentMediator.NAME, InstrumentSmeltMediator.NAME, InstrumentSealMediator.NAME })
			AppFacade.getInstance().RemoveMediator(m);
		NoMoreTipsWindow.tipsDic2.Remove("InstrumentSeal");
	}

	static GameHarness open(string script)
	{
		GameHarness h = new GameHarness(script);
		h.Open("instrument");
		Assert.True(h.Until(() => h.Find("InstrumentCell4") != null));
		return h;
	}

	/// <summary>Two instrument pieces in bag slots 5 and 6, for the test's run.</summary>
	static void withPieces(System.Action run)
	{
		// Writes straight into the bag table of provider 0, so the pieces exist before any window
		// opens; the finally removes them even when an assert fails.
		System.Collections.Hashtable bag = PackListUtil.getInstance().getDataProvides(0);
		for (int i = 5; i < 7; i++)
		{
			// Each slot gets its own ToolVO of item 201400001 with a count of 1.
			ToolVO vo = MoreUtil.PackVo("201400001");
			vo.index = i;
			vo.counts = 1;
			bag[i] = vo;
		}
		try
		{
			run();
		}
		finally
		{
			bag.Remove(5);
			bag.Remove(6);
		}
	}

	[Fact]
	public void OpenShowsACardPerInstrument()
	{
		using (GameHarness h = open(Info))
		{
			string[] wind = GodRingTests.texts(h, "InstrumentCell0");
			Assert.Contains("[00ff00]良品[-]", wind);
			// Each additional becomes its own line with an explicit sign: 5 shows as +5 and -3 as
			// -3, and each line ends in a newline.
			Assert.Contains("风属性+5\n风属性-3\n", wind);
			Assert.NotNull(h.Find("InstrumentCell0/feng_name"));
			Assert.NotNull(h.Find("InstrumentCell0/instrument_1"));
			// Not owned: fire opens at level 40, water comes from smelting.
			Assert.Contains("火法器40级开启", GodRingTests.texts(h, "InstrumentCell1"));
			Assert.Contains("锻造可得", GodRingTests.texts(h, "InstrumentCell2"));
			// The fire card's seal button is disabled because that instrument is not owned.
			Assert.False(h.Find("InstrumentCell1/镶嵌").GetComponent<Button>().enable);
		}
	}

	[Fact]
	public void SealShowsTheLevelAndSendsTheSeal()
	{
		// The seal reply moves type 1 to level 1 with process 30.
		string seal = "\"11403803\": [{\"id\": 51403803, \"fields\": {\"type\": 1, \"lvl\": 1, \"process\": 30}}]";
		using (GameHarness h = open(Info + ", " + seal))
		{
			h.Click("InstrumentCell0/镶嵌");
			Assert.True(h.Until(() => GodRingTests.text(h, "sealLv") == "镶嵌等级：[00ff00]Lv.0[-]"));
			// health 100 / 50, ranges 10-20 and 5-10 by their middles, smelt bonuses 5 and 3; doubled.
			Assert.Equal("65", GodRingTests.text(h, "InstrumentSeal/lblForce"));
			Assert.Equal("生命：100\n风攻击：10-20\n风防御：5-10", GodRingTests.text(h, "currProLb"));
			Assert.Equal("+50\n+(5-8)\n+(3-4)", GodRingTests.text(h, "nextProLb"));
			Assert.Equal("40/100", GodRingTests.texts(h, "expBar")[0]);
			Assert.Equal("消耗：[00b4ff]镶嵌石[-]×[ff0000]2[-]", GodRingTests.text(h, "201300030"));
			Assert.NotNull(h.Find("InstrumentSealItem4"));
			h.Click("handleBtn");
			h.Click("NoMoreTipsWindow/content/" + MyAlert.OK_STR);
			Proto11403803 sent = (Proto11403803)h.Request(11403803);
			Assert.Equal(1, sent.type);
			Assert.Equal(1, sent.auto_buy);
			Assert.True(h.Until(() => GodRingTests.text(h, "sealLv") == "镶嵌等级：[00ff00]Lv.1[-]"));
			// After the level rises, the bar's maximum goes from 100 to 200 and the bar shows the
			// reply's process.
			Assert.Equal("30/200", GodRingTests.texts(h, "expBar")[0]);
			h.Click("InstrumentSealParent/frameGo/closeButton");
			// Closing the seal window asks for the instruments a second time.
			Assert.True(h.Until(() => h.Received(11403801) == 2));
		}
	}

	[Fact]
	public void SmeltPutsPiecesInAndOutAndSmeltsThem()
	{
		withPieces(() => {
			// The smelt reply raises type 1 to quality 1.
			string smelt = "\"11403802\": [{\"id\": 51403802, \"fields\": {\"info\": {\"type\": 1, \"quality\": 1}}}]";
			using (GameHarness h = open(Info + ", " + smelt))
			{
				h.Click("InstrumentCell0/锻造");
				Assert.True(h.Until(() => GodRingTests.text(h, "lblName") == "[00ff00]良品[-]风"));
				Assert.Equal(new[] { "风攻击：10-20", "风防御：5-10" }, GodRingTests.texts(h, "propList"));
				Assert.Equal("[c800ff]法器残片[-]", GodRingTests.text(h, "InstrumentSmeltListCell1/nameLabel"));
				// Clicking a list cell moves that piece into the smelt slot, so
				// InstrumentSmeltListCell1 disappears, and clicking InstrumentListItem0 in the
				// slot returns it to the list.
				h.Click("InstrumentSmeltListCell0");
				Assert.Null(h.Find("InstrumentSmeltListCell1"));
				h.Click("InstrumentListItem0");
				Assert.NotNull(h.Find("InstrumentSmeltListCell1"));
				h.Click("InstrumentSmeltListCell0");
				h.Click("btnSmelt");
				Proto11403802 sent = (Proto11403802)h.Request(11403802);
				Assert.Equal(1, sent.type);
				// Only the one slotted piece is sent, by its bag index 6.
				Assert.Equal(new List<int> { 6 }, sent.index);
				Assert.True(h.Until(() => GodRingTests.text(h, "lblName") == "[00b4ff]精品[-]风"));
				Assert.Null(h.Find("InstrumentListItem0"));
			}
		});
	}

	[Fact]
	public void NewInstrumentPromptWearsIt()
	{
		// The push names item 201400001 at bag index 5, and the wear reply is empty.
		string push = "\"connect\": [{\"id\": 81403801, \"fields\": {\"item_id\": 201400001, \"index\": 5}}], \"11403804\": [{\"id\": 51403804}]";
		using (GameHarness h = new GameHarness(push + ", " + Info))
		{
			Assert.True(h.Until(() => GodRingTests.text(h, "NewBieEquip/content/tipsLabel") == "是否穿戴此法器？"));
			h.Click("NewBieEquip/content/btnEquip");
			// Index 5 comes from the push; this test does not seed the bag.
			Assert.Equal(5, ((Proto11403804)h.Request(11403804)).index);
			// A worn instrument asks for the instruments again.
			Assert.True(h.Until(() => h.Received(11403801) == 1));
		}
	}
}
