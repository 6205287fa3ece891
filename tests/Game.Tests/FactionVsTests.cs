/*
 * Tests the faction-versus windows and scene display end to end: each test starts the harness with
 * a script of server replies, keyed by request id as Reply builds them or pushed on connect, opens
 * a window or pokes the server, waits with Until for rows to be built, then compares label texts,
 * colours and the requests the client sent. Guilds is the league list shared by several tests.
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

public class FactionVsTests
{
	/// <summary>
	/// The third entry, with only an id of 0, must not be drawn as a row in the bet window; the
	/// other tests strip it with Replace.
	/// </summary>
	const string Guilds = "[{\"id\": 11, \"name\": \"青云\", \"force\": 900, \"prev\": \"s1\", \"resource\": 30, \"left\": 40, \"occupy\": 1}, {\"id\": 12, \"name\": \"天音\", \"force\": 800, \"prev\": \"s2\", \"resource\": 20, \"left\": 60}, {\"id\": 0}]";

	public static string[] Texts (GameObject go)
	{
		// Only active labels are read, since GetComponentsInChildren skips inactive objects by
		// default; the order is depth-first, an object's own labels before its children's.
		return go.GetComponentsInChildren<UILabel> ().Select (l => l.text).ToArray ();
	}

	public static string Reply (int request, int id, string fields)
	{
		// Reply (10401704, 50401704, "{}") gives "10401704": [{"id": 50401704, "fields": {}}], one
		// script entry answering that request with one message of that id.
		return "\"" + request + "\": [{\"id\": " + id + ", \"fields\": " + fields + "}]";
	}

	/// <summary>Has the server send what its script lists under the request 10109999 (pushes of the scene).</summary>
	public static void Poke ()
	{
		ConnectionManager.getConnection ("default").sendMsg (new BaseCmd (10109999));
	}

	/// <summary>Keeps what a notification is sent with (a module's name for "menuOpen").</summary>
	public class Spy : Mediator
	{
		public List<object> sent = new List<object> ();
		readonly string name;
		/// <summary>
		/// Any Spy left from an earlier test is removed first, so the one registered now is the one
		/// that receives.
		/// </summary>
		public Spy (string name) : base ("Spy") { this.name = name; AppFacade.getInstance ().RemoveMediator ("Spy"); AppFacade.getInstance ().RegisterMediator (this); }
		public override IList<string> ListNotificationInterests () { return new List<string> { name }; }
		/// <summary>
		/// A ModuleParam body is kept as its name, any other body as it is.
		/// </summary>
		public override void HandleNotification (PureMVC.Interfaces.INotification n) { sent.Add (n.Body is ModuleParam ? ((ModuleParam)n.Body).name : n.Body); }
	}

	[Fact]
	public void BetShowsTheGuildsAndSendsTheChosenGuildAndStakeOnceConfirmed ()
	{
		using (GameHarness game = new GameHarness (Reply (10401704, 50401704, "{\"turn\": 2, \"id\": 5, \"league_list\": " + Guilds + ", \"bid_list\": [1000, 5000, 200000]}"))) {
			game.Open ("FactionBidWindow");
			AppFacade.getInstance ().SendNotification ("sPeakBidTurns", 1);
			// Rows appear only once the reply is handled, so the test waits for the row named by
			// guild id 12.
			Assert.True (game.Until (() => game.Find ("12") != null));
			Assert.Equal (new[] { "仙盟名称:天音", "总战力:800", "服务器:s2" }, Texts (game.Find ("12")));
			Assert.Null (game.Find ("0"));
			game.Click ("12");
			game.Click ("5000");
			game.Click ("下 注");
			// The bid is confirmed through the alert box by clicking its OK button.
			UICamera.Click (DataUtils.getWindowUIGo.GetComponentsInChildren<Button> ().First (b => b.getText () == MyAlert.OK_STR).gameObject);
			Proto10401705 bid = (Proto10401705)game.Request (10401705);
			// Turn 2 and area 5 match the reply's turn and id, 12 the clicked guild and 5000 the
			// clicked stake.
			Assert.Equal (new long[] { 2, 5, 12, 5000, 2 }, new long[] { bid.turn, bid.area_id, bid.faction_id, bid.num, bid.bid_index });
			game.Click ("200000");
			game.Click ("下 注");
			// A stake of 200000 brings up the shortage alert and, as the count below shows, no
			// second request.
			Assert.Equal ("铜钱不足", game.Find ("alertLabel").GetComponent<UILabel> ().text);
			game.Frames (10);
			Assert.Equal (1, game.Received (10401705));
		}
	}

	[Fact]
	public void MyBetsListTheBetsOfTheReply ()
	{
		using (GameHarness game = new GameHarness (Reply (10401706, 50401706, "{\"bet_list\": [{\"turn\": 2, \"team_name\": \"天音\", \"num\": 5000}]}"))) {
			game.Open ("FactionVsMyBidWindow");
			Assert.True (game.Until (() => game.Find ("MyBidListCell20") != null));
			Assert.Equal (new[] { "9进3", "下注[00be00]天音[-] 5000铜钱" }, Texts (game.Find ("MyBidListCell20")));
		}
	}

	[Fact]
	public void WorthRankingAsksForTheAreaShowsOwnGuildInGreenAndAppendsTheNextPage ()
	{
		string rows = string.Join (", ", Enumerable.Range (1, 10).Select (i => "{\"rank\": " + i + ", \"id\": " + i + ", \"name\": \"g" + i + "\", \"prev\": \"s1.\", \"force\": 100, \"resource\": 9}"));
		using (GameHarness game = new GameHarness (Reply (10401708, 50401708, "{\"self\": 3, \"rank_list\": [" + rows + "]}"))) {
			FactionVSData.areaId = 5;
			game.Open ("FactionVsRankWindow");
			// Opening the window asks for the area set in FactionVSData.areaId.
			Assert.Equal (5, ((Proto10401708)game.Request (10401708)).area_id);
			Assert.True (game.Until (() => game.Find ("FactionRankListCell9") != null));
			Assert.Equal (new[] { "3", "s1.g3", "100", "9" }, Texts (game.Find ("FactionRankListCell2")));
			// Cell 2 holds rank 3, the reply's self, so its label is green while other rows stay
			// white.
			Assert.Equal (Color.green, game.Find ("FactionRankListCell2").GetComponentInChildren<UILabel> ().color);
			Assert.Equal (Color.white, game.Find ("FactionRankListCell1").GetComponentInChildren<UILabel> ().color);
			GameObject list = game.Find ("dragList");
			// Moving the list far up and ending the drag asks for page 1 of the same area, and the
			// ten rows of the answer are added as cells 10 to 19.
			list.transform.localPosition = new Vector3 (0, 1000, 0);
			list.GetComponent<UIDraggablePanel> ().onDragFinished ();
			Assert.True (game.Until (() => game.Find ("FactionRankListCell19") != null));
			Proto10401708 next = (Proto10401708)game.Request (10401708);
			Assert.Equal (new[] { 5, 1 }, new[] { next.area_id, next.page });
		}
	}

	[Fact]
	public void ScoreRankingShowsOwnRankAndTheRows ()
	{
		using (GameHarness game = new GameHarness (Reply (10401707, 50401707, "{\"self_rank\": 3, \"rank_list\": [{\"rank\": 1, \"role_name\": \"甲\", \"faction_name\": \"青云\", \"force\": 900, \"kill\": 4, \"score\": 120}]}"))) {
			game.Open ("FactionVsRankWindow2");
			Assert.True (game.Until (() => game.Find ("TopWarRankCell0") != null));
			Assert.Equal (new[] { "1", "甲", "青云", "900", "4", "120" }, Texts (game.Find ("TopWarRankCell0")));
			Assert.Contains ("我的排名:3", Texts (game.Find ("FactionVsRankWindow2")));
		}
	}

	[Fact]
	public void RecordListsTheTurnsAndTheRoundsWithOwnGuildOnTheLeft ()
	{
		string record = "{\"record_list\": [{\"turn\": 1, \"opponet\": [\"青云\", \"鬼王\"], \"flag\": 2}], \"round_list\": [{\"promot_turns\": 2, \"fight_result\": 1, \"games\": [{\"turns\": 1, \"result\": 12}, {\"turns\": 2}]}]}";
		using (GameHarness game = new GameHarness (Reply (10401709, 50401709, record))) {
			FactionVSData.factionId = 12;
			game.Open ("FactionVsRecordWindow");
			Assert.True (game.Until (() => game.Find ("FactionRoundListCell2") != null));
			Assert.Equal (new[] { "27进9", "青云", "鬼王", "胜" }, Texts (game.Find ("FactionRecordListCell0")).Where (t => t != "").ToArray ());
			Assert.Equal (new[] { "冠军赛", "", "进行中", "" }, Texts (game.Find ("FactionRoundListCell0")));
			Assert.Equal (new[] { "第1局", "胜", "负" }, Texts (game.Find ("FactionRoundListCell1")).Where (t => t != "比赛中...").ToArray ());
			Assert.Equal (new[] { "第2局", "进行中" }, Texts (game.Find ("FactionRoundListCell2")));
		}
	}

	[Fact]
	public void MatchResultPutsTheWinnerFirstAndClosesAfterTenSeconds ()
	{
		string result = "{\"id\": 80400324, \"fields\": {\"league_list\": " + Guilds.Replace (", {\"id\": 0}", "") + ", \"win\": 12, \"self\": 12, \"turn\": 2}}";
		// The result message is pushed under the script key connect, when the connection opens,
		// with no request from the client.
		using (GameHarness game = new GameHarness ("\"connect\": [" + result + "]")) {
			Assert.True (game.Until (() => game.Find ("FactionRaceResultWindow") != null));
			game.Frames (2);
			string[] texts = Texts (game.Find ("FactionRaceResultWindow"));
			// The winner 12, 天音, comes first although Guilds lists it second.
			Assert.Equal (new[] { "仙盟名称:天音", "总战力:800", "资源数量:20", "神兽剩余血量:60%" }, texts.Take (4));
			Assert.Contains ("仙盟名称:青云", texts);
			Assert.Contains ("恭喜您,您的仙盟成功进入 3 强", texts);
			game.Frames (30 * 10);
			Assert.NotNull (game.Find ("FactionRaceResultWindow"));
			game.Frames (30 * 2);
			Assert.Null (game.Find ("FactionRaceResultWindow"));
		}
	}

	[Fact]
	public void SceneHudShowsResourcesCountsDownLinksTheCaptureAndRenamesCrystalsAndBeasts ()
	{
		string things = "{\"id\": 80400912, \"fields\": {\"thing_list\": [{\"id\": 500, \"kind\": 4, \"cid\": \"x\", \"x\": 100}, {\"id\": 501, \"kind\": 2, \"cid\": \"506000031\", \"flag\": 11}]}}";
		string pushes = "\"10109999\": [{\"id\": 80400901, \"fields\": {\"scene_id\": 70301}}, " + things + ", {\"id\": 80400325, \"fields\": {\"left_time\": 3, \"league_list\": " + Guilds.Replace (", {\"id\": 0}", "") + "}}, "
			+ "{\"id\": 80400323, \"fields\": {\"league\": 11, \"id\": 500}}, {\"id\": 80400322, \"fields\": {\"state\": 1, \"role\": 7, \"id\": 500}}]";
		// The login script gets an hp field next to bind_gold, and the scene's pushes follow under
		// 10109999 for Poke to call up.
		using (GameHarness game = new GameHarness (GameHarness.Login.Replace ("\"bind_gold\": 50", "\"bind_gold\": 50, \"hp\": 100") + ", " + pushes)) {
			RoleData role = PlayerData.getInstance ().data;
			role.factionVo.name = "天音";
			Poke ();
			// Waits for an object named 7, the role of the 80400322 message, under an object with
			// the default name.
			Assert.True (game.Until (() => game.Find ("New Game Object/7") != null));
			game.Frames (1);
			// 天音, set as the player's guild above, is written in green, and 青云 in red with the
			// occupier mark.
			Assert.Equal (new[] { "[ff0000]青云:30[-][faf71c](资源占领者)[-]", "[00ff00]天音:20[-]", "" }, Texts (game.Find ("FactionVsInfoPanel")));
			Assert.Equal ("0", game.Find ("mainUI").GetComponentsInChildren<UISprite> ().First (s => s.spriteName == "0" || s.spriteName == "3").spriteName);
			Assert.NotNull (game.Find ("mainUI/collect_bg2"));
			game.Frames (30 * 3);
			// Three seconds of frames later the crystal carries guild 11's name and the beast its
			// guild's server and name.
			Assert.Equal ("能源水晶[青云仙盟占领]", ThingUtil.getThingById (500).data.nickname);
			Assert.Equal ("[ff0000]神兽(s1_青云)", ThingUtil.getThingById (501).data.nickname);
			game.Frames (30 * 3);
			Assert.Equal (-1, FuBenUtil.getInstance ().mpt [70301]);
			role.sceneId = 0;
			// Once the player's scene is no longer 70301, the panel is gone within 31 frames.
			game.Frames (31);
			Assert.Null (FactionVsInfoPanel.instance);
		}
	}
}
