/*
 * Checks the talisman list cells. Each cell's sprites show whether it is activated, can be
 * activated or is selected, and what its quality is. Selecting a cell posts a ClickTalisman
 * notification that a test mediator records. Opening selects the first cell, and clicking a cell
 * that is already selected posts nothing more.
 */
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using UnityEngine;
using Xunit;

public class TalismanTests
{
	/// <summary>
	/// Registered only for this test and removed at its end; it records each notified talisman id
	/// in order.
	/// </summary>
	class Heard : PureMVC.Patterns.Mediator
	{
		public readonly List<int> ids = new List<int> ();
		public Heard () : base ("HeardTalisman") { }
		public override IList<string> ListNotificationInterests () { return new List<string> { "ClickTalisman" }; }
		public override void HandleNotification (INotification n) { ids.Add (((TalismanVo)n.Body).id); }
	}

	static string[] Parts (TalismanItem cell)
	{
		// Inactive sprites are included (true) and marked hidden, and a grey colour is marked
		// grey, so one string array holds a cell's whole state.
		return cell.GetComponentsInChildren<UIAtlasSimpleBg> (true).Select (s => s.spriteName + (s.color == Color.gray ? " grey" : "") + (s.gameObject.activeSelf ? "" : " hidden")).ToArray ();
	}

	[Fact]
	public void CellsShowTheirStateAndTheSelectedOneIsSent ()
	{
		string script = "\"10104501\": [{\"id\": 50104501, \"fields\": {\"list\": [{\"id\": 1, \"activity_state\": 1, \"is_upgrade\": true, \"rank_lvl\": 3, \"rank_grade\": 1}, {\"id\": 2, \"quality_lvl\": 2}, {\"id\": 3, \"activity_state\": 2, \"quality_lvl\": 1}]}}]";
		using (GameHarness game = new GameHarness (script)) {
			Heard heard = new Heard ();
			AppFacade.getInstance ().RegisterMediator (heard);
			game.Open ("talisman");
			Assert.True (game.Until (() => game.Find ("talismanList") != null && game.Find ("talismanList").GetComponentsInChildren<TalismanItem> ().Length == 3));
			TalismanItem[] cells = game.Find ("talismanList").GetComponentsInChildren<TalismanItem> ();
			// Opening selects the first talisman, which posts its id once.
			Assert.Equal (new[] { 1 }, heard.ids);
			Assert.Equal (new[] { "selectBg", "head_1b", "name_1", "canActivity hidden", "qualityBg" }, Parts (cells [0]));
			Assert.Equal ("3阶", cells [0].GetComponentInChildren<UILabel> ().text);
			Assert.Equal (new[] { "unActivityBg", "head_2 grey", "name_2 grey", "canActivity hidden", "qualityBg hidden" }, Parts (cells [1]));
			// activity_state 2 shows the can-activate mark on an otherwise grey cell.
			Assert.Equal (new[] { "unActivityBg", "head_3 grey", "name_3 grey", "canActivity", "qualityBg hidden" }, Parts (cells [2]));
			UICamera.Click (cells [2].gameObject);
			// The second click lands on the now selected cell and posts nothing, so only id 3 is
			// added.
			UICamera.Click (cells [2].gameObject);
			Assert.Equal (new[] { 1, 3 }, heard.ids);
			Assert.Equal ("activityBg", Parts (cells [0]) [0]);
			// Selection moves to cell 2, and its quality background now shows.
			Assert.Equal (new[] { "selectBg", "qualityBg" }, Parts (cells [2]).Where ((p, i) => i == 0 || i == 4));
			AppFacade.getInstance ().RemoveMediator ("HeardTalisman");
		}
	}
}
