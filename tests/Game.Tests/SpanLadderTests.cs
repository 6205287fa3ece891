/*
 * Drives the SpanLadder module through GameHarness against scripted server replies built with
 * Reply from FactionVsTests. The tests cover the match tab and its countdowns, cancelling a match,
 * paging the ranking list, claiming an award tier, the duel HUD and the result window. Each test
 * builds its own harness with its own script and checks label texts found by object name under the
 * opened panels.
 */
using System.Linq;
using Proto;
using UnityEngine;
using Xunit;
using static FactionVsTests;

public class SpanLadderTests
{
	/// <summary>
	/// Holds the player's own season data. 7200 ticks left show as 02:00:00, lvl 2 with sub_lvl 3
	/// shows as 黄金三, and 7 wins in 9 joins show as 77%. Only the 100-honor tier has status 1 and an
	/// item, so it is the one tier that can be claimed.
	/// </summary>
	const string MyInfo = "{\"left_tick\": 7200, \"lvl\": 2, \"sub_lvl\": 3, \"score\": 1500, \"join\": 9, \"win\": 7, \"awards\": [{\"honor\": 100, \"status\": 1, \"awards\": [{\"id\": 205910001, \"amount\": 2}]}, {\"honor\": 300, \"status\": 0}]}";

	static string Text (GameObject root, string name)
	{
		// By default this sees only labels under active objects, and First throws when no label
		// has that name.
		return root.GetComponentsInChildren<UILabel> ().First (l => l.name == name).text;
	}

	[Fact]
	public void MatchTabShowsOwnDivisionAndCountsDownOnceAnOpponentIsFound ()
	{
		string script = Reply (10102000, 50102000, MyInfo) + ", " + Reply (10102004, 50102004, "{\"role_info\": {\"carrer\": 2, \"lvl\": 1, \"sub_lvl\": 1, \"score\": 800, \"role_name\": \"乙\", \"win_rate\": 60}}");
		using (GameHarness game = new GameHarness (script)) {
			game.Open ("SpanLadder");
			// The division label fills only once the 10102000 reply has arrived, so the test waits
			// on it before reading the views.
			Assert.True (game.Until (() => Text (game.Find ("SpanLadder"), "lblDivision") != ""));
			SLPlayerView[] views = game.Find ("SpanLadder").GetComponentsInChildren<SLPlayerView> ();
			Assert.Equal (new[] { "黄金三 积分:1500", "参赛场次:[00ff00]9[-]", "胜率:77%" }, Texts (views [0].gameObject));
			Assert.Equal ("赛季剩余时间:02:00:00", Text (game.Find ("SpanLadder"), "lblLeftTimes"));
			game.Click ("btnMatch");
			Assert.True (game.Until (() => game.Find ("lblMatchSucceed") != null));
			// After the 10102004 reply, views[1] holds the opponent, and lvl 1 with sub_lvl 1
			// shows as 白银一.
			Assert.Equal (new[] { "白银一 积分:800", "胜率:60%", "对手:[00ff00]乙[-]" }, Texts (views [1].gameObject));
			Assert.Equal ("匹配成功，10秒后进入战斗", Text (game.Find ("SpanLadder"), "lblMatchSucceed"));
			// 31 frames tick the ten-second countdown down once, while the season clock keeps
			// counting in the same panel.
			game.Frames (31);
			Assert.Equal ("匹配成功，9秒后进入战斗", Text (game.Find ("SpanLadder"), "lblMatchSucceed"));
			game.Frames (60);
			Assert.Equal ("赛季剩余时间:01:59:56", Text (game.Find ("SpanLadder"), "lblLeftTimes"));
			// Closed during the countdown, the panel's timers stop with it.
			UILabel succeed = game.Find ("lblMatchSucceed").GetComponent<UILabel> ();
			string shown = succeed.text;
			// The text is captured before closing. Running timers would change it within the 31
			// frames that follow.
			game.Click ("SpanLadderParent/frameGo/closeButton");
			game.Frames (31);
			Assert.Equal (shown, succeed.text);
		}
	}

	[Fact]
	public void MatchCountsUpUntilCancelled ()
	{
		using (GameHarness game = new GameHarness (Reply (10102000, 50102000, MyInfo) + ", \"10102005\": [{\"id\": 50102005}]")) {
			game.Open ("SpanLadder");
			game.Click ("btnMatch");
			Assert.Equal ("0秒", Text (game.Find ("SpanLadder"), "lblMatchTime"));
			// The match time counts up from 0秒. No 10102004 reply is scripted, so no opponent
			// arrives and the count runs until cancelled.
			Assert.True (game.Until (() => Text (game.Find ("SpanLadder"), "lblMatchTime") == "1秒", 40));
			game.Click ("mybutton");
			Assert.True (game.Until (() => game.Find ("btnMatch") != null && game.Find ("lblMatch") == null));
			game.Request (10102005);
			// The match request goes out exactly once. Cancelling sends 10102005 and does not
			// resend the match request.
			Assert.Equal (1, game.Received (10102004));
		}
	}

