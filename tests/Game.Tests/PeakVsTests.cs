/*
 * Covers the peak team contest windows using the FactionVsTests helpers, which are imported
 * statically. Reply builds script entries, Texts reads a widget's labels, Poke is called before
 * waiting on scripted pushes, and Spy records a notification. Team and Member are single list
 * entries reused across replies. The tests cover bets, the paged worth ranking, the record, the
 * team list and its view, a match countdown, and the knockout and promotion HUDs that follow the
 * player's scene.
 */
using System.Linq;
using Proto;
using UnityEngine;
using Xunit;
using static FactionVsTests;

public class PeakVsTests
{
	const string Team = "{\"team_id\": 31, \"team_name\": \"猛虎\", \"leader_name\": \"甲\", \"team_force\": 900, \"server_name\": \"s1\", \"teamer_amount\": 3}";
	/// <summary>
	/// A role_level of 2035 reads as 2 and 35 in the member cell.
	/// </summary>
	const string Member = "{\"role_career\": 1, \"role_name\": \"甲\", \"role_level\": 2035, \"role_force\": 500}";

	[Fact]
	public void MyBetsListTheBetsOfTheReply ()
	{
		using (GameHarness game = new GameHarness (Reply (10101511, 50101511, "{\"bet_list\": [{\"turn\": 3, \"team_name\": \"猛虎\", \"num\": 2000}]}"))) {
			game.Open ("PeakVsMyBidWindow");
			Assert.True (game.Until (() => game.Find ("MyBidListCell0") != null));
			Assert.Equal (new[] { "第3轮", "下注[00be00]猛虎[-] 2000铜钱" }, Texts (game.Find ("MyBidListCell0")));
		}
	}

	[Fact]
	public void WorthRankingAsksForTheFirstPageThenAppendsTheNextAtTheEnd ()
	{
		// Ten rows fill the first page, and the same reply also fills the second page.
		string rows = string.Join (", ", Enumerable.Range (1, 10).Select (i => "{\"rank\": " + i + ", \"team_name\": \"t" + i + "\", \"team_force\": 100, \"worth\": 7}"));
		using (GameHarness game = new GameHarness (Reply (10101512, 50101512, "{\"worth_list\": [" + rows + "]}"))) {
			game.Open ("PeakVsRankWindow");
			Assert.Equal (0, ((Proto10101512)game.Request (10101512)).next);
			Assert.True (game.Until (() => game.Find ("RankListCell9") != null));
			Assert.Equal (new[] { "3", "t3", "100", "7" }, Texts (game.Find ("RankListCell2")));
			GameObject list = game.Find ("dragList");
			// Moving the list far past its end and then ending the drag asks for page 1, whose
			// rows are appended after cell 9.
			list.transform.localPosition = new Vector3 (0, 1000, 0);
			list.GetComponent<UIDraggablePanel> ().onDragFinished ();
			Assert.True (game.Until (() => game.Find ("RankListCell19") != null));
			Assert.Equal (1, ((Proto10101512)game.Request (10101512)).next);
		}
	}

	[Fact]
	public void MyRecordListsTheGamesAndTellsOfTheKnockout ()
	{
		using (GameHarness game = new GameHarness (Reply (10101520, 50101520, "{\"military_exploits_list\": [{\"turns\": 1, \"team_name\": \"猛虎\", \"win\": 2, \"lose\": 1}], \"is_knockout\": 1}"))) {
			game.Open ("peakVsRecord");
			Assert.True (game.Until (() => game.Find ("RecordListCell0") != null));
			Assert.Equal (new[] { "第1场", "猛虎", "2:1", "胜" }, Texts (game.Find ("RecordListCell0")));
			Assert.Contains ("您的战队已被淘汰", Texts (game.Find ("peakVsRecord")));
		}
	}

	[Fact]
	public void TeamListShowsTheTeamsAndViewOpensTheTeamWithItsMembers ()
	{
		string script = Reply (10101505, 50101505, "{\"team_list\": [" + Team + "]}") + ", "
			+ Reply (10101510, 50101510, "{\"team_icon\": 0, \"team_name\": \"猛虎\", \"team_force\": 900, \"server_name\": \"s1\", \"teamer_list\": [" + Member + "]}");
		using (GameHarness game = new GameHarness (script)) {
			game.Open ("peakVS");
			Assert.True (game.Until (() => game.Find ("FactionTeamListCell0") != null));
			Assert.Equal (new[] { "猛虎", "甲", "900", "s1", "3", "查 看" }, Texts (game.Find ("FactionTeamListCell0")));
			// The view button sends the team's id, which is 31 from Team.
			game.Click ("FactionTeamListCell0/chatInput");
			Assert.Equal (31, ((Proto10101510)game.Request (10101510)).team_id);
			Assert.True (game.Until (() => game.Find ("FactionMemberCell") != null));
			Assert.Equal (new[] { "战队名称:猛虎", "平均战力:900", "服务器:s1" }, Texts (game.Find ("FactionTeamTitle")));
			Assert.Equal (new[] { "名称:甲", "等级:2转35级", "战斗力:500" }, Texts (game.Find ("FactionMemberCell")));
		}
	}

