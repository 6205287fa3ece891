using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void ConfigPathGivesTheValueOrTheDefault ()
	{
		object t = ConfigManager.getInstance ().getMiniJson ("datatest");
		Assert.Equal (100, JsonUtil.getInt (t, "cost.0.1"));
		Assert.Equal ("体力购买", JsonUtil.getString (t, "22000.name"));
		// A path past the data gives the type's default: 0 for an int, null for a string.
		Assert.Equal (0, JsonUtil.getInt (t, "cost.3.1"));
		Assert.Null (JsonUtil.getString (t, "22000.lvl"));
	}

	[Fact]
	public void LanguageKeyThenLangThenTheKeyItself ()
	{
		Assert.Equal ("时", LanUtil.getValue (24));
		Assert.Equal ("连接服务器失败", LanUtil.getValue ("10001"));
		Assert.Equal ("999999", LanUtil.getValue (999999));
	}

	[Fact]
	public void FrameTimerFiresEveryDelayUntilRemoved ()
	{
		EngineLoop.Reset ();
		List<int> fired = new List<int> ();
		TimeVo.TimeFunc f = () => fired.Add (Time.frameCount);
		FrameTimerManager.getInstance ("default").add (30, 0, f);
		EngineLoop.Run (60);
		FrameTimerManager.getInstance ("default").remove (f);
		EngineLoop.Run (60);
		// Added with a delay of 30, the timer fires at frames 30 and 60, and never in the 60
		// frames after removal.
		Assert.Equal (new [] { 30, 60 }, fired);
	}

	[Fact]
	public void BundleLoadCompletesOnTheNextFrameWithABlankBundle ()
	{
		EngineLoop.Reset ();
		LoadParam got = null;
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("GUI_luckeyRing", "effects"), p => got = p, "GUI_luckeyRing");
		// The callback does not run inside the load call; it runs on the next frame.
		Assert.Null (got);
		EngineLoop.Frame ();
		Assert.Equal ("GUI_luckeyRing", got.customParam);
		Assert.IsType<GameObject> (Object.Instantiate (got.assetbundle.Load ("GUI_luckeyRing", typeof (GameObject))));
	}
}
