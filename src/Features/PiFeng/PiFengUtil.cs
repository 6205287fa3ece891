using System;
using System.Collections.Generic;

/// <summary>The cloak's config (config/pifeng.json): levels, costs, stats, looks and carving holes.</summary>
public static class PiFengUtil
{
	public static Dictionary<string, object> getConfig ()
	{
		return ConfigManager.getInstance ().getMiniJson ("pifeng") as Dictionary<string, object>;
	}
}

/// <summary>Orders the carving items of the bag by id: by hole, then by grade.</summary>
public class CarvingSort : IComparer<object>
{
	public int Compare (object a, object b)
	{
		return string.CompareOrdinal (((ToolVO)a).id, ((ToolVO)b).id);
	}
}

public static class IntensifyUtil
{
	private static readonly string[] props = { "health", "attack", "defence", "crit", "toughness", "hit", "dodge" };

	/// <summary>The shown name of an attribute: the stat texts 104902.. for the seven stats, else the text of the name itself.</summary>
	public static string switchProStringToName (string pro)
	{
		int i = Array.IndexOf (props, pro);
		return LanUtil.getValue (i < 0 ? pro : "10490" + (i + 2)).TrimEnd ('：');
	}
}

public partial class InstrumentUtil
{
	private static readonly InstrumentUtil instance = new InstrumentUtil ();

	public static InstrumentUtil GetInstance ()
	{
		return instance;
	}

	/// <summary>The combat power an item's attributes give, weighed as the panels weigh their stats.</summary>
	public double GetSumForce (ToolVO vo)
	{
		RoleData r = PlayerData.getInstance ().data;
		double f = 0;
		foreach (object o in vo.allEmentList ?? vo.proList ?? new List<object> ()) {
			List<object> p = (List<object>)o;
			double v = Convert.ToDouble (p [1]);
			switch (p [0].ToString ()) {
			case "attack": f += v * (1 + r.damage); break;
			case "defence": f += v * (1 + 2 * r.reduction); break;
			case "health": f += v / 50; break;
			case "hit": case "dodge": f += v * 2; break;
			case "crit": case "toughness": f += v; break;
			}
		}
		return f * 2;
	}
}

/// <summary>The compound window is another part of the program (not in this build); the carving window sets the tab it opens on.</summary>
public static class CompoundWindow
{
	public static int defaultType;
}
