/*
 * Forwards the body of the "sPushFrienResult" notification, as a Proto10100158, to the proxy's
 * sendRecomFriendResult.
 */
using AssemblyCSharp;
using PureMVC.Interfaces;
using PureMVC.Patterns;
namespace  AssemblyCSharp
{
	public class RecomFriendCommand:SimpleCommand
	{
		private RecomFriendProxy proxy;
		public override void Execute (INotification notification)
		{
			base.Execute (notification);
			string nowname = notification.Name;
			object nowbody = notification.Body;
			// The proxy is looked up from the facade on first use and then cached for later calls.
			if (this.proxy == null) {
				this.proxy = this.Facade.RetrieveProxy(RecomFriendProxy.NAME) as RecomFriendProxy;
			
			}
			switch (nowname) {
			case "sPushFrienResult":
				this.proxy.sendRecomFriendResult(nowbody as Proto.Proto10100158);
				break;
			}


		}
	}
}
