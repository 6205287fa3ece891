/*
 * Routes the fight soul request notifications to FightSoulProxy, fetching the proxy from the
 * facade on first use and caching it.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using cmd;
using Proto;

class FightSoulCommand : SimpleCommand{

	FightSoulProxy proxy;
	
	public override void Execute(INotification notification){
		base.Execute (notification);
		string name = notification.Name;
		object body = notification.Body;
		if (proxy == null) {
			proxy = Facade.RetrieveProxy(FightSoulProxy.NAME) as FightSoulProxy;
		}
		switch (name) {
		case "sFightSoulInfo":
			proxy.sFightSoulInfo();
			break;
		case "sFightSoulRefine":
			proxy.sFightSoulRefine(body);
			break;
		// The body must be a boxed int, otherwise the unboxing cast throws.
		case "sFightSoulUpgrade":
			proxy.sFightSoulUpgrade((int)body);
			break;
		// Any other notification name is ignored.
		default:
			break;
		}
	}
}
