// Stand-in for NGUI (UI library): the helpers that add children and widgets, and its debug log.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild (GameObject parent)
	{
		GameObject go = new GameObject ();
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>A new child carrying the widget, drawn above the widgets already under the parent.</summary>
	public static T AddWidget<T> (GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth (go);
		GameObject child = AddChild (go);
		child.name = typeof (T).Name;
		T w = child.AddComponent<T> ();
		w.depth = depth;
		return w;
	}

	public static int CalculateNextDepth (GameObject go)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget> (true))
			depth = Mathf.Max (depth, w.depth);
		return depth + 1;
	}

	public static void SetActive (GameObject go, bool state) { if (go != null) go.SetActive (state); }
}

public static class NGUIDebug
{
	public static void Log (string text) { Debug.Log (text); }
}
