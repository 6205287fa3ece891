using System.Collections.Generic;
using UnityEngine;

/// <summary>The game's texts by id, from the table config/lang.json.</summary>
public static class LanUtil
{
	public static string getValue (int key)
	{
		return getValue (key.ToString ());
	}

	/// <summary>The text of key; a key the table lacks is looked up in Lang, which gives the key itself back when it lacks it too.</summary>
	public static string getValue (string key)
	{
		Dictionary<string, object> table = ConfigManager.getInstance ().getMiniJson ("lang") as Dictionary<string, object>;
		object text;
		return table != null && table.TryGetValue (key, out text) ? (string)text : Lang.getValue (key);
	}

	/// <summary>Joins the parts into one text.</summary>
	public static string StringProfile (params object[] parts)
	{
		return string.Concat (parts);
	}

	/// <summary>Shows the label's text through the table, so a label holding a text id shows its text.</summary>
	public static void ChangeToLabel (UILabel label, GameObject parent)
	{
		label.text = getValue (label.text);
	}
}
