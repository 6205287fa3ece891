/*
 * Connects MagicTowerWindow to the "rGetWindowInfo" notification, which MagicTowerProxy sends
 * after building a TowerVO. The mediator then passes that TowerVO straight to the window's
 * SetData.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Proto;

public class MagicTowerMediator : Mediator
{
    public new const string NAME = "MagicTowerMediator";
    public MagicTowerMediator(object viewComponent)
        : base(NAME, viewComponent)
    {

    }
    public MagicTowerWindow getView()
    {
        return ViewComponent as MagicTowerWindow;
    }
    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("rGetWindowInfo");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object data = notification.Body;

        switch (name)
        {
            case "rGetWindowInfo":
                getView().SetData(data as TowerVO);
                break;
        }
    }
}
