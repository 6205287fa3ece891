/*
 * Drives the cross-server rank activity window from a script with three parts. The connect push
 * supplies the activity id and type, the 10100042 reply gives the times, rule and award brackets,
 * and the 10100041 reply gives one page of ranks. Opening sends both requests, then fills the
 * times, paging, the player's own line and one cell per rank entry. Buttons page through ranks,
 * show the rule, ask for payment and close the window.
 */
using System;
using System.IO;
using Proto;
using UnityEngine;
using Xunit;

public class SpanRankTests
{
	const string Open = "\"connect\": [{\"id\": 80100001, \"fields\": {\"act_list\": [{\"obj_value\": 2, \"obj_id\": 9}]}}], " +
		"\"10100042\": [{\"id\": 50100042, \"fields\": {\"tick\": 1700300000, \"info\": {\"desc\": \"规则\", \"start_tick\": 1700000000, \"stop_tick\": 1700600000, " +
		"\"awards_info\": [{\"begin\": 1, \"end\": 3, \"daily_award\": [{\"id\": 205910005, \"amount\": 2}], \"final_award\": [{\"id\": 205910006, \"amount\": 10}]}]}}}], " +
		"\"10100041\": [{\"id\": 50100041, \"fields\": {\"total_page\": 3, \"pre_page\": 0, \"self\": {\"rank\": 0, \"value\": 500}, " +
		"\"rank_info\": [{\"rank\": 1, \"name\": \"A\", \"value\": 900}, {\"rank\": 4, \"name\": \"B\", \"value\": 0}]}}]";


	[Fact]
	public void OpenShowsTimesAndTheFirstPageThenPagesRuleRechargeAndClose ()
	{
		using (GameHarness game = new GameHarness (Open)) {
			game.Open ("SpanRank");
			// obj_id 9 and obj_value 2 of the connect push come back as area_id 9 and act_type 2.
			Proto10100042 act = (Proto10100042)game.Request (10100042);
			Assert.Equal (9, act.area_id);
			Assert.Equal (2, act.act_type);
			Proto10100041 page = (Proto10100041)game.Request (10100041);
			// The first page is requested as page 0, with five rows per page.
			Assert.Equal (0, page.page);
			Assert.Equal (5, page.size);
			Assert.True (game.Until (() => game.Text ("lblPage") != ""));
			Assert.Contains ("[00ff00]06时26分40秒", game.Text ("lblTime"));
			// stop_tick minus tick is 300000 seconds: 3 days (259200) plus 40800 seconds, which is
			// 11:20:00.
			Assert.EndsWith ("3天11:20:00[-]", game.Text ("lblTime"));
			// The page is shown one-based, so page 0 of total_page 3 reads 1/3.
			Assert.Equal ("1/3", game.Text ("lblPage"));
			Assert.Equal ("我的充值：500", game.Text ("lblRecharge"));
			// A self rank of 0 is shown as not ranked.
			Assert.Equal ("我的排名：未上榜", game.Text ("lblRanking"));
			Assert.Equal ("A", game.Text ("SpanRankListCell_0/lblName"));
			Assert.Equal ("900", game.Text ("SpanRankListCell_0/lblRecharge"));
			// Rank 4 has a value of 0, which shows as an empty label.
			Assert.Equal ("", game.Text ("SpanRankListCell_1/lblRecharge"));
			// The bracket 1..3 holds rank 1, not rank 4; only the listed item 205910005 glows.
			Transform final = game.Find ("SpanRankListCell_0/dragList/SpanRankListItem0/itemImage/205910006").transform.parent;
			Assert.Equal ("10", final.Find ("UILabel").GetComponent<UILabel> ().text);
			Assert.Null (final.Find ("GUI_qianghua_gold"));
			Assert.NotNull (game.Find ("SpanRankListCell_0/dragList/SpanRankListItem0/itemImage/GUI_qianghua_gold"));
			Assert.Null (game.Find ("SpanRankListCell_1/dragList/SpanRankListItem0"));
			// Only two rank entries came, so no third cell is made.
			Assert.Null (game.Find ("SpanRankListCell_2"));

			game.Click ("btnNextPage");
			Assert.True (game.Until (() => game.Received (10100041) == 2));
			// The next-page button asks for page 1.
			Assert.Equal (1, ((Proto10100041)game.Request (10100041)).page);
			game.Click ("lblRule");
			Assert.Equal ("规则", game.Text ("tipsContent"));
			game.Click ("closeBtn");
			Assert.Null (game.Find ("SpanRank"));
		}
	}

	[Fact]
	public void TheEndCountdownStepsOncePer30FramesAndRechargeAsksForPayment ()
	{
		using (GameHarness game = new GameHarness (Open)) {
			game.Open ("SpanRank");
			Assert.True (game.Until (() => game.Text ("lblTime") != ""));
			// 70 frames hold two full steps of 30 frames, so the countdown falls two seconds from
			// 11:20:00.
			game.Frames (70);
			Assert.EndsWith ("3天11:19:58[-]", game.Text ("lblTime"));
			// The payment window's absence is only reported on the console, so output is captured
			// here; the old writer is restored in finally so later output reaches the console
			// again.
			StringWriter log = new StringWriter ();
			TextWriter was = Console.Out;
			Console.SetOut (log);
			try {
				game.Click ("btnRecharge");
			} finally {
				Console.SetOut (was);
			}
			Assert.Contains ("PayWindow is not in this build", log.ToString ());
			game.Click ("closeBtn");
		}
	}
}
