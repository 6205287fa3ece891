/*
 * Routes love-gift notifications to LoveGiftProxy: "sLoveGiftInfo" requests the gift info and
 * "sDrawLoveGift" claims the gift, with the proxy fetched from the facade on first use and then
 * cached.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;


	internal class LoveGiftCommand : SimpleCommand
	{
		private LoveGiftProxy proxy;
		public override void Execute(PureMVC.Interfaces.INotification notification)
		{
			base.Execute(notification);
			string type = notification.Name;
			object data = notification.Body;

			if (proxy == null) { proxy = Facade.RetrieveProxy(LoveGiftProxy.NAME) as LoveGiftProxy; }
			
			switch (type)
			{
			
			case "sLoveGiftInfo":
				proxy.sLoveGiftInfo();
				break;
			case "sDrawLoveGift":
				proxy.sDrawLoveGift();
				break;

			}
		}
	}
