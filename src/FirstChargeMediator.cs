/*
 * Passes first-charge notifications on to a FirstChargeWindow view: charge info goes to SetData,
 * an award reply to rGetAward and a gold update to updateGold. Names are compared exactly, so the
 * award reply must arrive as "RGetChargeAward" with a capital R.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class FirstChargeMediator : PureMVC.Patterns.Mediator {
    public const string NAME = "FirstChargeMediator";
    public FirstChargeMediator(object viewComponent)
        : base(FirstChargeMediator.NAME, viewComponent)
    {

    }

    public FirstChargeWindow getView()
    {
        // Yields null if the view component is not a FirstChargeWindow.
        return ViewComponent as FirstChargeWindow;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("rGetChargeInfo");
        list.Add("RGetChargeAward");
        list.Add("ChargeStatue");
        list.Add("HasChargeAward");
        list.Add("updateGold");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object data = notification.Body;

        switch (name)
        {
            case "rGetChargeInfo":
                getView().SetData(data);
                break;
            case "RGetChargeAward":
                getView().rGetAward();
                break;
            case "updateGold":
                getView().updateGold();
                break;
        }
    }
}
