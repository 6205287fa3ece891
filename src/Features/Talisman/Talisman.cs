using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using UnityEngine;

/// <summary>A talisman: its id, state (0 locked, 1 active, 2 can be activated) and levels; srcId and skillId come from config/talisman.json.</summary>
public class TalismanVo
{
	public int id, rankLvl, qualityLvl, rankGrade, skillId, activityState;
	public bool isUpgrade;
	public string srcId;
}

/// <summary>The talismans shown, the selected cell and the stars last shown for it.</summary>
public static class TalismanData
{
	public static TalismanItem selectItem;
	public static int lastRankStar = -1, lastQualityStar = -1;

	public static object getConfig ()
	{
		return ConfigManager.getInstance ().getMiniJson ("talisman");
	}

	/// <summary>A level's name: a rank ("阶") once upgraded, else a quality ("品").</summary>
	public static string GetLvlName (int lvl, bool isUpgrade)
	{
		return lvl + (isUpgrade ? "阶" : "品");
	}
}

/// <summary>Module "talisman": the talismans held, a TalismanItem each ("sTalismanInfo"); the first is selected.</summary>
public class TalismanWindow : Window
{
	public static TalismanWindow instance;
	private DragList list;

	protected override void OnStart ()
	{
		instance = this;
		setSize (300, 460);
		TalismanData.selectItem = null;
		list = new DragList (content, new Vector4 (150, -230, 270, 440), DragList.Vertical, "talismanList");
		list.setCell<TalismanItem> (85, 250, 1, 4, 140, -50);
		AppFacade.getInstance ().SendNotification ("sTalismanInfo");
	}

	public void setList (List<TalismanVo> items)
	{
		list.setListData (items);
	}

	void OnDestroy ()
	{
		instance = null;
	}
}

/// <summary>"sTalismanInfo" asks for the talismans held (10104501); the reply fills the talisman window.</summary>
public class TalismanProxy : Proxy
{
	public new const string NAME = "TalismanProxy";

	public TalismanProxy () : base (NAME)
	{
		MsgUtil.addEventListener ("50104501", rTalismanInfo);
	}

	public void sTalismanInfo ()
	{
		ConnectionManager.getConnection ("default").sendMsg (new BaseCmd (10104501));
	}

	private void rTalismanInfo (object data)
	{
		ByteCode bc = (ByteCode)data;
		if (bc.getErrorCode () != 0 || TalismanWindow.instance == null)
			return;
		List<TalismanVo> items = new List<TalismanVo> ();
		foreach (ProtoTalisman t in ((Proto50104501)MsgUtil.unSerialize (bc.getBody (), typeof (Proto50104501))).list)
			items.Add (new TalismanVo { id = t.id, activityState = t.activity_state, isUpgrade = t.is_upgrade, rankLvl = t.rank_lvl, qualityLvl = t.quality_lvl, rankGrade = t.rank_grade });
		TalismanWindow.instance.setList (items);
	}
}

public class TalismanCommand : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		((TalismanProxy)Facade.RetrieveProxy (TalismanProxy.NAME)).sTalismanInfo ();
	}
}
