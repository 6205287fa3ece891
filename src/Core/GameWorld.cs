using System.Net.Sockets;
using Proto;
using UnityEngine;

/// <summary>
/// The game's start, on the scene's root object: makes the main camera, the facade with every command and
/// proxy, the platform's SDK bridge and the UI roots, connects to the game server and logs in; then, each
/// frame, hands the messages received to their listeners.
/// </summary>
public class GameWorld : MonoBehaviour
{
	public static Camera main_camera;
	/// <summary>The game server's port; 0 takes the one of config/server.json.</summary>
	public int serverPort;
	private static bool listening;

	void Start ()
	{
		main_camera = new GameObject ("Main Camera").AddComponent<Camera> ();
		AppFacade.getInstance ();
		SDKInterface.Create ();
		gameObject.AddComponent<KeyBorad> ();
		GameObject windows = DataUtils.getWindowUIGo;
		if (!listening) {
			listening = true;
			MsgUtil.addEventListener ("50100001", new MsgUtil.funcDelegate (rLogin));
			MsgUtil.addEventListener ("80100003", new MsgUtil.funcDelegate (rPackUpdate));
			MsgUtil.addEventListener ("80400912", new MsgUtil.funcDelegate (AssemblyCSharp.ThingUtil.rThings));
			MsgUtil.addEventListener ("80400913", new MsgUtil.funcDelegate (AssemblyCSharp.ThingUtil.rRemoveThings));
		}
		try {
			ConnectionManager.connect (serverPort);
			ConnectionManager.getConnection ("default").sendMsg (new BaseCmd (10100001));
		} catch (SocketException e) {
			Debug.LogError ("no game server: " + e.Message);
		}
	}

	void Update ()
	{
		ConnectionManager.update ();
	}

	/// <summary>The login reply: the player's role, what it wears and its bag.</summary>
	private static void rLogin (object body)
	{
		ByteCode bc = body as ByteCode;
		if (bc.getErrorCode () != 0)
			return;
		Proto50100001 msg = MsgUtil.unSerialize (bc.getBody (), typeof (Proto50100001)) as Proto50100001;
		RoleData role = PlayerData.getInstance ().data;
		role.roleId = msg.roleId;
		role.nickname = msg.nickname;
		role.career = msg.career;
		role.gender = msg.gender;
		role.lvl = msg.lvl;
		role.vipType = msg.vipType;
		role.sceneId = msg.sceneId;
		role.hp = msg.hp;
		role.moneyData.copper = msg.copper;
		role.moneyData.bind_coppper = msg.bind_coppper;
		role.moneyData.gold = msg.gold;
		role.moneyData.bind_gold = msg.bind_gold;
		role.moneyData.medal = msg.medal;
		role.clothId = msg.clothId;
		role.spoorId = msg.spoorId;
		role.camp_id = msg.camp_id;
		PackListUtil.getInstance ().update (msg.items);
		// The role's player is on the scene, found by its id as the others are.
		AssemblyCSharp.RolePlayer.getInstance ();
		UICreate.create<TaskPanel> (DataUtils.getTaskTrackGo);
	}

	/// <summary>Bag slots changed: what a job spent or gained.</summary>
	private static void rPackUpdate (object body)
	{
		Proto80100003 msg = MsgUtil.read<Proto80100003> (body);
		if (msg != null)
			PackListUtil.getInstance ().update (msg.items);
	}
}
