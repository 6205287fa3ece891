using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;

public class FubenTests
{
	static string Text (GameHarness game, string name)
	{
		GameObject go = game.Find (name);
		Assert.True (go != null, "no " + name);
		return go.GetComponent<UILabel> ().text;
	}

	static int Cells (string list)
	{
		return GameObject.Find (list).GetComponentsInChildren<MagicItem> ().Length;
	}

	[Fact]
	public void MagicTowerShowsTheChosenFloorAndTeamsUpWithinTheLevel ()
	{
		using (GameHarness game = new GameHarness ()) {
			game.Open ("MagicTowerWindow");
			Assert.Equal ("推荐战力:5000", Text (game, "lblPower"));
			Assert.Equal ("需要等级:40级", Text (game, "lblLevel"));
			Assert.Equal (2, Cells ("awards"));
			game.Click ("floor2");
			Assert.Equal ("需要等级:2转50级", Text (game, "lblLevel"));
			Assert.Equal (3, Cells ("awards"));
			game.Click ("btnTeam");
			Assert.Equal ("等级不足", Text (game, "alertLabel"));
			Assert.Null (ModuleConfig.getInstance ().getModule ("fuBenTeam", false));
			game.Click ("floor0");
			game.Click ("btnTeam");
			game.Frames (2);
			Assert.Equal ("镇魔塔", Text (game, "lblName"));
			Assert.Equal (28101, FuBenTeamWindow.selectedId);
			game.Open ("fuBenTeam", -1);
		}
	}

	[Fact]
	public void SavePeopleSendsTheMover ()
	{
		using (GameHarness game = new GameHarness ()) {
			AppFacade.getInstance ().SendNotification ("sSavePeople", 55);
			Assert.Equal (55, ((Proto10400937)game.Request (10400937)).mover_id);
		}
	}

	[Fact]
	public void ClearedFloorCountsDownThenChallengesTheNextFloor ()
	{
		string script = "\"10400909\": [{\"id\": 80400901, \"fields\": {\"scene_id\": 28101}}, {\"id\": 80400909, \"fields\": {\"time\": 90, \"score\": 300, \"count\": 2}}]";
		using (GameHarness game = new GameHarness (script)) {
			AppFacade.getInstance ().SendNotification ("sExchallengeFuben", new List<int> { 28101, 0, 0 });
			Assert.True (game.Until (() => game.Find ("MagicCountDownWindow") != null));
			string[] texts = game.Find ("MagicCountDownWindow").GetComponentsInChildren<UILabel> ().Select (l => l.text).ToArray ();
			Assert.Equal (new[] { "用时90秒 积分300", "2秒后进入下一层" }, texts);
			Assert.False (GlobalVar.mapClickCollider.enabled);
			Assert.True (game.Until (() => game.Received (10400909) == 2));
			Assert.Equal (new List<int> { 28201, 0, 0 }, ((Proto10400909)game.Request (10400909)).param);
		}
	}
}
