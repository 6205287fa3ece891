/*
 * Routes the magic tower notifications to MagicTowerProxy, which is looked up once and then kept.
 * The body of "sGetWindowInfo" must be a boxed int, and the body of "sSavePeople" must convert to
 * a long.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class MagicTowerCommand : SimpleCommand
{
    private MagicTowerProxy proxy;

    public override void Execute(INotification notification)
    {
        object o = notification.Body;
        string name = notification.Name;
        if (proxy == null)
        { 
            proxy = Facade.RetrieveProxy(MagicTowerProxy.NAME) as MagicTowerProxy; 
        }
        switch (name)
        {
            case "sGetWindowInfo":
                proxy.sGetWindowInfo((int)o);
                break;
            case "sFuBenTeam":
                proxy.sGetFubenTeam();
                break;
            case "sSavePeople":
                proxy.sSavePeople(System.Convert.ToInt64(o));
                break;
        }
    }
}
