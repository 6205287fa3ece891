using System.Collections.Generic;
using UnityEngine;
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
	// The wave HUDs this proxy made: their static instances are set only once they have started.
	private BuryGodInfoPanel buryGod;
	private DemonInfoPanel demon;

	public FuBenProxy () : base (NAME)
	{
		MsgUtil.addEventListener ("80400901", rEnterScene);
		MsgUtil.addEventListener ("80400909", rFloorCleared);
		MsgUtil.addEventListener ("50400901", rFubenInfo);
		MsgUtil.addEventListener ("80400907", rTeamInvite);
		MsgUtil.addEventListener ("80400929", rFiveSelectProperty);
		MsgUtil.addEventListener ("50400903", rFubenState);
		MsgUtil.addEventListener ("80400902", rMonster);
		MsgUtil.addEventListener ("80400904", rWave);
		MsgUtil.addEventListener ("80400908", rFail);
		MsgUtil.addEventListener ("80401411", rBounty);
		MsgUtil.addEventListener ("80401601", rMountainKing);
		MsgUtil.addEventListener ("80401602", rMountainKingRanking);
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

	/// <summary>
	/// The role has entered a scene (a dungeon, or back to the world): the HUD panels of the scene left
	/// go, those of the scene entered come (the wave and star HUDs then ask for the dungeon's state, 10400903).
	/// </summary>
	private void rEnterScene (object data)
	{
		Proto80400901 msg = MsgUtil.read<Proto80400901> (data);
		if (msg == null)
			return;
		PlayerData.getInstance ().data.sceneId = msg.scene_id;
		if (GetMonyKillSoldie.instance != null)
			Object.Destroy (GetMonyKillSoldie.instance.gameObject);
		if (msg.scene_id == 40010)
			MountainKingInfoPanel.getInstance ();
		else if (MountainKingInfoPanel.thisInstance != null)
			MountainKingInfoPanel.thisInstance.show (false);
		bool star = JsonUtil.getInt (ConfigManager.getInstance ().getMiniJson ("fuben"), msg.scene_id / 100 * 100 + ".star_lvl.0") > 0;
		if (star && FubenStarPanel.instance == null)
			UICreate.create<FubenStarPanel> (DataUtils.getMainPanelGo);
		if (hud (ref buryGod, "buryGod") | hud (ref demon, "demon") | star)
			con.sendMsg (new BaseCmd (10400903));
	}

	/// <summary>The wave HUD of a scene type: made on entering such a scene, gone on leaving it. True in such a scene.</summary>
	private static bool hud<T> (ref T panel, string type) where T : MonoBehaviour
	{
		bool here = MapUtil.sceneType (0) == type;
		if (panel != null && !here)
			Object.Destroy (panel.gameObject);
		else if (panel == null && here)
			panel = UICreate.create<T> (DataUtils.getMainPanelGo);
		return here;
	}

	private void rFubenState (object data)
	{
		Proto50400903 msg = MsgUtil.read<Proto50400903> (data);
		if (msg == null)
			return;
		if (buryGod != null)
			buryGod.setData (msg);
		if (demon != null)
			demon.setData (msg);
		if (FubenStarPanel.instance != null)
			FubenStarPanel.instance.usedTime (msg.total_sec - msg.left_sec);
	}

	private void rMonster (object data)
	{
		Proto80400902 msg = MsgUtil.read<Proto80400902> (data);
		if (msg != null && buryGod != null)
			buryGod.updateMonster (msg);
		if (msg != null && demon != null)
			demon.updateMonster (msg);
	}

	private void rWave (object data)
	{
		Proto80400904 msg = MsgUtil.read<Proto80400904> (data);
		if (msg != null && buryGod != null)
			buryGod.updateBo (msg);
		if (msg != null && demon != null)
			demon.updateBo (msg);
	}

	private void rFail (object data)
	{
		FubenFailPopup.getInstance ().show ();
	}

	/// <summary>The bounty hunter's orbs and time: the panel shows them, or is made and shows them once built.</summary>
	private void rBounty (object data)
	{
		GetMonyKillSoldie.data = MsgUtil.read<Proto80401411> (data);
		if (GetMonyKillSoldie.instance != null)
			GetMonyKillSoldie.instance.SetData (GetMonyKillSoldie.data);
		else if (GetMonyKillSoldie.data != null)
			UICreate.create<GetMonyKillSoldie> (DataUtils.getMainPanelGo);
	}

	private void rMountainKing (object data)
	{
		MountainKingUtil.infoMsg = MsgUtil.read<Proto80401601> (data);
		if (MountainKingUtil.infoMsg != null)
			MountainKingInfoPanel.getInstance ().show (true);
	}

	private void rMountainKingRanking (object data)
	{
		Proto80401602 msg = MsgUtil.read<Proto80401602> (data);
		if (msg == null)
			return;
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("MountainKingWindow"));
		AppFacade.getInstance ().SendNotification ("setMountainKingRankingData", msg);
	}

	/// <summary>A magic tower floor is cleared: its time and score, and the seconds before the next floor.</summary>
	private void rFloorCleared (object data)
	{
		Proto80400909 msg = MsgUtil.read<Proto80400909> (data);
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
		Proto50400901 msg = MsgUtil.read<Proto50400901> (data);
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
		Proto80400929 msg = MsgUtil.read<Proto80400929> (data);
		if (msg == null)
			return;
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("FiveElementsWindow"));
		AppFacade.getInstance ().SendNotification ("rFiveSelectPropeety", msg);
	}
}
