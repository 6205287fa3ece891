/*
 * Builds the ladder window's match and ranking tabs, with a button for each, then registers a
 * nested mediator that passes each "rSpanLadder" body to setData, and shows the match tab. setData
 * routes a reply by its type: Proto50102000, Proto50102004 and the bool from a cancelled match go
 * to the match tab, and anything else goes to the ranking tab. A Proto50102000 also rebuilds the
 * row of award buttons. destroy removes the mediator by its name.
 */
using System.Collections.Generic;
using Proto;
using PureMVC.Interfaces;
using UnityEngine;

/// <summary>
/// The cross-server ladder ("SpanLadder"): the match and ranking tabs, each reply handed to the tab it
/// is for; and a button per honor award tier, opening its preview.
/// </summary>
public class SpanLadderWindow : Window
{
	private MonoBehaviour[] tabs;
	private GameObject awards;

	protected override void OnStart ()
	{
		setSize (974, 535);
		tabs = new MonoBehaviour[] { UICreate.create<SLMatchPanel> (content), UICreate.create<SLRankingPanel> (content) };
		string[] titles = { LanUtil.getValue (112328), LanUtil.getValue (112329) };
		for (int i = 0; i < tabs.Length; i++) {
			// Copying i gives each button's lambda its own tab; without the copy, every button
			// would select 2, past the last tab.
			int tab = i;
			UICreate.createButton (content, titles [i], 80 + 130 * i, 40, 120, 44).onClick = go => select (tab);
		}
		AppFacade.getInstance ().RegisterMediator (new Mediator (this));
		select (0);
	}

	private void select (int tab)
	{
		// Only the chosen tab stays active, and init runs on every select, so returning to a tab
		// initialises it again.
		for (int i = 0; i < tabs.Length; i++)
			tabs [i].gameObject.SetActive (i == tab);
		((ITabbed)tabs [tab]).init ();
	}

	private void setData (object data)
	{
		bool match = data is Proto50102000 || data is Proto50102004 || data is bool;
		((ISetData)tabs [match ? 0 : 1]).setData (data);
		Proto50102000 info = data as Proto50102000;
		if (info == null)
			return;
		// Dropping the old award row first keeps repeated info replies from stacking buttons on
		// top of each other.
		Object.Destroy (awards);
		awards = UICreate.createGameObject (content, 40, -500);
		for (int i = 0; i < info.awards.Count; i++) {
			ProtoLadderAward award = info.awards [i];
			int index = i;
			// Buttons sit 130 apart, so the third tier's button is at x=260.
			UICreate.createButton (awards, award.honor + LanUtil.getValue (112337), 130 * i, 0, 120, 40, 20).onClick = go => {
				SLAwardPreview.getInstance ().showWindow (award, index, award.status);
			};
		}
	}

	public override void destroy ()
	{
		base.destroy ();
		AppFacade.getInstance ().RemoveMediator (Mediator.NAME);
	}

	/// <summary>Hands "rSpanLadder" to the window.</summary>
	class Mediator : PureMVC.Patterns.Mediator
	{
		public new const string NAME = "SpanLadderMediator";

		public Mediator (object view) : base (NAME, view) { }

		public override IList<string> ListNotificationInterests () { return new List<string> { "rSpanLadder" }; }

		public override void HandleNotification (INotification n) { ((SpanLadderWindow)ViewComponent).setData (n.Body); }
	}
}

/// <summary>A division of the ranking tab's list.</summary>
public class SLDivisionListCell : ColumnCell
{
	protected override int[] xs { get { return new[] { 0 }; } }

	protected override object[] texts (object item)
	{
		return new[] { item };
	}
}

/// <summary>A ranked role: rank, name, division, score, win rate.</summary>
public class SLRankingListCell : ColumnCell
{
	protected override int[] xs { get { return new[] { -290, -160, 0, 150, 280 }; } }

	protected override object[] texts (object item)
	{
		ProtoLadderRank r = (ProtoLadderRank)item;
		return new object[] { r.rank, r.role_name, SpanLadderUtil.getDivision (r.lvl, r.sub_lvl), r.score, string.Format (LanUtil.getValue (112319), r.win_rate) };
	}
}

/// <summary>A past duel: result, opponent, division, score won or lost, honor.</summary>
public class SLHistoryListCell : ColumnCell
{
	protected override int[] xs { get { return new[] { -240, -130, 0, 130, 240 }; } }

	protected override object[] texts (object item)
	{
		ProtoLadderFightResult r = (ProtoLadderFightResult)item;
		// A result of 1 reads as a win and any other value as a loss; a score of 0 shows as "+0".
		return new object[] { r.result == 1 ? "胜" : "负", r.role_name, SpanLadderUtil.getDivision (r.lvl, r.sub_lvl), (r.score >= 0 ? "+" : "") + r.score, r.honor };
	}
}
