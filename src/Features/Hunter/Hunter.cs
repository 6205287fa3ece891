using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

/// <summary>What the hunter HUD shows: the lists by tab (1 score ranking, 0 tools, 2 tools not returned), own score and tool count, seconds left.</summary>
public static class HunterPanelData
{
	public static Dictionary<int, List<object>> dic = new Dictionary<int, List<object>>();
	public static int score, count;
	public static long time;
}

/// <summary>A line of the hunter HUD's list: a name and its number.</summary>
public class HunterPanelItem : DragListCell
{
	private UILabel label;

	protected override void createChildren()
	{
		label = UICreate.createLabel(gameObject, "", -110, 10, 220, 30, 18);
		label.name = "lblItem";
		base.createChildren();
	}

	protected override void setData(object data)
	{
		ProtoHunterItem item = (ProtoHunterItem)data;
		label.text = item.name + "  " + item.value;
	}
}

/// <summary>The hunter activity: entering (11403901 -> 51403901), the HUD's figures (push 81403901) and the damage banner (push 81403902).</summary>
public class HunterProxy : Proxy
{
	public new const string NAME = "HunterProxy";
	private IConnection con;

	public HunterProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51403901", rEnterHunter);
		MsgUtil.addEventListener("81403901", rHunterInfo);
		MsgUtil.addEventListener("81403902", bc => { if (HunterPanel.instance != null) HunterPanel.instance.ShowBigLabel(); });
	}

	public void sEnterHunter()
	{
		con.sendMsg(new BaseCmd(11403901));
	}

	/// <summary>Entered: the lobby closes and the HUD shows.</summary>
	private void rEnterHunter(object evt)
	{
		if (((ByteCode)evt).getErrorCode() != 0)
			return;
		SendNotification(CommandName.MENU_OPEN, new ModuleParam(ModuleName.Hunter, -1));
		if (HunterPanel.instance == null)
			UICreate.create<HunterPanel>(DataUtils.getTaskTrackGo);
	}

	private void rHunterInfo(object evt)
	{
		Proto81403901 msg = MsgUtil.read<Proto81403901>(evt);
		if (msg == null)
			return;
		HunterPanelData.score = msg.score;
		HunterPanelData.count = msg.count;
		HunterPanelData.time = msg.time;
		HunterPanelData.dic[1] = msg.score_list.ConvertAll<object>(i => i);
		HunterPanelData.dic[0] = msg.tool_list.ConvertAll<object>(i => i);
		HunterPanelData.dic[2] = msg.back_list.ConvertAll<object>(i => i);
		if (HunterPanel.instance != null)
		{
			HunterPanel.instance.SetData();
			HunterPanel.instance.SetSelfData(msg.time);
		}
	}
}

public class HunterCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		(Facade.RetrieveProxy(HunterProxy.NAME) as HunterProxy).sEnterHunter();
	}
}
