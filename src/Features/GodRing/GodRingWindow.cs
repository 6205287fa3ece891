using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Proto;

/// <summary>
/// The god ring window (module "GodRing"): a button per ring worn or in the bag, the ring panel and
/// its upgrade panel for the selected ring, and a wear button for a ring in the bag.
/// </summary>
public class GodRingWindow : Window
{
	private static GodRingWindow instance;
	/// <summary>The ring to select when the next info comes (the new-ring prompt sets it).</summary>
	public static int selectId;
	/// <summary>Crits shown since the last upgrade request; each waits 0.2 s longer than the last.</summary>
	public static int critCount;
	private GodRingPanel panel;
	private GodRingUpgradePanel upgradePanel;
	private Button btnWear;
	private List<GodRingData> rings = new List<GodRingData>();
	/// <summary>The bag slot of each ring in the bag.</summary>
	private Dictionary<GodRingData, int> bagSlots = new Dictionary<GodRingData, int>();
	private List<Button> ringBtns = new List<Button>();
	private GodRingData curr;
	private bool upgrading, asked;

	public static GodRingWindow getInstance()
	{
		if (instance == null)
			instance = new GameObject("GodRingWindow").AddComponent<GodRingWindow>();
		return instance;
	}

	protected override void OnStart()
	{
		instance = this;
		setSize(974, 535);
		panel = UICreate.create<GodRingPanel>(content, 830, -25);
		// Hidden when the first info comes, once both panels have started.
		upgradePanel = UICreate.create<GodRingUpgradePanel>(content, 830, -25);
		btnWear = UICreate.createButton(content, "穿戴", 400, -440);
		btnWear.name = "btnWear";
		btnWear.onClick = wear;
		btnWear.gameObject.SetActive(false);
		AppFacade.getInstance().RegisterMediator(new GodRingMediator(this));
		// Asked after this frame, so the reply finds the panels started.
		Invoke("requestInfo", 0);
	}

	private void requestInfo()
	{
		asked = true;
		AppFacade.getInstance().SendNotification("sGodRingInfo");
	}

	public void showUpgradePanel(bool show)
	{
		upgrading = show;
		panel.gameObject.SetActive(!show);
		upgradePanel.gameObject.SetActive(show);
	}

	public void setSelect(GodRingData data)
	{
		curr = data;
	}

	/// <summary>The worn rings of the reply, then the rings in the bag; selects selectId, else the ring shown before, else the first.</summary>
	internal void setData(Proto51403301 msg)
	{
		// An answer to another's request (the new-ring prompt's) may come before the panels start: this window's own follows.
		if (!asked)
			return;
		int id = selectId != 0 ? selectId : curr != null ? curr.id : 0;
		selectId = 0;
		rings.Clear();
		bagSlots.Clear();
		foreach (ProtoGodRing r in msg.ring_info)
			rings.Add(toData(r));
		foreach (ToolVO vo in PackListUtil.getInstance().getBagItems())
		{
			int ringId = int.Parse(vo.id);
			if (GodRingUtil.getGodRingType(ringId) > 0)
			{
				GodRingData d = new GodRingData { id = ringId };
				rings.Add(d);
				bagSlots[d] = vo.index;
			}
		}
		foreach (Button b in ringBtns)
			Destroy(b.gameObject);
		ringBtns.Clear();
		for (int i = 0; i < rings.Count; i++)
		{
			GodRingData d = rings[i];
			Button b = UICreate.createButton(content, MoreUtil.PackVo(d.id + "").name, 120, -60 - i * 70, 180, 60, 22);
			b.name = "ring" + d.id;
			b.onClick = go => show(d);
			ringBtns.Add(b);
		}
		showUpgradePanel(upgrading);
		if (rings.Count > 0)
			show(rings.Find(r => r.id == id) ?? rings[0]);
	}

	private GodRingData toData(ProtoGodRing r)
	{
		return new GodRingData { id = r.id, level = r.level, process = r.process, select = r.select };
	}

	private void show(GodRingData data)
	{
		curr = data;
		panel.setData(data);
		upgradePanel.setData(data);
		btnWear.gameObject.SetActive(bagSlots.ContainsKey(data));
	}

	internal void upgrade(Proto51403303 msg)
	{
		int i = rings.IndexOf(curr);
		curr = rings[i] = toData(msg.ring_info);
		ringBtns[i].setText(MoreUtil.PackVo(curr.id + "").name);
		panel.setData(curr, true);
		upgradePanel.setData(curr, true);
	}

	private void wear(GameObject go)
	{
		Hashtable ht = new Hashtable();
		ht["id"] = curr.id;
		ht["index"] = bagSlots[curr];
		AppFacade.getInstance().SendNotification("sWearGodRing", ht);
	}

	internal void showCritTips(Proto81400110 msg)
	{
		StartCoroutine(showCrit(msg));
		critCount++;
	}

	private IEnumerator showCrit(Proto81400110 msg)
	{
		yield return new WaitForSeconds(0.2f * critCount);
		UICreate.create<GodRingCrit>(content, 500, -250).init(msg);
	}

	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(GodRingMediator.NAME);
		instance = null;
		base.destroy();
	}
}

/// <summary>Passes the ring replies and the crit push to GodRingWindow.</summary>
public class GodRingMediator : PureMVC.Patterns.Mediator
{
	public new const string NAME = "GodRingMediator";

	public GodRingMediator(object view) : base(NAME, view)
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string> { "rGodRingInfo", "rUpgradeGodRing", "aShowCastingMoreTips" };
	}

	public override void HandleNotification(PureMVC.Interfaces.INotification n)
	{
		GodRingWindow view = ViewComponent as GodRingWindow;
		switch (n.Name)
		{
		case "rGodRingInfo":
			view.setData(n.Body as Proto51403301);
			break;
		case "rUpgradeGodRing":
			view.upgrade(n.Body as Proto51403303);
			break;
		case "aShowCastingMoreTips":
			view.showCritTips(n.Body as Proto81400110);
			break;
		}
	}
}

/// <summary>Sends the ring requests to GodRingProxy.</summary>
public class GodRingCommand : PureMVC.Patterns.SimpleCommand
{
	public override void Execute(PureMVC.Interfaces.INotification n)
	{
		GodRingProxy proxy = Facade.RetrieveProxy(GodRingProxy.NAME) as GodRingProxy;
		switch (n.Name)
		{
		case "sGodRingInfo":
			proxy.sGodRingInfo();
			break;
		case "selectUpgradeGodRingWay":
			proxy.selectUpgradeGodRingWay(n.Body);
			break;
		case "sUpgradeGodRing":
			proxy.sUpgradeGodRing(n.Body);
			break;
		case "sWearGodRing":
			proxy.sWearGodRing(n.Body);
			break;
		}
	}
}

/// <summary>The "crit" mark an upgrade's crit push shows for a second.</summary>
public class GodRingCrit : MonoBehaviour
{
	public void init(Proto81400110 msg)
	{
		UILabel l = UICreate.createLabel(gameObject, "暴击", 0, 0, 100, 40, 30);
		l.name = "critLabel";
		l.color = Color.yellow;
		Invoke("end", 1f);
	}

	private void end()
	{
		Destroy(gameObject);
	}
}
