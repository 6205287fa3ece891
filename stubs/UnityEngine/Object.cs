// Stand-in for the Unity engine (host): objects, game objects, components and transforms, kept as plain
// data. Destroy takes effect at the end of the frame, as in the engine; a destroyed object compares equal
// to null. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static void Destroy (Object obj) { if ((object)obj != null) EngineLoop.destroyLater (obj); }
		public static void Destroy (Object obj, float t) { if ((object)obj != null) EngineLoop.destroyAt (obj, Time.time + t); }
		public static void DestroyImmediate (Object obj) { if ((object)obj != null) EngineLoop.destroyNow (obj); }
		/// <summary>
		/// Does nothing in this stub; in Unity it keeps the object alive when another scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { }

		public static Object Instantiate (Object original)
		{
			GameObject go = original as GameObject;
			if (go != null)
				return go.clone (null);
			Component c = original as Component;
			if (c != null)
				return c.gameObject.clone (null).GetComponent (c.GetType ());
			// Anything other than a game object or component comes back as the same instance here,
			// where Unity returns a new copy.
			return original;
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)Instantiate ((Object)original); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate (original);
			GameObject go = o as GameObject;
			if (go != null) {
				go.transform.position = position;
				go.transform.rotation = rotation;
			}
			return o;
		}

		/// <summary>The active objects of the scene (game objects or components) of that type.</summary>
		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = new List<Object> ();
			foreach (GameObject root in EngineLoop.Roots)
				foreach (Transform t in root.GetComponentsInChildren<Transform> ())
					found.AddRange (t.gameObject.components.Cast<Object> ().Append (t.gameObject).Where (type.IsInstanceOfType));
			return found.ToArray ();
		}

		public static bool operator == (Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn)
				return an && bn;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		private bool active = true;
		public int layer;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			transform = new Transform ();
			transform.go = this;
			components.Add (transform);
			EngineLoop.roots.Add (this);
			foreach (Type t in types)
				AddComponent (t);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				EngineLoop.activationChanged (this, !was);
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.go = this;
			components.Add (c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
				EngineLoop.added (b);
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c))
					return c;
			return null;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> (false).FirstOrDefault (); }

		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			List<T> list = new List<T> ();
			collect (list, includeInactive);
			return list.ToArray ();
		}

		private void collect<T> (List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			list.AddRange (components.OfType<T> ());
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.collect (list, includeInactive);
		}

		/// <summary>Calls the method of that name on every component of the object, as the engine does.</summary>
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored, so a missing receiver goes unnoticed; Unity logs an
			// error for RequireReceiver when no method is found.
			foreach (Component c in components.ToArray ())
				EngineLoop.call (c, methodName, value);
		}

		/// <summary>The first active object with that name, or whose path of names ends with that path.</summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject root in EngineLoop.roots.ToArray ()) {
				GameObject found = find (root.transform, "", name);
				if (found != null)
					return found;
			}
			return null;
		}

		private static GameObject find (Transform t, string path, string name)
		{
			if (!t.gameObject.activeSelf)
				return null;
			path = path + "/" + t.name;
			if (path.EndsWith ("/" + name))
				return t.gameObject;
			foreach (Transform child in t.children.ToArray ()) {
				GameObject found = find (child, path, name);
				if (found != null)
					return found;
			}
			return null;
		}

		internal GameObject clone (Transform parent)
		{
			GameObject copy = new GameObject (parent == null ? name + "(Clone)" : name);
			copy.layer = layer;
			copy.active = active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			if (parent != null)
				copy.transform.parent = parent;
			// The copy gets new components of the same types but none of their field values, which
			// Unity's Instantiate copies.
			foreach (Component c in components)
				if (!(c is Transform))
					copy.AddComponent (c.GetType ());
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.clone (copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Component GetComponent (Type type) { return go.GetComponent (type); }
		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public T[] GetComponents<T> () { return go.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return go.GetComponentsInChildren<T> (includeInactive); }
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage (methodName, value, options); }
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform> ();
		private Transform parentT;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent {
			get { return parentT; }
			set {
				if (parentT != null)
					parentT.children.Remove (this);
				else
					EngineLoop.roots.Remove (go);
				// The local position is kept, so the world position shifts with the new parent;
				// setting parent in Unity keeps the world position.
				parentT = value;
				if (value != null)
					value.children.Add (this);
				else
					EngineLoop.roots.Add (go);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public Quaternion localRotation {
			get { return Quaternion.Euler (localEulerAngles); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public Vector3 eulerAngles {
			// World angles are the sum of the Euler angles up the chain, which matches Unity's
			// composed rotations only when all turns share one axis.
			get { return parentT == null ? localEulerAngles : parentT.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentT == null ? value : value - parentT.eulerAngles; }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler (eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Vector3 lossyScale {
			get {
				if (parentT == null)
					return localScale;
				Vector3 p = parentT.lossyScale;
				return new Vector3 (p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.TransformPoint (localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint (value); }
		}

		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 s = lossyScale;
			// Only scale and offset are applied; Unity's TransformPoint also applies the
			// transform's rotation.
			return position + new Vector3 (p.x * s.x, p.y * s.y, p.z * s.z);
		}

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 s = lossyScale, d = p - position;
			return new Vector3 (s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}

		public void Rotate (Vector3 euler) { localEulerAngles = localEulerAngles + euler; }
		/// <summary>
		/// The space argument is ignored and the turn is always added to the local angles, where
		/// Unity turns a World rotation about world axes.
		/// </summary>
		public void Rotate (Vector3 axis, float angle, Space relativeTo) { Rotate (axis * angle); }

		/// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform FindChild (string path) { return Find (path); }

		public bool IsChildOf (Transform p) { return this == p || (parentT != null && parentT.IsChildOf (p)); }
	}
}
