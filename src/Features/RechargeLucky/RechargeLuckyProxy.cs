using System.Collections;
using PureMVC.Patterns;
using Proto;

/// <summary>The recharge lottery's info, its winners and the lucky-points shop: requests, and replies as notifications.</summary>
public class RechargeLuckyProxy : Proxy
{
	public new const string NAME = "RechargeLuckyProxy";
	IConnection con;

	public RechargeLuckyProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("50100043", rRechargeLuckyInfo);
		MsgUtil.addEventListener("50100044", rRechargeLuckyPrize);
		MsgUtil.addEventListener("51400014", bc => MsgUtil.reply<Proto51400014>(bc, "rShowLuckyShop"));
		MsgUtil.addEventListener("51400015", bc => MsgUtil.reply<Proto51400015>(bc, "rBuyLuckyShop"));
	}

	public void sRechargeLuckyInfo() { con.sendMsg(new BaseCmd(10100043)); }

	public void sRechargeLuckyPrize() { con.sendMsg(new BaseCmd(10100044)); }

	public void sShowLuckyShop() { con.sendMsg(new BaseCmd(11400014)); }

	public void sBuyLuckyShop(int id) { con.sendMsg(new Proto11400015 { id = id, count = 1 }); }

	void rRechargeLuckyInfo(object o)
	{
		ByteCode bc = (ByteCode)o;
		// The activity is on while the server answers its info; an error reply means it is over.
		RechargeLuckyUtil.showRechargeLucky = bc.getErrorCode() == 0;
		if (bc.getErrorCode() == 0)
			SendNotification("rRechargeLuckyInfo", MsgUtil.unSerialize(bc.getBody(), typeof(Proto50100043)));
	}

	/// <summary>The winners as RechargeLuckyWindow.setPrizeInfo hands them on: by the record's place in the reply, "name: item×amount".</summary>
	void rRechargeLuckyPrize(object o)
	{
		Proto50100044 msg = MsgUtil.read<Proto50100044>(o);
		if (msg == null)
			return;
		Hashtable prizes = new Hashtable();
		for (int i = 0; i < msg.record.Count; i++)
			prizes[i] = msg.record[i].name + ": " + ToolUtil.makeMaterialString(msg.record[i].id.ToString(), msg.record[i].amount);
		SendNotification("rRechargeLuckyPrize", prizes);
	}
}

/// <summary>Routes the recharge lottery's and lucky shop's requests to RechargeLuckyProxy, and a buy in another shop to NpcShopProxy.</summary>
public class RechargeLuckyCommand : SimpleCommand
{
	public override void Execute(PureMVC.Interfaces.INotification notification)
	{
		RechargeLuckyProxy proxy = Facade.RetrieveProxy(RechargeLuckyProxy.NAME) as RechargeLuckyProxy;
		switch (notification.Name)
		{
			case "sRechargeLuckyInfo": proxy.sRechargeLuckyInfo(); break;
			case "sRechargeLuckyPrize": proxy.sRechargeLuckyPrize(); break;
			case GameCommand.S_SHOW_LUCKYSHOP: proxy.sShowLuckyShop(); break;
			case "sBuyShopItem":
				ShopItemVO vo = notification.Body as ShopItemVO;
				if (vo.shopType.ToString() == ShopConfig.LUCKY_PRICE) proxy.sBuyLuckyShop(int.Parse(vo.id));
				else (Facade.RetrieveProxy(NpcShopProxy.NAME) as NpcShopProxy).sBuyNpcShopItem(vo.shopType, int.Parse(vo.id));
				break;
		}
	}
}

/// <summary>Whether the recharge lottery is on: its info reply turns it on, an error reply off.</summary>
public static class RechargeLuckyUtil
{
	public static bool showRechargeLucky;
}

public class RechargeLuckyMediator : PureMVC.Patterns.Mediator
{
	public new const string NAME = "RechargeLuckyMediator";

	public RechargeLuckyMediator(object view) : base(NAME, view) { }

	public override System.Collections.Generic.IList<string> ListNotificationInterests()
	{
		return new[] { "rRechargeLuckyInfo", "rRechargeLuckyPrize" };
	}

	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
	{
		RechargeLuckyWindow view = ViewComponent as RechargeLuckyWindow;
		if (notification.Name == "rRechargeLuckyPrize") view.setPrizeInfo(notification.Body as Hashtable);
		else view.setData(notification.Body as Proto50100043);
	}
}

public class LuckyShopMediator : PureMVC.Patterns.Mediator
{
	public new const string NAME = "LuckyShopMediator";

	public LuckyShopMediator(object view) : base(NAME, view) { }

	public override System.Collections.Generic.IList<string> ListNotificationInterests()
	{
		return new[] { "rShowLuckyShop", "rBuyLuckyShop" };
	}

	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
	{
		LuckyShopWindow view = ViewComponent as LuckyShopWindow;
		if (notification.Name == "rShowLuckyShop") view.SetData(notification.Body);
		else view.SetItemMoney(notification.Body);
	}
}
