/*
 * Tests the lucky cat draw window against a scripted server. The Info script answers the activity
 * request with tier costs, rates, times and a fish balance, and also sends two connect pushes that
 * set the activity index and a tip. The tests read the cost, countdown, talk and prize labels, and
 * they drive the draw, the exchange and the ended state. Each test closes the window with the
 * close parameter at the end.
 */
using System.Collections.Generic;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Xunit;

public class MoneyCatTests
{
	/// <summary>
	/// The balance is 250 (sub_value) against the first tier's cost of 100. Each tier's top prize
	/// is its last rate end, 300 and 1000. stop_tick minus times leaves 10000 seconds for the
	/// countdown.
	/// </summary>
	const string Info = "\"connect\": [{\"id\": 80400120, \"fields\": {\"open\": 1, \"index\": 7}}, {\"id\": 80400121, \"fields\": {\"type\": 1}}], " +
		"\"11400007\": [{\"id\": 51400007, \"fields\": {\"act_detail\": {\"source_gold_rate\": [2, 1], \"sub_value\": 250, \"content\": \"招财规则\", " +
		"\"money_luck\": [{\"cost\": 100, \"vip_type\": 3, \"rate_info\": [{\"end\": 50}, {\"end\": 300}]}, {\"cost\": 500, \"vip_type\": 105, \"rate_info\": [{\"end\": 1000}]}], " +
		"\"start_tick\": 1700000000, \"stop_tick\": 1700600000, \"times\": 1700590000, \"gold_source_rate\": [1, 10]}}}]";


	/// <summary>
	/// A mediator that records every icon and tip push as its name and body, so the test can see
	/// what reached the icon.
	/// </summary>
	class Pushes : Mediator
	{
		public readonly List<string> seen = new List<string> ();

		public Pushes () : base ("MoneyCatPushes") { }

		public override IList<string> ListNotificationInterests ()
		{
			return new[] { "aShowMoneyCatIcon", "aShowMoneyCatTip" };
		}

		public override void HandleNotification (INotification n)
		{
			seen.Add (n.Name + " " + n.Body);
		}
	}

	[Fact]
	public void OpenShowsTheTierDatesCountdownTalkAndTopPrizeAndThePushesReachTheIcon ()
	{
		// Dropping Info's final bracket lets these pushes join the activity reply's list: a tip
		// push, then a closing push with open 0 and index 9.
		string pushes = ", {\"id\": 80400121, \"fields\": {\"type\": 1}}, {\"id\": 80400120, \"fields\": {\"open\": 0, \"index\": 9}}]";
		using (GameHarness game = new GameHarness (Info.Substring (0, Info.Length - 1) + pushes)) {
			Pushes icon = new Pushes ();
			AppFacade.getInstance ().RegisterMediator (icon);
			game.Open ("MoneyCat");
			// The request carries index 7, taken from the opening connect push.
			Assert.Equal (7, ((Proto11400007)game.Request (11400007)).act_index);
			Assert.True (game.Until (() => game.Text ("lblCost") != ""));
			Assert.Equal ("消耗鱼干：[00ff00]100[-]/[f0e3cb]250[-]", game.Text ("lblCost"));
			Assert.Equal ("活动时间：2023年11月15日06时13分至2023年11月22日04时53分", game.Text ("lblActivityTime"));
			// 10000 seconds is 02:46:40, and the label reads one second less; the 31 frames below
			// take off one more second.
			Assert.Equal ("02:46:39", game.Text ("lblTimeLeft"));
			Assert.Equal ("每充值1元宝可获得10鱼干，快来招财吧！", game.Text ("lblTalk"));
			Assert.Equal ("VIP3可招财", game.Text ("lblNeedVip"));
			Assert.Equal ("[f0e3cb]300[-]", game.Text ("fishNum"));
			game.Frames (31);
			Assert.Equal ("02:46:38", game.Text ("lblTimeLeft"));
			// Waits for both pushes, then removes the mediator from the shared facade so it cannot
			// record pushes in other tests.
			Assert.True (game.Until (() => icon.seen.Count == 2));
			AppFacade.getInstance ().RemoveMediator ("MoneyCatPushes");
			Assert.Equal (new[] { "aShowMoneyCatTip True", "aShowMoneyCatIcon False" }, icon.seen);
			game.Click ("lblTips");
			Assert.Equal ("招财规则", game.Text ("introduceLabel"));

			// A closing push keeps the last index; the closed window reopens with its data.
			game.Click ("MoneyCat/content/closeBtn");
			Assert.Null (game.Find ("MoneyCat"));
			game.Open ("MoneyCat");
			Assert.True (game.Until (() => game.Received (11400007) == 2));
			Assert.Equal (7, ((Proto11400007)game.Request (11400007)).act_index);
			Assert.True (game.Until (() => game.Text ("lblCost") != ""));
			game.Open ("MoneyCat", 0, 2);
		}
	}

