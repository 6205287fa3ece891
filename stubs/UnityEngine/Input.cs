// Stand-in for the Unity engine (host): input and the immediate-mode GUI. Nothing is touched; the host may
// set the mouse position and press keys (keysDown, down for the next frame only). GUI draws nothing.
namespace UnityEngine
{
	public enum KeyCode { None, B, F, T, U, Escape, Home, LeftShift, LeftControl, F1, F2, F3, F4, F5, F9, F10, F11, F12 }

	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch (int index) { return new Touch (); }
		// Keys held (the host sets and clears them) and keys released, for the next frame only.
		public static readonly System.Collections.Generic.List<KeyCode> keysHeld = new System.Collections.Generic.List<KeyCode> (), keysUp = new System.Collections.Generic.List<KeyCode> ();
		public static bool GetKey (KeyCode key) { return keysHeld.Contains (key); }
		public static readonly System.Collections.Generic.List<KeyCode> keysDown = new System.Collections.Generic.List<KeyCode> ();
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return keysUp.Contains (key); }
		public static bool GetMouseButton (int button) { return false; }
		public static bool GetMouseButtonDown (int button) { return false; }
		public static float GetAxis (string axisName) { return 0f; }
	}

	public enum FontStyle { Normal, Bold }

	public static class GUI
	{
		public static void Label (Rect position, string text) { }
		public static string TextField (Rect position, string text) { return text; }
		public static bool Button (Rect position, string text) { return false; }
	}
}
