/*
 * Tests the recharge lottery window and its lucky-score shop through scripted replies. info sets
 * the draw status and the countdown tick: status 0 is still open for charging, and status 1 has
 * been drawn. Shop supplies the shop list and one buy reply. log captures console output around an
 * action and always restores the old writer. Each test waits for a label to fill before asserting,
 * and the lottery tests close the window at the end.
 */
using System;
using System.IO;
using Proto;
using UnityEngine;
using Xunit;

public class RechargeLuckyTests
{
	/// <summary>
	/// tick is the countdown value. A small tick lets the countdown end within the test's frame
	/// budget, and a large one keeps it running.
	/// </summary>
	static string info (int status, int tick)
	{
		return "\"10100043\": [{\"id\": 50100043, \"fields\": {\"start_tick\": 1700000000, \"stop_tick\": 1700600000, \"content\": \"充值抽奖规则\", \"awards_status\": " + status +
			", \"count\": 3, \"self_lucky\": 20, \"lucky\": 150, \"total_lucky\": 100, \"awards_tick\": " + tick + ", \"awards\": [{\"id\": 205910001}, {\"id\": 205910005, \"amount\": 2}]}}]";
	}

	const string Shop = "\"11400014\": [{\"id\": 51400014, \"fields\": {\"lucky\": 80, \"exchange_set\": [{\"id\": 205910001, \"buy\": 1, \"limit\": 5, \"score\": 30}, {\"id\": 205910005, \"score\": 10}]}}], " +
		"\"11400015\": [{\"id\": 51400015, \"fields\": {\"id\": 205910001, \"count\": 2, \"lucky\": 50}}]";


	static string log (Action act)
	{
		StringWriter log = new StringWriter ();
		TextWriter was = Console.Out;
		Console.SetOut (log);
		try {
			act ();
		} finally {
			Console.SetOut (was);
		}
		return log.ToString ();
	}

	[Fact]
	public void OpenShowsTheLotteryAndAsksAgainWhenTheCountdownEnds ()
	{
		// Tick 2 ends the countdown quickly. Its end prompts a second info request, which is what
		// the final Until counts.
		using (GameHarness game = new GameHarness (info (0, 2))) {
			game.Open ("RechargeLucky");
			game.Request (10100043);
			Assert.True (game.Until (() => game.Text ("lblPrizeCount") != ""));
			Assert.Equal ("奖品剩余：3", game.Text ("lblPrizeCount"));
			Assert.Equal ("我的幸运值：20", game.Text ("lblSelfLucky"));
			// lucky is 150 and total_lucky 100, and the bar shows 100/100 with a fill of exactly
			// 1.
			Assert.Equal ("100/100", game.Text ("lblProgress"));
			Assert.Equal (1f, game.Find ("lblProgress").transform.parent.GetComponent<UISprite> ().fillAmount);
			Assert.Equal ("去充值", game.Text ("btnCharge/label"));
			Assert.Equal ("活动时间：2023-11-15 06:13至2023-11-22 04:53", game.Text ("lblActivityTime"));
			Assert.Equal ("活动规则：充值抽奖规则", game.Text ("lblActivityRule"));
			Assert.StartsWith ("距离开奖：", game.Text ("lblCountDown"));
			Assert.NotNull (game.Find ("dragList/SpanRankListItem1/itemImage/205910005"));
			Assert.Contains ("PayWindow is not in this build", log (() => game.Click ("btnCharge")));
			Assert.True (game.Until (() => game.Received (10100043) == 2, 200));
			game.Open ("RechargeLucky", 0, 2);
		}
	}
	[Fact]
	public void TheShopListsItsItemsAndABuyUpdatesTheCountAndTheScore ()
	{
		// Tick 100 keeps the countdown running, so no extra info request interferes with the shop
		// checks.
		using (GameHarness game = new GameHarness (info (0, 100) + ", " + Shop)) {
			game.Open ("RechargeLucky");
			Assert.True (game.Until (() => game.Text ("lblPrizeCount") != ""));
			game.Click ("幸运积分商城");
			game.Request (11400014);
			Assert.True (game.Until (() => game.Text ("lblScore") != ""));
			Assert.Equal ("积分：80", game.Text ("lblScore"));
			// The shop score is also written into the player's money data.
			Assert.Equal (80, PlayerData.getInstance ().data.moneyData.lucky_price);
			Assert.Equal ("[ff9600]金砖[-]", game.Text ("HunterShopItem0/lblName"));
			Assert.NotNull (game.Find ("HunterShopItem0/ToolImage/205910001"));
			Assert.Equal ("30", game.Text ("HunterShopItem0/lblPrice"));
			// buy 1 and limit 5 give "1/5". The buy reply's count 2 and lucky 50 then give "2/5"
			// and a score of 50.
			Assert.Equal ("1/5", game.Text ("HunterShopItem0/lblBuyed"));
			Assert.Equal ("10", game.Text ("HunterShopItem1/lblPrice"));
			game.Click ("HunterShopItem0/btnBuy");
			Proto11400015 buy = (Proto11400015)game.Request (11400015);
			Assert.Equal (205910001, buy.id);
			Assert.Equal (1, buy.count);
			Assert.True (game.Until (() => game.Text ("lblScore") == "积分：50"));
			Assert.Equal ("2/5", game.Text ("HunterShopItem0/lblBuyed"));
			game.Open ("LuckyShop", 0, 2);
			game.Open ("RechargeLucky", 0, 2);
		}
	}

