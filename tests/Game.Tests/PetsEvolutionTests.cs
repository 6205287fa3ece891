/*
 * Tests the pet evolution window over the three tracks scripted in Tracks. Track 1 is at level 12
 * with progress 35.5 and pet 501 bound, track 2 is at level 0 with no pet, and track 3 is at level
 * 30 with its skill full. Replies scripts the evolve reply, which raises track 1 to level 13, and
 * the reset reply, which returns it to 0. The open helper waits for the bound pet's name before
 * any check, and any extra messages passed to it join the info reply's list.
 */
using System;
using System.IO;
using System.Linq;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Xunit;

public class PetsEvolutionTests
{
	const string Tracks = "{\"id\": 51400502, \"fields\": {\"beast_evolve\": [{\"lvl\": 12, \"degree\": 35.5, \"bind_beast\": 501, \"type\": 1}, {\"lvl\": 0, \"type\": 2}, {\"lvl\": 30, \"type\": 3}], " +
		"\"beast_set\": [{\"beast_id\": 501, \"beast_sort\": 21, \"beast_name\": \"火火\"}]}}";
	const string Replies = ", \"11400528\": [{\"id\": 51400528, \"fields\": {\"evolve_type\": {\"lvl\": 13, \"bind_beast\": 501, \"type\": 1}}}], " +
		"\"11400527\": [{\"id\": 51400527, \"fields\": {\"evolve_type\": {\"lvl\": 0, \"bind_beast\": 501, \"type\": 1}}}]";

	/// <summary>
	/// Records the body of the last menuOpen notification, so the test can see which module a click
	/// asked for.
	/// </summary>
	class MenuLog : Mediator
	{
		public ModuleParam last;
		public MenuLog () : base ("MenuLog") { }
		public override System.Collections.Generic.IList<string> ListNotificationInterests () { return new[] { "menuOpen" }; }
		public override void HandleNotification (INotification n) { last = (ModuleParam)n.Body; }
	}

	static string[] texts (GameHarness game, string path)
	{
		return game.Find (path).GetComponentsInChildren<UILabel> ().Select (l => l.text).ToArray ();
	}

	static GameHarness open (string more = "")
	{
		GameHarness game = new GameHarness ("\"11400502\": [" + Tracks + more + "]" + Replies);
		game.Open ("petsEvolutionWindow");
		// The pet name appearing in the right panel shows that the info reply has been applied.
		Assert.True (game.Until (() => texts (game, "rightObject").Contains ("火火")));
		return game;
	}

	[Fact]
	public void OpeningShowsTheFirstTrackAndTheArrowsCycleTheTracks ()
	{
		using (GameHarness game = open ()) {
			Assert.Equal (1, game.Received (11400502));
			string[] right = texts (game, "rightObject");
			Assert.Contains ("生命：1200\n攻击：120[-]", right);
			Assert.Contains ("[00ff00]+100\n+10[-]", right);
			Assert.Contains ("攻击：60\n命中：7[-]", right);
			Assert.Contains ("当前技能：嗜血  下一技能：2阶0级", right);
			Assert.Contains ("攻击时吸取生命", right);
			Assert.Contains ("消耗：[c800ff]进化石[-]×[ff0000]3[-]", texts (game, "belowObject"));
			Assert.Equal ("35.5/100", game.Find ("belowObject/ProgressBar/label").GetComponent<UILabel> ().text);
			Assert.Equal ("第1条 1阶", game.Find ("lblStage").GetComponent<UILabel> ().text);
			Assert.Equal ("star_on", game.Find ("star1").GetComponent<UISprite> ().spriteName);
			Assert.Equal ("star_off", game.Find ("star2").GetComponent<UISprite> ().spriteName);

			// The arrows wrap: right goes from track 1 to 2, and left twice goes back to 1 and
			// then round to 3.
			game.Click ("rightArrow");
			Assert.Contains ("选择宠物", texts (game, "rightObject"));
			Assert.Equal ("第2条 0阶", game.Find ("lblStage").GetComponent<UILabel> ().text);
			game.Click ("leftArrow");
			game.Click ("leftArrow");
			Assert.Contains ("技能已满：疾风", texts (game, "rightObject"));
			// Track 3 shows the full marker in place of the upgrade button.
			Assert.NotNull (game.Find ("riseToFull"));
			Assert.Null (game.Find ("btnUpgrade"));
		}
	}

