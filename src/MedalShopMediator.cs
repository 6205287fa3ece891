/*
 * Connects two notifications to MedalShopWindow. R_BUYBACK_OTHERLIST passes the body as a
 * List<object> to SetData. UPDATE_MONEY calls SetMoney, which both requests shop data again and
 * refreshes the medal label.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using System.Collections;

public class MedalShopMediator : Mediator
{
    public new const string NAME = "MedalShopMediator";

    public MedalShopMediator(Object viewComponent)
            : base(MedalShopMediator.NAME, viewComponent)
    {
    }

    public MedalShopWindow getView()
    {
        return (ViewComponent as MedalShopWindow);
    }

    public override IList<string> ListNotificationInterests()
    {
        List<String> list = new List<String>();
        list.Add(GameCommand.R_BUYBACK_OTHERLIST);
		list.Add(GameCommand.UPDATE_MONEY);
        return list;
    }

    override public void HandleNotification(INotification notification)
    {
        String name = notification.Name;
        Object body = notification.Body;
        switch (name)
        {
            case GameCommand.R_BUYBACK_OTHERLIST:
                getView().SetData(body as List<object>);
				break;
			case GameCommand.UPDATE_MONEY:
				getView().SetMoney();
				break;
        }
    }
}