	[Fact]
	public void ADrawnLotteryShowsItsWinnersAndClosesWhenItsTimeIsUp ()
	{
		string winners = "\"10100044\": [{\"id\": 50100044, \"fields\": {\"record\": [{\"name\": \"Bob\", \"id\": 205910005, \"amount\": 2}, {\"name\": \"Ann\", \"id\": 205910001, \"amount\": 1}, {\"name\": \"Bob\", \"id\": 205910001, \"amount\": 3}]}}]";
		// Status 1 switches the button to viewing winners, and tick 1 ends the claim time, so the
		// window closes with an alert.
		using (GameHarness game = new GameHarness (info (1, 1) + ", " + winners)) {
			game.Open ("RechargeLucky");
			Assert.True (game.Until (() => game.Text ("lblPrizeCount") != ""));
			Assert.Equal ("查看中奖", game.Text ("btnCharge/label"));
			Assert.StartsWith ("领奖剩余：", game.Text ("lblCountDown"));
			game.Click ("btnCharge");
			game.Request (10100044);
			Assert.True (game.Until (() => game.Text ("lblRows") != ""));
			// Records are listed in reply order, one per line, each with the item's coloured name
			// and amount, and a name appearing twice is kept twice.
			Assert.Equal ("Bob: [00ff00]小鱼干[-]×2\nAnn: [ff9600]金砖[-]×1\nBob: [ff9600]金砖[-]×3", game.Text ("lblRows"));
			Assert.True (game.Until (() => game.Find ("RechargeLucky") == null, 100));
			Assert.Equal ("活动已结束", game.Text ("alertLabel"));
		}
	}

	[Fact]
	public void WhenTheLotteryIsOverItsShopClosesItself ()
	{
		// An error reply turns showRechargeLucky off, and afterwards the shop refuses to open and
		// alerts instead.
		using (GameHarness game = new GameHarness ("\"10100043\": [{\"id\": 50100043, \"code\": 1}]")) {
			game.Open ("RechargeLucky");
			game.Request (10100043);
			Assert.True (game.Until (() => !RechargeLuckyUtil.showRechargeLucky));
			game.Open ("LuckyShop");
			Assert.Null (game.Find ("LuckyShop"));
			Assert.Equal ("活动已结束", game.Text ("alertLabel"));
			game.Open ("RechargeLucky", 0, 2);
		}
	}
}