	[Fact]
	public void MatchFoundShowsBothTeamsAndCountsDownToTheFight ()
	{
		// Two self members and no attack members give two member cells; a left_tick of 2 gives the
		// two-second countdown.
		string pair = "{\"self_team\": " + Team + ", \"attack_team\": " + Team.Replace ("猛虎", "飞龙") + ", \"self_teamer_list\": [" + Member + ", " + Member + "], \"attack_teamer_list\": [], \"left_tick\": 2}";
		using (GameHarness game = new GameHarness (Reply (10109999, 80101508, pair))) {
			Poke ();
			Assert.True (game.Until (() => game.Find ("PeakVsCombatWindow") != null));
			game.Frames (2);
			Assert.Equal (new[] { "战队名称:猛虎", "战队名称:飞龙" }, game.Find ("PeakVsCombatWindow").GetComponentsInChildren<PeakTeamTitle> ().Select (t => Texts (t.gameObject) [0]));
			Assert.Equal (2, game.Find ("PeakVsCombatWindow").GetComponentsInChildren<PeakMemberCell> ().Length);
			Assert.Contains ("[1b241b]对战战队匹配成功，进入战斗倒计时：[ff0000]2s[-][-]", Texts (game.Find ("PeakVsCombatWindow")));
			// 90 frames outlast the two-second countdown, after which the window closes and the
			// pair data is cleared.
			game.Frames (30 * 3);
			Assert.Null (game.Find ("PeakVsCombatWindow"));
			Assert.Null (PeakVSData.pairData);
		}
	}

	[Fact]
	public void KnockoutAndPromotionHudsShowTheirRoundAndCloseOutsideTheirScene ()
	{
		string pushes = "\"10109999\": [{\"id\": 80101506, \"fields\": {\"knock_max_loss\": 3, \"knock_loss_times\": 1, \"left_knock_team\": 6, \"left_tick\": 30, \"is_enroll\": 1}}, "
			+ "{\"id\": 80101507, \"fields\": {\"promot_turns\": 2, \"stop_turns\": 0, \"left_tick\": 30}}]";
		using (GameHarness game = new GameHarness (pushes)) {
			Spy spy = new Spy ("chatOpenClose");
			// Scene 70101 shows the knockout HUD, 70201 replaces it with the promotion HUD, and
			// scene 0 closes both.
			PlayerData.getInstance ().data.sceneId = 70101;
			Poke ();
			Assert.True (game.Until (() => game.Find ("PeakVsEliminatePanel") != null));
			game.Frames (31);
			// A knock_max_loss of 3 with one loss gives 1/3, and a left_tick of 30 shows as 00:30.
			Assert.Equal (new[] { "输3场即被淘汰", "已输场次1/3", "下轮匹配倒计时:00:30", "剩余战队:6" }, new[] { "lblTips", "lblLeft", "lblLeftTime", "lblLeftSet" }.Select (n => game.Find (n).GetComponent<UILabel> ().text));
			Assert.Null (game.Find ("lblAlert"));
			Assert.NotNull (game.Find ("100000044"));
			PlayerData.getInstance ().data.sceneId = 70201;
			Poke ();
			Assert.True (game.Until (() => game.Find ("PeakVsPromotPanel") != null));
			game.Frames (31);
			Assert.Null (PeakVsEliminatePanel.instance);
			Assert.Equal (new[] { "正在进行冠军赛", "" }, Texts (game.Find ("PeakVsPromotPanel")).Skip (1).Take (2));
			game.Click ("100000045");
			Assert.NotNull (game.Find ("peakVS"));
			PlayerData.getInstance ().data.sceneId = 0;
			game.Frames (31);
			Assert.Null (PeakVsPromotPanel.instance);
			// Two chatOpenClose notifications were sent, each with body 0.
			Assert.Equal (new object[] { 0, 0 }, spy.sent);
		}
	}
}
