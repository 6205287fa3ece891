// Stand-in for iTween (tween library): a tween is a behaviour added to its target that moves or turns the
// transform in Update over the engine stand-in's frames, calls "onupdate" each frame, and at the end sends
// "oncomplete" (with "oncompleteparams") to "oncompletetarget" (the target by default), then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInSine, easeOutCubic, easeOutExpo }

	private bool rotate, local;
	private Vector3 from, to;
	private float time, elapsed;
	private EaseType ease;
	private Hashtable args;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable h = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h [args [i]] = args [i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		args = new Hashtable (args, StringComparer.OrdinalIgnoreCase);
		bool local = args ["islocal"] is bool && (bool)args ["islocal"];
		Vector3 from = local ? target.transform.localPosition : target.transform.position;
		object p = args ["position"];
		Vector3 to = p is Transform ? ((Transform)p).position : p is Vector3 ? (Vector3)p : from;
		launch (target, args, false, local, from, to);
	}

	public static void RotateTo (GameObject target, Vector3 rotation, float time)
	{
		Vector3 from = target.transform.eulerAngles, d = rotation - from;
		// Each angle turns the short way round.
		d = new Vector3 (wrap (d.x + 180) - 180, wrap (d.y + 180) - 180, wrap (d.z + 180) - 180);
		launch (target, Hash ("time", time), true, false, from, from + d);
	}

	public static void RotateAdd (GameObject target, Hashtable args)
	{
		args = new Hashtable (args, StringComparer.OrdinalIgnoreCase);
		Vector3 from = target.transform.localEulerAngles, add = Vector3.zero;
		add.x = args ["x"] != null ? Convert.ToSingle (args ["x"]) : 0;
		add.y = args ["y"] != null ? Convert.ToSingle (args ["y"]) : 0;
		add.z = args ["z"] != null ? Convert.ToSingle (args ["z"]) : 0;
		launch (target, args, true, true, from, from + add);
	}

	private static void launch (GameObject target, Hashtable args, bool rotate, bool local, Vector3 from, Vector3 to)
	{
		foreach (iTween old in target.GetComponents<iTween> ())
			if (old.rotate == rotate)
				DestroyImmediate (old);
		iTween t = target.AddComponent<iTween> ();
		t.args = args;
		t.rotate = rotate;
		t.local = local;
		t.from = from;
		t.to = to;
		t.ease = args ["easetype"] is EaseType ? (EaseType)args ["easetype"] : EaseType.easeOutExpo;
		// Arguments such as delay and looptype are read nowhere, so each tween starts at once and
		// runs a single time, while iTween honours both.
		t.time = args ["speed"] != null ? (to - from).magnitude / Convert.ToSingle (args ["speed"])
			: args ["time"] != null ? Convert.ToSingle (args ["time"]) : 1f;
	}

	private static float wrap (float angle) { return ((angle % 360) + 360) % 360; }

	void Update ()
	{
		elapsed += Time.deltaTime;
		float k = time > 0 ? Mathf.Clamp01 (elapsed / time) : 1f;
		float e = ease == EaseType.easeInSine ? 1f - Mathf.Cos (k * Mathf.PI / 2)
			: ease == EaseType.easeOutCubic ? 1f - (1f - k) * (1f - k) * (1f - k)
			: k >= 1f ? 1f : 1f - (float)Math.Pow (2, -10 * k);
		Vector3 v = from + (to - from) * e;
		if (rotate) {
			// Read back as the engine reports a rotation: each angle in 0..360.
			v = new Vector3 (wrap (v.x), wrap (v.y), wrap (v.z));
			if (local)
				transform.localEulerAngles = v;
			else
				transform.eulerAngles = v;
		} else if (local)
			transform.localPosition = v;
		else
			transform.position = v;
		callback ("onupdate");
		if (k >= 1f) {
			Destroy (this);
			callback ("oncomplete");
		}
	}

	private void callback (string name)
	{
		string method = args [name] as string;
		if (method == null)
			return;
		GameObject target = args [name + "target"] as GameObject ?? gameObject;
		target.SendMessage (method, args [name + "params"], SendMessageOptions.DontRequireReceiver);
	}
}
