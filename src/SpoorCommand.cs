/*
 * Routes spoor request notifications to SpoorProxy, unboxing each body to the type the proxy
 * method takes; names not listed are ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;


internal class SpoorCommand : SimpleCommand {

    SpoorProxy proxy;

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        string name = notification.Name;
        object body = notification.Body;

        // The proxy is looked up once and then cached on this command instance.
        if (proxy == null)
        {
            proxy = Facade.RetrieveProxy(SpoorProxy.NAME) as SpoorProxy;
        }
        switch (name)
        {
            case "sUpgradeSpoor":
                proxy.sUpgradeSpoor((bool)body);
                break;
            case "sWearSpoor":
                proxy.sWearSpoor((int)body);
                break;
            case "sSetSpoorIllusion":
                proxy.sSetSpoorIllusion((int)body);
                break;
            case "sSpoorInfo":
                proxy.sSpoorInfo();
                break;
            case "sSpoorIllusionInfo":
                proxy.sSpoorIllusionInfo();
                break;
        }
    }
}
