using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as the host does: an in-process server stand-in answering from a script, GameWorld on a
/// root object in the engine's frame loop, logged in; then opens modules, clicks and waits for replies.
/// </summary>
public sealed class GameHarness : IDisposable
{
	/// <summary>The login's script entry: the role the tests play.</summary>
	public const string Login = "\"10100001\": [{\"id\": 50100001, \"fields\": {\"roleId\": 7, \"nickname\": \"Tester\", \"career\": 1, \"lvl\": 60, \"vipType\": 3, \"copper\": 100000, \"gold\": 1000, \"bind_gold\": 50}}]";
	public readonly GameServer server;

	/// <param name="script">The script's entries beside the login, e.g. "\"11400007\": [{...}]".</param>
	public GameHarness (string script = "")
	{
		EngineLoop.Reset ();
		Platform.Install ();
		PlayerData.getInstance ().data = new RoleData ();
		server = new GameServer ("{" + Login + (script.Length > 0 ? ", " + script : "") + "}");
		server.Start ();
		new GameObject ("GameWorld").AddComponent<GameWorld> ().serverPort = server.Port;
		Assert.True (Until (() => PlayerData.getInstance ().data.roleId == 7), "no login reply");
	}

	/// <summary>Runs frames, a little apart in real time, until the condition holds or the frames run out.</summary>
	public bool Until (Func<bool> condition, int frames = 1000)
	{
		for (int i = 0; i < frames && !condition (); i++) {
			EngineLoop.Frame ();
			Thread.Sleep (1);
		}
		return condition ();
	}

	public void Frames (int n)
	{
		for (int i = 0; i < n; i++)
			EngineLoop.Frame ();
	}

	public void Open (string module, int index = 0, int category = 0, object data = null)
	{
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam (module, index, category, data));
		Frames (3);
	}

	/// <summary>The active object with that name, or whose path ends with that path.</summary>
	public GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	/// <summary>The text of the label on the active object with that name.</summary>
	public string Text (string name)
	{
		return Find (name).GetComponent<UILabel> ().text;
	}

	public void Click (string name)
	{
		GameObject go = Find (name);
		Assert.True (go != null, "no active object " + name);
		UICamera.Click (go);
		Frames (2);
	}

	/// <summary>The last request of that id the server received (its decoded message), waiting for it.</summary>
	public object Request (int id)
	{
		Assert.True (Until (() => Received (id) > 0), "the server received no " + id);
		lock (server.received)
			return server.received.Last (r => r.id == id).msg;
	}

	public int Received (int id)
	{
		lock (server.received)
			return server.received.Count (r => r.id == id);
	}

	public void Dispose ()
	{
		// Open windows close as a player would close them, taking their mediators out of the facade.
		AssemblyCSharp.NewBieUtil.closeAllWin ();
		server.Stop ();
		EngineLoop.Reset ();
	}
}
