using Proto;
using UnityEngine;

/// <summary>A row of the guild contest's score ranking: rank, player, guild, power, kills, score.</summary>
public class TopWarRankCell : DragListCell
{
	private UILabel[] cols = new UILabel[6];

	protected override void createChildren ()
	{
		base.createChildren ();
		int[] x = { -304, -185, -49, 83, 215, 320 };
		for (int i = 0; i < cols.Length; i++) {
			cols [i] = UICreate.createNormalLabel (gameObject, "", 0, 0, 150, 30, 20);
			cols [i].pivot = UIWidget.Pivot.Center;
			cols [i].transform.localPosition = new Vector3 (x [i], 0, 0);
		}
	}

	protected override void setData (object obj)
	{
		ProtoTopWarRank r = obj as ProtoTopWarRank;
		object[] v = { r.rank, r.role_name, r.faction_name, r.force, r.kill, r.score };
		for (int i = 0; i < cols.Length; i++)
			cols [i].text = v [i].ToString ();
	}
}

/// <summary>A bet of the guild contest: its turn, and the guild and copper staked.</summary>
public class MyBidListCell2 : DragListCell
{
	private UILabel lblTurn, lblDetail;

	protected override void createChildren ()
	{
		base.createChildren ();
		lblTurn = UICreate.createNormalLabel (gameObject, "", -263, 10, 100, 30, 20);
		lblDetail = UICreate.createNormalLabel (gameObject, "", -103, 10, 400, 30, 20);
	}

	protected override void setData (object obj)
	{
		ProtoTravelPeakBet b = obj as ProtoTravelPeakBet;
		lblTurn.text = b.turn == 1 ? "27进9" : b.turn == 2 ? "9进3" : "决赛";
		lblDetail.text = string.Format ("下注[00be00]{0}[-]仙盟{1}铜钱", b.team_name, b.num);
	}
}

/// <summary>The contest scene's death notice: the seconds until the scene brings the role back, then it closes.</summary>
public class PlayerDeadWindow3 : Window
{
	public static PlayerDeadWindow3 instance;
	private UILabel lblLeft;
	private int left;

	public static PlayerDeadWindow3 getInstance ()
	{
		return instance ?? (instance = (PlayerDeadWindow3)ModuleConfig.getInstance ().getModule ("PlayerDeadWindow3", true));
	}

	/// <summary>type: how the role comes back (2, in its camp by the scene: nothing to ask).</summary>
	public void showWindow (int seconds, int type)
	{
		left = seconds;
	}

	protected override void OnStart ()
	{
		setSize (400, 160);
		lblLeft = UICreate.createLabel (content, "", 80, -60, 300, 30, 24);
		InvokeRepeating ("tick", 0, 1);
	}

	void tick ()
	{
		lblLeft.text = string.Format ("您已阵亡,{0}秒后复活", left);
		if (left-- <= 0)
			destroy ();
	}

	void OnDestroy ()
	{
		instance = null;
	}
}
