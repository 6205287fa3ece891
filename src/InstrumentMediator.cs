/*
 * Connects PureMVC notifications to InstrumentWindow. It listens only for R_INSTRUMENT_INFO and
 * hands the body, cast to List<object>, to the window's setData.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

public class InstrumentMediator : Mediator
{
    /// <summary>
    /// "new" hides the base NAME; this value is the key the mediator is registered under.
    /// </summary>
    public new const string NAME = "InstrumentMediator";
    
    public InstrumentMediator(Object viewComponent)
            : base(InstrumentMediator.NAME, viewComponent)
    {
    }

    public InstrumentWindow getView()
    {
        return (ViewComponent as InstrumentWindow);
    }

    public override IList<string> ListNotificationInterests()
    {
        List<String> list = new List<String>();
        list.Add(GameCommand.R_INSTRUMENT_INFO);
        return list;
    }

    override public void HandleNotification(INotification notification)
    {
        String name = notification.Name;
        Object body = notification.Body;
        switch (name)
        {
            case GameCommand.R_INSTRUMENT_INFO:
                getView().setData(body as List<object>);
                break;
        }

    }

}
