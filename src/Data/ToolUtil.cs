public static class ToolUtil
{
	// Equipment parts (UsData.equipList keys).
	public const int PART_WEAPON = 1, PART_CLOTH = 2;
	// Text colours of the item qualities (ToolVO.color): white, green, blue, purple, orange, red.
	public static readonly string[] QuasInt = { "ffffff", "00ff00", "00b4ff", "c800ff", "ff9600", "ff0000" }, QuasInt_1 = QuasInt;
	// Career names by RoleData.career.
	public static readonly string[] career = { "", "战士", "法师", "弓手" };

	/// <summary>The name of an item (a ToolVO or an item id) in its quality's colour.</summary>
	public static string getItemNameWithColor (object item)
	{
		ToolVO vo = item as ToolVO ?? MoreUtil.PackVo ((string)item);
		return FontConfig.makeColorStr (vo.name, QuasInt [vo.color]);
	}

	public static string getItemNameWithColorById (string id)
	{
		return getItemNameWithColor (id);
	}

	public static bool isEnoughMaterial (string id, int count)
	{
		return PackListUtil.getInstance ().getVoInBag (id).counts >= count;
	}

	/// <summary>"name×count", the count red when check is set and the bag holds fewer.</summary>
	public static string makeMaterialString (string id, int count, UILabel label = null, int style = 0, bool check = false)
	{
		string n = count.ToString ();
		return getItemNameWithColor (id) + "×" + (check && !isEnoughMaterial (id, count) ? FontConfig.makeColorStr (n, "ff0000") : n);
	}
}

/// <summary>Money types (MoneyConfig's type numbers).</summary>
public enum MoneyType
{
	gold = 3,
	bindCopper = 4
}

public static class MoneyConfig
{
	// Money names by type: copper, bound gold, gold, bound copper.
	public static readonly string[] MONEY_TYPE_ARR = { "", "铜币", "绑定元宝", "元宝", "绑定铜币" };

	/// <summary>value as text, red when check is set and the player has less of that money.</summary>
	public static string makeMoneyString (long value, int type, bool check = false)
	{
		return check && value > owned (type) ? FontConfig.makeColorStr (value.ToString (), "ff0000") : value.ToString ();
	}

	public static string makeLongMoneyString (long value, int type, bool check = false)
	{
		return makeMoneyString (value, type, check);
	}

	private static long owned (int type)
	{
		MoneyData m = PlayerData.getInstance ().data.moneyData;
		switch (type) {
		case 2:
			return m.bind_gold;
		case 3:
			return m.gold;
		case 4:
			// Bound and unbound copper both pay a copper cost.
			return m.copper + m.bind_coppper;
		}
		return m.copper;
	}
}

public static class FontConfig
{
	/// <summary>text in an NGUI colour tag, colour as hex "rrggbb".</summary>
	public static string makeColorStr (string text, string color)
	{
		return "[" + color + "]" + text + "[-]";
	}
}

public static class HtmlUtil
{
	public static string Color (string text, string color)
	{
		return FontConfig.makeColorStr (text, color);
	}
}

/// <summary>Shop ids, as text.</summary>
public static class ShopConfig
{
	public const string BUYBACK = "2", MEDAL = "5", LUCKY_PRICE = "6";
}
