/*
 * Handles the "sEnterRebateInfo" notification by forwarding it to RebateProxy, which it looks up
 * on first use and then keeps.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using UnityEngine;

public class RebateCommand : SimpleCommand
{
    private RebateProxy proxy;

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        String type = notification.Name;
        object body = notification.Body;
        if (proxy == null)
        {
            // Looked up once and cached for later notifications.
            proxy = Facade.RetrieveProxy(RebateProxy.NAME) as RebateProxy;
        }

        // Notifications with any other name are ignored.
        switch (type)
        {
            case "sEnterRebateInfo":
                proxy.sEnterRebateInfo();
                break;
        }
    }
}
