using AssemblyCSharp;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>The peak contest's state: the pairing of the coming match, and whether the player's team is enrolled.</summary>
public static class PeakVSData
{
	public static Proto80101508 pairData;
	public static bool isEnroll;
}

/// <summary>The peak contest's requests to the server.</summary>
public class PeakVsCommand : SimpleCommand
{
	public override void Execute (INotification n)
	{
		IConnection con = ConnectionManager.getConnection ("default");
		switch (n.Name) {
		case "sPeakMyBidInfo":
			con.sendMsg (new BaseCmd (10101511));
			break;
		case "sPeakWorthRank":
			con.sendMsg (new Proto10101512 { next = (int)n.Body });
			break;
		case "sPeakMyRecord":
			con.sendMsg (new BaseCmd (10101520));
			break;
		case "sPeakRequestList":
			con.sendMsg (new BaseCmd (10101505));
			break;
		case "sPeakTeamInfo":
			con.sendMsg (new Proto10101510 { team_id = (long)n.Body });
			break;
		}
	}
}

/// <summary>The peak contest: bets, worth ranking, record, teams, and the scene's pushes (pairing, knockout and promotion HUDs).</summary>
public class PeakVsProxy : Proxy
{
	public new const string NAME = "PeakVsProxy";

	public PeakVsProxy () : base (NAME)
	{
		MsgUtil.addEventListener ("50101505", bc => MsgUtil.reply<Proto50101505> (bc, "rPeakRequestList"));
		MsgUtil.addEventListener ("50101510", bc => MsgUtil.reply<Proto50101510> (bc, "rPeakTeamDetail"));
		MsgUtil.addEventListener ("50101511", bc => { Proto50101511 m = MsgUtil.read<Proto50101511> (bc); if (m != null) SendNotification ("rPeakMyBidInfo", m.bet_list); });
		MsgUtil.addEventListener ("50101512", bc => { Proto50101512 m = MsgUtil.read<Proto50101512> (bc); if (m != null) SendNotification ("rPeakWorthRank", m.worth_list); });
		MsgUtil.addEventListener ("50101520", bc => MsgUtil.reply<Proto50101520> (bc, "rPeakMyRecord"));
		MsgUtil.addEventListener ("80101506", rEliminate);
		MsgUtil.addEventListener ("80101507", rPromot);
		MsgUtil.addEventListener ("80101508", rPair);
	}

	/// <summary>The knockout round's HUD, made by its first push in the knockout scene.</summary>
	private void rEliminate (object bc)
	{
		Proto80101506 m = MsgUtil.read<Proto80101506> (bc);
		if (m == null || !FuBenUtil.isPeakEliminate ())
			return;
		PeakVSData.isEnroll = m.is_enroll == 1;
		if (PeakVsEliminatePanel.instance == null)
			UICreate.create<PeakVsEliminatePanel> (DataUtils.getMainUIGo, 440, 60);
		PeakVsEliminatePanel.instance.setData (m);
	}

	private void rPromot (object bc)
	{
		Proto80101507 m = MsgUtil.read<Proto80101507> (bc);
		if (m == null || !FuBenUtil.isPeakPromot ())
			return;
		if (PeakVsPromotPanel.instance == null)
			UICreate.create<PeakVsPromotPanel> (DataUtils.getMainUIGo, 440, 60);
		PeakVsPromotPanel.instance.setData (m);
	}

	/// <summary>A match found: the window shows both teams (the own team's leader first) until the fight.</summary>
	private void rPair (object bc)
	{
		Proto80101508 m = MsgUtil.read<Proto80101508> (bc);
		if (m == null || m.self_teamer_list.Count == 0)
			return;
		PeakVSData.pairData = m;
		SendNotification ("menuOpen", new ModuleParam ("PeakVsCombatWindow"));
	}
}
