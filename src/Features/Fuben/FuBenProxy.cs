using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

/// <summary>
/// The dungeons' requests, and the pushes that move the role between scenes and report a dungeon's
/// progress. Ids that no line of the tree numbers are taken in the dungeons' range 104009xx.
/// </summary>
public class FuBenProxy : Proxy
{
	public new const string NAME = "FuBenProxy";
	private IConnection con = ConnectionManager.getConnection ("default");

	public FuBenProxy () : base (NAME)
	{
		MsgUtil.addEventListener ("80400901", rEnterScene);
		MsgUtil.addEventListener ("80400909", rFloorCleared);
		MsgUtil.addEventListener ("50400901", rFubenInfo);
		MsgUtil.addEventListener ("80400907", rTeamInvite);
		MsgUtil.addEventListener ("80400929", rFiveSelectProperty);
	}

	public void sFubenInfo ()
	{
		con.sendMsg (new BaseCmd (10400901));
	}

	public void sFubenMopup (int id)
	{
		con.sendMsg (new Proto10400906 { id = id });
	}

	public void sFubenResponseTeam (int choose)
	{
		con.sendMsg (new Proto10400907 { choose = choose });
	}

	public void sEnterFieldFuben ()
	{
		con.sendMsg (new BaseCmd (10400908));
	}

	public void sFubenExit ()
	{
		con.sendMsg (new BaseCmd (10400905));
	}

	public void sFubenBuyStrength (int id)
	{
		con.sendMsg (new Proto10400911 { id = id });
	}

	public void sFiveSelectProperty (int property)
	{
		con.sendMsg (new Proto10400929 { property = property });
	}

	public void sExchallengeFuben (List<int> param)
	{
		con.sendMsg (new Proto10400909 { param = param });
	}

	public void sFubenTeamStart ()
	{
		con.sendMsg (new Proto10400910 { id = FuBenTeamWindow.selectedId, grade = FuBenTeamWindow.grade });
	}

	/// <summary>The role has entered a scene (a dungeon, or back to the world).</summary>
	private void rEnterScene (object data)
	{
		Proto80400901 msg = read<Proto80400901> (data);
		if (msg != null)
			PlayerData.getInstance ().data.sceneId = msg.scene_id;
	}

	/// <summary>A magic tower floor is cleared: its time and score, and the seconds before the next floor.</summary>
	private void rFloorCleared (object data)
	{
		Proto80400909 msg = read<Proto80400909> (data);
		if (msg == null)
			return;
		MagicCountDownWindow.Instance.SetData (msg.time, msg.score, msg.count);
		MagicCountDownWindow.Instance.InitUI ();
	}

	/// <summary>
	/// The stamina, and each dungeon tier's entries left and pass, put under its dungeon's config
	/// (a dungeon's four tiers are its id + 0, 10, 20, 30), where the pickers read them.
	/// </summary>
	private void rFubenInfo (object data)
	{
		Proto50400901 msg = read<Proto50400901> (data);
		if (msg == null)
			return;
		FuBenUtil.strength = msg.strength;
		FuBenUtil.left_strength_buy = msg.left_strength_buy;
		foreach (KeyValuePair<string, object> d in (Dictionary<string, object>)ConfigManager.getInstance ().getMiniJson ("fuben"))
			foreach (ProtoScriptInfo info in msg.script_list)
				if (info.id - int.Parse (d.Key) >= 0 && info.id - int.Parse (d.Key) < 40)
					((Dictionary<string, object>)d.Value) [info.id + ""] = info;
		if (FuBenListWindow.instance != null)
			FuBenListWindow.instance.setInfo ();
	}

	private void rTeamInvite (object data)
	{
		FubenTeamConfirm.getInstance ().show ();
	}

	private void rFiveSelectProperty (object data)
	{
		Proto80400929 msg = read<Proto80400929> (data);
		if (msg == null)
			return;
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("FiveElementsWindow"));
		AppFacade.getInstance ().SendNotification ("rFiveSelectPropeety", msg);
	}

	private static T read<T> (object data) where T : class
	{
		ByteCode bc = (ByteCode)data;
		return bc.getErrorCode () != 0 ? null : MsgUtil.unSerialize (bc.getBody (), typeof (T)) as T;
	}
}
