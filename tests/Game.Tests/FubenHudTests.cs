/*
 * End-to-end checks of the dungeon HUDs. Each test builds a GameHarness from a script of scripted
 * server replies, enters a scene, runs frames until a panel shows the expected label texts, then
 * clicks labels or buttons and checks where the player walks or which messages were received. The
 * label texts hold the formatted countdowns, and the tests compare them exactly.
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class FubenHudTests
{
	// Entering a scene: the client asks to challenge it (10400909) and the server moves the role there.
	static string Enter (int scene, string more = "")
	{
		// The `more` text goes inside the reply array, after the first object, so it must start
		// with ", ". That way extra reply objects share the 10400909 answer.
		return "\"10400909\": [{\"id\": 80400901, \"fields\": {\"scene_id\": " + scene + "}}" + more + "]";
	}

	/// <summary>
	/// Starts with a comma because it is appended after another script entry. It adds the 10400905
	/// reply, which sends the role to scene 10100.
	/// </summary>
	const string Exit = ", \"10400905\": [{\"id\": 80400901, \"fields\": {\"scene_id\": 10100}}]";

	static void Go (GameHarness game, int scene)
	{
		// The list is the notification body: scene id first, then two zeros. The loop waits for
		// the player data to report that scene before the test goes on.
		AppFacade.getInstance ().SendNotification ("sExchallengeFuben", new List<int> { scene, 0, 0 });
		Assert.True (game.Until (() => PlayerData.getInstance ().data.sceneId == scene));
	}


	static string[] Texts (string root)
	{
		// Collects labels in GetComponentsInChildren order. Tests that use Skip/Take or index into
		// the result depend on that order.
		return GameObject.Find (root).GetComponentsInChildren<UILabel> ().Select (l => l.text).ToArray ();
	}

	[Fact]
	public void BuryGodHudCountsDownMarksBossesAndWalksToTheNext ()
	{
		// left_sec 125 is 2:05. One tick later the label reads 2:04, which is the first value
		// awaited below.
		string state = "\"10400903\": [{\"id\": 50400903, \"fields\": {\"current_wave\": 3, \"boss_name\": [\"a\", \"b\", \"c\", \"d\", \"e\"], \"left_sec\": 125, \"total_sec\": 600}}, {\"id\": 80400904, \"fields\": {\"current_wave\": 4, \"finish_wave\": 3, \"total_wave\": 5}}]";
		using (GameHarness game = new GameHarness (Enter (24110) + ", " + state)) {
			Go (game, 24110);
			// Waits until the panel is built and three boss rows show "1/1".
			Assert.True (game.Until (() => game.Find ("BuryGodInfoPanel/lblLeftTime") != null && Texts ("BuryGodInfoPanel").Count (t => t == "1/1") == 3));
			Assert.Equal ("天琊迷宫", game.Text ("BuryGodInfoPanel/lblName"));
			Assert.Equal (2, Texts ("BuryGodInfoPanel").Count (t => t == "0/1"));
			Assert.True (game.Until (() => game.Text ("BuryGodInfoPanel/lblLeftTime") == "剩余时间 2:04", 35));
			// While an object carrying FubenCountDownPanel2 exists, the HUD countdown holds. Sixty
			// frames are two seconds at the engine's 1/30 s step, yet the label stays at 2:04.
			// Once the object is destroyed, the countdown goes on to 2:03.
			GameObject pause = new GameObject ("pause");
			pause.AddComponent<FubenCountDownPanel2> ();
			game.Frames (60);
			Assert.Equal ("剩余时间 2:04", game.Text ("BuryGodInfoPanel/lblLeftTime"));
			Object.Destroy (pause);
			Assert.True (game.Until (() => game.Text ("BuryGodInfoPanel/lblLeftTime") == "剩余时间 2:03", 35));
			// Boss rows are picked by their "[ff00ff]" colour prefix. Only the fourth one sets a
			// walk target.
			UILabel[] bosses = game.Find ("BuryGodInfoPanel").GetComponentsInChildren<UILabel> ().Where (l => l.text.StartsWith ("[ff00ff]")).ToArray ();
			UICamera.Click (bosses [0].gameObject);
			Assert.NotEqual (new Vector2 (2045, 4620), GlobalVar.player.target);
			UICamera.Click (bosses [3].gameObject);
			Assert.Equal (new Vector2 (3660, 2727), GlobalVar.player.target);
		}
	}

	[Fact]
	public void DemonHudShowsWavesEggsAndTheNextBoss ()
	{
		// left_sec 300 becomes 4:59 after the first tick. The 80400902 object carries kill count 7
		// and hatch condition 30, and the kill and detail labels show those values.
		string state = "\"10400903\": [{\"id\": 50400903, \"fields\": {\"current_wave\": 2, \"total_wave\": 10, \"left_sec\": 300, \"total_sec\": 600, \"hatch_cond\": 20, \"killed_monster\": 5, \"hatch_sort\": 508000086}}, {\"id\": 80400902, \"fields\": {\"killed_monster\": 7, \"hatch_cond\": 30, \"hatch_sort\": 508000095}}]";
		using (GameHarness game = new GameHarness (Enter (23010) + ", " + state + Exit)) {
			Go (game, 23010);
			Assert.True (game.Until (() => game.Find ("DemonInfoPanel/lblKillNum") != null && game.Text ("DemonInfoPanel/lblKillNum") == "累计击杀虫卵:7"));
			Assert.Equal ("当前波数:2/10", game.Text ("DemonInfoPanel/lblWave"));
			Assert.Equal ("高级魔兽", game.Text ("DemonInfoPanel/lblNextBossName"));
			Assert.Equal ("卵化条件:累计击杀30只以上虫卵", game.Text ("DemonInfoPanel/lblDetail"));
			Assert.Equal ("508000011", game.Find ("DemonInfoPanel/508000009").GetComponent<UISprite> ().spriteName);
			Assert.True (game.Until (() => game.Text ("DemonInfoPanel/lblLeftTime") == "剩余时间 4:59", 35));
			// Entering the dungeon's scene again sets the time anew; the countdown keeps one tick a second.
			AppFacade.getInstance ().SendNotification ("sExchallengeFuben", new List<int> { 23010, 0, 0 });
			// Re-entering first resets the label to 4:59, and the countdown starts over from
			// there.
			Assert.True (game.Until (() => game.Text ("DemonInfoPanel/lblLeftTime") != "剩余时间 4:59"));
			Assert.True (game.Until (() => game.Text ("DemonInfoPanel/lblLeftTime") == "剩余时间 4:59", 35));
			// Thirty frames are one second, so exactly one more tick must appear. A second,
			// overlapping countdown would show a lower value here.
			game.Frames (30);
			Assert.Equal ("剩余时间 4:58", game.Text ("DemonInfoPanel/lblLeftTime"));
			AppFacade.getInstance ().SendNotification ("sFubenExit");
			Assert.True (game.Until (() => game.Find ("DemonInfoPanel") == null));
			// A HUD gone before its atlas has loaded goes without an error.
			Assert.DoesNotContain ("Error", HelperTests.Log (() => {
				// The HUD is destroyed only three frames after entering. The log must then hold no
				// "Error" line.
				Go (game, 23010);
				Object.Destroy (DemonInfoPanel.instance.gameObject);
				game.Frames (3);
			}));
		}
	}

	[Fact]
	public void StarHudLosesAStarForEachPhaseThatRunsOut ()
	{
		// The 10400908 reply answers sEnterFieldFuben with scene 50101. left_sec 30 of total_sec
		// 100 drives the star phases.
		string script = "\"10400908\": [{\"id\": 80400901, \"fields\": {\"scene_id\": 50101}}], \"10400903\": [{\"id\": 50400903, \"fields\": {\"left_sec\": 30, \"total_sec\": 100}}]";
		using (GameHarness game = new GameHarness (script)) {
			AppFacade.getInstance ().SendNotification ("sEnterFieldFuben");
			Assert.True (game.Until (() => game.Find ("FubenStarPanel/star1") != null && game.Received (10400903) == 1));
			Assert.True (game.Until (() => game.Find ("FubenStarPanel/star1").GetComponent<UISprite> ().spriteName == "star_2", 20));
			Assert.Equal ("40秒内通关可得2星", game.Text ("FubenStarPanel/lblDesc"));
			// 32 × 30 frames is 32 seconds, just past the 30 seconds left. By then the description
			// has dropped to the last star.
			Assert.True (game.Until (() => game.Text ("FubenStarPanel/lblDesc") == "通关可得1星", 32 * 30));
			Assert.Equal ("star_2", game.Find ("FubenStarPanel/star2").GetComponent<UISprite> ().spriteName);
			Assert.Equal ("star_1", game.Find ("FubenStarPanel/star3").GetComponent<UISprite> ().spriteName);
		}
	}

	[Fact]
	public void FailurePopupExitsAfterFiveTicksOrOnExit ()
	{
		// The 80400908 reply to sFubenInfo opens the failure popup.
		using (GameHarness game = new GameHarness ("\"10400901\": [{\"id\": 80400908}]")) {
			AppFacade.getInstance ().SendNotification ("sFubenInfo");
			Assert.True (game.Until (() => game.Find ("fubenFail/content/desLabel") != null));
			Assert.Equal ("5秒后退出副本", game.Text ("fubenFail/content/desLabel"));
			Assert.True (FuBenUtil.isfail);
			// 5 × 30 frames are the five seconds the popup counts. After them one 10400905 exit
			// request has been sent and the popup is gone.
			game.Frames (5 * 30);
			Assert.True (game.Until (() => game.Received (10400905) == 1));
			Assert.Null (game.Find ("fubenFail/content/desLabel"));
			AppFacade.getInstance ().SendNotification ("sFubenInfo");
			Assert.True (game.Until (() => game.Find ("fubenFail/content/desLabel") != null));
			// The second opening is closed by its exit button instead. That button sends the
			// second exit request.
			UICamera.Click (game.Find ("fubenFail").GetComponentsInChildren<Button> ().Single (b => b.getText () == "退出").gameObject);
			Assert.True (game.Until (() => game.Received (10400905) == 2));
		}
	}

	[Fact]
	public void BountyHunterShowsOrbsAndTimeAndWalksToTheNpc ()
	{
		// hand and max pair up index by index: 1/5, 2/5, 0/5, 3/4. left_time 65 is shown as 01:05.
		string orbs = ", {\"id\": 80401411, \"fields\": {\"hand\": [{\"obj_value\": 1}, {\"obj_value\": 2}, {\"obj_value\": 0}, {\"obj_value\": 3}], \"max\": [{\"obj_value\": 5}, {\"obj_value\": 5}, {\"obj_value\": 5}, {\"obj_value\": 4}], \"left_time\": 65}}";
		using (GameHarness game = new GameHarness (Enter (10200, orbs) + Exit)) {
			Go (game, 10200);
			Assert.True (game.Until (() => game.Find ("GetMonyKillSoldie") != null && Texts ("GetMonyKillSoldie").Any (t => t.StartsWith ("[ffffff]白色宝珠：1/5"))));
			// All orb lines sit in the one label that starts with "[ffffff]". The last orb uses
			// colour ff00ff.
			Assert.Contains ("[ff00ff]紫色宝珠：3/4[-]", Texts ("GetMonyKillSoldie").Single (t => t.StartsWith ("[ffffff]")));
			Assert.True (game.Until (() => Texts ("GetMonyKillSoldie").Contains ("剩余时间:01:05"), 35));
			game.Click ("GetMonyKillSoldie/batchAdd");
			Assert.Equal ("赏金猎人", game.Text ("tipsTitle"));
			// Clicking the underlined name sets the walk end point and the target.
			UICamera.Click (game.Find ("GetMonyKillSoldie").GetComponentsInChildren<UILabel> ().Single (l => l.text == "[u]赏金猎人[/u]").gameObject);
			Assert.Equal (804000701, WorldMapUtil.endPoint.thingId);
			Assert.Equal (new Vector2 (4606, 1210), GlobalVar.player.target);
			AppFacade.getInstance ().SendNotification ("sFubenExit");
			Assert.True (game.Until (() => GetMonyKillSoldie.data == null && game.Find ("GetMonyKillSoldie") == null));
		}
	}

	[Fact]
	public void MountainKingShowsCampsPointsAndTimeWalksRoutesAndRanks ()
	{
		// hp/max_hp give the 50% and 25% shown for the two bosses.
		string things = ", {\"id\": 80400912, \"fields\": {\"thing_list\": [{\"id\": 9001, \"kind\": 2, \"hp\": 50, \"max_hp\": 100}, {\"id\": 9002, \"kind\": 2, \"hp\": 25, \"max_hp\": 100}]}}";
		string info = things + ", {\"id\": 80401601, \"fields\": {\"boss_id\": [9001, 9002], \"summon\": [1, 0], \"gather_info\": [{\"obj_value\": 1}, {\"obj_value\": 2}, {\"obj_value\": 0}], \"left_tick\": 3700}}"
			+ ", {\"id\": 80401602, \"fields\": {\"rank_list\": [{\"name\": \"Tester\", \"score\": 30}, {\"name\": \"Rival\", \"score\": 20}]}}";
		// camp_id 1 is added to the login so the role belongs to a camp, and the points are
		// labelled from that camp's side.
		string login = GameHarness.Login.Replace ("\"bind_gold\": 50", "\"bind_gold\": 50, \"camp_id\": 1");
		// The exit reply also carries 80400913 with both thing ids.
		string exit = Exit.Replace ("}]", "}, {\"id\": 80400913, \"fields\": {\"ids\": [9001, 9002]}}]");
		using (GameHarness game = new GameHarness (login + ", " + Enter (40010, info) + exit)) {
			Go (game, 40010);
			// left_tick 3700 seconds is 1 h 1 min 40 s, shown as 01:01:40.
			Assert.True (game.Until (() => game.Find ("MountainKingInfoPanel/lblTitle") != null && game.Text ("MountainKingInfoPanel/lblTitle") == "剩余时间 01:01:40"));
			string[] texts = Texts ("MountainKingInfoPanel");
			// Labels 5–9 in child order: boss one at 50%, summoned; then an enemy-side row with
			// boss two at 25%; then an empty label. Labels 13–15 map gather_info 1, 2, 0 to the
			// three occupation texts.
			Assert.Equal (new[] { "50%", "已召唤", "敌方", "25%", "" }, texts.Skip (5).Take (5));
			Assert.Equal (new[] { "我方占领", "敌方占领", "未占领" }, texts.Skip (13).Take (3));
			Assert.True (game.Until (() => game.Text ("MountainKingInfoPanel/lblTitle") == "剩余时间 01:01:39", 35));
			game.Click ("MountainKingInfoPanel/point2");
			Assert.Equal (new Vector2 (3000, 2000), GlobalVar.player.target);
			// The player's x is moved to 3500 before the click, and the expected two-waypoint path
			// is checked after it.
			GlobalVar.player.data.px = 3500;
			UICamera.Click (game.Find ("MountainKingInfoPanel").GetComponentsInChildren<UILabel> ().Single (l => l.text == "50%").gameObject);
			Assert.Equal (new object[] { new Vector2 (1500, 950), new Vector2 (800, 900) }, GlobalVar.player.path.ToArray ());
			Assert.Equal ("1  Tester  30", game.Text ("MountainKingWindow/content/rank0"));
			AppFacade.getInstance ().SendNotification ("sExchallengeFuben", new List<int> { 40010, 0, 0 });
			Assert.True (game.Until (() => game.Text ("MountainKingInfoPanel/lblTitle") == "剩余时间 01:01:40"));
			// Forty-five frames are 1.5 seconds after the reset. Exactly one tick must show, so
			// re-entering keeps a single countdown.
			game.Frames (45);
			Assert.Equal ("剩余时间 01:01:39", game.Text ("MountainKingInfoPanel/lblTitle"));
			AppFacade.getInstance ().SendNotification ("sFubenExit");
			Assert.True (game.Until (() => game.Find ("MountainKingInfoPanel") == null));
		}
	}
}
