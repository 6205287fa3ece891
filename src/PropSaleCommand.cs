/*
 * Routes sale requests from the views to PropSaleProxy by notification name. sBuyThings passes a
 * purchase request, sSelectPage a page id whose body must be a boxed long, and s_Open_PropSale an
 * open request. Any other name does nothing.
 */
using PureMVC.Interfaces;
using Proto;

public class PropSaleCommand : PureMVC.Patterns.SimpleCommand
{	
	private PropSaleProxy proxy;

	public PropSaleCommand()
	{
		proxy = Facade.RetrieveProxy(PropSaleProxy.NAME) as PropSaleProxy;
	}

	public override void Execute(INotification notification)
	{
		object data = notification.Body;
		string name = notification.Name;

		switch(name)
		{
		case "sBuyThings":
			proxy.sBuyThings(data as Proto.Proto11403703);
			break;
		case "sSelectPage":
			proxy.sSelectPage( (long)data );
			break;
		case "s_Open_PropSale":
			proxy.sOpenPropSale();
			break;
		}
	}
}
