/*
 * Connects RebateWindow to the rebate notifications and passes the entry data on to the window.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class RebateMediator : Mediator
{
    public new const string NAME = "RebateMediator";

    public RebateMediator(object viewComponent)
        : base(NAME, viewComponent)
    {
    }
    public RebateWindow GetView()
    {
        // Null when the view component is not a RebateWindow.
        return ViewComponent as RebateWindow;
    }
   
    public override IList<string> ListNotificationInterests()
    {
        List<string> arr = new List<string>();
        arr.Add("rEnterRebateInfo");
        arr.Add("rRebateStatusInfo");
        return arr;
    }

    public override void HandleNotification(INotification notification)
    {
        String type = notification.Name;
        System.Object body = notification.Body;
        switch (type)
        {
            case "rEnterRebateInfo":
                // The body is cast to PActTypeItem and handed to the window, which fills its
                // labels from it.
                GetView().SetEnterRebateInfo(body as Proto.PActTypeItem);
                break;
            case "rRebateStatusInfo":
                // Received, but no action is taken on it.
                break;
        }
    }
}
