/*
 * Bridges the game to a native Android SDK layer. A single persistent SDKInterface component is
 * created once, and every outbound request ends in CallSDKInterface, which invokes a named method
 * on the current Unity Android activity with an optional argument. Payments start in Pay(int): it
 * converts gold to money and builds a space-separated parameter string whose layout depends on
 * SDKPlatform.CUR_PLATFORM, while a few platforms first fetch an order id over HTTP and finish in
 * loadServerComplete. Player and level updates are assembled from RoleData and ServerConfig, and
 * inbound calls arrive as public string methods that set static flags or send notifications. A
 * server sign can be written to server.data before paying, read back when reporting to the PHP
 * endpoint, and deleted once that request completes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using System.IO;
using MiniJSON;
// 不同平台SDK接口类, 与java空间SDKInterface.class交互
public class SDKInterface : MonoBehaviour {
	/// <summary>
	/// Gold-per-money ratio. Pay divides goldNum by it with integer division, so 105 gold gives
	/// money 10 and the remainder is dropped. Some payment strings also send it as a field, and
	/// FixedUpdate reuses it as its key cooldown length.
	/// </summary>
	private const int EXCHANGE_RATE = 10;	// 玩家游戏币兑换比例

	/// <summary>
	/// Set only by Create. Until then Instance returns null, so no instance method can be reached
	/// through it.
	/// </summary>
	private static SDKInterface instance;
	// 创建SDK Interface 实例
	public static void Create () {
		// Only the first call does anything; later calls return without re-initialising the SDK or
		// re-reading the config.
		if (instance == null) {
			GameObject obj = new GameObject("SDKInterface");
			// Keeps this single object alive across scene loads, so the static instance does not
			// end up pointing at a destroyed component.
			DontDestroyOnLoad(obj);
			instance = obj.AddComponent<SDKInterface>();
			// The native Init call runs before the config is read, so it cannot depend on
			// sdkConfigVersion or IsDontNeedEffect.
			Init();

			TextAsset textAsset = Resources.Load<TextAsset>("loading/sdkConfig");
			if (textAsset == null || textAsset.text == null) {
				Print("未读取到sdkConfig配置文件");
				// A missing config sets IsDontNeedEffect to false, overriding its default of true.
				IsDontNeedEffect = false;
			} else {
				string[] sdkConfig = textAsset.text.Split(' ');
				if (sdkConfig.Length > 4) sdkConfigVersion = sdkConfig[4];
				if (sdkConfig.Length > 5) IsDontNeedEffect = bool.Parse(sdkConfig[5]);
				Print("IsDontNeedEffect=" + IsDontNeedEffect);
			}
		}
	}

	public static SDKInterface Instance {
		get {
			return instance;
		}
	}

    /// <summary>
    /// When true, the next UpdatePlayerInfo also calls CreateRole, which clears it again.
    /// </summary>
    public static bool IsCreateRole = false;
    /// <summary>
    /// In this class, IsYYBLogin, IsNeedLoginOut, IsNeedSwitchUser and IsNeedShowCenter are written
    /// only by the Check methods at the end, from native callback strings.
    /// </summary>
    public static bool IsYYBLogin = false;
    public static bool IsNeedLoginOut = false;
    public static bool IsNeedSwitchUser = false;
    public static bool IsNeedShowCenter = false;
    public static bool IsDontNeedEffect = true;
    public static string sdkConfigVersion;
    /// <summary>
    /// Unix time taken once, when the class is first initialised, not per role. UpdatePlayerInfo
    /// and one Pay layout send this same value.
    /// </summary>
    public static string CreateRoleTime = TimeTransform.GetUnix ();
    /// <summary>
    /// True when the current ServerConfig.market appears in appStorePayRate; each read does a
    /// linear List.Contains lookup.
    /// </summary>
    public static bool IsAppStoreRate { 
		get{
			if (appStorePayRate.Contains (ServerConfig.market)) {
				return true;
			}
			return false;
		}
	}
	private static List<int> appStorePayRate = new List<int> ()
	{ 1520001,1520002,1520003,2440001,2900001,2900002,2960001,2980001,3000001,3020001,1460001,1300001,1300002,1480001,1480002,1520001,1520002,1520003,1640001,0,2080002,1900005,2140001,2140002,2140003,1680001,1660001,1580001,1740001,1800001,1880001,1900001,1860001,1920001,1900002,1900003,1900004,2040001,2100001,1440001,2100004,2220001,1280002,1440012,360001,2380001,2400001,2420001 };

    // 角色openId
    public static string openId = "";
    /// <summary>
    /// Overwritten by every Pay call. It holds goldNum / EXCHANGE_RATE and is the base for all
    /// money fields sent below.
    /// </summary>
    private int money;
	// 角色充值
	public void Pay(int goldNum, int waresid = 0) {
		Debug.Log ("pay 调用");
		money = goldNum / EXCHANGE_RATE;	// 与角色说定--10个元宝对应1元
		RoleData roleData = RolePlayer.getInstance().roleData;

		// 获取当前服务器标记
		string serverFlag = ServerConfig.sign + "|" + ServerConfig.market;

		// Base callback URL. The order-id cases append a platform tag and query to it, and one
		// case passes it straight to the native Pay.
		string payType = "http://" + ServerConfig.center_server + "/hhsy/api/pay_callback.php?r=";
		string factionName = LanUtil.getValue("100211");

		string roleName = roleData.factionVo.name;
		// A vipType above zero maps to its last two digits plus one, so 203 gives 4 and 100 gives
		// 1; zero or negative gives 0.
		int vipLevel = roleData.vipType > 0 ? roleData.vipType % 100 + 1 : 0;
		// A null or empty faction name is replaced by a localized fallback for the layouts that
		// send roleName.
		if (roleName == null || roleName == "") roleName=LanUtil.getValue ("105310");

		string serverName = ServerConfig.serverName;
		// A name with spaces keeps its first two words joined by a hyphen, so 'S1 North Gate'
		// becomes 'S1-North' and any further words are dropped.
		if (serverName.Split (' ').Length > 1) {
			serverName = ServerConfig.serverName.Split (' ') [0] + "-" + ServerConfig.serverName.Split (' ') [1];
		}

		// Each case builds its own space-separated argument for the native Pay, with its own field
		// order and units. A platform with no case sends nothing. serverFlag is 'sign|market' in
		// most layouts.
		switch (SDKPlatform.CUR_PLATFORM) {
		case SDKPlatformType.yijie:
			payType = payType + "1sdk";
			Pay (string.Format ("{0} {1} {2} {3}", money, factionName, ServerConfig.sign, payType));
			break;
		case SDKPlatformType.uc:
			Pay (money + " " + " " + roleData.roleId + " " + " " + roleData.nickname + " " + " " + roleData.lvl + " " + " " + serverFlag);
			Print ("UC支付参数=" + money + " " + " " + roleData.roleId + " " + " " + roleData.nickname + " " + " " + roleData.lvl + " " + " " + serverFlag);
			break;
		case SDKPlatformType.huawei:
			Pay (money + " 元宝 可购买游戏中道具 " + roleData.roleId + "|" + serverFlag);
			Print ("华为支付参数=" + money + " 元宝 可购买游戏中道具 " + roleData.roleId + "|" + serverFlag);
			break;
		case SDKPlatformType.Vivo:
			// This branch does not pay directly. It appends the push query and extension to the
			// callback URL, then GetOrderId fetches an order that loadServerComplete completes.
			// ServerConfig.userID must contain '_', or the [1] index throws.
			payType = payType + string.Format ("vivo&type=PUSH&money={0}&ext={1}", money, serverFlag + "|" + ServerConfig.userID.Split ('_') [1]);   //type:post(默认支付方式) push(跳转vivo服务端支付) roleID:vivo会员/playerID
			GetOrderId ("元宝 可购买游戏中道具 " + money + " " + roleData.vipType + " " + roleData.lvl + " " + roleName + " " + roleData.roleId + " " + roleData.nickname + " " + serverName, payType);
			break;
		case SDKPlatformType.baidu:
			Pay (factionName + " " + money + " " + serverFlag);
			break;
		case SDKPlatformType.ljapp:
			// Here the amount is money times 100, so 300 gold sends 3000, followed by the raw gold
			// count.
			Pay ((money) * 100 + " 元宝 " + goldNum + " " + serverFlag);
			break;
		case SDKPlatformType.syg:
			Pay (money + " " + serverFlag);
			break;
		case SDKPlatformType.TanWan:
			// Appending DateTime.Now.Ticks makes the extension field differ between calls made at
			// different moments.
			Pay ((money) * 100 + " " + serverFlag + "|" + DateTime.Now.Ticks+" "+ServerConfig.serverId);
			break;
		case SDKPlatformType.LeWan:
			Pay(roleData.nickname + " " + ServerConfig.serverId + " " + serverFlag + "|" + roleData.roleId + " " + money + " " +goldNum+" 207000010");
			// Storing the current sign before the native call lets serverSign read it back later
			// in SendMsgToPhp.
			writeServerSignToLog();
			break;
		case SDKPlatformType.mi:
			Pay (money + " " + roleData.moneyData.gold + " " + roleData.vipType + " " + roleData.lvl + " " + roleName + " " + roleData.nickname + " " + roleData.roleId + " " + ServerConfig.serverId + " " + serverFlag);
			Print ("小米支付参数=" + money + " " + roleData.moneyData.gold + " " + roleData.vipType + " " + roleData.lvl + " " + roleName + " " + roleData.nickname + " " + roleData.roleId + " " + ServerConfig.serverId + " " + serverFlag);
			break;
		case SDKPlatformType.qihoo:
			Pay (money + " " +  EXCHANGE_RATE + " " + factionName + " " + "207000010" + " " + "灵域戮仙" + " " + roleData.nickname + " " + roleData.roleId + " " + serverFlag);
			Print ("360支付参数=" + money + " " + EXCHANGE_RATE + " " + factionName + " " + "207000010" + " " + "灵域戮仙" + " " + roleData.nickname + " " + roleData.roleId + " " + serverFlag);
			break;
		case SDKPlatformType.YSDK:
			Pay (goldNum + " 207000010 " + serverFlag + "|" + DateTime.Now.Ticks+" "+money);
			// Same server.data write as the earlier case; SendMsgToPhp reads it and SendComplete
			// clears it.
			writeServerSignToLog();
			break;
		case SDKPlatformType.OPPO:
			Pay (serverFlag + " " + money + " " + goldNum + "元宝 元宝");
			break;
		case SDKPlatformType.mumayi:
			Pay (ServerConfig.serverId + " " + roleData.nickname + " " + roleData.lvl + " 元宝 " + money + " " + serverFlag);
			break;
		case SDKPlatformType.WeiUU:
			// Name fields are URL-encoded for the query, while the text handed to GetOrderId
			// carries them unencoded; that text is later joined with the returned orderID.
			payType = payType + string.Format ("wyhui&getOrderId=1&userID={0}&productID={1}&productName={2}&productDesc={3}&money={4}&extension={5}", openId, "207000010", DataUtils.UrlEncode (factionName), DataUtils.UrlEncode (goldNum + factionName), money, serverFlag + "|" + DateTime.Now.Ticks);
			GetOrderId ("207000010 " + factionName + " " + goldNum + factionName + " " + money + " " + serverFlag + "|" + DateTime.Now.Ticks, payType);
			break;
		case SDKPlatformType.youai:
		case SDKPlatformType.youaijh:
			Pay (money + " " + ServerConfig.serverId + " " + serverName + " " + roleData.roleId + " " + roleData.nickname + " " + roleData.lvl + " 207000010 " + factionName +" 可以购买的元宝 "+ EXCHANGE_RATE+" " +serverFlag);
			break;
		case SDKPlatformType.lying:
			// One of the two layouts that forward waresid.
			Pay (serverFlag + "|" + openId + "|" + DateTime.Now.Ticks + " " + money + " " + waresid);
			break;
		case SDKPlatformType.kuaifa:
			Pay (money + " " + serverFlag);
			break;
		case SDKPlatformType.ymfx:
			Pay (money + " " + serverFlag + "|" + ServerConfig.userID+" "+goldNum);
			break;
		case SDKPlatformType.YY:
			Pay ("207000010 " + goldNum+" " + money+" "+ServerConfig.serverId+" "+roleData.roleId+" "+serverFlag);
			break;
		case SDKPlatformType.dkm:
			Pay (goldNum + " " + money + " " + serverFlag + "|" + ServerConfig.userID);
			break;
		case SDKPlatformType.yinhu:
			Pay (serverFlag + " " + money + " " +goldNum);
			break;
		case SDKPlatformType.quick:
			// The last field is the gold-per-money exchange ratio.
			Pay (goldNum+" "+money + " " + serverFlag + " " +EXCHANGE_RATE);
			break;
		case SDKPlatformType.qianqi:
			Pay (money*100 + " " + serverFlag);
			break;
		case SDKPlatformType.yuwan:
			Pay ("207000010 " + money*100+" "+goldNum+" " + ServerConfig.userID+" "+roleData.roleId+" "+roleData.nickname+" "+roleData.lvl+" "+serverFlag);
			break;
		case SDKPlatformType.haodongand:
		case SDKPlatformType.hdYSDK:
			Pay (money + " " + serverName + " " + roleData.nickname + " " + serverFlag + " " + ServerConfig.userID);
			break;
		case SDKPlatformType.xinyou:
			payType = payType + string.Format ("xinyou&getOrderId=1&ext={0}", serverFlag + "|" + ServerConfig.Uid);
			int version = 0;
			if (!string.IsNullOrEmpty (sdkConfigVersion)) {
				version = Convert.ToInt32 (sdkConfigVersion.Replace (".", ""));
			}
			if (version >= 1150) {
				GetOrderId (money + " " + roleData.lvl, payType);
			} else {
				GetOrderId (money + " " + roleData.lvl + " " + ServerConfig.UserName, payType);
			}
			break;
		case SDKPlatformType.yihuanand:
			// The final field is money times 10, which equals goldNum rounded down to a multiple
			// of 10; 305 gold gives 300.
			Pay (roleData.roleId + " " + roleData.nickname + " " + roleData.lvl + " " + ServerConfig.serverId + " " + money + " " + serverFlag + " " + money * 10);
			break;
		case SDKPlatformType.lewanand:
			Pay (roleData.nickname + " " + ServerConfig.serverId + " " + serverFlag + " " + CreateRoleTime + " " + money + " " + roleData.roleId);
			break;
		case SDKPlatformType.wq9133:
			Pay (ServerConfig.serverId + " " + roleData.roleId + " " + serverFlag + " " + money * 10);
			break;
		case SDKPlatformType.shenhaiand:
			Pay ("207000010 " + roleData.roleId + " " + roleData.nickname + " " + roleData.lvl + " " + ServerConfig.serverId + " " + serverName + " " + money * 100 + " " + serverFlag);
			break;
		case SDKPlatformType.YongShi:
			Pay ("207000010 " + roleData.roleId + " " + money * 100 + " " + ServerConfig.serverId + " " + serverName + " " + roleData.nickname + " " + roleData.lvl + " " + roleData.vipType + " " + serverFlag);
			break;
		case SDKPlatformType.longhun:
			Pay (ServerConfig.serverId + " " + roleData.nickname + " " + roleData.lvl + " " + roleData.roleId + " " + money + " " + serverFlag);
			break;
		case SDKPlatformType.y19:
			// This layout uses 'sign_market' joined by an underscore rather than serverFlag.
			Pay ((money * 100) + " 207000010 " + roleData.vipType + " " + roleData.lvl + " " + roleName + " " + roleData.roleId + " " + roleData.nickname + " " + ServerConfig.serverId + " " + serverName + " " + ServerConfig.sign + "_" + ServerConfig.market);
			break;
		case SDKPlatformType.dianyou:
			Pay ((serverFlag + " " + money));
			break;
		case SDKPlatformType.yunqi:
			Pay ((ServerConfig.serverId + " " + ServerConfig.serverName + " " + roleData.roleId + " " + roleData.nickname + " 207000010 " + money + " " +serverFlag));
			break;
		case SDKPlatformType.lwmi:
			Pay (money + " " + roleData.moneyData.gold + " " + roleData.vipType + " " + roleData.lvl + " " + roleName + " " + roleData.nickname + " " + roleData.roleId + " " + ServerConfig.serverId + " " + serverFlag);
			break;
		case SDKPlatformType.damai:
			Pay (roleData.roleId + " " + money + " " + ServerConfig.serverId+" "+serverFlag);
			break;
		case SDKPlatformType.jiqu:
			Pay ((money + " " + serverFlag));
			break;
		case SDKPlatformType.huowu:
			Pay ("207000010 " + roleData.roleId + " " + roleData.lvl + " " + roleData.nickname + " " + ServerConfig.serverId + " " + serverName + " " + roleData.vipType + " " + money * 100 + " " + serverFlag);
			break;
		case SDKPlatformType.play800:
			// waresid is sent here, and the current unix time is folded into the sign_market
			// field.
			Pay (goldNum + " " + waresid + " " + ServerConfig.sign + "_" + ServerConfig.market + "_" + TimeTransform.GetUnix () + " " + money*100);
			break;
		case SDKPlatformType.paojiao:
			Pay (goldNum + " " + serverFlag + "|" + ServerConfig.IMEI+" "+money+" "+vipLevel);
			break;
		case SDKPlatformType.xingqu:
			Pay (money + " " + serverFlag + " " + ServerConfig.userID);
			break;
		case SDKPlatformType.junhai:
			Pay (serverFlag + " " + roleData.roleId + " " + roleData.nickname + " " + ServerConfig.serverId+" 207000010 "+money*100);
			break;
		case SDKPlatformType.hg6kwan:
			// Like the other Split('_')[1] uses, this needs an underscore in ServerConfig.userID.
			Pay (money + " " + serverFlag + "|" + ServerConfig.userID.Split('_')[1]);
			break;
		case SDKPlatformType.shoumengios:
			Pay (serverFlag + "|"+ServerConfig.IMEI+" "+money);
			break;
		case SDKPlatformType.kuniu:
			Pay (serverFlag + " " + factionName + " " + money);
			break;
		case SDKPlatformType.yunzhongku:
			Pay (money + " " + serverFlag + "|" + ServerConfig.IMEI);
			break;
		case SDKPlatformType.shenqi:
			Pay (money + " " + ServerConfig.sign+"_"+ ServerConfig.market);
			break;
		case SDKPlatformType.xingwan:
			Pay (money + " 207000010 " + serverFlag);
			break;
		case SDKPlatformType.mengwan:
			Pay (money + " " + serverFlag + " " + factionName + " " + roleData.roleId + " " + roleData.nickname);
			break;
		case SDKPlatformType.pywan:
			// This and the cases below send a different fixed code from most earlier layouts. The
			// two right after it send only money and that code.
			Pay (money+" 207000009 "+ServerConfig.sign + " " + ServerConfig.market + " " + ServerConfig.userID.Split ('_') [1]);
			break;
		case SDKPlatformType.jhgoogle:
			Pay (money+" 207000009");
			break;
		case SDKPlatformType.jhstandalone:
			Pay (money + " 207000009");
			break;
		case SDKPlatformType.miyu:
			Pay (money + " 207000009 " + serverFlag + " " + factionName);
			break;
		case SDKPlatformType.huoling:
			Pay (money + " 207000009 " + serverFlag + " " + factionName);
			break;
		case SDKPlatformType.hlty:
			Pay (money + " 207000009 " + serverFlag + " " + factionName);
			break;
		case SDKPlatformType.wanmi:
			Pay (money + " " + factionName + " " + serverFlag + " 207000010 " + goldNum);
			break;
		}
	}

	// 游戏SDK初始化接口
	private static void Init() {
		// Called from Create, which runs it only on its first call.
		CallSDKInterface("Init");
	}

	// 游戏SDK平台登录接口
	public static void Login(string platform = null) {
		CallSDKInterface("Login", platform);
	}

	// 游戏SDK平台退出接口
	public static void LoginOut() {
		CallSDKInterface("LoginOut");
	}

	// 游戏SDK平台显示用户中心
	public static void ShowCenter() {
		CallSDKInterface("ShowCenter");
	}

	// 游戏SDK退出接口
	public static void Exit() {
        // Escape or Home leads here. If no exit popup is open, next-day gifts remain and the scene
        // named 'test' is loaded, the popup is shown instead of leaving; otherwise the native Exit
        // runs.
        if(ExitTipsPopup.instance == null && LoginGiftDataCenter.HasNextDayGifts() && Application.loadedLevelName == "test")        
            ExitTipsPopup.getInstance().show();
        else             
		    CallSDKInterface("Exit");
    }

	public static void ShieldPush( bool isShield ) 
	{
		// bool.ToString sends 'True' or 'False' with a capital first letter.
		CallSDKInterface("ShieldPush", isShield.ToString());
	}

	// 游戏SDK支付接口
	private static void Pay(string param) {
        
		// Overload resolution sends any string argument here rather than to Pay(int, int), which
		// is how the layouts above reach the native Pay.
		CallSDKInterface("Pay", param);
	}
	public static void PopupDialog(string title, string content) {
		CallSDKInterface("PopupDialog", title + " " + content);
	}
	public static void copyToClipboard(string text) {
		CallSDKInterface("setClipboard", text);
	}

	public static void SwitchUser(){
		CallSDKInterface("SwitchUser");
	}

	public static void PaySuccess( ) {
		CallSDKInterface("PaySuccess");
	}
	// 与SDK中继类交互
	private static void CallSDKInterface(string methodName, System.Object param = null) {
		// Each call looks up the current Android activity through UnityPlayer and invokes the
		// named Java method on it. The using blocks release both JNI references afterwards.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				// A null param selects the no-argument Java method. Otherwise the value is passed
				// as one argument, so UpdateLevel sends an int while the other callers send
				// strings.
				if (param == null) jo.Call(methodName);
				else jo.Call(methodName, param);
			}
		}
	}

	//请求订单
	private void GetOrderId(string str, string url) {
		// Role and server details are appended as query parameters with names URL-encoded, and str
		// travels as the request's customParam to loadServerComplete.
		RoleData roleData = RolePlayer.getInstance ().roleData;

		url += string.Format ("&roleID={0}&roleName={1}&serverID={2}&serverName={3}", roleData.roleId, DataUtils.UrlEncode (roleData.nickname),ServerConfig.serverId,DataUtils.UrlEncode(ServerConfig.serverName));
		// On failure loadServerError only logs the URL, so no payment starts.
		LoadManager.getInstance ().LoadJson (url, loadServerComplete, str, loadServerError,null,2);
	}

	//订单数据完成
	private void loadServerComplete(LoadParam param){
		string pay = "";
		// The reply is read as a JSON object, and each case takes its own fields from it.
		Dictionary<string,object> dict = Json.Deserialize(param.text) as Dictionary<string,object>;
		switch (SDKPlatform.CUR_PLATFORM) {
		// Joins orderNumber, accessKey and the text saved by GetOrderId, in that order.
		case SDKPlatformType.Vivo:
			Print(param.text);
            string orderNumber = AssemblyCSharp.JsonUtil.getString(dict,"orderNumber");
            string accessKey = AssemblyCSharp.JsonUtil.getString(dict, "accessKey");
			string str = param.customParam as string;
			pay = orderNumber + " " + accessKey + " " + str;
			break;
		case SDKPlatformType.WeiUU:
			// Any state other than '1' returns before the native Pay. On success the order id is
			// appended after the saved text.
			string state = AssemblyCSharp.JsonUtil.getString(dict,"state");
			Print("state=" + state);
			// 1=成功 0=失败
			if (state == "1") {
                string orderID = AssemblyCSharp.JsonUtil.getString(dict, "data.orderID");
				pay = param.customParam.ToString() +" "+ orderID;
			} else {
				return;
			}
			break;
		case SDKPlatformType.xinyou:
			string order_id = AssemblyCSharp.JsonUtil.getString(dict,"order_id");
			// An empty or missing order_id stops here, so no native Pay is called.
			if (string.IsNullOrEmpty(order_id)) return;
			pay = param.customParam.ToString() + " " + order_id;
			break;
		}
		Print (pay);
		// A platform without a case above reaches this call with pay still empty.
		CallSDKInterface("Pay", pay);
	}

	private void loadServerError(LoadRequest error){
		Print ("请求订单错误--" + error.requestURl);
	}

	//请求充值类型
	private void GetPayType(string url,string info){
		// info rides along as customParam and is appended after the returned status in
		// GetPayTypeComplete.
		LoadManager.getInstance().LoadJson(url,GetPayTypeComplete,info,GetPayTypeError,null,2);
	}

	//Load原生服务器完成返回
	private void GetPayTypeComplete(LoadParam param){
		Dictionary<string, object> data = Json.Deserialize(param.text) as Dictionary<string, object>;
        string status = AssemblyCSharp.JsonUtil.getString(data, "status");
		// Sends the status field, then the saved info, separated by one space, through
		// Pay(string).
		Pay(status + " " + param.customParam);
	}

	//Load参数错误
	private void GetPayTypeError(LoadRequest request){
	}

	/// <summary>
	/// Cooldown counter for FixedUpdate; zero means a key press is accepted.
	/// </summary>
	private int count = 0;
	void FixedUpdate() {
		if (count > 0) {
			// After a press, count climbs 2, 3 … 10 and resets to 0 when it would pass
			// EXCHANGE_RATE. The next ten fixed steps therefore ignore keys, so repeated presses
			// in that window do not call Exit again.
			if ((count = (count + 1)) > EXCHANGE_RATE) count = 0;
		} else {
			if (Input.GetKeyDown(KeyCode.Escape) || (Input.GetKeyDown(KeyCode.Home) && count == 0)) {
				count ++;
				Exit();
			}
		}
	}

	// SDK回调函数
	public string message = "";

	// 统一处理SDK回调消息
	public void OnMessage(string msg) {

		// Null or empty messages are dropped before SDKMessageHandle sees them.
		if (string.IsNullOrEmpty(msg)) {
			return;
		}
		
		// 统一处理SDK消息
		SDKMessageHandle.HandleMessage(msg);
		
		// 打印SDK消息log(debug)
		Print(msg);
	}
	public static void Print(string msg) {
	}
    #region 绑定手机
    /// <summary>
    /// 绑定手机功能用于记录有可在首界面和（手机NOT下首页面VIP>2）联动绑定手机，（限制：只能绑定一次）
    /// </summary>
    public static void bindPhone()
    {
        int version = 0;
        if(sdkConfigVersion != null && sdkConfigVersion != "")
            version = Convert.ToInt32(sdkConfigVersion.Replace(".", ""));
        if (version >= 1300)
            CallSDKInterface("bindPhone");
    }

    public void CheckBindPhone(string check)
    {
        // Either value counts as success: it sends the gift notification and opens the BindGift
        // child menu. Any other string is ignored.
        if (check == "true" || check == "bindPhoneOK")
        {
            AppFacade.getInstance().SendNotification("sDrawBindGift");
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("BindGift", 0, MenuCategory.CHILD_MENU));
        }
    }
    #endregion
    #region 添加对应的云游戏SDK
    public static void ServerLogin()
    {
        int index = ServerConfig.serverId;
        var platform = SDKPlatform.CUR_PLATFORM;
    }
    #endregion
    //云游戏需要的创角接口
    public static void CreateRole(string roleInfo)
    {
        // Clears IsCreateRole after the native call, so a role creation is reported once until the
        // flag is set again.
        CallSDKInterface("CreateRole", roleInfo);
        IsCreateRole = false;
        
    }


	// 更新玩家数据
	public static void UpdatePlayerInfo() {
		// Reads role data from PlayerData, not from RolePlayer as Pay does.
		RoleData roleData = PlayerData.getInstance().data;
		
		string playerInfo = null;
		string roleID,roleName,roleLevel,serverID,serverName,coin1,vipLevel,roleCareer;

		roleID = roleData.roleId + "";
		string name = roleData.nickname;
		roleName = name;
		// A nickname equal to one localized value is swapped for a fallback text, and an empty
		// faction name gives roleCareer the same fallback.
		if (roleName.Equals(LanUtil.getValue("19"))) roleName = LanUtil.getValue("105310");
		if (roleData.factionVo.name == null || roleData.factionVo.name == "") roleCareer = LanUtil.getValue("105310");
		else roleCareer = roleData.factionVo.name;
		
		//如果服务器名称里有空格,则只截取空格左边的部分
		serverName = ServerConfig.serverName;
		// Keeps the first two words joined by a hyphen, as in Pay, not only the left part.
		if (serverName.Split (' ').Length > 1) {
			serverName = ServerConfig.serverName.Split (' ') [0] + "-" + ServerConfig.serverName.Split (' ') [1];
		}

		// In scene 60100 the reported level is forced to 1, whatever roleData.lvl holds.
		if (roleData.sceneId==60100)
			roleLevel=1+"";
		else
			roleLevel = roleData.lvl+"";
		
		serverID = ServerConfig.serverId+"";
		coin1 = roleData.moneyData.gold+"";
		vipLevel = roleData.vipType > 0 ? roleData.vipType % 100 + 1 + "" : "0";

		// The default layout has ten space-separated fields ending with CreateRoleTime and
		// center_server. The switch then appends to it or replaces it per platform.
		playerInfo = string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8} {9}",
			roleID, roleName, roleLevel, serverID, serverName, coin1, vipLevel, roleCareer,CreateRoleTime, ServerConfig.center_server);
		
		switch (SDKPlatform.CUR_PLATFORM)
		{
		case SDKPlatformType.xinyou:

			playerInfo =playerInfo + " " + ServerConfig.UserName;
			break;
		case SDKPlatformType.y19:
			// ToolUtil.career is indexed by roleData.career, so the career id must be a valid
			// index.
			playerInfo = playerInfo + " " + ToolUtil.career[roleData.career];
			break;
		case SDKPlatformType.jiqu:
			// Replaces the default entirely with its own field order.
			playerInfo = coin1 + " " + vipLevel + " " + roleID + " " + roleName + " " + roleLevel + " " + serverID + " " + serverName;
			break;
		case SDKPlatformType.paojiao:
			// Uses the raw ServerConfig.serverName, spaces included, instead of the hyphenated
			// serverName.
			playerInfo = serverID + " " + ServerConfig.serverName+" "+ roleID+" "+roleName+" "+roleLevel+" "+vipLevel+" "+coin1+" "+ToolUtil.career[roleData.career];
			break;
		case SDKPlatformType.xingqu:
			playerInfo = roleID + " " + roleName + " " + roleLevel + " " + serverID + " " + ServerConfig.serverName + " " + CreateRoleTime + " " + coin1 + " " + roleCareer;
			break;
		case SDKPlatformType.junhai:
			playerInfo = playerInfo + " " + ServerConfig.Jh_token + " " + ServerConfig.Jh_uid;
			break;
		case SDKPlatformType.kuniu:
			playerInfo = serverID + " " + ServerConfig.serverName + " " + roleID + " " + roleName + " " + roleLevel + " " + roleData.vipType + " " + coin1 + " " + roleCareer + " " + CreateRoleTime+" "+ServerConfig.sign+"|"+ServerConfig.market;
			break;
		case SDKPlatformType.xingwan:
			playerInfo = playerInfo+" "+roleData.gender+" "+roleData.career;
			break;
		case SDKPlatformType.mengwan:
			playerInfo = playerInfo + " " + ToolUtil.career[roleData.career];
			break;
		case SDKPlatformType.jhstandalone:
			playerInfo = playerInfo + " " + ToolUtil.career[roleData.career]+" "+(ServerConfig.userID.Split('_')[1]);
			break;
		case SDKPlatformType.jhgoogle:
			// This layout separates its last two fields with ', ' rather than a single space.
			playerInfo = playerInfo + " " + ToolUtil.career[roleData.career] + ", "+ServerConfig.userID.Split('_')[1];
			UnityEngine.Debug.Log("用户---->"+ ServerConfig.userID+ "----账号---》"+ServerConfig.userID.Split('_')[1]);
			break;
		}

		if (playerInfo != null)
		{
			Print ("更新玩家信息-" + playerInfo);
            // When IsCreateRole is set, the same string first goes to CreateRole, which clears the
            // flag, and then to the regular update.
            if (IsCreateRole) CreateRole(playerInfo);
            CallSDKInterface("UpdatePlayerInfo", playerInfo);
		}
	}
	
	// 更新等级
	public static void UpdateLevel(int level) {
		RoleData roleData = PlayerData.getInstance().data;
		
		string playerInfo = null;
		string roleID,roleName,roleLevel,serverID,serverName,coin1,vipLevel,roleCareer;

		roleID = roleData.roleId + "";
		string name = roleData.nickname;
		roleName = name;
		if (roleName.Equals(LanUtil.getValue("19"))) roleName = LanUtil.getValue("105310");
		if (roleData.factionVo.name == null ||roleData.factionVo.name == "") roleCareer = LanUtil.getValue("105310");
		else roleCareer = roleData.factionVo.name;
		//serverID,serverName
		serverName = ServerConfig.serverName;
		if (serverName.Split (' ').Length > 1) {
			serverName = ServerConfig.serverName.Split (' ') [0] + "-" + ServerConfig.serverName.Split (' ') [1];
		}

		if (roleData.sceneId==60100)
			roleLevel=1+"";
		else
			roleLevel = roleData.lvl+"";
		
		serverID = ServerConfig.serverId+"";
		coin1 = roleData.moneyData.gold+"";
		vipLevel = roleData.vipType > 0 ? roleData.vipType % 100 + 1 + "" : "0";
		playerInfo=string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8} {9}",
			                              roleID, roleName, roleLevel, serverID, serverName, coin1, vipLevel, roleCareer,CreateRoleTime, ServerConfig.center_server);
		
		// Only the level argument reaches the native UpdateLevel, passed as an int.
		CallSDKInterface("UpdateLevel", level);
	}

	public void SendMsgToPhp(string msg) {
		// Combines the caller's message with serverSign, which prefers the sign saved in
		// server.data, and the current market. The result is kept in yybUrl.
		yybUrl=msg+"&serverFlag="+ serverSign +"&market="+ ServerConfig.market;
		LoadManager.getInstance().LoadJson(yybUrl, SendComplete,null, null,null,2);
	}

	void SendComplete(LoadParam param){
		Print (param.text);
		// Deleting server.data after a completed request makes later reads fall back to
		// ServerConfig.sign until a payment writes the file again.
		RemoveServerLog ();
	}

	public static void GetChannelID ()
	{
        CallSDKInterface("GetChannelID");
	}

	public void OnMove(string direction) {
		if (MoveUtil.canMove()) {
			// direction is 'x y' as two floats, and fewer than two parts throws. Nothing changes
			// while MoveUtil.canMove is false.
			string[] xy = direction.Split (' ');
			
			Joystick.position.x = float.Parse (xy[0]);
			Joystick.position.y = float.Parse(xy[1]);
		}
	}

	public void OnPress(string attackType) {
		Print("新游按键事件:" + attackType);
		int type = int.Parse(attackType);
		// Values below 5 go to the first switch and the rest to the second, so an enum label can
		// only match in the switch whose range holds its value.
		if (type < 5) {
			switch (type) {
			case (int)AssemblyCSharp.Cmd_Auto_Hang.TALK:
				if (NpcTalkPopup.instance != null) {
					NpcTalkPopup.instance.Click();
				}
				break;
			case (int)AssemblyCSharp.Cmd_Auto_Hang.FIGHT:
				
				break;
			}
		} else {
			switch (type) {
			case (int)AssemblyCSharp.Cmd_Auto_Hang.EXP:
				// Toggles only while main icons are shown. Opening the panel hides the bottom bar,
				// and closing it shows the bar again.
				if (MainPanel.isShowIconState) {
					if (ExpPanel.isShow) {
						AppFacade.getInstance().SendNotification("hideExpPanel");
						AppFacade.getInstance().SendNotification("hideOrShowBottom", true);
					} else {
						AppFacade.getInstance().SendNotification("showExpPanel", 10);
						AppFacade.getInstance().SendNotification("hideOrShowBottom", false);
                    }
				}
				break;
			case (int)AssemblyCSharp.Cmd_Auto_Hang.SKILL:
                AppFacade.getInstance().SendNotification("change_monster");
                break;
			case (int)AssemblyCSharp.Cmd_Auto_Hang.MASTER:

				break;
			case (int)AssemblyCSharp.Cmd_Auto_Hang.TASK:
                if (TaskCell2.Instance != null) TaskCell2.Instance.onClick(null);
				break;
			}
		}
	}

	#region 写入本次登录信息到本地，便于发送给游戏服务器
	//存储文件名为:server.data
	public static void writeServerSignToLog() {
		// Overwrites server.data (append is false) with the current sign as one UTF-8 line.
		serverLogPath = Application.persistentDataPath + "/"+"server.data";
		using (StreamWriter sw = new StreamWriter(serverLogPath, false, System.Text.Encoding.UTF8)) {
			sw.WriteLine(ServerConfig.sign);
		}
	}
	/// <summary>
	/// Returns the first line of server.data. It falls back to ServerConfig.sign when the file is
	/// missing, its first line is empty, or reading throws.
	/// </summary>
	string serverSign{
		get{
			serverLogPath = Application.persistentDataPath + "/"+"server.data";
			if (File.Exists(serverLogPath)){
				try{
					using (StreamReader sr = new StreamReader(serverLogPath)){
						string s = sr.ReadLine();
						if(string.IsNullOrEmpty(s))return ServerConfig.sign;
						return s;
					}
				}catch(Exception){return ServerConfig.sign;}
			}
			return ServerConfig.sign;
		}
	}
	public static void RemoveServerLog(){
		// Deleting is skipped when the file does not exist, so a call with no file present does
		// nothing.
		serverLogPath = Application.persistentDataPath + "/"+"server.data";
		if (File.Exists(serverLogPath)){
			File.Delete(serverLogPath);
		}
	}
	internal static void TurnToAppStore ()
	{
	}
	#endregion

	/// <summary>
	/// Keeps the last URL built by SendMsgToPhp. Every server.data method reassigns serverLogPath
	/// to the same path before use.
	/// </summary>
	private static string yybUrl;
	private static string serverLogPath;

    public void CheckYYBLogin(string check)
    {
        // Only the exact string 'true' sets the flag and anything else clears it; CheckLoginOut
        // below follows the same rule.
        if (check == "true") IsYYBLogin = true; else IsYYBLogin = false;
    }
    public void CheckLoginOut(string check)
    {
        if (check == "true") IsNeedLoginOut = true; else IsNeedLoginOut = false;
    }
    public void CheckShowCenter(string check)
    {
        // A value other than 'true' becomes the user-center label text itself, while 'true'
        // selects a localized default. Either way IsNeedShowCenter becomes true.
        if (check != "true") SettingVO.UserCenterTxtStr = check;
        else SettingVO.UserCenterTxtStr = LanUtil.getValue(107149);
        IsNeedShowCenter = true;
    }
    public void CheckSwitchUser(string check)
    {
        // The argument is ignored; any callback sets the flag.
        IsNeedSwitchUser = true;
    }
}
