/*
 * Passes span-rank server replies to SpanRankWindow: rSpanRankInfo delivers a Proto50100041 to
 * setPage, and rSpanActivityInfo delivers a Proto50100042 to setActData.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Proto;
using Net;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class SpanRankMediator : Mediator
{
    public const String NAME = "SpanRankMediator";

    public SpanRankMediator(System.Object viewComponent)
        : base(NAME, viewComponent)
    {

    }

    public SpanRankWindow view
    {
        get
        {
            // Casts with as, so a view component of any other type yields null.
            return (ViewComponent as SpanRankWindow);
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> result = new List<string>();
        result.Add("rSpanRankInfo");
        result.Add("rSpanActivityInfo");
        return result;
    }

    public override void HandleNotification(INotification notification)
    {
        string type = notification.Name;
        object obj = notification.Body;
        switch (type)
        {
            case "rSpanRankInfo":
                // A body of the wrong type reaches the window method as null, because of the as
                // cast.
                view.setPage(obj as Proto50100041);
                break;
            case "rSpanActivityInfo":
                view.setActData(obj as Proto50100042);
                break;
        }
    }
}
