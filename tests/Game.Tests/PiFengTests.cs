/*
 * Drives the cloak window and its carving panel through a scripted game harness and checks what
 * they show and send. Every test starts from open, which prefixes the shared Info reply to the
 * test's own replies and waits until the window reports updateUI. Every test ends with close,
 * which resets the statics these windows keep, so the next test starts empty. The assertions read
 * label text, sprite names and the fields of the requests the window sent.
 */
using System.Collections;
using System.Linq;
using Proto;
using UnityEngine;
using Xunit;

public class PiFengTests
{
	// The cloak: no look worn, level 2, progress 300.
	const string Info = "\"11401720\": [{\"id\": 51401720, \"fields\": {\"shape\": 0, \"lvl\": 2, \"degree\": 300}}]";

	/// <summary>
	/// Matches whole label text only, so a test looks for the exact markup-coloured string and not
	/// a fragment of it.
	/// </summary>
	static bool shows (GameObject root, string text)
	{
		return root.GetComponentsInChildren<UILabel> ().Any (l => l.text == text);
	}

	/// <summary>
	/// The script is appended after Info with no separator, so a non-empty script must begin with
	/// its own comma, as every caller's does.
	/// </summary>
	static GameHarness open (string script)
	{
		GameHarness game = new GameHarness (Info + script);
		game.Open ("PiFeng");
		// Waiting on updateUI as well as on the instance keeps the checks from reading labels
		// before the first info reply has been applied.
		Assert.True (game.Until (() => PiFengWindow.GetInstance () != null && PiFengWindow.GetInstance ().updateUI));
		game.Frames (3);
		return game;
	}

	/// <summary>
	/// Both windows get the 0, 2 Open call, carving first. The static window state, the
	/// no-more-tips choices and bag page 0 are then cleared, because they outlive the harness and
	/// would leak into the next test.
	/// </summary>
	static void close (GameHarness game)
	{
		game.Open ("PiFengCarving", 0, 2);
		game.Open ("PiFeng", 0, 2);
		PiFengWindow.currAct = null;
		PiFengWindow.clothInfo = null;
		NoMoreTipsWindow.tipsDic2.Clear ();
		PackListUtil.getInstance ().getDataProvides (0).Clear ();
		game.Dispose ();
	}

	[Fact]
	public void OpenShowsCostProgressStarsStatsAndPower ()
	{
		GameHarness game = open ("");
		GameObject panel = game.Find ("PiFengPanel");
		Assert.Equal (2, PiFengWindow.currAct.lvl);
		Assert.True (shows (panel, "消耗：[00b4ff]披风石[-]×[ff0000]4[-]"));
		Assert.True (shows (panel, "3000"));
		Assert.True (shows (panel, "300/1000"));
		Assert.Equal (new[] { "petSoulStar3", "petSoulStar3", "petSoulStar0" }, Enumerable.Range (0, 3).Select (i => game.Find ("PiFengPanel/star" + i).GetComponent<UISprite> ().spriteName));
		Assert.Equal ("生命：200\n攻击：20\n防御：20\n暴击：10\n抗暴：10\n命中：10\n闪避：10[-]", game.Find ("PiFengPanel/lblProp").GetComponent<UILabel> ().text);
		Assert.Equal ("[00ff00]+100\n+10\n+10\n+5\n+5\n+5\n+5[-]", game.Find ("PiFengPanel/lblNextProp").GetComponent<UILabel> ().text);
		Assert.Equal ("208", game.Find ("PiFengPanel/lblForce").GetComponent<UILabel> ().text);
		close (game);
	}

	[Fact]
	public void UpgradeAsksToBuyWhatIsShortEvenWhenTheMasterpiecePromptIsSilenced ()
	{
		// A second reply to the upgrade request, at level 10, is what later makes the panel show
		// the max-level text.
		GameHarness game = open (", \"11401721\": [{\"id\": 51401721, \"fields\": {\"lvl\": 10, \"degree\": 0}}]");
		// Setting the masterpiece choice shows that this flag does not suppress the
		// buy-what-is-short prompt.
		NoMoreTipsWindow.tipsDic2 ["masterpiece"] = true;
		game.Click ("btnUpgrade");
		GameObject prompt = game.Find ("NoMoreTipsWindow");
		Assert.True (shows (prompt, "材料不足，是否花费40元宝自动购买？"));
		// Nothing is sent until the prompt is confirmed, and then once, buying what is short.
		Assert.False (game.Until (() => game.Received (11401721) > 0, 30));
		game.Click ("NoMoreTipsWindow/content/" + MyAlert.OK_STR);
		Assert.Equal (1, ((Proto11401721)game.Request (11401721)).auto_buy);
		Assert.True (game.Until (() => shows (game.Find ("PiFengPanel"), "已满级")));
		Assert.Equal (1, game.Received (11401721));
		close (game);
	}

