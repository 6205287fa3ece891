/*
 * Routes the money-cat notifications, most of them posted by MoneyCatProxy from server replies, to
 * the matching MoneyCatWindow methods, casting each body to the type that method expects.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using Proto;
using System.Collections.Generic;

public class MoneyCatMediator : Mediator  
{
	public new const string NAME = "MoneyCatMediator";

    public MoneyCatMediator(object viewComponent): base(NAME, viewComponent)
	{
        
	}

    public MoneyCatWindow view
    {
        // The as cast yields null when the view component is absent or is not a MoneyCatWindow;
        // the rMoneyCatInfo case checks for that before calling setData.
        get { return ViewComponent as MoneyCatWindow; }
    }

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = new List<string>();
		list.Add("rMoneyCatInfo");
        list.Add("rMoneyCatConvert");
        list.Add("rMoneyCatSlot");
        list.Add("aMoneyCatRecord");
        // No body is read for MoneyCatInitTweenNum; it only triggers initTweenNum on the window.
        list.Add("MoneyCatInitTweenNum");

		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		var name = notification.Name;
		var body = notification.Body;

		switch (name)
		{
            case "rMoneyCatInfo":
                if (view != null) view.setData(body as PActTypeItem);
                break;
            case "rMoneyCatConvert":
                view.setExchangeData(body as Proto51400016);
                break;
            case "rMoneyCatSlot":
                view.showAward(body as Proto51400017);
                break;
            case "aMoneyCatRecord":
                view.setRecord(body as List<ProtoMoneyLuckRecord>);
                break;
            case "MoneyCatInitTweenNum":
                view.initTweenNum();
                break;
		}
	}
}
