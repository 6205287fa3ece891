/*
 * Tests the lucky spin window: the opening request and its display, spins with and without the
 * needle animation, an error reply and the recharge button. Info sends an open-state push at
 * connect and answers 10101801 with five spins left, an hour remaining, costs of 10, 90 and 0,
 * eight wheel items and the record push. The static LuckySpinConfig state is read straight after
 * replies, and canClick acts as the lock that blocks new spins while one is running. lit finds a
 * slot's highlight by the clone name of its effect.
 */
using System;
using System.IO;
using Proto;
using Xunit;

public class LuckySpinTests
{
	const string Info = "\"connect\": [{\"id\": 81400912, \"fields\": {\"state\": [1, 1]}}], " +
		"\"10101801\": [{\"id\": 50101801, \"fields\": {\"type\": 0, \"left_time\": 5, \"start_tick\": 1700000000, \"end_tick\": 1700600000, \"left_tick\": 3600, \"baseline\": 100, \"cost\": [10, 90, 0], " +
		"\"item_list\": [{\"id\": 205910001}, {\"id\": 205910002}, {\"id\": 205910003}, {\"id\": 205910004}, {\"id\": 205910005, \"amount\": 3}, {\"id\": 205910006}, {\"id\": 205910007}, {\"id\": 205910008}]}}, " +
		"{\"id\": 81400911, \"fields\": {\"type\": 0, \"record_list\": [{\"name\": \"A\", \"id\": 205910001, \"amount\": 2}, {\"name\": \"B\", \"id\": 205910005, \"amount\": 1}]}}]";


	static bool lit (GameHarness game, int slot)
	{
		// A slot counts as lit when the ring effect's clone sits under that slot.
		return game.Find ("eachContent/tool" + slot + "/GUI_luckeyRing(Clone)") != null;
	}

	[Fact]
	public void OpenFillsTheWheelTitleCostsAndTheLogPush ()
	{
		using (GameHarness game = new GameHarness (Info)) {
			game.Open ("SpinPurchase");
			Assert.Equal (0, ((Proto10101801)game.Request (10101801)).type);
			Assert.True (game.Until (() => game.Text ("lblSpinTime") == "剩余转盘次数:5"));
			Assert.Equal (new[] { 1, 1 }, LuckySpinConfig.openList);
			Assert.Equal ("活动时间:11月15日06时13分~11月22日04时53分", game.Text ("lblTimeActivity"));
			Assert.Equal ("剩余时间:0天01:00:00", game.Text ("lblTimeSurplus"));
			Assert.Equal ("活动期间角色累计消费[00ff00][u]100元宝[/u][-]，获得一次抽奖次数", game.Text ("lblDetail"));
			Assert.Equal ("抽1次 10", game.Text ("luckyOneBtn/UILabel"));
			Assert.Equal ("抽10次 90", game.Text ("luckyTenBtn/UILabel"));
			// A cost of 0 leaves the fifty-spin label without a price.
			Assert.Equal ("抽50次", game.Text ("luckyFiveTenBtn/UILabel"));
			// Only the fifth item has an amount, 3, which shows on tool4 because slots count from
			// 0.
			Assert.Equal ("3", game.Text ("tool4/ToolImage/UILabel"));
			Assert.NotNull (game.Find ("tool7/ToolImage/205910008"));
			Assert.NotNull (game.Find ("ButtonList/SpinRecharge"));
			// 31 frames let the countdown drop by one second, from 01:00:00 to 00:59:59.
			game.Frames (31);
			Assert.Equal ("剩余时间:0天00:59:59", game.Text ("lblTimeSurplus"));
			Assert.True (game.Until (() => game.Text ("lblRecord") != ""));
			// The log lists records in reverse of their push order: B comes before A, and each
			// name is shown in green.
			Assert.Equal ("[00ff00]B[-]转出了[00ff00]小鱼干[-]×1\n[00ff00]A[-]转出了[ff9600]金砖[-]×2\n", game.Text ("lblRecord"));
		}
	}

	[Fact]
	public void SpinsHighlightTheDrawnSlotsAfterTheNeedleOrAtOnceWithTheSkipBox ()
	{
		// The spin reply leaves 4 spins and draws slots 6 and 3.
		string script = Info + ", \"10101802\": [{\"id\": 50101802, \"fields\": {\"type1\": 0, \"left_time\": 4, \"item_index_list\": [6, 3]}}]";
		using (GameHarness game = new GameHarness (script)) {
			game.Open ("SpinPurchase");
			Assert.True (game.Until (() => game.Text ("lblSpinTime") == "剩余转盘次数:5"));
			game.Click ("luckyOneBtn");
			Proto10101802 spin = (Proto10101802)game.Request (10101802);
			Assert.Equal (0, spin.type1);
			Assert.Equal (0, spin.type2);
			Assert.True (game.Until (() => game.Text ("lblSpinTime") == "剩余转盘次数:4"));
			// canClick stays false while the needle turns; the limit of 2000 covers the animation,
			// and the drawn slots are lit once it ends.
			Assert.False (LuckySpinConfig.canClick);
			Assert.True (game.Until (() => LuckySpinConfig.canClick, 2000));
			Assert.True (lit (game, 6) && lit (game, 3) && !lit (game, 4));

			// With the skip box ticked, the fifty-spin button sends type2 2 and the lock clears
			// within a limit of 20.
			game.Click ("autoUseBox");
			game.Click ("luckyFiveTenBtn");
			Assert.True (game.Until (() => game.Received (10101802) == 2));
			Assert.Equal (2, ((Proto10101802)game.Request (10101802)).type2);
			Assert.True (game.Until (() => LuckySpinConfig.canClick, 20));
		}
	}

	[Fact]
	public void AnErrorSpinReplyReleasesTheLockAndRechargeAsksForPayment ()
	{
		// The spin reply carries code 3 and no fields.
		using (GameHarness game = new GameHarness (Info + ", \"10101802\": [{\"id\": 50101802, \"code\": 3}]")) {
			game.Open ("SpinPurchase");
			Assert.True (game.Until (() => game.Text ("lblSpinTime") == "剩余转盘次数:5"));
			game.Click ("luckyTenBtn");
			game.Request (10101802);
			// The error reply has to set canClick back to true, otherwise the second click would
			// not produce a second spin request.
			Assert.True (game.Until (() => LuckySpinConfig.canClick));
			game.Click ("luckyTenBtn");
			Assert.True (game.Until (() => game.Received (10101802) == 2));
			// Console output is captured to catch the recharge message, and it is restored in
			// finally so later tests keep their output.
			StringWriter log = new StringWriter ();
			TextWriter was = Console.Out;
			Console.SetOut (log);
			try {
				game.Click ("btnCharge");
			} finally {
				Console.SetOut (was);
			}
			Assert.Contains ("PayWindow is not in this build", log.ToString ());
		}
	}
}
