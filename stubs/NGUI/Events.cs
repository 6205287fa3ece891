// Stand-in for NGUI (UI library): input events. A click reaches a GameObject the way UICamera delivers
// it: OnPress(true), OnPress(false), then OnClick, sent as messages to the object's components, of which
// UIEventListener hands them on to its delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void BoolDelegate (GameObject go, bool state);
	public delegate void VectorDelegate (GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick () { if (onClick != null) onClick (gameObject); }
	void OnPress (bool isPressed) { if (onPress != null) onPress (gameObject, isPressed); }
	void OnDrag (Vector2 delta) { if (onDrag != null) onDrag (gameObject, delta); }

	public static UIEventListener Get (GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener> ();
		return l != null ? l : go.AddComponent<UIEventListener> ();
	}
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 totalDelta;
	}

	/// <summary>The touch being handled, set only while its events are sent.</summary>
	public static MouseOrTouch currentTouch;
	/// <summary>Where the last press or click hit: the object's position.</summary>
	public static RaycastHit lastHit;

	/// <summary>The camera beside the first UICamera of the scene.</summary>
	public static Camera mainCamera {
		get {
			Object[] all = FindObjectsOfType (typeof (UICamera));
			return all.Length > 0 ? ((UICamera)all [0]).GetComponent<Camera> () : null;
		}
	}

	/// <summary>Presses (true) or releases (false) the object, as a finger on its collider does.</summary>
	public static void Press (GameObject go, bool isPressed)
	{
		if (go == null || !go.activeInHierarchy)
			return;
		touch (go);
		go.SendMessage ("OnPress", isPressed, SendMessageOptions.DontRequireReceiver);
		currentTouch = null;
	}

	/// <summary>A tap on the object: press, release, then OnClick.</summary>
	public static void Click (GameObject go)
	{
		if (go == null || !go.activeInHierarchy)
			return;
		Press (go, true);
		Press (go, false);
		touch (go);
		go.SendMessage ("OnClick", null, SendMessageOptions.DontRequireReceiver);
		currentTouch = null;
	}

	private static void touch (GameObject go)
	{
		currentTouch = new MouseOrTouch ();
		lastHit = new RaycastHit { point = go.transform.position, collider = go.GetComponent<Collider> () };
	}
}

public class EventDelegate
{
	public delegate void Callback ();

	private readonly Callback callback;

	public EventDelegate (Callback call) { callback = call; }

	public static void Add (List<EventDelegate> list, Callback callback) { list.Add (new EventDelegate (callback)); }

	public static void Execute (List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray ())
			d.callback ();
	}
}
