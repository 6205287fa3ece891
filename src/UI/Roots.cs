using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The UI roots: children of one "UIRoot" object, each made on first use.</summary>
public static class DataUtils
{
	private static GameObject uiRoot;

	public static GameObject root (string name)
	{
		if (uiRoot == null)
			uiRoot = new GameObject ("UIRoot");
		Transform t = uiRoot.transform.Find (name);
		if (t != null)
			return t.gameObject;
		GameObject go = UICreate.createGameObject (uiRoot, 0, 0, 0);
		go.name = name;
		return go;
	}

	public static GameObject getWindowUIGo { get { return root ("windowUI"); } }
	public static GameObject getMainUIGo { get { return root ("mainUI"); } }
	public static GameObject getMainPanelGo { get { return root ("mainPanel"); } }
	public static GameObject getThingGo { get { return root ("thing"); } }
	public static GameObject getTaskTrackGo { get { return root ("taskTrack"); } }
	public static GameObject getSkillGo { get { return root ("skill"); } }
	public static GameObject getTopLeftGo { get { return MainPanel.topLeft; } }

	public static string UrlEncode (string s)
	{
		return Uri.EscapeDataString (s ?? "");
	}
}

/// <summary>The main screen's anchors, under DataUtils' main panel root.</summary>
public class MainPanel
{
	public static readonly MainPanel Instance = new MainPanel ();
	public static bool isShowIconState;
	/// <summary>The tip types whose dot marks the masterpiece soul button; none in this build.</summary>
	public int[] masterpieceSoulTipsType = new int[0];
	public readonly AssemblyCSharp.TopRightPanel topRightP = new AssemblyCSharp.TopRightPanel ();

	public static GameObject topLeft { get { return anchor ("topLeft"); } }
	public static GameObject topMiddle { get { return anchor ("topMiddle"); } }
	public static GameObject topRight { get { return anchor ("topRight"); } }

	private static GameObject anchor (string name)
	{
		Transform t = DataUtils.getMainPanelGo.transform.Find (name);
		if (t != null)
			return t.gameObject;
		GameObject go = UICreate.createGameObject (DataUtils.getMainPanelGo, 0, 0, 0);
		go.name = name;
		return go;
	}
}

/// <summary>The shared atlases: blank ones, as no art is shipped.</summary>
public static class MyUISettings
{
	private static UIAtlas a1, a2, a3, num;

	public static UIAtlas atlas { get { return get (ref a1, "atlas"); } }
	public static UIAtlas atlas2 { get { return get (ref a2, "atlas2"); } }
	public static UIAtlas atlas3 { get { return get (ref a3, "atlas3"); } }
	public static UIAtlas number { get { return get (ref num, "number"); } }

	private static UIAtlas get (ref UIAtlas a, string name)
	{
		if (a == null)
			a = new GameObject (name).AddComponent<UIAtlas> ();
		return a;
	}
}

public static class PopupUtil
{
	/// <summary>The last panel depth handed out.</summary>
	public static int z = 10;

	public static int getNewDepth ()
	{
		return ++z;
	}
}

/// <summary>Sounds: nothing is played.</summary>
public static class AudioUtil
{
	public static void playClickBtnSound ()
	{
	}
}

namespace AssemblyCSharp
{
	/// <summary>The open windows by name, and the main screen's switches.</summary>
	public static class MainWinUtil
	{
		public static float startTime;
		public static bool isFirstInit;
		/// <summary>Charging is another part of the program: closed here.</summary>
		public static bool isOpenCharge;
		public static readonly Dictionary<string, Popup> wins = new Dictionary<string, Popup> ();

		public static void openWin (string name, Popup win)
		{
			wins [name] = win;
		}

		public static void closeWin (string name)
		{
			wins.Remove (name);
		}

		/// <summary>Whether the window sits over the main screen's expansion panel; none does in this build.</summary>
		public static bool isContainExpPanel (string name)
		{
			return false;
		}

		public static bool IsOpenedFunction (string name, bool showTip)
		{
			return true;
		}

		public static void openAllModule ()
		{
		}

		public static CustomInlayButton getInlayIcon (GameObject parent, string name, string normal, string press, string disabled, int w, int h, int x, int y)
		{
			CustomInlayButton b = UICreate.createCustomInlayButton (parent, name, normal, press, disabled, x, y, null);
			b.setSize (w, h);
			return b;
		}
	}

	/// <summary>The newcomer guide: no guide runs unless one is started.</summary>
	public static class NewBieUtil
	{
		public static Button closeBtn;
		public static bool isCanOperationWin = true;
		public static string curGuideFun = "";
		public static int curGuideStep;
		public static Action callBack;

		public static bool IsGuiding (string fun = null)
		{
			return curGuideFun != "" && (fun == null || fun == curGuideFun);
		}

		public static void GuideOpeningFunction (string fun)
		{
			curGuideFun = fun;
			curGuideStep = 0;
		}

		/// <summary>Points the guide's hand at the target: drawing only, so nothing is kept.</summary>
		public static void ShowGuiding (object target, Action cb, int type, float delay)
		{
		}

		public static void GuideOver ()
		{
			curGuideFun = "";
			curGuideStep = 0;
		}

		public static void closeAllWin ()
		{
			// A window that renamed itself after opening (RankingWindow) leaves its first name behind: skip it once closed.
			foreach (Popup p in new List<Popup> (MainWinUtil.wins.Values))
				if (p != null && !p.isDispose)
					p.destroy ();
		}
	}
}
