/*
 * Checks the recharge-rebate window, whose activity index comes from a pushed connect message and
 * is then echoed in the detail request. Script pushes index 4 and answers with dates, a
 * description and one reward condition. The second test answers with an error code instead and
 * turns charging on to follow the other button path.
 */
using System;
using System.IO;
using Proto;
using UnityEngine;
using Xunit;

public class RebateTests
{
	/// <summary>
	/// The connect push carries act_index 4. The detail has sub_value 300 and a condition ending in
	/// 1000, and the window's "700" is 1000 less 300.
	/// </summary>
	const string Script = "\"connect\": [{\"id\": 80400119, \"fields\": {\"act_index\": 4}}], " +
		"\"11400007\": [{\"id\": 51400007, \"fields\": {\"act_detail\": {\"sub_value\": 300, \"content\": \"充值返利\", " +
		"\"start_tick\": 1700000000, \"stop_tick\": 1700600000, \"reward_info\": [{\"cond\": [1, 25, 1000]}]}}}]";


	[Fact]
	public void OpenShowsTheActivityOfThePushedIndexAndChargeIsRefusedWhileClosed ()
	{
		using (GameHarness game = new GameHarness (Script)) {
			game.Open ("RebateWindow");
			Assert.Equal (4, ((Proto11400007)game.Request (11400007)).act_index);
			Assert.True (game.Until (() => game.Text ("des") != ""));
			Assert.Equal ("充值返利", game.Text ("des"));
			Assert.Equal ("活动时间：11月15日06:13 - 2023年11月22日04:53", game.Text ("activityDate"));
			Assert.Equal ("再充值700元宝即可获得返利（可重复获得）", game.Text ("reflushDate"));
			Assert.Equal (new Vector3 (825, -216, 0), game.Find ("rebate5").transform.localPosition);
			Assert.Equal (new Vector3 (795, -216, 0), game.Find ("rebate2").transform.localPosition);

			// Charging is off by default in the harness, so the click shows an alert and the
			// window closes.
			game.Click ("chargebutton");
			Assert.Equal ("充值暂未开放", game.Text ("alertLabel"));
			Assert.Null (game.Find ("RebateWindow"));
		}
	}

	[Fact]
	public void AnErrorReplyLeavesTheWindowEmptyAndOpenChargingAsksForPayment ()
	{
		using (GameHarness game = new GameHarness ("\"11400007\": [{\"id\": 51400007, \"code\": 1}], \"connect\": [{\"id\": 80400119, \"fields\": {}}]")) {
			game.Open ("RebateWindow");
			// Request is read only to let the error reply arrive. The description stays empty
			// because the error carries no details.
			game.Request (11400007);
			game.Frames (20);
			Assert.Equal ("", game.Text ("des"));
			StringWriter log = new StringWriter ();
			TextWriter was = Console.Out;
			Console.SetOut (log);
			// isOpenCharge is static, so it is reset in finally. With it on, the click writes to
			// the console and raises no alert.
			AssemblyCSharp.MainWinUtil.isOpenCharge = true;
			try {
				game.Click ("chargebutton");
			} finally {
				Console.SetOut (was);
				AssemblyCSharp.MainWinUtil.isOpenCharge = false;
			}
			Assert.Contains ("PayWindow is not in this build", log.ToString ());
			Assert.Null (game.Find ("alertLabel"));
		}
	}
}
