/*
 * Mediator for a LuckySpinWindow that registers no notification interests and handles none.
 * getView returns the view component cast to LuckySpinWindow, or null if it is another type.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class LuckySpinMediator : Mediator
{
    public new const string NAME = "LuckySpinMediator";

    public LuckySpinMediator(object viewComponent)
        : base(NAME, viewComponent)
    {

    }

    public LuckySpinWindow getView()
    {
        return (this.ViewComponent as LuckySpinWindow);
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> arr = new List<string>();
        return arr;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object data = notification.Body;

    }
}
