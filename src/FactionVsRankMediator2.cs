/*
 * Passes each rFactionScoreRank reply to FactionVsRankWindow2.setData as a Proto50401707. Its NAME
 * differs from FactionVsRankMediator's, so both can be registered at once, and the window removes
 * it by MediatorName on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using LZ4;
using Proto;
using AssemblyCSharp;
public class FactionVsRankMediator2 : PureMVC.Patterns.Mediator
{
    public new const string NAME = "FactionVsRankMediator2";

    public FactionVsRankMediator2(object viewComponent) : base(NAME, viewComponent) { }

    public FactionVsRankWindow2 view
    {
        get { return ViewComponent as FactionVsRankWindow2; }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> l = new List<string>();
        l.Add("rFactionScoreRank");
        return l;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        string notiName = notification.Name;
        object notiBody = notification.Body;

        switch (notiName)
        {
            case "rFactionScoreRank":
                view.setData(notiBody as Proto50401707);
                break;

        }
    }
}