	[Fact]
	public void DrawRollsTheReelsThenShowsTheNextTierThePrizeAndTheWinners ()
	{
		// The draw reply leaves 150 fish and a count of 47, and the record push lists two winners.
		string draw = ", \"11400017\": [{\"id\": 51400017, \"fields\": {\"left\": 150, \"count\": 47}}, " +
			"{\"id\": 80400122, \"fields\": {\"record\": [{\"role_id\": 1, \"name\": \"A\", \"count\": 10}, {\"role_id\": 2, \"name\": \"B\", \"count\": 47}]}}]";
		using (GameHarness game = new GameHarness (Info + draw)) {
			game.Open ("MoneyCat");
			Assert.True (game.Until (() => game.Text ("lblCost") != ""));
			game.Click ("bgImagePanel/btn");
			game.Request (11400017);
			Assert.True (game.Until (() => game.Find ("bgImagePanel/btn") == null));
			game.Click ("MoneyCat/content/closeBtn");
			// Clicking close while the reels roll leaves the window open, and the winner list does
			// not exist until the roll ends; the award window gets the longer wait of 300.
			Assert.NotNull (game.Find ("MoneyCat"));
			Assert.Null (game.Find ("MoneyCat/content/0"));
			Assert.True (game.Until (() => game.Find ("MoneyCatAwardWindow/content/btnExchange") != null, 300));
			// After the draw the next tier applies: its cost of 500 is shown against the 150 left,
			// in red because the balance falls short; the VIP text and the top prize of 1000 also
			// come from that tier.
			Assert.Equal ("消耗鱼干：[00ff00]500[-]/[ff0000]150[-]", game.Text ("lblCost"));
			Assert.Equal ("VIP6可招财", game.Text ("lblNeedVip"));
			Assert.Equal ("[f0e3cb]1000[-]", game.Text ("fishNum"));
			// 47 within the tier's three reels: 0, 4, 7 from reel 2 to reel 4.
			Assert.Equal (0f, game.Find ("tweenChild4/num7").transform.localPosition.y);
			Assert.Equal (0f, game.Find ("tweenChild3/num4").transform.localPosition.y);
			Assert.Equal (0f, game.Find ("tweenChild2/num0").transform.localPosition.y);
			// Winners are listed by count, largest first, so B with 47 comes before A with 10.
			Assert.Equal ("B", game.Text ("MoneyCat/content/0"));
			Assert.Equal ("47", game.Text ("MoneyCat/content/0/label"));
			Assert.Equal ("A", game.Text ("MoneyCat/content/1"));
			Assert.Equal ("47", game.Text ("MoneyCatAwardWindow/dragList/SpanRankListItem0/itemImage/UILabel"));
			game.Click ("MoneyCatAwardWindow/content/btnExchange");
			Assert.Null (game.Find ("MoneyCatAwardWindow"));
			Assert.NotNull (game.Find ("bgImagePanel/btn"));
			// Taking the award resets the reels to 0 and brings the draw button back.
			Assert.Equal (0f, game.Find ("tweenChild4/num0").transform.localPosition.y);
			game.Open ("MoneyCat", 0, 2);
		}
	}

	[Fact]
	public void ExchangeClampsTheAmountPreviewsTheGoldAndSendsIt ()
	{
		using (GameHarness game = new GameHarness (Info + ", \"11400016\": [{\"id\": 51400016, \"fields\": {\"left_source\": 225}}]")) {
			game.Open ("MoneyCat");
			Assert.True (game.Until (() => game.Text ("lblCost") != ""));
			game.Click ("lblConvert");
			// 250 fish at a source_gold_rate of 2 to 1 give 125 gold; later, 25 fish give 12,
			// rounded down.
			Assert.Equal ("可得元宝：125", game.Text ("lblXianqiExchange"));
			AssemblyCSharp.NumTextInput input = game.Find ("numInput").GetComponent<AssemblyCSharp.NumTextInput> ();
			Assert.Equal (250, input.text);
			// The input clamps to the 250 balance; a value of zero is accepted by the input but
			// refused by the exchange button.
			input.text = 999;
			Assert.Equal (250, input.text);
			input.text = 0;
			game.Click ("MoneyCatExchangeWindow/content/btnExchange");
			Assert.Equal ("请输入兑换数量", game.Text ("alertLabel"));
			input.text = 25;
			Assert.Equal ("可得元宝：12", game.Text ("lblXianqiExchange"));
			game.Click ("MoneyCatExchangeWindow/content/btnExchange");
			Assert.Equal (25, ((Proto11400016)game.Request (11400016)).count);
			Assert.Null (game.Find ("MoneyCatExchangeWindow"));
			// The reply's 225 left is 250 minus the 25 sent.
			Assert.True (game.Until (() => game.Text ("lblCost").EndsWith ("225[-]")));
			game.Open ("MoneyCat", 0, 2);
		}
	}

	[Fact]
	public void NoTimeLeftRefusesDrawAndExchange ()
	{
		// Setting times equal to stop_tick leaves no time, so the countdown shows the ended text
		// and both actions are refused.
		using (GameHarness game = new GameHarness (Info.Replace ("1700590000", "1700600000"))) {
			game.Open ("MoneyCat");
			Assert.True (game.Until (() => game.Text ("lblCost") != ""));
			Assert.Equal ("活动已结束", game.Text ("lblTimeLeft"));
			game.Click ("bgImagePanel/btn");
			game.Click ("lblConvert");
			Assert.Equal ("活动已结束", game.Text ("alertLabel"));
			Assert.Null (game.Find ("MoneyCatExchangeWindow"));
			game.Frames (10);
			// Ten frames pass without any draw request, which shows the refused click sent
			// nothing.
			Assert.Equal (0, game.Received (11400017));
			game.Open ("MoneyCat", 0, 2);
		}
	}
}
