using System;
using System.Collections;
using System.Collections.Generic;
using Proto;

/// <summary>An instrument item in the bag, which smelting uses up.</summary>
public class InstrumentVO : ToolVO
{
	public static InstrumentVO of(ToolVO item)
	{
		InstrumentVO vo = new InstrumentVO();
		vo.fill(item.id);
		vo.index = item.index;
		vo.counts = item.counts;
		return vo;
	}
}

/// <summary>
/// The five instruments (types 1-5, one per card index) as the last info gave them, and the
/// "instrument" config: per type its name, model and unlock level; its seal levels by type, quality and level.
/// </summary>
public partial class InstrumentUtil
{
	/// <summary>Quality colours, by quality - 1.</summary>
	public static readonly string[] QuasInt = { "00ff00", "00b4ff", "c800ff", "ff9600" };
	/// <summary>The highest seal level of each quality, by quality - 1.</summary>
	public static readonly int[] maxSealLv = { 10, 20, 30, 40 };
	/// <summary>The seal stats: seven single ones, then the lower/upper pairs of each type's attack, then of its defence.</summary>
	public static readonly List<string> propStringList = new List<string> { "health", "attack", "defence", "crit", "toughness", "hit", "dodge",
		"wind_attack_lower", "wind_attack_upper", "fire_attack_lower", "fire_attack_upper", "water_attack_lower", "water_attack_upper", "ray_attack_lower", "ray_attack_upper", "ice_attack_lower", "ice_attack_upper",
		"wind_defence_lower", "wind_defence_upper", "fire_defence_lower", "fire_defence_upper", "water_defence_lower", "water_defence_upper", "ray_defence_lower", "ray_defence_upper", "ice_defence_lower", "ice_defence_upper" };
	/// <summary>The card whose seal or smelt window is open.</summary>
	public static int SelectIndex;
	/// <summary>Non-zero when a seal window closes to go elsewhere than the instrument window.</summary>
	public static int jump;
	private static Dictionary<int, ProtoMagicAppliancesInfo> infos = new Dictionary<int, ProtoMagicAppliancesInfo>();

	public static Dictionary<string, object> getConfig()
	{
		return ConfigManager.getInstance().getMiniJson("instrument") as Dictionary<string, object>;
	}

	public static void setInfo(ProtoMagicAppliancesInfo info)
	{
		infos[info.type] = info;
	}

	public static int getType(int index)
	{
		return index + 1;
	}

	/// <summary>The instrument of a card; one not owned yet is a blank of its type.</summary>
	public static ProtoMagicAppliancesInfo getInfo(int index)
	{
		ProtoMagicAppliancesInfo info;
		return infos.TryGetValue(getType(index), out info) ? info : new ProtoMagicAppliancesInfo { type = getType(index) };
	}

	public static bool getActive(int index)
	{
		return infos.ContainsKey(getType(index));
	}

	public static List<int> getAdditionals(int index)
	{
		return getInfo(index).additionals;
	}

	/// <summary>-1: got by smelting only; above 0: the level that unlocks it.</summary>
	public static int getSmeltingActivate(int type)
	{
		return JsonUtil.getInt(getConfig(), type + ".activate");
	}

	public static string getTypeStr(int type)
	{
		return LanUtil.getValue(112030 + type);
	}

	/// <summary>The quality's name (quality from 1) in its colour.</summary>
	public static string getQualityStr(int quality, int style)
	{
		return FontConfig.makeColorStr(LanUtil.getValue(112000 + quality), QuasInt[quality - 1]);
	}

	/// <summary>What a seal window shows of a card: type, quality (from 1), seal level and progress, smelt level.</summary>
	public static Hashtable getSealHash(int index)
	{
		ProtoMagicAppliancesInfo info = getInfo(index);
		Hashtable h = new Hashtable();
		h["type"] = info.type;
		h["quality"] = info.quality + 1;
		h["sealLv"] = info.seal_lv;
		h["sealPro"] = info.seal_process;
		h["smeltLv"] = info.smelt_lv;
		return h;
	}

	public static void setSeal(int type, int lvl, int process)
	{
		ProtoMagicAppliancesInfo info = getInfo(type - 1);
		info.seal_lv = lvl;
		info.seal_process = process;
		setInfo(info);
	}

	/// <summary>The seal level's entry: totalProcess, itemId, itemCost, moneyCost and attr (stat values).</summary>
	public static Hashtable getSealConfig(int type, int sealLv, int qualityIndex)
	{
		IDictionary d = JsonUtil.getMiniObject(getConfig(), "seal." + type + "." + qualityIndex + "." + sealLv) as IDictionary;
		return d == null ? new Hashtable() : new Hashtable(d);
	}

	public static Dictionary<string, int> getSealPropDic(int type, int sealLv, int qualityIndex)
	{
		Dictionary<string, int> dic = new Dictionary<string, int>();
		Dictionary<string, object> attr = getSealConfig(type, sealLv, qualityIndex)["attr"] as Dictionary<string, object>;
		if (attr != null)
			foreach (KeyValuePair<string, object> kv in attr)
				dic[kv.Key] = Convert.ToInt32(kv.Value);
		return dic;
	}

	/// <summary>Power: twice the seal's stats (health per 50, a range by its middle) and the smelt bonuses.</summary>
	public static double GetSealForce(int type, int sealLv, List<int> additionals, int qualityIndex)
	{
		double force = 0;
		foreach (KeyValuePair<string, int> kv in getSealPropDic(type, sealLv, qualityIndex))
			force += kv.Key == "health" ? kv.Value / 50.0 : propStringList.IndexOf(kv.Key) >= 7 ? kv.Value / 2.0 : kv.Value;
		foreach (int a in additionals)
			force += Math.Abs(a);
		return force * 2;
	}

	/// <summary>The instrument items in the bag, by slot.</summary>
	public static List<InstrumentVO> getBagItems()
	{
		List<InstrumentVO> list = new List<InstrumentVO>();
		int itemType = JsonUtil.getInt(getConfig(), "item_type");
		foreach (ToolVO vo in PackListUtil.getInstance().getBagItems())
			if (vo.type == itemType)
				list.Add(InstrumentVO.of(vo));
		list.Sort((a, b) => a.index - b.index);
		return list;
	}
}
