using Proto;
using UnityEngine;

/// <summary>A list row of text columns, each centred at its x.</summary>
public abstract class ColumnCell : DragListCell
{
	private UILabel[] cols;

	protected abstract int[] xs { get; }

	protected abstract object[] texts (object item);

	protected override void createChildren ()
	{
		base.createChildren ();
		cols = new UILabel[xs.Length];
		for (int i = 0; i < cols.Length; i++) {
			cols [i] = UICreate.createNormalLabel (gameObject, "", 0, 0, 300, 30, 20);
			cols [i].pivot = UIWidget.Pivot.Center;
			cols [i].transform.localPosition = new Vector3 (xs [i], 0, 0);
		}
	}

	protected override void setData (object item)
	{
		object[] t = texts (item);
		for (int i = 0; i < cols.Length; i++)
			cols [i].text = t [i].ToString ();
	}
}

/// <summary>A row of the guild contest's score ranking: rank, player, guild, power, kills, score.</summary>
public class TopWarRankCell : ColumnCell
{
	protected override int[] xs { get { return new[] { -304, -185, -49, 83, 215, 320 }; } }

	protected override object[] texts (object item)
	{
		ProtoTopWarRank r = (ProtoTopWarRank)item;
		return new object[] { r.rank, r.role_name, r.faction_name, r.force, r.kill, r.score };
	}
}

/// <summary>A row of the peak contest's worth ranking: rank, team, average power, worth.</summary>
public class RankListCell : ColumnCell
{
	protected override int[] xs { get { return new[] { -275, -120, -8, 156 }; } }

	protected override object[] texts (object item)
	{
		ProtoTravPeakWorth r = (ProtoTravPeakWorth)item;
		return new object[] { r.rank, r.team_name, r.team_force, r.worth };
	}
}

/// <summary>A game of the player's peak contest record: round, opponent, score, result.</summary>
public class RecordListCell : ColumnCell
{
	protected override int[] xs { get { return new[] { -232, -93, 37, 175 }; } }

	protected override object[] texts (object item)
	{
		ProtoMilitaryExploit r = (ProtoMilitaryExploit)item;
		return new object[] { string.Format ("第{0}场", r.turns), r.team_name, r.win + ":" + r.lose, r.win > r.lose ? "胜" : "负" };
	}
}

/// <summary>A bet of the peak contest: its round, and the team and copper staked.</summary>
public class MyBidListCell : ColumnCell
{
	protected override int[] xs { get { return new[] { -260, 0 }; } }

	protected override object[] texts (object item)
	{
		ProtoTravelPeakBet b = (ProtoTravelPeakBet)item;
		return new object[] { turn (b.turn), string.Format ("下注[00be00]{0}[-] {1}铜钱", b.team_name, b.num) };
	}

	protected virtual string turn (int turn)
	{
		return string.Format ("第{0}轮", turn);
	}
}

/// <summary>A bet of the guild contest, its turn named by the guilds it leaves.</summary>
public class MyBidListCell2 : MyBidListCell
{
	protected override string turn (int turn)
	{
		return turn == 1 ? "27进9" : turn == 2 ? "9进3" : "决赛";
	}
}

/// <summary>The peak contest's team title and member row are the guild contest's.</summary>
public class PeakTeamTitle : FactionTeamTitle { }

public class PeakMemberCell : FactionMemberCell { }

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
