/*
 * Tests the platform SDK bridge by recording what reaches the platform in Platform.calls and what
 * the bridge notifies through AppFacade. start resets the engine loop, fills in the player and
 * server data the bridge reads, creates the bridge and clears calls made during creation. Heard
 * records notifications as text. center runs a one-shot HTTP server on loopback for channels that
 * fetch an order first, and frames pumps engine frames until the platform is called or the server
 * has answered. Test inputs are mostly static fields, so each test sets up everything it depends
 * on.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AssemblyCSharp;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

public class SdkTests
{
	class Heard : Mediator
	{
		readonly string[] names;
		public List<string> got = new List<string>();
		public Heard(params string[] names) : base("SdkTestsHeard") { this.names = names; }
		public override IList<string> ListNotificationInterests() { return names; }
		public override void HandleNotification(INotification n)
		{
			ModuleParam p = n.Body as ModuleParam;
			// Each entry is the notification name, followed by the ModuleParam name and category,
			// or else by the body when there is one.
			got.Add(n.Name + (p != null ? " " + p.name + " " + p.category : n.Body != null ? " " + n.Body : ""));
		}
	}

	static Heard listen(params string[] names)
	{
		// Any earlier Heard is removed first, because every instance shares one mediator name and
		// a second registration would be ignored.
		AppFacade.getInstance().RemoveMediator("SdkTestsHeard");
		Heard h = new Heard(names);
		AppFacade.getInstance().RegisterMediator(h);
		return h;
	}

	/// <summary>
	/// Setting channel changes which strings Pay builds.
	/// </summary>
	static SDKInterface start(SDKPlatformType channel = SDKPlatformType.yijie)
	{
		EngineLoop.Reset();
		Platform.Install();
		SDKPlatform.CUR_PLATFORM = channel;
		ServerConfig.serverName = "S1";
		RoleData r = PlayerData.getInstance().data;
		r.roleId = 7; r.nickname = "Ann"; r.lvl = 30; r.vipType = 103; r.moneyData.gold = 500; r.factionVo.name = "Sky"; r.sceneId = 0;
		SDKInterface.Create();
		Platform.calls.Clear();
		return SDKInterface.Instance;
	}

	static string[] sent() { return Platform.calls.Select(c => c.method + string.Concat(c.args.Select(a => " " + a))).ToArray(); }

	// A center server on 127.0.0.1 answering one request with json; gives the request line.
	static Task<string> center(string json)
	{
		// Port 0 lets the OS pick a free port, which is then written into center_server for the
		// bridge to call.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		ServerConfig.center_server = "127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port;
		return Task.Run(() => {
			using (TcpClient c = server.AcceptTcpClient())
			{
				NetworkStream s = c.GetStream();
				// Only the request line is read. The reply closes the connection and stops the
				// listener after this one request.
				string line = new StreamReader(s).ReadLine();
				byte[] body = Encoding.UTF8.GetBytes(json);
				s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
				s.Write(body);
				server.Stop();
				return line;
			}
		});
	}

	// Frames until the platform is paid, or a while after the center server has answered.
	static void frames(Task<string> request)
	{
		// The loop stops after 1000 frames, on the first platform call, or 60 frames after the
		// server task has finished, which gives the bridge time to handle the reply. The sleep
		// gives the server thread time to run between frames.
		for (int i = 0, after = 0; i < 1000 && Platform.calls.Count == 0 && after < 60; i++, after += request.IsCompleted ? 1 : 0)
		{
			EngineLoop.Frame();
			Thread.Sleep(5);
		}
	}

	[Fact]
	public void CreateMakesTheObjectInitsThePlatformAndReadsSdkConfig()
	{
		EngineLoop.Reset();
		Platform.Install();
		// Both flags are cleared first so the assertions show that Create sets them again from the
		// SDK config.
		SDKInterface.IsNeedLoginOut = SDKInterface.IsNeedShowCenter = false;
		SDKInterface.Create();
		Assert.NotNull(GameObject.Find("SDKInterface").GetComponent<SDKInterface>());
		Assert.Equal(new[] { "Init" }, sent());
		Assert.Equal("1.3.0.0", SDKInterface.sdkConfigVersion);
		Assert.False(SDKInterface.IsDontNeedEffect);
		Assert.True(SDKInterface.IsNeedLoginOut && SDKInterface.IsNeedShowCenter);
		Assert.Equal("用户中心", SettingVO.UserCenterTxtStr);
	}

	[Fact]
	public void CallsReachThePlatformWithTheStringsTheCodeBuilds()
	{
		start();
		// The space-containing server name comes out as S1-Dragon in the info string.
		ServerConfig.serverName = "S1 Dragon Peak";
		SDKInterface.IsCreateRole = true;
		SDKInterface.Login("qq");
		SDKInterface.LoginOut();
		SDKInterface.ShowCenter();
		SDKInterface.SwitchUser();
		SDKInterface.Exit();
		SDKInterface.ShieldPush(true);
		SDKInterface.PopupDialog("T", "C");
		SDKInterface.copyToClipboard("abc");
		SDKInterface.GetChannelID();
		SDKInterface.UpdatePlayerInfo();
		SDKInterface.UpdateLevel(31);
		string info = "7 Ann 30 1 S1-Dragon 500 4 Sky " + SDKInterface.CreateRoleTime + " " + ServerConfig.center_server;
		Assert.Equal(new[] { "Login qq", "LoginOut", "ShowCenter", "SwitchUser", "Exit", "ShieldPush True", "PopupDialog T C",
			"setClipboard abc", "GetChannelID", "CreateRole " + info, "UpdatePlayerInfo " + info, "UpdateLevel 31" }, sent());
		Assert.False(SDKInterface.IsCreateRole);
	}

	[Fact]
	public void PaySendsTheChannelsStringAndThePlatformAnswersUnpaid()
	{
		SDKInterface sdk = start(SDKPlatformType.huawei);
		Heard gold = listen(GameCommand.UPDATE_MONEY);
		// 1005 is sent as 100, as 1000 is for Vivo below. The flow ends without a money-update
		// notification.
		sdk.Pay(1005);
		Assert.Equal(new[] { "Pay 100 元宝 可购买游戏中道具 7|s1|0" }, sent());
		Assert.Empty(gold.got);
	}

	[Fact]
	public void VivoPayAsksTheCenterServerForAnOrderThenPaysWithIt()
	{
		SDKInterface sdk = start(SDKPlatformType.Vivo);
		SDKInterface.Login();
		Platform.calls.Clear();
		Task<string> request = center("{\"orderNumber\":\"o9\",\"accessKey\":\"k2\"}");
		sdk.Pay(1000);
		frames(request);
		// The order request carries the money, the server and the role. The order number and
		// access key from the reply are then passed on to Pay.
		Assert.Equal("GET /hhsy/api/pay_callback.php?r=vivo&type=PUSH&money=100&ext=s1%7C0%7C1&roleID=7&roleName=Ann&serverID=1&serverName=S1 HTTP/1.1", request.Result);
		Assert.Equal(new[] { "Pay o9 k2 元宝 可购买游戏中道具 100 103 30 Sky 7 Ann S1" }, sent());
	}

	[Fact]
	public void XinyouPaysNothingWithoutAnOrderId()
	{
		SDKInterface sdk = start(SDKPlatformType.xinyou);
		// An empty reply has no order id, so no Pay call reaches the platform.
		Task<string> request = center("{}");
		sdk.Pay(1000);
		frames(request);
		Assert.StartsWith("GET /hhsy/api/pay_callback.php?r=xinyou&getOrderId=1", request.Result);
		Assert.Empty(sent());
	}

	[Fact]
	public void PlatformAnswersReachTheHandlers()
	{
		SDKInterface sdk = start();
		Heard heard = listen("sDrawBindGift", "menuOpen");
		SDKInterface.Login();
		Assert.Equal("standin_1", ServerConfig.userID);
		// The user id set by Login is cleared by LoginOut.
		sdk.OnMessage("");
		SDKInterface.LoginOut();
		Assert.Null(ServerConfig.userID);
		SDKInterface.bindPhone();
		sdk.CheckBindPhone("false");
		// bindPhone notifies sDrawBindGift, and a false check opens the bind-gift menu.
		Assert.Equal(new[] { "sDrawBindGift", "menuOpen BindGift 1" }, heard.got);
	}

	[Fact]
	public void PressCodesRunTheirActions()
	{
		SDKInterface sdk = start();
		Heard heard = listen("change_monster", "showExpPanel", "hideOrShowBottom");
		NpcTalkPopup talk = new GameObject("NpcTalkPopup").AddComponent<NpcTalkPopup>();
		talk.show();
		MainPanel.isShowIconState = true;
		ExpPanel.isShow = false;
		foreach (Cmd_Auto_Hang key in new[] { Cmd_Auto_Hang.TALK, Cmd_Auto_Hang.EXP, Cmd_Auto_Hang.SKILL })
			sdk.OnPress(((int)key).ToString());
		EngineLoop.Frame();
		Assert.True(NpcTalkPopup.instance == null);
		Assert.Equal(new[] { "showExpPanel 10", "hideOrShowBottom False", "change_monster" }, heard.got);
	}

	[Fact]
	public void EscapeOrHomeExitsOnceInElevenFrames()
	{
		start();
		// The first key press exits. Ten more frames of Home give nothing, and the eleventh exits
		// again, for two Exits in total.
		Input.keysDown.Add(KeyCode.Escape);
		EngineLoop.Frame();
		for (int i = 0; i < 10; i++)
		{
			Input.keysDown.Add(KeyCode.Home);
			EngineLoop.Frame();
		}
		Input.keysDown.Add(KeyCode.Home);
		EngineLoop.Frame();
		Assert.Equal(new[] { "Exit", "Exit" }, sent());
	}

	[Fact]
	public void ExitAsksFirstWhenTomorrowsGiftsWaitOnTheGameScene()
	{
		start();
		// These statics are set only for the Exit call and restored before asserting, so other
		// tests see default values.
		Application.loadedLevelName = "test";
		LoginGiftDataCenter.giftDays = 7;
		LoginGiftDataCenter.loginDays = 2;
		SDKInterface.Exit();
		EngineLoop.Frame();
		Application.loadedLevelName = "";
		LoginGiftDataCenter.giftDays = 0;
		Assert.Empty(sent());
		// No platform call is made until the popup's OK is clicked.
		UICamera.Click(ExitTipsPopup.instance.transform.Find("content/okBtn").gameObject);
		Assert.Equal(new[] { "Exit" }, sent());
	}
}
