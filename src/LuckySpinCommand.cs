/*
 * Routes spin notifications to LuckySpinProxy, looked up from the facade on first use.
 * "sGetSpinInfo" needs an int window type, "sLottery" needs a Proto10101802, and other names are
 * ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class LuckySpinCommand : SimpleCommand
{
    private LuckySpinProxy proxy;

    public override void Execute(INotification notification)
    {
        object data = notification.Body;
        string name = notification.Name;

        if (proxy == null)
        {
            proxy = (this.Facade.RetrieveProxy(LuckySpinProxy.NAME)) as LuckySpinProxy;
        }

        switch (name)
        {
            case "sGetSpinInfo":
                proxy.sGetInfo((int)data);
                break;
            case "sLottery":
                proxy.sLottery((Proto.Proto10101802)data);
                break;
            case "sCloseSpinWindow":
                proxy.sCloseWindow();
                break;
        }
    }
}