	[Fact]
	public void RankingTabPagesTheRanksAndItsLinkOpensTheHistory ()
	{
		// Ten rows with ranks 1 to 10, served again for every page request.
		string rows = string.Join (", ", Enumerable.Range (1, 10).Select (i => "{\"rank\": " + i + ", \"role_name\": \"r" + i + "\", \"lvl\": 1, \"sub_lvl\": 2, \"score\": 90, \"win_rate\": 50}"));
		string script = Reply (10102001, 50102001, "{\"page\": 2, \"index\": 3, \"has_data\": 1, \"self_lvl_rank\": 2, \"self_rank\": {\"rank\": 5, \"lvl\": 2, \"sub_lvl\": 3, \"score\": 1500, \"join\": 9, \"win_rate\": 77}, \"rank\": [" + rows + "]}") + ", "
			+ Reply (10102006, 50102006, "{\"history\": [{\"result\": 1, \"role_name\": \"乙\", \"lvl\": 1, \"sub_lvl\": 1, \"score\": 12, \"honor\": 5}]}");
		using (GameHarness game = new GameHarness (script)) {
			game.Open ("SpanLadder");
			game.Click ("排行");
			Proto10102001 first = (Proto10102001)game.Request (10102001);
			// The first request after the tab opens asks for type 0, page 0.
			Assert.Equal (new[] { 0, 0 }, new[] { first.type, first.page });
			Assert.True (game.Until (() => game.Find ("SLRankingListCell9") != null));
			// Cells are numbered from 0, so cell 2 shows rank 3, and lvl 1 with sub_lvl 2 shows as
			// 白银二.
			Assert.Equal (new[] { "3", "r3", "白银二", "90", "胜率:50%" }, Texts (game.Find ("SLRankingListCell2")));
			Assert.Equal (new[] { "第3赛季", "我的排名:5", "黄金三 第2名", "积分:1500", "参赛场次:9", "胜率:77%" }, new[] { "lblSeason", "lblRanking", "lblDivision", "lblScore", "lblJoin", "lblWinRate" }.Select (n => Text (game.Find ("SLRankingPanel"), n)));
			Assert.Equal ("黄金", Texts (game.Find ("SLDivisionListCell2")) [0]);
			GameObject list = game.Find ("SLRankingPanel").GetComponentsInChildren<UIDraggablePanel> ().Last ().gameObject;
			// Moving the list far up and ending the drag asks for page 1, whose ten rows are
			// appended as cells 10 to 19.
			list.transform.localPosition = new Vector3 (0, 1000, 0);
			list.GetComponent<UIDraggablePanel> ().onDragFinished ();
			Assert.True (game.Until (() => game.Find ("SLRankingListCell19") != null));
			Assert.Equal (1, ((Proto10102001)game.Request (10102001)).page);
			game.Click ("lblHistory");
			Assert.True (game.Until (() => game.Find ("SLHistoryListCell0") != null));
			Assert.Equal (new[] { "胜", "乙", "白银一", "+12", "5" }, Texts (game.Find ("SLHistoryListCell0")));
		}
	}

	[Fact]
	public void AwardPreviewShowsTheAwardsAndClaimsOnlyAClaimableTier ()
	{
		using (GameHarness game = new GameHarness (Reply (10102000, 50102000, MyInfo))) {
			game.Open ("SpanLadder");
			Assert.True (game.Until (() => game.Find ("300荣誉奖励") != null));
			game.Click ("300荣誉奖励");
			game.Click ("领取");
			// The 300 tier has status 0, so its claim button sends no 10102007 within five frames.
			game.Frames (5);
			Assert.Equal (0, game.Received (10102007));
			game.Click ("SLAwardPreview/closeButton");
			game.Click ("100荣誉奖励");
			Assert.Equal ("100荣誉奖励", Text (game.Find ("SLAwardPreview"), "lblTitle"));
			Assert.Equal ("205910001", game.Find ("SLAwardPreview/pack/image0").GetComponent<ToolImage> ().Value.id);
			game.Click ("领取");
			// The claim sends the tier's index in the awards list, which is 0 for the 100 tier.
			Assert.Equal (0, ((Proto10102007)game.Request (10102007)).index);
		}
	}

