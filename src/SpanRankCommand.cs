/*
 * Routes span-rank notifications to SpanRankProxy: the proxy is looked up once and cached, then
 * sSpanRankInfo forwards the body and sSpanActivityInfo calls its handler without it.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

class SpanRankCommand : SimpleCommand
{
    private SpanRankProxy proxy;

    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        string type = notification.Name;
        object obj = notification.Body;
        if (proxy == null)
        {
            proxy = Facade.RetrieveProxy(SpanRankProxy.NAME) as SpanRankProxy;
        }
        switch (type)
        {
            case "sSpanRankInfo":
                proxy.sSpanRankInfo(obj);
                break;
            case "sSpanActivityInfo":
                proxy.sSpanActivityInfo();
                break;
        }
    }
}
