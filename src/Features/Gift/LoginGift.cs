/*
 * Asks for the login gift list, or claims a day, through LoginGiftCommand. The list reply becomes
 * one LoginGiftListVO per day, which LoginGiftMediator hands to LoginGiftWindow.setData. The
 * reply's counts are also kept in LoginGiftDataCenter.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

/// <summary>A day of the login gift list: the day and its five gifts (the fifth for a VIP level).</summary>
public class LoginGiftListVO
{
	public int day;
	public List<TipsItem> giftsData;
}

/// <summary>The daily login gifts: the list (11401803 -> 51401803) and a day's claim (11401804, answered with the list).</summary>
public class LoginGiftProxy : Proxy
{
	public new const string NAME = "LoginGiftProxy";
	private IConnection con;

	public LoginGiftProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51401803", rLoginGiftInfo);
	}

	public void sLoginGiftInfo()
	{
		con.sendMsg(new BaseCmd(11401803));
	}

	public void sGetLoginGift(int day)
	{
		con.sendMsg(new Proto11401804 { day = day });
	}

	private void rLoginGiftInfo(object evt)
	{
		Proto51401803 msg = MsgUtil.read<Proto51401803>(evt);
		if (msg == null)
			return;
		LoginGiftDataCenter.loginDays = msg.login_days;
		// giftDays is the number of days in the list, not a value the server sends.
		LoginGiftDataCenter.giftDays = msg.gift_list.Count;
		LoginGiftDataCenter.drawDays = msg.draw_days;
		LoginGiftDataCenter.drawVips = msg.draw_vips;
		// Each day's items go into its VO as they are, and the days keep the reply's order.
		SendNotification("rLoginGiftInfo", msg.gift_list.ConvertAll(g => new LoginGiftListVO { day = g.day, giftsData = g.items }));
	}
}

public class LoginGiftCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		LoginGiftProxy proxy = Facade.RetrieveProxy(LoginGiftProxy.NAME) as LoginGiftProxy;
		// Only sGetLoginGift claims, with the day as an int body. Any other notification this
		// command handles asks for the list.
		if (notification.Name == "sGetLoginGift")
			proxy.sGetLoginGift((int)notification.Body);
		else
			proxy.sLoginGiftInfo();
	}
}

public class LoginGiftMediator : Mediator
{
	public new const string NAME = "LoginGiftMediator";

	public LoginGiftMediator(object view) : base(NAME, view)
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string> { "rLoginGiftInfo" };
	}

	public override void HandleNotification(INotification notification)
	{
		(ViewComponent as LoginGiftWindow).setData(notification.Body as List<LoginGiftListVO>);
	}
}
