///===============================================================
/// <summary>
/// 法器相关的command
/// </summary>
///===============================================================

using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

public class InstrumentCommand : SimpleCommand
{
	/// <summary>
	/// The proxy is looked up by name on the first Execute and cached for later notifications.
	/// </summary>
	private InstrumentProxy proxy;
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		string name = notification.Name;
		object body = notification.Body;

		if (proxy == null) 
		{
			proxy = Facade.RetrieveProxy(InstrumentProxy.NAME) as InstrumentProxy;
		}

		// Routing is by notification name. The body is passed unchanged to the proxy for smelt,
		// seal, wear and show-new; the info request needs none, and other names are ignored.
		switch (name)
		{
		case GameCommand.S_INSTRUMENT_INFO:
			proxy.sInstrumentInfo();
			break;
				
		case GameCommand.S_INSTRUMENT_SMELT:
			//锻造法器部件
			proxy.sInstrumentSmelt(body);
			break;

		case GameCommand.S_INSTRUMENT_SEAL:
			//镶嵌或替换部件
			proxy.sInstrumentSeal(body);
			break;
			
		case GameCommand.S_INSTRUMENT_WEAR:
			//穿戴法器
			proxy.sInstrumentWear(body);
			break;
			
		case GameCommand.SHOW_INSTRUMENT_NEW:
			//显示新获得的法器
			proxy.showNewInstrument(body);
			break;
		}
	}
}
