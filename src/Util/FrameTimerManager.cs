using System.Collections.Generic;
using UnityEngine;

/// <summary>One timer: func runs every delay (frames or seconds; 0 is every frame), count times, or until removed when count is 0.</summary>
public class TimeVo
{
	public delegate void TimeFunc ();

	public TimeFunc func;
	public float delay, next;
	public int count;
}

/// <summary>
/// Named timer lists driven by the engine's frame loop: getInstance(name) counts its delays in
/// frames, getTimer(name) in seconds.
/// </summary>
public class FrameTimerManager
{
	private static readonly Dictionary<(string, bool), FrameTimerManager> managers = new Dictionary<(string, bool), FrameTimerManager> ();
	private static Ticker ticker;
	private readonly List<TimeVo> timers = new List<TimeVo> ();
	private bool seconds;

	public static FrameTimerManager getInstance (string name = "default")
	{
		return get (name, false);
	}

	public static FrameTimerManager getTimer (string name = "default")
	{
		return get (name, true);
	}

	private static FrameTimerManager get (string name, bool seconds)
	{
		if (ticker == null) {
			// First use, or a fresh scene (EngineLoop.Reset): the timers start from none.
			managers.Clear ();
			ticker = new GameObject ("FrameTimerManager").AddComponent<Ticker> ();
		}
		FrameTimerManager m;
		if (!managers.TryGetValue ((name, seconds), out m))
			managers [(name, seconds)] = m = new FrameTimerManager { seconds = seconds };
		return m;
	}

	// In seconds, a time due within half a frame counts as come, so the float clock's rounding moves no timer by a frame.
	private float now { get { return seconds ? Time.time + Time.deltaTime / 2 : Time.frameCount; } }

	/// <summary>Runs func every delay, count times (0: until removed). args and order are not used.</summary>
	public void add (float delay, int count, TimeVo.TimeFunc func, object args = null, int order = 0)
	{
		timers.Add (new TimeVo { func = func, delay = delay, count = count, next = now + delay });
	}

	/// <summary>Stops every timer of func.</summary>
	public void remove (TimeVo.TimeFunc func)
	{
		timers.RemoveAll (t => t.func == func);
	}

	private void tick ()
	{
		foreach (TimeVo t in timers.ToArray ()) {
			if (!timers.Contains (t) || now < t.next)
				continue;
			t.next += t.delay;
			if (t.count > 0 && --t.count == 0)
				timers.Remove (t);
			t.func ();
		}
	}

	private class Ticker : MonoBehaviour
	{
		void Update ()
		{
			foreach (FrameTimerManager m in new List<FrameTimerManager> (managers.Values))
				m.tick ();
		}
	}
}

namespace AssemblyCSharp
{
	/// <summary>Functions run once a second until removed.</summary>
	public static class TimeManager
	{
		public static void add (TimeVo.TimeFunc func)
		{
			FrameTimerManager.getTimer ("TimeManager").add (1, 0, func);
		}

		public static void remove (TimeVo.TimeFunc func)
		{
			FrameTimerManager.getTimer ("TimeManager").remove (func);
		}
	}
}
