/*
 * Routes the r* notifications to the red packet window it wraps. ListNotificationInterests names
 * the five it handles, and HandleNotification passes each body to the matching window method.
 * rNatchRedEnvelope and rRedEnvelopeDetail both go to setResultData, which tells them apart by
 * body type.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Proto;

public class RedEnvelopeMediator : Mediator
{
    /// <summary>
    /// Hides the base NAME. The constructor passes this value as MediatorName, which the window's
    /// destroy uses to remove the mediator.
    /// </summary>
    public new const string NAME = "RedEnvelopeMediator";

    public RedEnvelopeMediator(object viewComponent)
        : base(RedEnvelopeMediator.NAME, viewComponent)
    {

    }

    public RedEnvelopWindow getView()
    {
        // The as cast returns null for any other view component type.
        return ViewComponent as RedEnvelopWindow;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list_non = new List<string>();
        list_non.Add("rOpenRedEnvelope");
        list_non.Add("rOpenRedEnvelopeRecord");
        list_non.Add("rNatchRedEnvelope");
        list_non.Add("rRedEnvelopeDetail");
        list_non.Add("rRedEnvelopeStateChange");
        return list_non;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object data = notification.Body;

        switch (name)
        {
            case "rOpenRedEnvelope":
                getView().setData(data as Proto50100081);
                break;

            case "rNatchRedEnvelope":
                getView().setResultData(data);
                break;

            case "rOpenRedEnvelopeRecord":
                getView().setRecordData(data as Proto50100083);
                break;

            case "rRedEnvelopeDetail":
                getView().setResultData(data);
                break;

            case "rRedEnvelopeStateChange":
                getView().StateChange(data as Proto80100081);
                break;
        }
    }
}
