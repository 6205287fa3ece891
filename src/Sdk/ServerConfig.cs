using System;
using System.Collections.Generic;

/// <summary>
/// The server in use (sign, market, id, name), the center server that takes pay callbacks and the channel,
/// from config/serverConfig.json; the account fields are filled by the platform's sign-in.
/// </summary>
public static class ServerConfig
{
	public static string sign, serverName, center_server;
	public static int market, serverId;
	public static SDKPlatformType platform;
	public static string userID, Uid, UserName, IMEI, Jh_token, Jh_uid;

	static ServerConfig()
	{
		Dictionary<string, object> cfg = ConfigManager.getInstance().getMiniJson("serverConfig") as Dictionary<string, object>;
		sign = (string)cfg["sign"];
		market = Convert.ToInt32(cfg["market"]);
		serverId = Convert.ToInt32(cfg["serverId"]);
		serverName = (string)cfg["serverName"];
		center_server = (string)cfg["center_server"];
		platform = (SDKPlatformType)Enum.Parse(typeof(SDKPlatformType), (string)cfg["platform"]);
	}
}
