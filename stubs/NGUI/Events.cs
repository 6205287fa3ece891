// Stand-in for NGUI (UI library): input events. A click reaches a GameObject the way UICamera delivers
// it: OnClick, sent as a message to the object's components, of which UIEventListener hands it on to its
// delegate.
using System.Collections.Generic;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);

	public VoidDelegate onClick;

	void OnClick () { if (onClick != null) onClick (gameObject); }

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
	/// <summary>Where the last click hit: the object's position.</summary>
	public static RaycastHit lastHit;

	/// <summary>The camera beside the first UICamera of the scene.</summary>
	public static Camera mainCamera {
		get {
			Object[] all = FindObjectsOfType (typeof (UICamera));
			return all.Length > 0 ? ((UICamera)all [0]).GetComponent<Camera> () : null;
		}
	}

	/// <summary>A tap on the object: OnClick.</summary>
	public static void Click (GameObject go)
	{
		if (go == null || !go.activeInHierarchy)
			return;
		currentTouch = new MouseOrTouch ();
		lastHit = new RaycastHit { point = go.transform.position, collider = go.GetComponent<Collider> () };
		go.SendMessage ("OnClick", null, SendMessageOptions.DontRequireReceiver);
		currentTouch = null;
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
