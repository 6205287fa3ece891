using System;
using System.Collections.Generic;
using System.IO;
using MiniJSON;

/// <summary>The config tables shipped beside the program as config/NAME.json, each parsed once.</summary>
public class ConfigManager
{
	private static ConfigManager instance;
	private readonly Dictionary<string, object> tables = new Dictionary<string, object> ();

	public static ConfigManager getInstance ()
	{
		return instance ?? (instance = new ConfigManager ());
	}

	/// <summary>The parsed table (Dictionary&lt;string,object&gt;, List&lt;object&gt;, ...), or null when config/NAME.json does not exist.</summary>
	public object getMiniJson (string name)
	{
		object table;
		if (!tables.TryGetValue (name, out table)) {
			string path = Path.Combine (AppContext.BaseDirectory, "config", name + ".json");
			tables [name] = table = File.Exists (path) ? Json.Deserialize (File.ReadAllText (path)) : null;
		}
		return table;
	}
}
