using System.Collections;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>The ladder's shared state: season open, the ranking's paging, the division names and the duel's data.</summary>
public static class SpanLadderUtil
{
	public static bool isOpen;
	public static int currType, currPage;
	public static Proto80102002 fightInfoData;
	public static Proto80102003 fightPlayersData;

	public static object config { get { return ConfigManager.getInstance ().getMiniJson ("spanLadder"); } }

	/// <summary>The divisions' names, lowest first (the division list of the ranking tab).</summary>
	public static string[] divisionArr { get { return LanUtil.getValue (112314).Split (','); } }

	/// <summary>A division and its grade, e.g. "黄金三".</summary>
	public static string getDivision (int lvl, int sub_lvl)
	{
		return divisionArr [lvl] + LanUtil.getValue (108430 + sub_lvl);
	}

	public static string getDivision (int lvl, int sub_lvl, int score)
	{
		return getDivision (lvl, sub_lvl) + " " + LanUtil.getValue (112317) + score;
	}

	/// <summary>A ranked role's division and its place within the division.</summary>
	public static string getDivision (ProtoLadderRank rank, int lvlRank)
	{
		return getDivision (rank.lvl, rank.sub_lvl) + string.Format (" 第{0}名", lvlRank);
	}
}

/// <summary>The ladder's requests to the server.</summary>
public class SpanLadderCommand : SimpleCommand
{
	public override void Execute (INotification n)
	{
		IConnection con = ConnectionManager.getConnection ("default");
		switch (n.Name) {
		case "sSpanLadderMyInfo":
			con.sendMsg (new BaseCmd (10102000));
			break;
		case "sSpanLadderRanking":
			Hashtable h = (Hashtable)n.Body;
			con.sendMsg (new Proto10102001 { type = (int)h ["type"], page = (int)h ["page"] });
			break;
		case "sSpanLadderMatch":
			con.sendMsg (new BaseCmd (10102004));
			break;
		case "sSpanLadderCancelMatch":
			con.sendMsg (new BaseCmd (10102005));
			break;
		case "sSpanLadderHistory":
			con.sendMsg (new BaseCmd (10102006));
			break;
		case "sSpanLadderDrawAward":
			con.sendMsg (new Proto10102007 { index = (int)n.Body });
			break;
		}
	}
}

/// <summary>The ladder: replies go to the ladder window as "rSpanLadder"; the duel's pushes start the ready-go splash and the duel HUD, and the result closes the HUD.</summary>
public class SpanLadderProxy : Proxy
{
	public new const string NAME = "SpanLadderProxy";
	private SpanLadderFightPanel fightPanel;

	public SpanLadderProxy () : base (NAME)
	{
		MsgUtil.addEventListener ("50102000", bc => { Proto50102000 m = MsgUtil.read<Proto50102000> (bc); if (m != null) SpanLadderUtil.isOpen = m.left_tick > 0; toWindow (m); });
		MsgUtil.addEventListener ("50102001", bc => toWindow (MsgUtil.read<Proto50102001> (bc)));
		MsgUtil.addEventListener ("50102004", bc => toWindow (MsgUtil.read<Proto50102004> (bc)));
		MsgUtil.addEventListener ("50102005", bc => { if (((ByteCode)bc).getErrorCode () == 0) toWindow (true); });
		MsgUtil.addEventListener ("50102006", bc => toWindow (MsgUtil.read<Proto50102006> (bc)));
		MsgUtil.addEventListener ("80102001", rResult);
		MsgUtil.addEventListener ("80102002", rFightInfo);
		MsgUtil.addEventListener ("80102003", rFightPlayers);
	}

	private void toWindow (object m)
	{
		if (m != null)
			SendNotification ("rSpanLadder", m);
	}

	private void rFightInfo (object bc)
	{
		Proto80102002 m = MsgUtil.read<Proto80102002> (bc);
		if (m == null || m.role_info.Count < 2)
			return;
		SpanLadderUtil.fightInfoData = m;
		SpanLadderReadyGo.getInstance ().showWindow ();
		if (fightPanel == null)
			fightPanel = UICreate.create<SpanLadderFightPanel> (DataUtils.getMainPanelGo);
		else
			fightPanel.setData ();
		fightPanel.setVisible (true);
	}

	private void rFightPlayers (object bc)
	{
		SpanLadderUtil.fightPlayersData = MsgUtil.read<Proto80102003> (bc);
		if (fightPanel != null)
			fightPanel.updateData ();
	}

	private void rResult (object bc)
	{
		Proto80102001 m = MsgUtil.read<Proto80102001> (bc);
		if (m == null)
			return;
		if (fightPanel != null) {
			fightPanel.dispose ();
			Object.Destroy (fightPanel.gameObject);
		}
		SLResultWindow.getInstance ().showWindow (m);
	}
}
