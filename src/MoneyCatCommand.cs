/// <summary>
/// Routes money-cat notifications to MoneyCatProxy, which is fetched from the facade on the first
/// Execute and then cached. sMoneyCatConvert needs an int body or the cast throws; unknown names
/// are ignored.
/// </summary>
public class MoneyCatCommand : PureMVC.Patterns.SimpleCommand
{
    private MoneyCatProxy proxy;

    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        base.Execute(notification);
        string name = notification.Name;
        object data = notification.Body;

        if (proxy == null) { proxy = base.Facade.RetrieveProxy(MoneyCatProxy.NAME) as MoneyCatProxy; }

        switch (name)
        {
            case "sMoneyCatInfo": proxy.sGetMoneyCatActivityInfo(); break; //获取招财猫信息
            case "sMoneyCatConvert": proxy.sMoneyCatConvert((int)data); break; //招财兑换
            case "sMoneyCatSlot": proxy.sMoneyCatSlot(); break;

        }

    }
}
