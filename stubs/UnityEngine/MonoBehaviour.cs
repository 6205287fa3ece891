// Stand-in for the Unity engine (host): behaviours, their Invoke timers and coroutines, and the frame
// loop that drives them. Time advances by a fixed step per frame, so runs are repeatable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && b.awoken && go.activeInHierarchy)
					EngineLoop.call (b, value ? "OnEnable" : "OnDisable", null);
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal string method;
		internal object waiting;
		internal float resumeAt;
		internal bool done;

		/// <summary>Runs the coroutine until its next yield; false once it has ended.</summary>
		internal bool advance ()
		{
			while (stack.Count > 0) {
				IEnumerator top = stack.Peek ();
				if (!top.MoveNext ()) {
					stack.Pop ();
					continue;
				}
				waiting = top.Current;
				if (waiting is IEnumerator) {
					stack.Push ((IEnumerator)waiting);
					continue;
				}
				if (waiting is WaitForSeconds)
					resumeAt = Time.time + ((WaitForSeconds)waiting).seconds;
				return true;
			}
			done = true;
			return false;
		}

		internal bool ready (bool endOfFrame)
		{
			if (waiting is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (waiting is WaitForSeconds)
				return Time.reached (resumeAt);
			if (waiting is Coroutine)
				return ((Coroutine)waiting).done;
			return true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		private class Invocation
		{
			public string method;
			public float at, rate;
		}

		internal bool awoken, started;
		private readonly List<Invocation> invokes = new List<Invocation> ();
		internal readonly List<Coroutine> coroutines = new List<Coroutine> ();

		public void Invoke (string methodName, float time)
		{
			invokes.Add (new Invocation { method = methodName, at = Time.time + time, rate = -1 });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			invokes.Add (new Invocation { method = methodName, at = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke () { invokes.Clear (); }
		public void CancelInvoke (string methodName) { invokes.RemoveAll (i => i.method == methodName); }
		public bool IsInvoking (string methodName) { return invokes.Any (i => i.method == methodName); }

		internal void runInvokes ()
		{
			foreach (Invocation i in invokes.ToArray ()) {
				if (!Time.reached (i.at) || !invokes.Contains (i))
					continue;
				if (i.rate > 0)
					i.at += i.rate;
				else
					invokes.Remove (i);
				EngineLoop.call (this, i.method, null);
			}
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine ();
			c.stack.Push (routine);
			if (c.advance ())
				coroutines.Add (c);
			return c;
		}

		public Coroutine StartCoroutine (string methodName)
		{
			Coroutine c = StartCoroutine ((IEnumerator)EngineLoop.call (this, methodName, null));
			c.method = methodName;
			return c;
		}

		public void StopCoroutine (string methodName) { coroutines.RemoveAll (c => c.method == methodName); }

		internal void stepCoroutines (bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray ())
				if (coroutines.Contains (c) && c.ready (endOfFrame) && !c.advance ())
					coroutines.Remove (c);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return time; } }
		public static int frameCount { get; internal set; }

		/// <summary>Whether a moment is reached: one due within half a frame counts, so the float clock's rounding moves nothing by a frame.</summary>
		internal static bool reached (float at) { return time + EngineLoop.step / 2 >= at; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogWarning (object message) { Console.WriteLine ("Warning: " + message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	/// <summary>
	/// The engine's frame loop, played by the host: Awake when a behaviour is added, Start once before
	/// its first Update, FixedUpdate (one fixed step per frame) and Update each frame for active
	/// behaviours, Invoke timers and coroutines, then the objects destroyed during the frame, with OnDestroy.
	/// </summary>
	public static class EngineLoop
	{
		public static float step = 1f / 30f;
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		private static readonly List<Object> pending = new List<Object> ();
		private static readonly List<(Object o, float at)> timed = new List<(Object, float)> ();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		/// <summary>The objects at the top of the scene.</summary>
		public static GameObject[] Roots { get { return roots.ToArray (); } }

		public static void Frame ()
		{
			Time.frameCount++;
			Time.deltaTime = step;
			Time.time = Time.frameCount * step;
			// Behaviours added by a Start start too, before any Update (a reply can't reach them unbuilt).
			for (int i = 0; i < behaviours.Count; i++) {
				MonoBehaviour b = behaviours [i];
				if (!b.destroyed && b.isActiveAndEnabled && !b.started) {
					b.started = true;
					call (b, "Start", null);
				}
			}
			MonoBehaviour[] all = behaviours.ToArray ();
			foreach (MonoBehaviour b in all)
				if (!b.destroyed && b.started && b.isActiveAndEnabled)
					call (b, "FixedUpdate", null);
			foreach (MonoBehaviour b in all)
				if (!b.destroyed && b.started && b.isActiveAndEnabled)
					call (b, "Update", null);
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (!b.destroyed)
					b.runInvokes ();
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (!b.destroyed && b.go.activeInHierarchy)
					b.stepCoroutines (false);
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (!b.destroyed && b.go.activeInHierarchy)
					b.stepCoroutines (true);
			Input.keysDown.Clear ();
			Input.keysUp.Clear ();
			foreach (var d in timed.ToArray ())
				if (Time.reached (d.at)) {
					timed.Remove (d);
					destroyLater (d.o);
				}
			// Objects destroyed by an OnDestroy go too.
			while (pending.Count > 0) {
				Object o = pending [0];
				pending.RemoveAt (0);
				destroyNow (o);
			}
		}

		public static void Run (int frames)
		{
			for (int i = 0; i < frames; i++)
				Frame ();
		}

		/// <summary>Destroys every object and sets the clock back to zero (a fresh scene).</summary>
		public static void Reset ()
		{
			// An OnDestroy may make a new root (a timer's ticker): it goes too.
			while (roots.Count > 0) {
				GameObject go = roots [0];
				destroyNow (go);
				roots.Remove (go);
			}
			behaviours.Clear ();
			pending.Clear ();
			timed.Clear ();
			Time.time = 0;
			Time.frameCount = 0;
			Random.rnd = new System.Random (0);
		}

		internal static void added (MonoBehaviour b)
		{
			behaviours.Add (b);
			if (b.go.activeInHierarchy)
				awake (b);
		}

		private static void awake (MonoBehaviour b)
		{
			b.awoken = true;
			call (b, "Awake", null);
			if (!b.destroyed && b.isActiveAndEnabled)
				call (b, "OnEnable", null);
		}

		internal static void activationChanged (GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null)
					continue;
				// Awake comes the first time the object is active, even to a disabled behaviour.
				if (!b.awoken) {
					if (nowActive)
						awake (b);
				} else if (b.enabled)
					call (b, nowActive ? "OnEnable" : "OnDisable", null);
				if (!nowActive)
					b.coroutines.Clear ();
			}
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					activationChanged (child.gameObject, nowActive);
		}

		internal static void destroyAt (Object o, float at)
		{
			timed.Add ((o, at));
		}

		internal static void destroyLater (Object o)
		{
			if (!pending.Contains (o))
				pending.Add (o);
		}

		internal static void destroyNow (Object o)
		{
			if (o.destroyed)
				return;
			GameObject go = o as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray ())
					destroyNow (child.gameObject);
				foreach (Component c in go.components.ToArray ())
					destroyComponent (c);
				if (go.transform.parent != null)
					go.transform.parent.children.Remove (go.transform);
				roots.Remove (go);
				go.destroyed = true;
			} else if (o is Component) {
				destroyComponent ((Component)o);
				((Component)o).go.components.Remove ((Component)o);
			} else
				o.destroyed = true;
		}

		private static void destroyComponent (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				if (b.awoken)
					call (b, "OnDestroy", null);
				behaviours.Remove (b);
				b.coroutines.Clear ();
			}
			c.destroyed = true;
		}

		/// <summary>Calls the most derived method of that name (no argument, or one) on the target, as the engine's messages do.</summary>
		internal static object call (object target, string name, object arg)
		{
			Type type = target.GetType ();
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= 1);
				methods [key] = m;
			}
			if (m == null)
				return null;
			try {
				return m.Invoke (target, m.GetParameters ().Length == 0 ? null : new [] { arg });
			} catch (TargetInvocationException e) {
				// As in the engine, an exception in a message is logged and the frame goes on.
				Debug.LogError (e.InnerException);
				return null;
			}
		}
	}
}
