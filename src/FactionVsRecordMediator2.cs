using System.Collections.Generic;
using UnityEngine;
using LZ4;
using Proto;
using AssemblyCSharp;

/// <summary>
/// Handles the guild record under its own name, so it can be registered alongside
/// FactionVsRecordMediator; it feeds the same window type.
/// </summary>
public class FactionVsRecordMediator2 : PureMVC.Patterns.Mediator
{
    public new const string NAME = "FactionVsRecordMediator2";

    public FactionVsRecordMediator2(object viewComponent) : base(NAME, viewComponent) { }

    public FactionVsRecordWindow view
    {
        get { return ViewComponent as FactionVsRecordWindow; }
    }
    override public IList<string> ListNotificationInterests()
    {
        List<string> l = new List<string>();
        l.Add("rFactionMyRecord");
        return l;
    }

    override public void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        string notiName = notification.Name;
        object notiBody = notification.Body;

        switch (notiName)
        {
            case "rFactionMyRecord":
                view.setData(notiBody as Proto50401709);
                break;
        }
    }
}
