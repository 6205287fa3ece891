using System.Collections.Generic;

/// <summary>A role as models show it: what it wears and how it looks.</summary>
public class UsData
{
	public int kind, career, gender, lvl, hp, wingId, wingLvl, allIntensifyLvl, masterpiece, spoorId;
	public string cid, srcCid, category, nickname;
	public bool IsUI;
	// Worn equipment and fashion by part (ToolUtil.PART_*).
	public Dictionary<int, EquipVO> equipList = new Dictionary<int, EquipVO> (), fashionList = new Dictionary<int, EquipVO> ();
}

/// <summary>The logged-in player's role, filled from the server's login reply.</summary>
public class RoleData : UsData
{
	public long roleId;
	public int vipType, sceneId, clothId, camp_id;
	public float damage, reduction;
	public MoneyData moneyData = new MoneyData ();
	public FactionVo factionVo = new FactionVo ();
}

public class MoneyData
{
	public long copper, bind_coppper, gold, bind_gold, medal, lucky_price;
}

public class FactionVo
{
	public string name;
}

public class PlayerData
{
	private static PlayerData instance;
	public RoleData data = new RoleData ();

	public static PlayerData getInstance ()
	{
		return instance ?? (instance = new PlayerData ());
	}
}
