using System.Collections.Generic;

/// <summary>The treasure hunt's table, config/treasureHunt.json (talk, edgeItemList, ...).</summary>
public static partial class TreasureHuntUtil
{
	public static Dictionary<string, object> getConfig()
	{
		return ConfigManager.getInstance().getMiniJson("treasureHunt") as Dictionary<string, object>;
	}
}
