/*
 * Connects the my-bets window to the PureMVC facade: it listens for rPeakMyBidInfo alone and hands
 * the body to PeakVsMyBidWindow.setData. The body must be a List<ProtoTravelPeakBet>, since the as
 * cast yields null otherwise and setData reads its Count.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class PeakVsMyBidMediator : Mediator
{
    public new const string NAME = "PeakVsMyBidMediator";
    public PeakVsMyBidMediator(object viewComponent):base(NAME, viewComponent)
	{
	}
    public PeakVsMyBidWindow view
    {
        get
        {
            return ViewComponent as PeakVsMyBidWindow;
        }
    }
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("rPeakMyBidInfo");
        return list;
    }
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object obj = notification.Body;
        switch (name)
        {
            case "rPeakMyBidInfo":
                view.setData(obj as List<ProtoTravelPeakBet>);
			    break;

        }
    }
}
