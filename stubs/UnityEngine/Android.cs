// Stand-in for the Unity engine (host): the bridge to Java on Android. There is no Java here: each
// Call/Get/GetStatic is handed to AndroidJavaObject.handler, which the platform's stand-in sets;
// without it a call does nothing and answers default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>Receives (class name, method or field, arguments) and answers the value.</summary>
		public static Func<string, string, object[], object> handler;
		public readonly string className;

		public AndroidJavaObject (string className, params object[] args) { this.className = className; }

		private T send<T> (string member, object[] args)
		{
			object r = handler == null ? null : handler (className, member, args);
			return r is T ? (T)r : default (T);
		}

		public void Call (string methodName, params object[] args) { send<object> (methodName, args); }
		public T Get<T> (string fieldName) { return send<T> (fieldName, new object[0]); }
		public T GetStatic<T> (string fieldName) { return send<T> (fieldName, new object[0]); }
		public void Dispose () { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}
}