	[Fact]
	public void EvolvingSendsTheTrackAndTheReplyShinesAndShowsTheNewForm ()
	{
		using (GameHarness game = open ()) {
			game.Click ("btnUpgrade");
			// The shortfall prompt offers 60 gold; OK sends track type 1 with auto_buy 1.
			Assert.Contains ("材料不足，是否花费60元宝自动购买？", texts (game, "NoMoreTipsWindow"));
			game.Click ("NoMoreTipsWindow/content/" + MyAlert.OK_STR);
			Proto11400528 req = (Proto11400528)game.Request (11400528);
			Assert.Equal (1, req.type);
			Assert.Equal (1, req.auto_buy);
			Assert.True (game.Until (() => game.Find ("lblForm") != null));
			Assert.Equal ("获得新外观：第2形态", game.Find ("lblForm").GetComponent<UILabel> ().text);
			Assert.True (game.Find ("GUI_CWJINHUA_shine").activeSelf);
			Assert.Contains ("生命：1300\n攻击：130\n命中：5[-]", texts (game, "rightObject"));
			// The reply's new level resets progress to 0.
			Assert.Equal ("0/100", game.Find ("belowObject/ProgressBar/label").GetComponent<UILabel> ().text);
		}
	}

	[Fact]
	public void TheCostsDetailIsTheItemTheCostNames ()
	{
		using (GameHarness game = open ()) {
			MenuLog menu = new MenuLog ();
			AppFacade.getInstance ().RegisterMediator (menu);
			try {
				// Clicking the cost label raises menuOpen for the detail of the named item; the
				// finally block removes the mediator, so a failing click cannot leave it
				// registered on the shared facade.
				UICamera.Click (game.Find ("belowObject").GetComponentsInChildren<UILabel> ().First (l => l.text.StartsWith ("消耗")).gameObject);
			} finally {
				AppFacade.getInstance ().RemoveMediator ("MenuLog");
			}
			Assert.Equal ("ItemDetail", menu.last.name);
			Assert.Equal ("204000006", ((ToolVO)menu.last.data).id);
		}
	}

	[Fact]
	public void ResetAsksTwiceThenSendsWithAutoBuyAndNeedsABoundPet ()
	{
		using (GameHarness game = open ()) {
			game.Click ("btnReset");
			// Reset asks twice, first with a plain alert and then with the no-more-tips prompt,
			// before it sends anything.
			Assert.Contains ("重置将消耗[00b4ff]重置符[-]×1，返还进化材料，是否继续？", texts (game, "myAlert"));
			game.Click ("myAlert/content/button");
			game.Click ("NoMoreTipsWindow/content/" + MyAlert.OK_STR);
			Proto11400527 req = (Proto11400527)game.Request (11400527);
			Assert.Equal (1, req.type);
			Assert.Equal (1, req.auto_buy);
			Assert.True (game.Until (() => game.Find ("lblStage").GetComponent<UILabel> ().text == "第1条 0阶"));

			// Track 2 has no bound pet, so reset is refused after the first prompt and the request
			// count stays at 1.
			game.Click ("rightArrow");
			game.Click ("btnReset");
			game.Click ("myAlert/content/button");
			Assert.Equal ("请先选择宠物", game.Find ("alertLabel").GetComponent<UILabel> ().text);
			Assert.Equal (1, game.Received (11400527));
		}
	}

	[Fact]
	public void AChosenPetIsBoundAndAReopenedWindowIsFedAgain ()
	{
		// The extra message binds pet 501 to track 2, and the window moves to that track.
		using (GameHarness game = open (", {\"id\": 51400529, \"fields\": {\"evolve_type\": {\"lvl\": 0, \"bind_beast\": 501, \"type\": 2}}}")) {
			Assert.True (game.Until (() => game.Find ("lblStage").GetComponent<UILabel> ().text == "第2条 0阶"));
			Assert.Contains ("火火", texts (game, "rightObject"));
			StringWriter log = new StringWriter ();
			TextWriter was = Console.Out;
			Console.SetOut (log);
			try {
				game.Click ("petsEvolutionWindowParent/frameGo/closeButton");
			} finally {
				Console.SetOut (was);
			}
			// Closing also asks for a module this build lacks, and that request is logged, not
			// thrown.
			Assert.Contains ("cutePet is not in this build", log.ToString ());
			Assert.Null (game.Find ("petsEvolutionWindow"));
			game.Open ("petsEvolutionWindow");
			Assert.True (game.Until (() => game.Find ("lblStage").GetComponent<UILabel> ().text == "第2条 0阶"));
			// Reopening sends the info request a second time, and the window stays on track 2.
			Assert.Equal (2, game.Received (11400502));
			game.Click ("leftArrow");
			game.Click ("btnUpgrade");
			game.Click ("NoMoreTipsWindow/content/" + MyAlert.OK_STR);
			Assert.True (game.Until (() => texts (game, "rightObject").Contains ("生命：1300\n攻击：130\n命中：5[-]")));
		}
	}
}
