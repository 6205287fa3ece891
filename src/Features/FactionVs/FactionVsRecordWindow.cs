/*
 * Shows the guild's contest record in two horizontal lists. It registers FactionVsRecordMediator
 * before asking for the record with "sFactionMyRecord", and removes that mediator on destroy.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

/// <summary>The guild's contest record: a row per turn, then each promotion round and its games (own guild on the left).</summary>
public class FactionVsRecordWindow : Window
{
	private DragList lstRecord;
	private DragList lstRound;

	protected override void OnStart ()
	{
		setSize (689, 460);
		bgSprite.depth = -1;
		setBGStyle ("defaultBaseboard7");
		lstRecord = new DragList (gameObject, new Vector4 (0, -70, 640, 200), DragList.Horizontal, "recordList");
		lstRecord.setCell<FactionRecordListCell> (66, 615);
		lstRecord.setLocation (345, -90);
		lstRound = new DragList (gameObject, new Vector4 (0, -70, 640, 180), DragList.Horizontal, "roundList");
		lstRound.setCell<FactionRoundListCell> (46, 615);
		lstRound.setLocation (345, -300);
		AppFacade.getInstance ().RegisterMediator (new FactionVsRecordMediator (this));
		AppFacade.getInstance ().SendNotification ("sFactionMyRecord");
	}

	public void setData (Proto50401709 data)
	{
		lstRecord.setListData (data.record_list);
		// The round list mixes two row shapes in order: a round's header (promot_turns,
		// fight_result), then one row per game of that round.
		List<object> rows = new List<object> ();
		foreach (ProtoPromotRound r in data.round_list) {
			rows.Add (new Dictionary<string, object> { { "promot_turns", r.promot_turns }, { "fight_result", r.fight_result } });
			// leftResult is true when a game's result equals FactionVSData.factionId, which
			// FactionVsProxy sets from worth-rank and combat-result replies; until one arrives it
			// is 0.
			foreach (ProtoPromotGame g in r.games)
				rows.Add (new Dictionary<string, object> { { "turns", g.turns }, { "result", g.result }, { "leftResult", g.result == FactionVSData.factionId } });
		}
		lstRound.setListData (rows);
	}

	public override void destroy ()
	{
		base.destroy ();
		AppFacade.getInstance ().RemoveMediator (FactionVsRecordMediator.NAME);
	}
}
