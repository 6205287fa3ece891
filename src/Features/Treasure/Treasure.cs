/*
 * Keeps the client side of three treasure features. TreasureCommand hands each request
 * notification to TreasureProxy.send, which writes the matching frame. The proxy's listeners turn
 * the server's replies and pushes into notifications, and the three mediators pass those to their
 * windows. Two pushes are also stored in statics (TreasureHuntUtil.msg and
 * TreasurePavilionWindow._data120) before they are announced, so a window can read the latest one
 * at any time.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Proto;

/// <summary>The treasure draw's table (config/treasure.json: edgeItemList, centerItemList) and the record lines of the draw and the pavilion.</summary>
public static partial class TreasureUtil
{
	public static Dictionary<string, object> getConfig()
	{
		// Gives null when the "treasure" config is not a Dictionary<string, object>, because of
		// the as cast.
		return ConfigManager.getInstance().getMiniJson("treasure") as Dictionary<string, object>;
	}

	public static string record(ProtoDivineRecord r, int index)
	{
		// Builds one line: the player's name in green ([00ff00] … [-]), a fixed text, the item's
		// colored name, "×" and the amount. The trailing newline lets lines be joined into one
		// label. index is not used.
		return string.Format("[00ff00]{0}[-]开启宝箱获得{1}×{2}\n", r.name, ToolUtil.getItemNameWithColorById(r.id.ToString()), r.amount);
	}

	public static string recordTreasure(ProtoDivineRecord r, int index)
	{
		// Same layout as record, with the pavilion's purchase text in place of the draw text.
		return string.Format("[00ff00]{0}[-]在宝阁购得{1}×{2}\n", r.name, ToolUtil.getItemNameWithColorById(r.id.ToString()), r.amount);
	}
}

/// <summary>The treasure hunt's costs and brave value, as the server last sent them, and its record lines.</summary>
public static partial class TreasureHuntUtil
{
	/// <summary>
	/// TreasureProxy sets this just before it sends rTreasureHuntInfo. It is null until the first
	/// such push.
	/// </summary>
	public static Proto51403501 msg;

	public static string record(ProtoDivineRecord r, int index)
	{
		return string.Format("[00ff00]{0}[-]寻宝获得{1}×{2}\n", r.name, ToolUtil.getItemNameWithColorById(r.id.ToString()), r.amount);
	}
}

public partial class chatLinkEvent
{
	public void SetHunt() { }

	public void SetBaoGe() { }
}

/// <summary>The draw results window is another part of the program; this says a draw came from a treasure window still open.</summary>
public static class ChestOpenWindow
{
	public static bool inwindow;
}

/// <summary>Keeps a draw button from being pressed again for a second after a press.</summary>
public class ButtonAvailableUtil : MonoBehaviour
{
	void OnClick()
	{
		GetComponent<Button>().enable = false;
		// Invoke finds available by its name after one second, so renaming that method leaves the
		// button disabled.
		Invoke("available", 1f);
	}

	void available()
	{
		GetComponent<Button>().enable = true;
	}
}

/// <summary>
/// Treasure draw (114009xx), treasure hunt (114035xx) and the treasure
/// pavilion (114001xx): the requests of TreasureCommand and the replies as notifications.
/// </summary>
public class TreasureProxy : Proxy
{
	public new const string NAME = "TreasureProxy";
	private IConnection con;

	public TreasureProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		// Each listener decodes its frame and sends it as the named notification only when the
		// error code is 0 and decoding yields an object. A frame carrying an error produces
		// nothing.
		MsgUtil.addEventListener("51400902", bc => MsgUtil.reply<Proto51400902>(bc, "rTreasurePanelInfo"));
		MsgUtil.addEventListener("51400903", bc => MsgUtil.reply<Proto51400903>(bc, "rTreasureRecord"));
		MsgUtil.addEventListener("51403502", bc => MsgUtil.reply<Proto51403502>(bc, "rTreasureHuntRecord"));
		MsgUtil.addEventListener("51400154", bc => MsgUtil.reply<Proto51400154>(bc, "rGetTreasureInfo"));
		MsgUtil.addEventListener("51400155", bc => MsgUtil.reply<Proto51400155>(bc, "rRefurbishTreasure"));
		MsgUtil.addEventListener("51400156", bc => MsgUtil.reply<Proto51400156>(bc, "rBuyTreasure"));
		// The assignment inside the call runs before SendNotification, so handlers of
		// rTreasureHuntInfo already see the new message in TreasureHuntUtil.msg.
		MsgUtil.addEventListener("51403501", bc => { Proto51403501 m = MsgUtil.read<Proto51403501>(bc); if (m != null) SendNotification("rTreasureHuntInfo", TreasureHuntUtil.msg = m); });
		// Same order: the pavilion's refresh push is stored in TreasurePavilionWindow._data120
		// first, then announced.
		MsgUtil.addEventListener("80100120", bc => { Proto80100120 m = MsgUtil.read<Proto80100120>(bc); if (m != null) SendNotification("rTreasureRefurbishInfo", TreasurePavilionWindow._data120 = m); });
	}

	public void send(string name, object body)
	{
		// Maps a notification name to a frame, and a name not listed sends nothing. Requests
		// without a body go out as a BaseCmd, whose id is the whole frame.
		switch (name)
		{
			case "sOpenTreasure": con.sendMsg(new BaseCmd(11400901)); break;
			case "sTreasurePanelInfo": con.sendMsg(new BaseCmd(11400902)); break;
			case "sTreasureRecord": con.sendMsg(new BaseCmd(11400903)); break;
			// The draw requests differ only in type: 0 for the free draw, otherwise the number of
			// draws (1, 10 or 50).
			case "sFreeDraw": con.sendMsg(new Proto11400904 { type = 0 }); break;
			case "sDrawOnce": con.sendMsg(new Proto11400904 { type = 1 }); break;
			case "sDrawTenTimes": con.sendMsg(new Proto11400904 { type = 10 }); break;
			case "sDrawFiftyTimes": con.sendMsg(new Proto11400904 { type = 50 }); break;
			case "sCloseTreasure": con.sendMsg(new BaseCmd(11400905)); break;
			case "sTreasureHuntInfo": con.sendMsg(new BaseCmd(11403501)); break;
			case "sTreasureHuntRecord": con.sendMsg(new BaseCmd(11403502)); break;
			case "sDrawHuntOnce": con.sendMsg(new Proto11403503 { type = 1 }); break;
			case "sDrawHuntTen": con.sendMsg(new Proto11403503 { type = 10 }); break;
			case "sDrawHuntFifty": con.sendMsg(new Proto11403503 { type = 50 }); break;
			case "sGetTreasureInfo": con.sendMsg(new BaseCmd(11400154)); break;
			// The body must be a boxed int. Any other type, a long included, makes the unboxing
			// cast throw.
			case "sRefurbishTreasure": con.sendMsg(new Proto11400155 { type = (int)body }); break;
			case "sBuyTreasure":
				// The body must be a Hashtable whose "type", "index" and "item_id" values are
				// boxed ints.
				Hashtable ht = (Hashtable)body;
				con.sendMsg(new Proto11400156 { type = (int)ht["type"], index = (int)ht["index"], item_id = (int)ht["item_id"] });
				break;
		}
	}
}

public class TreasureCommand : SimpleCommand
{
	public static readonly string[] names = { "sOpenTreasure", "sTreasurePanelInfo", "sTreasureRecord", "sFreeDraw", "sDrawOnce", "sDrawTenTimes", "sDrawFiftyTimes", "sCloseTreasure", "sTreasureHuntInfo", "sTreasureHuntRecord", "sDrawHuntOnce", "sDrawHuntTen", "sDrawHuntFifty", "sGetTreasureInfo", "sRefurbishTreasure", "sBuyTreasure" };

	/// <summary>
	/// Needs TreasureProxy registered under its NAME. Otherwise the as cast gives null and the call
	/// throws.
	/// </summary>
	public override void Execute(INotification notification)
	{
		(Facade.RetrieveProxy(TreasureProxy.NAME) as TreasureProxy).send(notification.Name, notification.Body);
	}
}

public class TreasureMediator : Mediator
{
	public new const string NAME = "TreasureMediator";

	public TreasureMediator(object view) : base(NAME, view)
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string> { "rTreasurePanelInfo", "rTreasureRecord" };
	}

	public override void HandleNotification(INotification n)
	{
		TreasureWindow view = ViewComponent as TreasureWindow;
		// Only the two interests arrive here, so any name other than rTreasurePanelInfo is the
		// record reply.
		if (n.Name == "rTreasurePanelInfo")
			view.setData(n.Body as Proto51400902);
		else
			view.setRecord((n.Body as Proto51400903).record);
	}
}

/// <summary>Asks for the hunt's info and record as the window registers it.</summary>
public class TreasureHuntMediator : Mediator
{
	public new const string NAME = "TreasureHuntMediator";

	public TreasureHuntMediator(object view) : base(NAME, view)
	{
		// Requests the info and the record as soon as the mediator is made.
		// ConnectionManager.update dispatches the replies a frame later at the soonest.
		SendNotification("sTreasureHuntInfo");
		SendNotification("sTreasureHuntRecord");
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string> { "rTreasureHuntInfo", "rTreasureHuntRecord" };
	}

	public override void HandleNotification(INotification n)
	{
		TreasureHuntWindow view = ViewComponent as TreasureHuntWindow;
		if (n.Name == "rTreasureHuntInfo")
			view.setData();
		else
			view.setRecord((n.Body as Proto51403502).record);
	}
}

public class TreasureGeMediator : Mediator
{
	public new const string NAME = "TreasureGeMediator";

	public TreasureGeMediator(object view) : base(NAME, view)
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string> { "rGetTreasureInfo", "rRefurbishTreasure", "rBuyTreasure", "rTreasureRefurbishInfo" };
	}

	public override void HandleNotification(INotification n)
	{
		TreasurePavilionWindow view = ViewComponent as TreasurePavilionWindow;
		switch (n.Name)
		{
			case "rGetTreasureInfo": view.initData(n.Body as Proto51400154); break;
			case "rRefurbishTreasure": view.updateSetData(n.Body as Proto51400155); break;
			case "rBuyTreasure": view.updateBuyInfo(n.Body as Proto51400156); break;
			// The default case is rTreasureRefurbishInfo, the only other interest.
			default: view.setRefurbishInfo(n.Body as Proto80100120); break;
		}
	}
}
