/*
 * Tests the quest tracker panel from a scripted quest list and later quest pushes. Rows are kept
 * sorted top to bottom. Depending on the quest, a row's click walks the player, opens a window,
 * posts a notification or asks for confirmation, and a pad key taps the tracked row. At level 20
 * the panel shows a pointer hint instead of quest rows, and the hint hides in one scene. Shared
 * state that a test sets up, a mediator or a bag slot, is removed again before the harness is
 * disposed.
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using PureMVC.Interfaces;
using UnityEngine;
using Xunit;

public class TaskTests
{
	class Heard : PureMVC.Patterns.Mediator
	{
		public readonly List<string> names = new List<string> ();
		public Heard () : base ("Heard") { }
		public override IList<string> ListNotificationInterests () { return new List<string> { "sDramaFubenStart", "S_CouplePKInfo", "sUseQuartetMapGood" }; }
		/// <summary>
		/// Each record is the notification's name, a space and its body, so a null body leaves a
		/// trailing space.
		/// </summary>
		public override void HandleNotification (INotification n) { names.Add (n.Name + " " + n.Body); }
	}

	static string Task (int id, int state, int type = 0, int progress = 0)
	{
		// Builds one quest as JSON with a single node whose total is 5.
		return "{\"id\": " + id + ", \"state\": " + state + ", \"update_type\": " + type + ", \"nodes\": [{\"progress\": " + progress + ", \"total\": 5}]}";
	}

	static string[] Rows (GameHarness game)
	{
		// Row names from top to bottom, ordered by descending local y.
		return game.Find ("TaskPanel").GetComponentsInChildren<TaskCell2> ().OrderByDescending (c => c.transform.localPosition.y).Select (c => c.name).ToArray ();
	}

	[Fact]
	public void TrackerKeepsSortedRowsForTheListAndItsChanges ()
	{
		// After the list, the pushes add 2002 (type 1), update 1001 to progress 4 (type 3) and
		// drop 2001 (type 2).
		string script = "\"10300101\": [{\"id\": 50300101, \"fields\": {\"task_list\": [" + Task (3001, 2) + ", " + Task (1001, 3, 0, 2) + ", " + Task (2001, 3) + "]}}"
			+ ", {\"id\": 80300102, \"fields\": {\"task\": " + Task (2002, 2, 1) + "}}"
			+ ", {\"id\": 80300102, \"fields\": {\"task\": " + Task (1001, 3, 3, 4) + "}}"
			+ ", {\"id\": 80300102, \"fields\": {\"task\": " + Task (2001, 0, 2) + "}}]";
		using (GameHarness game = new GameHarness (script)) {
			// The three listed quests, plus 2002, minus 2001, plus rows 101 and 102, make five.
			Assert.True (game.Until (() => game.Find ("TaskPanel") != null && Rows (game).Length == 5, 200));
			game.Frames (5);
			string[] rows = Rows (game);
			Assert.Equal (new[] { "1001", "2002" }, rows.Take (2));
			// 101 and 102 are compared after sorting, so their order relative to each other isn't
			// checked.
			Assert.Equal (new[] { "101", "102" }, rows.Skip (2).Take (2).OrderBy (r => r));
			Assert.Equal ("3001", rows [4]);
			Assert.Equal ("[主线]拜见村长", game.Find ("1001/taskName").GetComponent<UILabel> ().text);
			// The progress shown is the last push's 4 out of total 5.
			Assert.Equal ("4/5", game.Find ("1001/taskDesc").GetComponent<UILabel> ().text);
			Assert.Null (game.Find ("2001"));
			Assert.False (game.Find ("TaskPanel").GetComponentsInChildren<UIEffect> (true) [0].gameObject.activeSelf);
		}
	}

	[Fact]
	public void PadsTaskKeyTapsTheTrackedRow ()
	{
		string script = "\"10300101\": [{\"id\": 50300101, \"fields\": {\"task_list\": [" + Task (3001, 2) + ", " + Task (1001, 1) + "]}}]";
		using (GameHarness game = new GameHarness (script)) {
			Assert.True (game.Until (() => game.Find ("TaskPanel") != null && Rows (game).Length == 4, 200));
			// Presses the task command key by its numeric id as a string; the player then walks to
			// the tracked quest 1001 to talk.
			game.Find ("SDKInterface").GetComponent<SDKInterface> ().OnPress (((int)Cmd_Auto_Hang.TASK).ToString ());
			Assert.Equal (new Vector2 (3000, 4000), GlobalVar.player.target);
			Assert.Equal (RolePlayer.NPC_TALK, GlobalVar.player.action);
		}
	}

	[Fact]
	public void RowClickOpensSendsOrWalksByTheQuest ()
	{
		string script = "\"10300101\": [{\"id\": 50300101, \"fields\": {\"task_list\": [" + string.Join (", ", new[] {
			Task (1001, 1), Task (1002, 3), Task (2001, 3), Task (2002, 3), Task (3001, 3), Task (3002, 3), Task (100006003, 1) }) + "]}}]";
		using (GameHarness game = new GameHarness (script)) {
			Heard heard = new Heard ();
			AppFacade.getInstance ().RegisterMediator (heard);
			// A collect-kind actor and a quartet-map tool with index 5 are added before the rows
			// appear; the tool's index is what quest 3002's notification carries.
			ThingUtil.addAnimal (new AnData { roleId = 7101, kind = AnKind.COLLECT, cid = "507000001" });
			PackListUtil.getInstance ().getDataProvides (Const.PackType.bag) [0] = new ToolVO { type = PackUtil.QUARTET_MAP, index = 5 };
			// Seven quests plus rows 101 and 102 give nine.
			Assert.True (game.Until (() => game.Find ("TaskPanel") != null && Rows (game).Length == 9, 200));
			game.Click ("1001");
			Assert.Equal (new Vector2 (3000, 4000), GlobalVar.player.target);
			Assert.Equal (RolePlayer.NPC_TALK, GlobalVar.player.action);
			Assert.Equal ("自动寻路中", game.Find ("warmTip").GetComponent<UILabel> ().text);
			game.Click ("1002");
			Assert.Equal (RolePlayer.PRODUCE_HOOK, GlobalVar.player.action);
			game.Click ("101");
			Assert.Equal (new Vector2 (1800, 2200), GlobalVar.player.target);
			Assert.Equal (RolePlayer.HOOK, GlobalVar.player.action);
			game.Click ("2001");
			Assert.NotNull (ModuleConfig.getInstance ().getModule ("MagicTowerWindow", false));
			game.Click ("2002");
			game.Click ("3002");
			game.Click ("100006003");
			// Notifications arrive in click order, and 100006003 posts a null body, hence the
			// trailing space.
			Assert.Equal (new[] { "sDramaFubenStart 22000", "sUseQuartetMapGood 5", "S_CouplePKInfo " }, heard.names);
			game.Click ("3001");
			// 3001 asks for confirmation first, and only OK sends the 10400909 request.
			UICamera.Click (game.Find ("myAlert").GetComponentsInChildren<Button> ().First (b => b.getText () == MyAlert.OK_STR).gameObject);
			Assert.Equal (new List<int> { 25200, 0, 0 }, ((Proto10400909)game.Request (10400909)).param);
			AppFacade.getInstance ().RemoveMediator ("Heard");
			// The bag list is shared, so the slot filled above is cleared.
			PackListUtil.getInstance ().getDataProvides (Const.PackType.bag).Clear ();
		}
	}

	[Fact]
	public void BelowLevelThirtyAPointerHintShowsAndNoLocalQuestsCome ()
	{
		// The login reply puts the player at level 20 in scene 10100.
		string login = "\"10100001\": [{\"id\": 50100001, \"fields\": {\"roleId\": 7, \"lvl\": 20, \"sceneId\": 10100}}]";
		using (GameHarness game = new GameHarness (login)) {
			game.Frames (1);
			UIEffect mouse = game.Find ("TaskPanel").GetComponentsInChildren<UIEffect> (true) [0];
			game.Frames (90);
			Assert.True (mouse.gameObject.activeSelf);
			Assert.Empty (game.Find ("TaskPanel").GetComponentsInChildren<TaskCell2> ());
			// In scene 28101 the pointer hides within 60 frames; back in 10100 it shows again.
			PlayerData.getInstance ().data.sceneId = 28101;
			game.Frames (60);
			Assert.False (mouse.gameObject.activeSelf);
			PlayerData.getInstance ().data.sceneId = 10100;
			Assert.True (game.Until (() => mouse.gameObject.activeSelf, 300));
		}
	}
}
