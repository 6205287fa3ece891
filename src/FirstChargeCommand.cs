/*
 * Routes the two first-charge request notifications to the matching FirstChargeProxy calls; the
 * proxy is looked up once when the command is constructed, and other names are ignored.
 */
using UnityEngine;

public class FirstChargeCommand : PureMVC.Patterns.SimpleCommand {

    private FirstChargeProxy proxy;
    public FirstChargeCommand()
    {
        proxy = Facade.RetrieveProxy(FirstChargeProxy.NAME) as FirstChargeProxy;
    }
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        object data = notification.Body;
        string name = notification.Name;
        switch (name)
        {
            case "sGetChargeInfo":
                proxy.sGetChargeInfo();
                break;
            case "sGetChargeAward":
                proxy.sGetChargeAward();
                break;
        }
    }
}