	[Fact]
	public void DuelShowsReadyGoThenBothFightersAndCountsDown ()
	{
		string script = Reply (10109999, 80102002, "{\"total_tick\": 30, \"role_info\": [{\"role_name\": \"甲\", \"lvl\": 2, \"sub_lvl\": 3, \"carrer\": 1}, {\"role_name\": \"乙\", \"lvl\": 1, \"sub_lvl\": 1, \"carrer\": 2}]}") + ", "
			+ Reply (10109998, 80102003, "{\"first_total_blood\": 1000, \"first_blood\": 500, \"second_total_blood\": 800, \"second_blood\": 800, \"first_magic\": 50, \"first_total_magic\": 100, \"second_magic\": 20, \"second_total_magic\": 40}");
		using (GameHarness game = new GameHarness (script)) {
			// The scene id is set to 70401 before Poke, and P2nameLabel appearing shows that the
			// duel views are up.
			PlayerData.getInstance ().data.sceneId = 70401;
			Poke ();
			Assert.True (game.Until (() => game.Find ("P2nameLabel") != null));
			// The client's 10109998 request is answered with the scripted blood and magic values.
			ConnectionManager.getConnection ("default").sendMsg (new BaseCmd (10109998));
			Assert.True (game.Until (() => game.Find ("persent1").GetComponent<UILabel> ().text != ""));
			GameObject hud = game.Find ("persent1").transform.parent.gameObject;
			Assert.Equal (new[] { "500/1000", "800/800", "50/100", "20/40", "甲", "黄金三", "乙", "白银一" }, Texts (hud));
			// P1 has 50 of 100 magic, so the bar is half filled.
			Assert.Equal (0.5f, game.Find ("P1mpBar").GetComponent<UIAtlasUIFilledSprite> ().fillAmount);
			Assert.Null (game.Find ("ready"));
			// ready appears after 61 frames, gives way to go after 30 more, and the whole ReadyGo
			// view is gone after 32 more.
			game.Frames (61);
			Assert.NotNull (game.Find ("ready"));
			game.Frames (30);
			Assert.Null (game.Find ("ready"));
			Assert.NotNull (game.Find ("go"));
			game.Frames (32);
			Assert.Null (game.Find ("SpanLadderReadyGo"));
			// The number image holds the sprites c3 and c0, matching total_tick 30.
			Assert.Equal (new[] { "c3", "c0" }, hud.GetComponentInChildren<NumberImage> ().GetComponentsInChildren<UISprite> ().Select (s => s.spriteName));
		}
	}

	[Fact]
	public void ResultPutsThePlayerLeftAndLeavesTheSceneOnTimeOrOnClose ()
	{
		string result = "{\"rise_lvl\": 1, \"win\": {\"role_id\": 7, \"role_name\": \"Tester\", \"result\": 1, \"lvl\": 2, \"sub_lvl\": 3, \"force\": 900, \"blood\": 50, \"score\": 20, \"honor\": 5}, "
			+ "\"lose\": {\"role_id\": 8, \"role_name\": \"乙\", \"lvl\": 1, \"sub_lvl\": 1, \"force\": 800, \"score\": -10, \"honor\": 1}}";
		using (GameHarness game = new GameHarness (Reply (10109999, 80102001, result))) {
			Spy spy = new Spy ("sFubenExit");
			Poke ();
			// The winner's role_id 7 matches the login's roleId, so the player is placed in
			// result1 on the left.
			Assert.True (game.Until (() => game.Find ("result2/lblName") != null));
			game.Frames (2);
			Assert.Equal (new[] { "名称:Tester", "段位:黄金三", "战力:900", "剩余血量:50%", "积分:+20", "荣誉:+5" }, Texts (game.Find ("result1")));
			Assert.Equal ("积分:-10", Text (game.Find ("result2"), "lblScore"));
			Assert.Contains ("恭喜您晋级黄金三", Texts (game.Find ("SLResultWindow")));
			// 30 × 5 + 2 frames let the window close by itself, and one sFubenExit is sent.
			game.Frames (30 * 5 + 2);
			Assert.Null (game.Find ("SLResultWindow"));
			Assert.Single (spy.sent);
			Poke ();
			// The close button's name carries its countdown, here 确定(5).
			Assert.True (game.Until (() => game.Find ("确定(5)") != null));
			game.Click ("确定(5)");
			game.Frames (30 * 6);
			Assert.Null (game.Find ("SLResultWindow"));
			// Clicking the button closes the window and sends the second exit. The 180 frames that
			// follow add no third.
			Assert.Equal (2, spy.sent.Count);
		}
	}
}
