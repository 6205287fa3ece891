// The engine's and the phone platform's part, played by a console: puts GameWorld on a root GameObject, runs the frame loop and
// reads typed lines (open MODULE, click NAME, key KEY, tree, frames N, quit).
using System;
using System.Threading;
using UnityEngine;

static class Program
{
	static void Main ()
	{
		Platform.Install ();
		new GameObject ("GameWorld").AddComponent<GameWorld> ();
		Frames (30);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Trim ().Split (new[] { ' ' }, 2);
			string arg = words.Length > 1 ? words [1].Trim () : "";
			switch (words [0]) {
			case "open":
				AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam (arg));
				Frames (30);
				break;
			case "click":
				GameObject go = GameObject.Find (arg);
				if (go == null)
					Console.WriteLine ("no active object named " + arg);
				else
					UICamera.Click (go);
				Frames (30);
				break;
			case "tree":
				foreach (GameObject root in EngineLoop.Roots)
					Print (root.transform, "");
				break;
			case "key":
				// key F4, key LeftShift+T: the keys before the last are held while the last goes down in one frame
				// and up in the next.
				string[] keys = arg.Split ('+');
				if (!Array.TrueForAll (keys, k => Enum.TryParse<KeyCode> (k, out _))) {
					Console.WriteLine ("no key named " + arg);
					break;
				}
				foreach (string k in keys)
					(k == keys [keys.Length - 1] ? Input.keysDown : Input.keysHeld).Add ((KeyCode)Enum.Parse (typeof (KeyCode), k));
				Frames (1);
				Input.keysUp.Add ((KeyCode)Enum.Parse (typeof (KeyCode), keys [keys.Length - 1]));
				Frames (1);
				Input.keysHeld.Clear ();
				Frames (28);
				break;
			case "frames":
				int n;
				Frames (int.TryParse (arg, out n) ? n : 1);
				break;
			case "quit":
				return;
			case "":
				break;
			default:
				Console.WriteLine ("commands: open MODULE, click NAME, key [HELD+]KEY, tree, frames N, quit");
				break;
			}
		}
	}

	// Frames are paced a little in real time, so that the server's replies arrive between them.
	static void Frames (int n)
	{
		for (int i = 0; i < n; i++) {
			EngineLoop.Frame ();
			Thread.Sleep (5);
		}
	}

	static void Print (Transform t, string path)
	{
		if (!t.gameObject.activeSelf)
			return;
		path = path.Length == 0 ? t.name : path + "/" + t.name;
		UIWidget w = t.GetComponent<UIWidget> ();
		if (w != null) {
			UILabel label = w as UILabel;
			UISprite sprite = w as UISprite;
			Console.WriteLine (path + (label != null ? "  \"" + label.text + "\"" : "") + (sprite != null ? "  [" + sprite.spriteName + "]" : ""));
		}
		foreach (Transform child in t)
			Print (child, path);
	}
}
