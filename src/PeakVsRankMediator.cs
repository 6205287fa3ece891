/*
 * Connects the worth-ranking window to the PureMVC facade. It listens for rPeakWorthRank alone and
 * passes the body, cast to List<ProtoTravPeakWorth>, to PeakVsRankWindow.setData, which reads its
 * Count, so a body of another type gives null there.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class PeakVsRankMediator : Mediator
{
    public new const string NAME = "PeakVsRankMediator";
    public PeakVsRankMediator(object viewComponent):base(NAME, viewComponent)
	{
	}
    public PeakVsRankWindow view
    {
        get
        {
            return ViewComponent as PeakVsRankWindow;
        }
    }
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("rPeakWorthRank");
        return list;
    }
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object obj = notification.Body;
        switch (name)
        {
            case "rPeakWorthRank":
                view.setData(obj as List<ProtoTravPeakWorth>);
			    break;

        }
    }
}
