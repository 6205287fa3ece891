/*
 * Routes other-player notifications to OtherPlayerInforProxy, which is cached after first use:
 * "sGetOtherInfo" requests the player's info, and "sOtherPetMountInfo" passes its body to
 * sOtherPetInfo.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Proto;


public class otherPlayerInfoCommand : SimpleCommand
{
	private OtherPlayerInforProxy proxy;
	override public void Execute(INotification notification)
	{
		object data = notification.Body;
		string name = notification.Name;

		if (proxy == null)
		{
			proxy = Facade.RetrieveProxy(OtherPlayerInforProxy.NAME) as OtherPlayerInforProxy;
		}

		switch (name)
		{
		case "sGetOtherInfo":
			proxy.sOtherInfo();
			break;
		case "sOtherPetMountInfo":
			proxy.sOtherPetInfo(data);
			break;
		}
		
	}
}
