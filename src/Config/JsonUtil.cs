// The code calls it both as AssemblyCSharp.JsonUtil and, from global files without that using, as JsonUtil.
global using JsonUtil = AssemblyCSharp.JsonUtil;
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Reads a value out of a parsed config table by a dotted path: each part is a key of an object or
	/// an index of a list, e.g. "cost.3.1" or "22000.name".
	/// </summary>
	public static class JsonUtil
	{
		/// <summary>The value at path, or null when obj is null or any part is missing.</summary>
		public static object getMiniObject (object obj, string path)
		{
			foreach (string key in path.Split ('.')) {
				Dictionary<string, object> d = obj as Dictionary<string, object>;
				List<object> l = obj as List<object>;
				int i;
				if (d != null)
					d.TryGetValue (key, out obj);
				else if (l != null && int.TryParse (key, out i) && i >= 0 && i < l.Count)
					obj = l [i];
				else
					return null;
			}
			return obj;
		}

		/// <summary>The value as an int; 0 when missing.</summary>
		public static int getInt (object obj, string path)
		{
			object v = getMiniObject (obj, path);
			return v == null ? 0 : Convert.ToInt32 (v);
		}

		/// <summary>The value as a float; 0 when missing.</summary>
		public static float getFloat (object obj, string path)
		{
			object v = getMiniObject (obj, path);
			return v == null ? 0f : Convert.ToSingle (v);
		}

		/// <summary>The value as text; null when missing.</summary>
		public static string getString (object obj, string path)
		{
			object v = getMiniObject (obj, path);
			return v == null ? null : v.ToString ();
		}
	}
}
