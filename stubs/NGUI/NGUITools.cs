// Stand-in for NGUI (UI library): the helpers that add children and widgets, and its debug log.
using System;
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

	/// <summary>A box collider on the object covering the widgets under it (each placed by its pivot).</summary>
	public static BoxCollider AddWidgetCollider (GameObject go)
	{
		BoxCollider bc = go.GetComponent<BoxCollider> ();
		if (bc == null)
			bc = go.AddComponent<BoxCollider> ();
		float l = float.MaxValue, r = float.MinValue, b = float.MaxValue, t = float.MinValue;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget> ()) {
			Vector3 p = go.transform.InverseTransformPoint (w.transform.position);
			int pv = (int)w.pivot;
			float x = p.x - (pv % 3) * 0.5f * w.width, y = p.y + (pv / 3) * 0.5f * w.height;
			l = Math.Min (l, x);
			r = Math.Max (r, x + w.width);
			t = Math.Max (t, y);
			b = Math.Min (b, y - w.height);
		}
		if (l <= r) {
			bc.center = new Vector3 ((l + r) / 2, (b + t) / 2, 0);
			bc.size = new Vector3 (r - l, t - b, 0);
		}
		return bc;
	}

	public static void SetActive (GameObject go, bool state) { if (go != null) go.SetActive (state); }
}

public static class NGUIDebug
{
	public static void Log (string text) { Debug.Log (text); }
}
