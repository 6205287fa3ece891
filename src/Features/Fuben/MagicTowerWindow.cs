using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The magic tower: a floor selector ("sGetWindowInfo" floor), the floor's power, level and rewards
/// (SetData from "rGetWindowInfo"), and the team button ("sFuBenTeam").
/// </summary>
public class MagicTowerWindow : Window
{
	private UILabel lblPower, lblLevel;
	private DragList awards;

	protected override void OnStart ()
	{
		setSize (600, 420);
		AppFacade.getInstance ().RegisterMediator (new MagicTowerMediator (this));
		List<object> floors = JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("fuben"), "28100.grade") as List<object>;
		for (int i = 0; floors != null && i < floors.Count; i++) {
			int floor = i;
			Button b = UICreate.createButton (content, "第" + (i + 1) + "层", 80 + i * 130, -40, 120, 50, 20);
			b.name = "floor" + i;
			b.onClick = g => AppFacade.getInstance ().SendNotification ("sGetWindowInfo", floor);
		}
		lblPower = UICreate.createLabel (content, "", 30, -110, 300, 30, 20);
		lblPower.name = "lblPower";
		lblLevel = UICreate.createLabel (content, "", 30, -150, 300, 30, 20);
		lblLevel.name = "lblLevel";
		awards = new DragList (content, new Vector4 (300, -260, 540, 100), DragList.Vertical, "awards");
		awards.setCell<MagicItem> (90, 90);
		Button team = UICreate.createButton (content, "组队", 300, -370);
		team.name = "btnTeam";
		team.onClick = g => AppFacade.getInstance ().SendNotification ("sFuBenTeam");
		AppFacade.getInstance ().SendNotification ("sGetWindowInfo", 0);
	}

	public void SetData (TowerVO vo)
	{
		lblPower.text = "推荐战力:" + vo.power;
		lblLevel.text = "需要等级:" + vo.needLevel;
		List<ItemVO> items = new List<ItemVO> ();
		foreach (object id in vo.awardList ?? new List<object> ())
			items.Add (new ItemVO { ID = id.ToString () });
		awards.setListData (items);
	}

	public override void destroy ()
	{
		AppFacade.getInstance ().RemoveMediator (MagicTowerMediator.NAME);
		base.destroy ();
	}
}