	[Fact]
	public void ArrowsStepThroughLooksAndWearTogglesTheShownLook ()
	{
		// The reply to the wear request carries shape 1, so the later button-text check sees the
		// worn state.
		GameHarness game = open (", \"11401723\": [{\"id\": 51401723, \"fields\": {\"shape\": 1}}]");
		PiFengModel model = game.Find ("PiFengModel").GetComponent<PiFengModel> ();
		Button wear = game.Find ("PiFengModel/穿戴").GetComponent<Button> ();
		Assert.Equal (1, model.showId);
		game.Click ("rightArrow");
		Assert.Equal (2, model.showId);
		// The second look is shown but cannot be worn from here, so its wear button is disabled.
		Assert.False (wear.enable);
		Assert.True (game.Until (() => model.pifeng != null && model.pifeng.name == "pifeng02"));
		game.Click ("leftArrow");
		game.Click ("PiFengModel/穿戴");
		Assert.Equal (1, ((Proto11401723)game.Request (11401723)).shape);
		Assert.True (game.Until (() => wear.getText () == "卸下"));
		game.Click ("PiFengModel/穿戴");
		// The second click is a second request, this time with shape 0, so the received count
		// reaches 2.
		Assert.True (game.Until (() => game.Received (11401723) == 2));
		Assert.Equal (0, ((Proto11401723)game.Request (11401723)).shape);
		close (game);
	}

	[Fact]
	public void CarvingShowsTheInfosHolesListsBagCarvingsAndPutsTheClickedOneInItsHole ()
	{
		// The bag entry is placed straight into bag page 0, and close clears it again. Its index 5
		// is the pkg_index the carving request must carry.
		Hashtable bag = PackListUtil.getInstance ().getDataProvides (0);
		ToolVO vo = MoreUtil.PackVo ("201600101");
		vo.index = 5;
		vo.counts = 2;
		bag [0] = vo;
		string carved = "{\"id\": 201600201, \"index\": 2}";
		// A copy of Info with a carving already in hole index 2 is added to the script. The reply
		// to the carving request then lists both that carving and the one placed from the bag.
		GameHarness game = open (", " + Info.Replace ("300}", "300, \"insert\": [" + carved + "]}") + ", \"11401722\": [{\"id\": 51401722, \"fields\": {\"insert\": [{\"id\": 201600101, \"index\": 1}, " + carved + "]}}]");
		game.Click ("btnCarving");
		Assert.True (game.Until (() => game.Find ("hole4") != null));
		Assert.True (shows (game.Find ("hole1"), "守护雕纹"));
		Assert.Equal ("100", game.Find ("PiFengCarving/force/lblForce").GetComponent<UILabel> ().text);
		Assert.True (shows (game.Find ("hole3"), "6级解锁"));
		CarvingItemCell cell = game.Find ("PiFengCarving").GetComponentsInChildren<CarvingItemCell> ().Single ();
		Assert.True (shows (cell.gameObject, "[00b4ff]雕纹 * 进攻[-]"));
		UICamera.Click (cell.gameObject);
		Proto11401722 sent = (Proto11401722)game.Request (11401722);
		// Expected pkg_index 5 comes from vo.index above; hole_index 1 and type 1 are the hole and
		// kind the click is expected to pick.
		Assert.Equal (new[] { 5, 1, 1 }, new[] { sent.pkg_index, sent.hole_index, sent.type });
		Assert.True (game.Until (() => shows (game.Find ("hole0"), "[00ff00]攻击：50\n")));
		Assert.True (shows (game.Find ("hole0"), "进攻雕纹"));
		// Force goes from 100 to 200 once the second carving is in its hole.
		Assert.Equal ("200", game.Find ("PiFengCarving/force/lblForce").GetComponent<UILabel> ().text);
		close (game);
	}
}
