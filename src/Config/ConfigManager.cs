using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// The config tables shipped beside the program as config/NAME.json, each parsed once into
/// Dictionary&lt;string,object&gt; / List&lt;object&gt; / long / double / string / bool.
/// </summary>
public class ConfigManager
{
	private static ConfigManager instance;
	private readonly Dictionary<string, object> tables = new Dictionary<string, object> ();

	public static ConfigManager getInstance ()
	{
		return instance ?? (instance = new ConfigManager ());
	}

	/// <summary>The parsed table, or null when config/NAME.json does not exist.</summary>
	public object getMiniJson (string name)
	{
		object table;
		if (!tables.TryGetValue (name, out table)) {
			string path = Path.Combine (AppContext.BaseDirectory, "config", name + ".json");
			if (File.Exists (path))
				using (JsonDocument doc = JsonDocument.Parse (File.ReadAllText (path)))
					table = toMini (doc.RootElement);
			tables [name] = table;
		}
		return table;
	}

	private static object toMini (JsonElement e)
	{
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			Dictionary<string, object> d = new Dictionary<string, object> ();
			foreach (JsonProperty p in e.EnumerateObject ())
				d [p.Name] = toMini (p.Value);
			return d;
		case JsonValueKind.Array:
			List<object> l = new List<object> ();
			foreach (JsonElement i in e.EnumerateArray ())
				l.Add (toMini (i));
			return l;
		case JsonValueKind.String:
			return e.GetString ();
		case JsonValueKind.Number:
			long n;
			return e.TryGetInt64 (out n) ? (object)n : e.GetDouble ();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		}
		return null;
	}
}
