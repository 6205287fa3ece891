/*
 * Exercises game helpers: guide arrows parented under the task tracker and the skill bar, hotkeys
 * fed through the input lists, debug commands whose console output Log captures, and the tool-icon
 * lookup table. The Heard mediator records the module named by each menuOpen notification, so the
 * hotkey test can check which modules were asked for, and in what order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using PureMVC.Interfaces;
using UnityEngine;
using Xunit;

public class HelperTests
{
	/// <summary>
	/// Registered on the shared facade for one test. It must be removed afterwards, or later
	/// menuOpen notifications keep landing in it.
	/// </summary>
	class Heard : PureMVC.Patterns.Mediator
	{
		public readonly List<string> modules = new List<string> ();
		public Heard () : base ("HeardMenu") { }
		public override IList<string> ListNotificationInterests () { return new List<string> { "menuOpen" }; }
		public override void HandleNotification (INotification n) { modules.Add (((ModuleParam)n.Body).name); }
	}

	// As the host's "key": the keys before the last are held while the last is released.
	static void Key (GameHarness game, params KeyCode[] keys)
	{
		// Only the last key is released. An empty keys array would throw at Last. keysHeld is
		// cleared after the frame so modifiers don't carry into the next press, but keysUp is not
		// cleared here.
		Input.keysHeld.AddRange (keys.Take (keys.Length - 1));
		Input.keysUp.Add (keys.Last ());
		game.Frames (1);
		Input.keysHeld.Clear ();
	}

	internal static string Log (Action a)
	{
		StringWriter log = new StringWriter ();
		// Console.Out is restored in finally, so an action that throws still leaves later code
		// writing to the original output.
		TextWriter was = Console.Out;
		Console.SetOut (log);
		try {
			a ();
		} finally {
			Console.SetOut (was);
		}
		return log.ToString ();
	}

	[Fact]
	public void GuideArrowHangsUnderTheTrackerOrSkillBarAndGoes ()
	{
		EngineLoop.Reset ();
		ArrowControl arrows = ArrowControl.getInstance ();
		arrows.task ();
		arrows.skill1 ();
		EngineLoop.Run (2);
		arrows.task ();
		EngineLoop.Run (2);
		Transform task = DataUtils.getTaskTrackGo.transform, skill = DataUtils.getSkillGo.transform;
		// task runs twice and skill1 once, yet each parent ends with one child, so repeating a
		// request does not stack a second arrow.
		Assert.Equal (new[] { 1, 1 }, new[] { task.childCount, skill.childCount });
		Assert.Equal (new Vector3 (-165, -79, -100), task.GetChild (0).localPosition);
		Assert.Equal (new Vector3 (-20, -70, -100), skill.GetChild (0).localPosition);
		arrows.skill2 ();
		Assert.Equal (new Vector3 (50, 50, -1), skill.GetChild (0).localPosition);
		arrows.destroy ("task");
		arrows.destroy ("skill");
		// Destroyed objects leave their parent only after a frame, so the child counts are checked
		// after Run(1).
		EngineLoop.Run (1);
		Assert.Equal (0, task.childCount + skill.childCount);
	}

	[Fact]
	public void HotkeysOpenModulesAndSwitchTheDevelopersTools ()
	{
		using (GameHarness game = new GameHarness ()) {
			Heard heard = new Heard ();
			AppFacade.getInstance ().RegisterMediator (heard);
			// Seven presses yield six module names in order: Shift+T test, T panicBuying, Shift+U
			// mount, Shift+F InstrumentSeal, F4 SpanLadder and F5 EquipResolve. F10 adds none.
			Key (game, KeyCode.LeftShift, KeyCode.T);
			Key (game, KeyCode.T);
			Key (game, KeyCode.LeftShift, KeyCode.U);
			Key (game, KeyCode.LeftShift, KeyCode.F);
			foreach (KeyCode k in new[] { KeyCode.F4, KeyCode.F5, KeyCode.F10 })
				Key (game, k);
			Assert.Equal (new[] { "test", "panicBuying", "mount", "InstrumentSeal", "SpanLadder", "EquipResolve" }, heard.modules);
			AppFacade.getInstance ().RemoveMediator ("HeardMenu");
			bool hook = HookControl.Instance.isHook;
			Key (game, KeyCode.F9);
			Assert.NotEqual (hook, HookControl.Instance.isHook);
			Key (game, KeyCode.F11);
			Assert.Equal ("skill", NewBieUtil.curGuideFun);
			// The skill guide that F11 started is ended before the next keys are tried.
			NewBieUtil.GuideOver ();
			Key (game, KeyCode.F2);
			Assert.False (MainWinUtil.isFirstInit);
			Key (game, KeyCode.F3);
			Assert.Equal (10003, GlobalVar.player.animationControl.action);
			game.Frames (30);
			Assert.NotEqual (Vector3.zero, GameWorld.main_camera.transform.eulerAngles);
			PlayerData.getInstance ().data.sceneId = 28101;
			Key (game, KeyCode.F12);
			// Two F12 presses in scene 28101 still leave a single FirstTipDialog under the window
			// root.
			Key (game, KeyCode.F12);
			game.Frames (2);
			Assert.Equal ("镇魔塔：每层限时通关，通关后自动进入下一层。", game.Find ("firstTipLabel").GetComponent<UILabel> ().text);
			Assert.Single (DataUtils.getWindowUIGo.GetComponentsInChildren<FirstTipDialog> ());
		}
	}

	[Fact]
	public void DebugCommandsLogAndShowTheirTools ()
	{
		using (GameHarness game = new GameHarness ()) {
			game.Frames (70);
			string log = Log (() => TestUtil.debug ("task"));
			Assert.Contains ("101:2", log);
			TestUtil.debug ("debugpanel");
			game.Frames (35);
			Assert.StartsWith ("FPS ", game.Find ("fpsLabel").GetComponent<UILabel> ().text);
			Transform big = new GameObject ("big").transform;
			big.parent = DataUtils.getMainUIGo.transform;
			big.localScale = new Vector3 (2, 2, 2);
			Assert.Contains ("big scale:", Log (() => TestUtil.debug ("debug")));
			// The tree output is written during the frame, so the frame runs inside the captured
			// action.
			Assert.Contains ("/taskTrack/TaskPanel", Log (() => { TestUtil.debug ("tree"); game.Frames (1); }));
			TestUtil.debug ("download");
			Assert.True (HttpHelper.isPrint);
			// isPrint is static, so it is reset to keep it from reaching other tests.
			HttpHelper.isPrint = false;
			TestModel model = TestModel.get (big.gameObject);
			// TestModel.get leaves the component disabled. It is enabled and given a frame before
			// it moves the object, and the scale stays (2, 2, 2).
			Assert.False (model.enabled);
			model.enabled = true;
			game.Frames (1);
			model.setPosition (new Vector3 (5, 6, 7));
			model.setRotation (new Vector3 (0, 90, 0));
			game.Frames (1);
			Assert.Equal (new Vector3 (5, 6, 7), big.localPosition);
			Assert.Equal (new Vector3 (2, 2, 2), big.localScale);
		}
	}

	[Fact]
	public void IconTableKeepsTheFirstValueOfAnIdAndDefaultsToToolIcon ()
	{
		// The blank line and the line without '=' are skipped. Each line splits at its first '=',
		// so "icon=b" keeps its second one. The repeated 201 keeps icon_a, and the unknown 203
		// falls back to toolIcon.
		ToolIconUtil.setData ("201=icon_a\r\n\n202=icon=b\nbad line\n201=icon_c");
		Assert.Equal ("icon_a", ToolIconUtil.getValue (201));
		Assert.Equal ("icon=b", ToolIconUtil.getValue ("202"));
		Assert.Equal ("toolIcon", ToolIconUtil.getValue (203));
	}
}
