using System.Collections.Generic;
using UnityEngine;

/// <summary>The developer's frame counter: frames per second, counted each second.</summary>
public class FpsPanel : MonoBehaviour
{
	private static FpsPanel instance;
	private UILabel label;
	private int frames;

	public static FpsPanel getInstance ()
	{
		return instance != null ? instance : instance = UICreate.create<FpsPanel> (DataUtils.getTopLeftGo, 10, -10);
	}

	public void showWindow ()
	{
		if (label == null) {
			label = UICreate.createLabel (gameObject, "FPS", 0, 0, 120, 30, 20);
			label.name = "fpsLabel";
			InvokeRepeating ("count", 1, 1);
		}
		gameObject.SetActive (true);
	}

	void Update ()
	{
		frames++;
	}

	private void count ()
	{
		label.text = "FPS " + frames;
		frames = 0;
	}
}

/// <summary>The developer's UI tree: logs each active widget's path, text and sprite once made.</summary>
public class TestUI : MonoBehaviour
{
	void Start ()
	{
		log (DataUtils.getWindowUIGo.transform.parent, "");
	}

	private static void log (Transform t, string path)
	{
		if (!t.gameObject.activeSelf)
			return;
		path += "/" + t.name;
		UILabel l = t.GetComponent<UILabel> ();
		UISprite s = t.GetComponent<UISprite> ();
		if (l != null || s != null)
			NGUIDebug.Log (path + (l != null ? " \"" + l.text + "\"" : " [" + s.spriteName + "]"));
		foreach (Transform c in t)
			log (c, path);
	}
}

/// <summary>Downloads: with isPrint, each download's address is logged.</summary>
public static class HttpHelper
{
	public static bool isPrint;
}

/// <summary>Put on a model whose animation events are heard; no event is sent without animations.</summary>
public class AnimationListener : MonoBehaviour
{
}

/// <summary>The tip of a scene's first visit (its "tip" in config/scene.json), shown once.</summary>
public class FirstTipDialog : Window
{
	private static readonly List<int> shown = new List<int> ();
	private string tip;

	public static bool IsNeedTip (int sceneId)
	{
		return !shown.Contains (sceneId) && JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("scene"), sceneId + ".tip") != null;
	}

	public static void Show (int sceneId)
	{
		shown.Add (sceneId);
		FirstTipDialog d = new GameObject ("FirstTipDialog").AddComponent<FirstTipDialog> ();
		d.tip = JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("scene"), sceneId + ".tip");
		d.show ();
	}

	protected override void OnStart ()
	{
		setSize (400, 250);
		UICreate.createLabel (content, tip, 30, -60, 340, 120, 22).name = "firstTipLabel";
	}
}
