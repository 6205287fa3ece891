/// <summary>
/// What "menuOpen" carries: the module name, an index (-1 closes the module), a category
/// (0 opens, MenuCategory.CHILD_MENU opens over the current window, 2 closes) and optional data.
/// </summary>
public class ModuleParam
{
	public string name;
	public int index;
	public int category;
	public object data;

	public ModuleParam(string name, int index = 0, int category = 0, object data = null)
	{
		this.name = name;
		this.index = index;
		this.category = category;
		this.data = data;
	}
}

public static class MenuCategory
{
	public const int CHILD_MENU = 1;
}

/// <summary>Module names; each is also the module's folder in the resource paths.</summary>
public static class ModuleName
{
	public const string artifact = "artifact";
	public const string instrument = "instrument";
	public const string InstrumentSeal = "InstrumentSeal";
	public const string InstrumentSmelt = "InstrumentSmelt";
	public const string Hunter = "Hunter";
	public const string HunterRank = "HunterRank";
	public const string HunterAward = "HunterAward";
	public const string HunterShop = "HunterShop";
	public const string LuckyShop = "LuckyShop";
	public const string RechargeLucky = "RechargeLucky";
}
