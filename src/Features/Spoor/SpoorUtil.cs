using System.Collections.Generic;
using Proto;

/// <summary>The trail's config (config/spoor.json) and the skins the player owns, as the last skin list gave them.</summary>
public static class SpoorUtil
{
	public static readonly Dictionary<int, SpoorIllusionInfo> owned = new Dictionary<int, SpoorIllusionInfo> ();

	public static Dictionary<string, object> getConfig ()
	{
		return ConfigManager.getInstance ().getMiniJson ("spoor") as Dictionary<string, object>;
	}

	public static bool unlock (int id)
	{
		return owned.ContainsKey (id);
	}
}
