/// <summary>Texts of the player's figures.</summary>
public static class PlayerInfoUtil
{
	/// <summary>A level as shown: above 1000 it is rebirths and level (2050: 2 and 50), else the level.</summary>
	public static string ChangeLvl (int lvl)
	{
		return lvl > 1000 ? string.Format (LanUtil.getValue ("100362"), lvl / 1000, lvl % 1000) : lvl + LanUtil.getValue ("100363");
	}
}
