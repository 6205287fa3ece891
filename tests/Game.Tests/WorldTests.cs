using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void ThingAddedByIdIsFoundAndRemoved ()
	{
		EngineLoop.Reset ();
		ThingUtil.addAnimal (new AnData { roleId = 7001, kind = AnKind.MONSTER, cid = "506000031" });
		Assert.Equal ("506000031", ThingUtil.getThingById (7001).data.cid);
		ThingUtil.removeThing (7001);
		Assert.Null (ThingUtil.getThingById (7001));
	}

	[Fact]
	public void SceneTestAnswersByCurrentScene ()
	{
		EngineLoop.Reset ();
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
