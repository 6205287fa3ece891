/*
 * Tests the wing skin window from three scripted replies. 11401904 gives the level, exp, the worn
 * skin, an optional new skin and five skins with two unlocked. 11401905 answers a wear request,
 * and 11401906 pushes skin 1003 unlocked at level 3. open fills the FIRST placeholder and waits
 * until the last skin's cell exists. The tests cover the list, wearing and taking off, the
 * new-skin notice, paging and the level stats page.
 */
using System;
using System.IO;
using Proto;
using Xunit;

public class WingTests
{
	/// <summary>
	/// open replaces FIRST with its argument. 0 brings no new skin, and 1005 makes the window show
	/// and announce that skin.
	/// </summary>
	const string List = "\"11401904\": [{\"id\": 51401904, \"fields\": {\"curr_lvl\": 2, \"id\": 1002, \"curr_exp\": 150, \"first_id\": FIRST, \"illusion_list\": " +
		"[{\"id\": 1001, \"unlock\": true}, {\"id\": 1002, \"unlock\": true}, {\"id\": 1003}, {\"id\": 1004}, {\"id\": 1005}]}}]";
	const string Wear = ", \"11401905\": [{\"id\": 51401905, \"fields\": {\"id\": 1001}}], " +
		"\"11401906\": [{\"id\": 80401306, \"fields\": {\"id\": 1003, \"unlock\": true, \"curr_lvl\": 3, \"curr_exp\": 10}}]";


	static GameHarness open (int first = 0)
	{
		GameHarness game = new GameHarness (List.Replace ("FIRST", first + "") + Wear);
		game.Open ("wingIllusion");
		Assert.True (game.Until (() => game.Find ("wingItem1005") != null));
		return game;
	}

	[Fact]
	public void OpeningShowsLevelExpPagesAndTheWornSkin ()
	{
		using (GameHarness game = open ()) {
			Assert.Equal (1, game.Received (11401904));
			Assert.Equal ("幻化等级：2", game.Text ("lblWingLvl"));
			// 150 is curr_exp from the reply.
			Assert.Equal ("150/400", game.Text ("bar/label"));
			Assert.Equal ("凤凰之翼", game.Text ("wingItem1003/lblName"));
			Assert.Equal ("未解锁", game.Text ("wingItem1003/lblState"));
			Assert.NotNull (game.Find ("wingIllusionListPage1/wingItem1005"));
			Assert.Equal ("恶魔之翼", game.Text ("lblWingName"));
			// Skin 1002 is worn, so it is shown first and the button offers take-off.
			Assert.Equal ("取消幻化", game.Text ("btnIllusionText"));
			Assert.Equal (1002, wingIllusionWindow.currShowId);
			Assert.Null (game.Find ("wingIllusionNewGet"));
		}
	}

	[Fact]
	public void WearingAndTakingOffASkinAndThePushOfANewOne ()
	{
		using (GameHarness game = open ()) {
			game.Click ("wingItem1001");
			Assert.Equal ("天使之翼", game.Text ("lblWingName"));
			Assert.Equal ("幻化", game.Text ("btnIllusionText"));
			game.Click ("btnIllusion");
			Assert.Equal (1001, ((Proto11401905)game.Request (11401905)).id);
			Assert.True (game.Until (() => game.Text ("btnIllusionText") == "取消幻化"));
			// Taking off waits for no reply: the button text changes at once.
			game.Click ("btnIllusion");
			Assert.Equal ("幻化", game.Text ("btnIllusionText"));
			// The pushed 11401906 announces 1003, clears its locked state and raises the level to
			// 3, while the shown skin stays 1001.
			Assert.True (game.Until (() => game.Find ("lblGet") != null));
			Assert.Equal ("恭喜获得：[00ff00]凤凰之翼[-]", game.Text ("lblGet"));
			Assert.Equal ("", game.Text ("wingItem1003/lblState"));
			Assert.Equal ("幻化等级：3", game.Text ("lblWingLvl"));
			Assert.Equal ("天使之翼", game.Text ("lblWingName"));
			Assert.Equal (1, game.Received (11401906));
		}
	}

	[Fact]
	public void ANewSkinInTheReplyIsShownAndAnnouncedAndPagingStopsAtTheLastPage ()
	{
		using (GameHarness game = open (1005)) {
			Assert.Equal ("雷霆之翼", game.Text ("lblWingName"));
			Assert.True (game.Until (() => game.Find ("lblGet") != null));
			Assert.Equal ("恭喜获得：[00ff00]雷霆之翼[-]", game.Text ("lblGet"));
			game.Click ("btnOk");
			// The first page has nothing before it, so page up is off; one page down reaches the
			// last page.
			Assert.False (game.Find ("btnPageUp").GetComponent<Button> ().enable);
			game.Click ("btnPageDown");
			Assert.False (game.Find ("btnPageDown").GetComponent<Button> ().enable);
			Assert.True (game.Find ("btnPageUp").GetComponent<Button> ().enable);
		}
	}

	[Fact]
	public void TheLevelStatsShowThisAndTheNextLevelAndTheReturnLinkCloses ()
	{
		using (GameHarness game = open ()) {
			game.Click ("gradeAttributeBtn");
			Assert.Equal ("生命：1000", game.Text ("lblNowProp0"));
			// Current and next level values sit in separate labels, and the next value has no name
			// prefix.
			Assert.Equal ("1500", game.Text ("lblNextProp0"));
			Assert.Equal ("韧性：18", game.Text ("lblNowProp6"));
			// The return link only logs that wingWindow is absent, so the console is captured here
			// and restored in finally; the illusion window still closes.
			StringWriter log = new StringWriter ();
			TextWriter was = Console.Out;
			Console.SetOut (log);
			try {
				game.Click ("returnWing");
			} finally {
				Console.SetOut (was);
			}
			Assert.Contains ("wingWindow is not in this build", log.ToString ());
			Assert.Null (game.Find ("wingIllusion"));
		}
	}
}
