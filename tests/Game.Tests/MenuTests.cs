/*
 * Checks the menuOpen notification route. Opening a module creates one window under the window
 * root, and a repeat open reuses that window. Each of two close parameters destroys it. A window
 * opened by its class name resolves to its module, and unknown or absent modules are only logged.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuOpenOpensTheModuleOnceAndEachCloseFormClosesIt()
	{
		EngineLoop.Reset();
		AppFacade facade = AppFacade.getInstance();
		// Each pass opens the window afresh and closes it with one of the two close forms, so the
		// loop proves that both forms work.
		foreach (ModuleParam close in new[] { new ModuleParam("MyAlert", 0, 2), new ModuleParam("MyAlert", -1, 0) })
		{
			facade.SendNotification("menuOpen", new ModuleParam("MyAlert"));
			Popup win = ModuleConfig.getInstance().getModule("MyAlert", false);
			Assert.IsType<MyAlert>(win);
			Assert.True(win.transform.IsChildOf(DataUtils.getWindowUIGo.transform));
			// A second open, even as a child menu, returns the same instance and does not create a
			// new one.
			facade.SendNotification("menuOpen", new ModuleParam("MyAlert", 0, MenuCategory.CHILD_MENU));
			Assert.Same(win, ModuleConfig.getInstance().getModule("MyAlert", false));
			facade.SendNotification("menuOpen", close);
			// Unity defers object destruction to the end of a frame, so the window compares equal
			// to null only after this frame.
			EngineLoop.Frame();
			Assert.True(win == null);
			Assert.True(ModuleConfig.getInstance().getModule("MyAlert", false) == null);
		}
	}

	[Fact]
	public void WindowOpenedByItsClassNameIsTheModulesAndClosesByItsOwnButton()
	{
		using (GameHarness h = new GameHarness())
		{
			h.Open("RedEnvelopWindow");
			Popup win = ModuleConfig.getInstance().getModule("RedEnvelope", true);
			Assert.Equal("RedEnvelopWindow", win.name);
			h.Click("RedEnvelopWindow/content/closeBtn");
			Assert.NotNull(h.Request(10100085));
			Assert.Null(h.Find("RedEnvelopWindow"));
		}
	}

	[Fact]
	public void UnknownAndOutsideModulesAreReportedNotThrown()
	{
		StringWriter log = new StringWriter();
		TextWriter was = Console.Out;
		// Console output is captured so the logged messages can be checked; the finally block
		// restores it even if a send throws.
		Console.SetOut(log);
		try
		{
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("noSuchModule"));
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow"));
		}
		finally { Console.SetOut(was); }
		Assert.Contains("unknown module noSuchModule", log.ToString());
		Assert.Contains("PayWindow is not in this build", log.ToString());
	}
}
