/*
 * Checks scene handling through shared static game state: a scripted server feed adds a thing to
 * the scene and a later message removes it, the current scene id decides the scene-type checks,
 * and a route request is stored on the player.
 */
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void ServerPutsAThingOnTheSceneAndTakesItAway ()
	{
		string put = "\"connect\": [{\"id\": 80400912, \"fields\": {\"thing_list\": [{\"id\": 7001, \"kind\": 2, \"cid\": \"506000031\", \"name\": \"神兽\", \"x\": 300, \"y\": 400}]}}]";
		// The harness gets the add message, then a second entry listing id 7001; the test waits on
		// each change instead of expecting it at once.
		using (GameHarness game = new GameHarness (put + ", \"10400905\": [{\"id\": 80400913, \"fields\": {\"ids\": [7001]}}]")) {
			Assert.True (game.Until (() => ThingUtil.getThingById (7001) != null));
			ThingPlayer t = ThingUtil.getThingById (7001);
			Assert.Equal ("神兽", t.data.nickname);
			// Message x and y map to local x and z, with height zero: 300 and 400 give (300, 0,
			// 400).
			Assert.Equal (new Vector3 (300, 0, 400), t.self.transform.localPosition);
			AppFacade.getInstance ().SendNotification ("sFubenExit");
			Assert.True (game.Until (() => ThingUtil.getThingById (7001) == null));
		}
	}

	[Fact]
	public void SceneTestAnswersByCurrentScene ()
	{
		// Reset comes first because these tests share static singletons.
		EngineLoop.Reset ();
		// The two checks flip with the scene id: 70301 is faction-VS, 10100 is base.
		PlayerData.getInstance ().data.sceneId = 70301;
		Assert.True (FuBenUtil.isFactionVS ());
		Assert.False (MapUtil.isBaseScene (0));
		PlayerData.getInstance ().data.sceneId = 10100;
		Assert.False (FuBenUtil.isFactionVS ());
		Assert.True (MapUtil.isBaseScene (0));
	}

	[Fact]
	public void RouteRequestRecordsItsTarget ()
	{
		EngineLoop.Reset ();
		WorldMapUtil.moveTo (new AutoRouteVO { action = RolePlayer.NPC_TALK, thingId = 804000701, absolute = new Vector2 (4606, 1210) });
		Assert.Equal (new Vector2 (4606, 1210), GlobalVar.player.target);
		Assert.Equal (RolePlayer.NPC_TALK, GlobalVar.player.action);
	}
}
