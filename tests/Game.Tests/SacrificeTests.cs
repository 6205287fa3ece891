/*
 * Tests the offering window, which shows per-orb rewards, tries and costs and sends an offering
 * whose type depends on the player's bound and unbound gold. The same reply answers both the
 * orb-info and the offering requests. Only the normal cost changes from test to test, which
 * chooses between paying at once, asking to top up with gold, and offering to charge. The
 * constructor runs before each test and removes the mediator and the saved don't-ask-again choice,
 * so one test's state cannot reach the next.
 */
using Proto;
using Xunit;

public class SacrificeTests
{
	// The harness's player has 50 bound gold and 1000 gold.
	static string info(int normalCost)
	{
		string reply = "[{\"id\": 51403601, \"fields\": {\"normal_consume\": " + normalCost + ", \"senior_consume\": 100, \"normal_left_times\": 5, \"senior_left_times\": 0, \"item_id\": 201300011}}]";
		return "\"11403601\": " + reply + ", \"11403602\": " + reply;
	}

	public SacrificeTests()
	{
		AppFacade.getInstance().RemoveMediator(SacrificeMediator.NAME);
		NoMoreTipsWindow.tipsDic2.Remove("SacrificeBindGoldNotEnough");
	}

	/// <summary>
	/// Waiting for the normal-tries label ensures the first info reply has been applied before a
	/// test clicks.
	/// </summary>
	static GameHarness open(int normalCost)
	{
		GameHarness h = new GameHarness(info(normalCost));
		h.Open("SacrificeWindow");
		Assert.True(h.Until(() => GodRingTests.text(h, "LeftTimesLabelNormal") == "剩余次数：5"));
		return h;
	}

	static Proto11403602 offered(GameHarness h)
	{
		return (Proto11403602)h.Request(11403602);
	}

	[Fact]
	public void ChoosingAnOrbShowsItsRewardTriesAndCosts()
	{
		using (GameHarness h = open(20))
		{
			Assert.Equal(0, ((Proto11403601)h.Request(11403601)).index);
			Assert.Equal("剩余次数：0", GodRingTests.text(h, "LeftTimesLabelAdvanced"));
			// The two money labels show the normal cost and the senior cost, in that order.
			Assert.Equal(new[] { "20", "100" }, System.Array.ConvertAll(h.Find("BgSprite").GetComponentsInChildren<MoneyLabel>(), m => m.label.text));
			// The first orb's flying effect comes after half a second.
			Assert.True(h.Until(() => h.Find("Jisi_firespirit") != null));
			h.Click("watersoul02");
			Assert.True(h.Until(() => h.Received(11403601) == 2));
			// Clicking the third orb asks for its info with index 2.
			Assert.Equal(2, ((Proto11403601)h.Request(11403601)).index);
			Assert.True(h.Until(() => GodRingTests.text(h, "AwardLabel") == "奖励：[00b4ff]水灵珠[-]"));
			Assert.True(h.Until(() => h.Find("Jisi_watersoul") != null));
		}
	}

	[Fact]
	public void NormalOfferingPaidInBoundGoldIsSentAtOnce()
	{
		using (GameHarness h = open(20))
		{
			h.Click("Button_defaultImage");
			// A cost of 20 is within the 50 bound gold, so the offering is sent at once with type
			// 0.
			Assert.Equal(0, offered(h).type);
			Assert.Equal(0, SacrificeUtil.sacrificeType);
		}
	}

	[Fact]
	public void AdvancedOfferingIsSent()
	{
		using (GameHarness h = open(20))
		{
			h.Click("watersoul02");
			h.Click("ButtonAdvanced");
			Proto11403602 sent = offered(h);
			Assert.Equal(2, sent.index);
			// The advanced offering carries the chosen orb index 2 and type 1.
			Assert.Equal(1, sent.type);
		}
	}

	[Fact]
	public void ShortOfBoundGoldAsksWithTheShortfallAndDontAskAgainSendsAtOnce()
	{
		// A cost of 60 against 50 bound gold is short by 10, the amount the prompt asks for in
		// gold.
		using (GameHarness h = open(60))
		{
			h.Click("Button_defaultImage");
			Assert.Equal("绑定元宝不足，是否花费10元宝祭祀？", GodRingTests.text(h, "tipsText"));
			// Ticking no-more-tips before OK saves the choice, so the second click sends at once
			// and the received count reaches 2.
			h.Click("noMoreBox");
			h.Click("NoMoreTipsWindow/content/" + MyAlert.OK_STR);
			Assert.Equal(0, offered(h).type);
			h.Click("Button_defaultImage");
			Assert.True(h.Until(() => h.Received(11403602) == 2));
			Assert.Null(h.Find("tipsText"));
		}
	}

	[Fact]
	public void ShortOfAllGoldOffersToCharge()
	{
		// A cost of 2000 exceeds both the 50 bound and 1000 gold, so the alert offers charging,
		// charging is closed, and no offering is sent.
		using (GameHarness h = open(2000))
		{
			h.Click("Button_defaultImage");
			h.Click("myAlert/content/button");
			Assert.Equal("充值暂未开放", GodRingTests.text(h, "alertLabel"));
			Assert.Equal(0, h.Received(11403602));
		}
	}
}
