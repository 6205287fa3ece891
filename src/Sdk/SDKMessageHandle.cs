/// <summary>The platform's messages to SDKInterface.OnMessage: a name and its values, space-separated.</summary>
public static class SDKMessageHandle
{
	public static void HandleMessage(string msg)
	{
		string[] a = msg.Split(' ');
		switch (a[0])
		{
		case "login":
			ServerConfig.userID = a.Length > 1 ? a[1] : null;
			break;
		case "logout":
			ServerConfig.userID = null;
			break;
		case "pay":
			// Paid: the gold shown is refreshed; the gold itself comes from the server.
			if (a.Length > 1 && a[1] == "1") AppFacade.getInstance().SendNotification(GameCommand.UPDATE_MONEY);
			break;
		}
	}
}
