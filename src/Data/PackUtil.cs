global using Const;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Const
{
	/// <summary>The player's packs (ToolVO.packType); SpoorPanel names it Const.PackType.</summary>
	public static class PackType
	{
		public const int bag = 0, Cangku = 1, Other = 4, MATERPIECE = 5;
	}
}

/// <summary>How an item cell (ToolImage.cellType) shows its item.</summary>
public static class CellType
{
	public const int NO_COUNT = 13, FASHION = 14, XINGZUO_MENGAO_EQUIP = 15;
}

public static class PackCellType
{
	public const int PackCellType_Other = 12;
}

/// <summary>Where an item's detail was asked from (ItemDetailUtil.openDetail).</summary>
public static class PackPanelType
{
	public const int XINGZUO_MENGAO_EQUIP = 15;
}

public enum ItemSource
{
	Masterpiece = 12
}

public static class DetailAction
{
	public enum Context { PackItem = 12 }
}

public static class PackConfig
{
	/// <summary>The item table config/item.json: item id -> the item's fields (name, color, type, goldPrice, ...).</summary>
	public static object getConfig ()
	{
		return ConfigManager.getInstance ().getMiniJson ("item");
	}
}

public static class MoreUtil
{
	/// <summary>A new item of id from the item table: equipment when the id starts with 1.</summary>
	public static ToolVO PackVo (string id)
	{
		ToolVO vo = id.StartsWith ("1") ? new EquipVO () : (ToolVO)new PropsVO ();
		vo.fill (id);
		return vo;
	}

	public static ToolVO getVoById (string id)
	{
		return PackVo (id);
	}
}

/// <summary>The items in the player's packs, by pack and slot, as the server sends them.</summary>
public class PackListUtil
{
	private static PackListUtil instance;
	private readonly Dictionary<int, Hashtable> packs = new Dictionary<int, Hashtable> ();
	// The bag's slots.
	public int packCounts = 100;

	public static PackListUtil getInstance ()
	{
		return instance ?? (instance = new PackListUtil ());
	}

	/// <summary>The slots used in the bag.</summary>
	public int currCounts { get { return getBagItems ().Count; } }

	/// <summary>The items of a pack by slot index (0, 1, ...).</summary>
	public Hashtable getDataProvides (int packType)
	{
		Hashtable pack;
		if (!packs.TryGetValue (packType, out pack))
			packs [packType] = pack = new Hashtable ();
		return pack;
	}

	/// <summary>Bag slots as the server sends them: each slot's item and count; a count of 0 empties the slot.
	/// The bag table holds every slot from 0 to the highest sent, an empty one holding null.</summary>
	public void update (List<Proto.ProtoItem> items)
	{
		Hashtable bag = getDataProvides (PackType.bag);
		foreach (Proto.ProtoItem item in items) {
			for (int i = bag.Count; i <= item.index; i++)
				bag [i] = null;
			bag [item.index] = null;
			if (item.amount == 0)
				continue;
			ToolVO vo = MoreUtil.PackVo (item.id.ToString ());
			vo.index = item.index;
			vo.counts = item.amount;
			vo.bind = item.bind;
			bag [item.index] = vo;
		}
	}

	/// <summary>The items in the bag's filled slots.</summary>
	public List<ToolVO> getBagItems ()
	{
		List<ToolVO> list = new List<ToolVO> ();
		foreach (ToolVO vo in getDataProvides (PackType.bag).Values)
			if (vo != null)
				list.Add (vo);
		return list;
	}

	/// <summary>The bag's item in slot index.</summary>
	public ToolVO getData (int index)
	{
		return getDataProvides (PackType.bag) [index] as ToolVO;
	}

	/// <summary>Item id, its counts the number of it in the bag (0 when none), its index a slot holding it.</summary>
	public ToolVO getVoInBag (string id)
	{
		ToolVO vo = MoreUtil.PackVo (id);
		foreach (ToolVO t in getBagItems ())
			if (t.id == id) {
				vo.counts += t.counts;
				vo.index = t.index;
			}
		return vo;
	}

	public ToolVO getDragInfoVO (string id)
	{
		return getVoInBag (id);
	}

	/// <summary>The equipment an update describes.</summary>
	public EquipVO getVoByPackUpdateVO (PackUpdateVO u)
	{
		EquipVO vo = new EquipVO ();
		vo.fill (u.id);
		vo.packType = u.packType;
		vo.index = u.index;
		vo.counts = u.counts;
		vo.bind = u.bind;
		vo.intensifyLevel = u.equipData.intensity_level;
		return vo;
	}

	/// <summary>Gold for the copper (bound and not) the player lacks to pay cost: 1 per 1000, rounded up.</summary>
	public static int GetLackCopperGold (long cost)
	{
		MoneyData m = PlayerData.getInstance ().data.moneyData;
		long lack = cost - m.copper - m.bind_coppper;
		return lack > 0 ? (int)Math.Ceiling (lack / 1000.0) : 0;
	}
}

public class PackUtil
{
	private static PackUtil instance;
	// Item types of the quartet task's treasure map and chase token.
	public const int QUARTET_MAP = 307, QUARTET_CHASE = 308;
	// Size of an item cell.
	public static int packImageWidth = 80, packImageHeight = 80;

	public static PackUtil getInstance ()
	{
		return instance ?? (instance = new PackUtil ());
	}

	/// <summary>An item the server sends, as equipment in pack packType.</summary>
	public static EquipVO transToEquipVO (Proto.ProtoItem item, int packType)
	{
		EquipVO vo = new EquipVO ();
		vo.fill (item.id.ToString ());
		vo.counts = item.amount;
		vo.bind = item.bind;
		vo.packType = packType;
		return vo;
	}

	public bool isQuartetMap (ToolVO vo)
	{
		return vo.type == QUARTET_MAP;
	}

	public bool isQuartetChase (ToolVO vo)
	{
		return vo.type == QUARTET_CHASE;
	}
}

public static class ItemDetailUtil
{
	/// <summary>Opens the detail of vo through the menu ("ItemDetail" is another part of the program).</summary>
	public static void openDetail (int source, ToolVO vo)
	{
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("ItemDetail", source, 0, vo));
	}
}

/// <summary>Red-dot states by tip id, as the server sends them (0: none, also for an id not sent).</summary>
public static class TipsIconVo
{
	public class Statue : Dictionary<int, int>
	{
		public new int this [int id] { get { int v; TryGetValue (id, out v); return v; } set { base [id] = value; } }
	}

	public static Statue tipsStatue = new Statue ();
}
