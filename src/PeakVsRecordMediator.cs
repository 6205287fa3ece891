/*
 * Connects the record window to the PureMVC facade. It listens for rPeakMyRecord alone and passes
 * the body, cast to Proto50101520, to PeakVsRecordWindow.setData, which reads its
 * military_exploits_list, so a body of another type gives null there.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class PeakVsRecordMediator : Mediator
{
    public new const string NAME = "PeakVsRecordMediator";
    public PeakVsRecordMediator(object viewComponent):base(NAME, viewComponent)
	{
	}
    public PeakVsRecordWindow view
    {
        get
        {
            return ViewComponent as PeakVsRecordWindow;
        }
    }
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("rPeakMyRecord");
        return list;
    }
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object obj = notification.Body;
        switch (name)
        {
            case "rPeakMyRecord":
                view.setData(obj as Proto50101520);
			    break;

        }
    }
}
