/*
 * Connects the team request window to the PureMVC facade. It listens for rPeakRequestList alone
 * and passes the body, cast to Proto50101505, to PeakVsRequestWindow.setData. The as cast gives
 * null when the body is of another type.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class PeakVsRequestMediator : Mediator
{
    public new const string NAME = "PeakVsRequestMediator";
    public PeakVsRequestMediator(object viewComponent):base(NAME, viewComponent)
	{
	}
    public PeakVsRequestWindow view
    {
        get
        {
            return ViewComponent as PeakVsRequestWindow;
        }
    }
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("rPeakRequestList");
        return list;
    }
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object obj = notification.Body;
        switch (name)
        {
            case "rPeakRequestList":
                view.setData(obj as Proto50101505);
			    break;

        }
    }
}
