using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class WorldTests
{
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
}
