// Stand-in for NGUI (UI library): grids, draggable panels, the spring that moves a panel, and the
// position tween. Motion runs in Update on the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement;
	public float cellWidth = 200f, cellHeight = 200f;
	public bool repositionNow;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

	void Start () { Reposition (); }

	void Update ()
	{
		if (repositionNow)
			Reposition ();
	}

	/// <summary>Places the active children in a row (or column), then moves the block so its pivot sits on the grid.</summary>
	public void Reposition ()
	{
		repositionNow = false;
		List<Transform> list = new List<Transform> ();
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf)
				list.Add (t);
		int x = 0, y = 0, maxX = 0, maxY = 0;
		foreach (Transform t in list) {
			t.localPosition = new Vector3 (x * cellWidth, -y * cellHeight, t.localPosition.z);
			maxX = Math.Max (maxX, x);
			maxY = Math.Max (maxY, y);
			if (arrangement == Arrangement.Horizontal)
				x++;
			else
				y++;
		}
		int p = (int)pivot;
		Vector3 shift = new Vector3 (-(p % 3) * 0.5f * maxX * cellWidth, (p / 3) * 0.5f * maxY * cellHeight, 0);
		if (shift != Vector3.zero)
			foreach (Transform t in list)
				t.localPosition += shift;
	}
}

/// <summary>A scroll view: its object carries the UIPanel that clips it.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public delegate void OnDragFinished ();

	public Vector3 scale = new Vector3 (1, 0, 0);
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool disableDragIfFits;
	public OnDragFinished onDragFinished;

	void Awake ()
	{
		if (GetComponent<UIPanel> () == null)
			gameObject.AddComponent<UIPanel> ();
	}
}

/// <summary>Lets a drag that starts on its object scroll the draggable panel.</summary>
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

/// <summary>Moves a panel's object to a target position, fast at first and slowing down.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel> ();
		if (sp == null)
			sp = go.AddComponent<SpringPanel> ();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update ()
	{
		Vector3 p = Vector3.Lerp (transform.localPosition, target, 1f - (float)Math.Exp (-strength * Time.deltaTime));
		if ((p - target).magnitude < 0.01f) {
			p = target;
			enabled = false;
		}
		transform.localPosition = p;
	}
}

public class UIDragObject : MonoBehaviour
{
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public Transform target;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
}

/// <summary>Scales a button when pressed; nothing is drawn here, so it only marks the button.</summary>
public class UIButtonScale : MonoBehaviour { }

public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1f, tweenFactor;
	public AnimationCurve animationCurve;
	public List<EventDelegate> onFinished = new List<EventDelegate> ();

	public void PlayForward () { enabled = true; }

	void Update ()
	{
		tweenFactor = Mathf.Clamp01 (tweenFactor + (duration > 0 ? Time.deltaTime / duration : 1f));
		transform.localPosition = from + (to - from) * (animationCurve != null ? animationCurve.Evaluate (tweenFactor) : tweenFactor);
		if (tweenFactor >= 1f) {
			enabled = false;
			EventDelegate.Execute (onFinished);
		}
	}
}
