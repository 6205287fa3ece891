using System.Collections;
using AssemblyCSharp;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>The guild contest's state: the area being bet on, the player's guild and the last match result.</summary>
public static class FactionVSData
{
	public static int areaId;
	public static long factionId;
	public static Proto80400324 combatResultData;
}

/// <summary>The guild contest's requests to FactionVsProxy; "sPeakBidTurns" asks only with a match index (the reply comes back under the same name).</summary>
public class FactionVsCommand : SimpleCommand
{
	public override void Execute (INotification n)
	{
		FactionVsProxy proxy = Facade.RetrieveProxy (FactionVsProxy.NAME) as FactionVsProxy;
		switch (n.Name) {
		case "sFactionBid":
			proxy.sFactionBid (n.Body as Hashtable);
			break;
		case "sFactionWorthRank":
			proxy.sFactionWorthRank (n.Body);
			break;
		case "sPeakBidTurns":
			if (n.Body is int)
				proxy.send (new Proto10401704 { index = (int)n.Body });
			break;
		case "sFactionMyBidInfo":
			proxy.send (new BaseCmd (10401706));
			break;
		case "sFactionScoreRank":
			proxy.send (new BaseCmd (10401707));
			break;
		case "sFactionMyRecord":
			proxy.send (new BaseCmd (10401709));
			break;
		}
	}
}

/// <summary>The guild contest: bets, rankings, records, and the scene's pushes to its HUD and result.</summary>
public class FactionVsProxy : Proxy
{
	public new const string NAME = "FactionVsProxy";
	private int worthPage;

	public FactionVsProxy () : base (NAME)
	{
		MsgUtil.addEventListener ("50401704", rBidInfo);
		MsgUtil.addEventListener ("50401706", rMyBidInfo);
		MsgUtil.addEventListener ("50401707", bc => MsgUtil.reply<Proto50401707> (bc, "rFactionScoreRank"));
		MsgUtil.addEventListener ("50401708", rWorthRank);
		MsgUtil.addEventListener ("50401709", bc => MsgUtil.reply<Proto50401709> (bc, "rFactionMyRecord"));
		MsgUtil.addEventListener ("80400322", bc => { Proto80400322 m = MsgUtil.read<Proto80400322> (bc); if (m != null && FactionVsInfoPanel.instance != null) FactionVsInfoPanel.instance.occupy (m); });
		MsgUtil.addEventListener ("80400323", bc => { Proto80400323 m = MsgUtil.read<Proto80400323> (bc); if (m != null && FactionVsInfoPanel.instance != null) FactionVsInfoPanel.instance.changeBody (m); });
		MsgUtil.addEventListener ("80400324", rCombatResult);
		MsgUtil.addEventListener ("80400325", rInfo);
	}

	internal void send<T> (T msg)
	{
		ConnectionManager.getConnection ("default").sendMsg (msg);
	}

	internal void sFactionBid (Hashtable h)
	{
		send (new Proto10401705 { turn = (int)h ["turn"], area_id = (long)h ["areaId"], faction_id = (long)h ["factionId"], num = (int)h ["num"], bid_index = (int)h ["bidIndex"] });
	}

	/// <summary>With an area id, the first page of that area; without one, the next page.</summary>
	internal void sFactionWorthRank (object area)
	{
		worthPage = area == null ? worthPage + 1 : 0;
		send (new Proto10401708 { area_id = FactionVSData.areaId = area == null ? FactionVSData.areaId : (int)area, page = worthPage });
	}

	/// <summary>A match to bet on: its turn and area, then each guild card, then the stakes.</summary>
	private void rBidInfo (object bc)
	{
		Proto50401704 m = MsgUtil.read<Proto50401704> (bc);
		if (m == null)
			return;
		FactionVSData.areaId = (int)m.id;
		SendNotification ("sPeakBidTurns", m);
		foreach (PTLeagueItem item in m.league_list)
			SendNotification ("rPeakTeamInfo", item);
		SendNotification ("rPeakBidList", m.bid_list);
	}

	private void rMyBidInfo (object bc)
	{
		Proto50401706 m = MsgUtil.read<Proto50401706> (bc);
		if (m != null)
			SendNotification ("rFactionMyBidInfo", m.bet_list);
	}

	private void rWorthRank (object bc)
	{
		Proto50401708 m = MsgUtil.read<Proto50401708> (bc);
		if (m == null)
			return;
		FactionVSData.factionId = m.self;
		SendNotification ("rFactionWorthRank", m);
	}

	private void rCombatResult (object bc)
	{
		Proto80400324 m = MsgUtil.read<Proto80400324> (bc);
		if (m == null || m.league_list.Count == 0)
			return;
		FactionVSData.factionId = m.self;
		FactionVSData.combatResultData = m;
		SendNotification ("menuOpen", new ModuleParam ("FactionRaceResultWindow"));
	}

	/// <summary>The contest scene's HUD, made by its first push.</summary>
	private void rInfo (object bc)
	{
		Proto80400325 m = MsgUtil.read<Proto80400325> (bc);
		if (m == null || !FuBenUtil.isFactionVS ())
			return;
		if (FactionVsInfoPanel.instance == null)
			UICreate.create<FactionVsInfoPanel> (DataUtils.getMainUIGo, -380, 200);
		FactionVsInfoPanel.instance.setData (m);
	}
}
