using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>An item: what the item table (config/item.json) says of its id, and where and how many it is.</summary>
public class ToolVO
{
	public string id, name, des, url;
	public int type, color, use_lvl, goldPrice, fightSoulValue, fightSoulExp;
	// Attribute pairs [name, value] of the item.
	public List<object> allEmentList, proList;
	// The slot, pack (PackType), count and bound state in the player's packs.
	public int index, packType, counts, bind;
	// The item's sale when a shop sells it.
	public MallItemVO mallData;

	/// <summary>Fills the fields named in the table entry of id.</summary>
	internal void fill (string id)
	{
		this.id = id;
		url = UrlManager.ModuleAtlasPath ("toolIcon", id);
		Dictionary<string, object> entry = JsonUtil.getMiniObject (PackConfig.getConfig (), id) as Dictionary<string, object>;
		if (entry != null)
			foreach (KeyValuePair<string, object> kv in entry) {
				FieldInfo f = GetType ().GetField (kv.Key);
				if (f != null)
					f.SetValue (this, f.FieldType.IsInstanceOfType (kv.Value) ? kv.Value : Convert.ChangeType (kv.Value, f.FieldType));
			}
	}
}

public class PropsVO : ToolVO
{
	public bool isSoulRefine;
}

public class EquipVO : ToolVO
{
	public int intensifyLevel;

	/// <summary>vo filled as the equipment id.</summary>
	public EquipVO getInstanceEquipVo (EquipVO vo, string id)
	{
		vo.fill (id);
		return vo;
	}
}

/// <summary>An item of a shop, with its price and how many may still be bought.</summary>
public class ShopItemVO : ToolVO
{
	public int shopType, buyed_counts, maxBuyCount, lucky_price;
	public ArrayList materialArr;
}
