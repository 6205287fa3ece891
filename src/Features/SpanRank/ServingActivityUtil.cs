using System.Collections.Generic;

/// <summary>Helpers of the operating activities' windows.</summary>
public static class ServingActivityUtil
{
	/// <summary>Whether an award item glows: its id is in the list config/lightEffect.json.</summary>
	public static bool showLighEffect(string id)
	{
		List<object> ids = ConfigManager.getInstance().getMiniJson("lightEffect") as List<object>;
		return ids != null && ids.Exists(x => x.ToString() == id);
	}
}
