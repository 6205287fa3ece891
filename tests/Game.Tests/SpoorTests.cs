/*
 * Tests the trail window. The 11403204 info reply puts the trail at level 3 with progress 120.5 of
 * 500, and each test adds replies for upgrading, wearing a look or listing skins. open waits for
 * the window's static data and three more frames before returning. The tests hold the harness
 * without using, so close runs at the end of each one and disposes it after the windows and the
 * static new-skin popup.
 */
using System.Linq;
using Proto;
using UnityEngine;
using Xunit;

public class SpoorTests
{
	// The trail at level 3, progress 120.5 of 500.
	const string Info = "\"11403204\": [{\"id\": 51403204, \"fields\": {\"spoor_lv\": 3, \"progress_upper\": 500, \"spoor_progress\": 120.5}}]";

	static bool shows (GameObject root, string text)
	{
		// True when any active label under root, at any depth, has exactly this text.
		return root.GetComponentsInChildren<UILabel> ().Any (l => l.text == text);
	}


	static GameHarness open (string script)
	{
		// The caller's script is appended to Info, so it must start with a comma or be empty.
		GameHarness game = new GameHarness (Info + script);
		game.Open ("SpoorWindow");
		Assert.True (game.Until (() => SpoorWindow.data != null));
		game.Frames (3);
		return game;
	}

	static void close (GameHarness game)
	{
		game.Open ("SpoorIllusionWindow", 0, 2);
		game.Open ("SpoorWindow", 0, 2);
		if (SpoorIllusionNewGet.instance != null)
			SpoorIllusionNewGet.instance.destroy ();
		game.Dispose ();
	}

	[Fact]
	public void OpenShowsPowerStatsStarsProgressAndCost ()
	{
		GameHarness game = open ("");
		GameObject panel = game.Find ("SpoorPanel");
		Assert.Equal ("312", game.Text ("SpoorPanel/lblForce"));
		Assert.Equal ("生命：300\n攻击：30\n防御：30\n暴击：15\n抗暴：15\n命中：15\n闪避：15[-]", game.Text ("SpoorPanel/lblProp"));
		// Of the ten star sprites, level 3 lights exactly three.
		Assert.Equal (3, Enumerable.Range (0, 10).Count (i => game.Find ("SpoorPanel/star" + i).GetComponent<UISprite> ().spriteName == "petSoulStar3"));
		// Progress is spoor_progress over progress_upper, keeping the fraction: 120.5/500.
		Assert.True (shows (panel, "120.5/500"));
		Assert.True (shows (panel, "消耗：[00b4ff]足迹石[-]×[ff0000]5[-]"));
		Assert.True (shows (panel, "4000"));
		// Auto-buy starts unticked.
		Assert.False (game.Find ("autoUseBox").GetComponent<CheckBox> ().Selected);
		Assert.Equal ("一阶已激活", game.Text ("SpoorModel/label"));
		close (game);
	}

	[Fact]
	public void UpgradeSendsAutoBuyAndTheReplyRefreshesThePanel ()
	{
		GameHarness game = open (", \"11403201\": [{\"id\": 51403204, \"fields\": {\"spoor_lv\": 4, \"progress_upper\": 500, \"spoor_progress\": 0}}]");
		// Ticking auto-use shows a label of 100 and makes the upgrade request carry auto_buy 1.
		game.Click ("autoUseBox");
		Assert.True (shows (game.Find ("SpoorPanel"), "100"));
		game.Click ("SpoorPanel/btnUpgrade");
		Assert.Equal (1, ((Proto11403201)game.Request (11403201)).auto_buy);
		// The upgrade reply raises the level to 4. After it, the cost reads 6 and star index 3,
		// the fourth, is lit.
		Assert.True (game.Until (() => shows (game.Find ("SpoorPanel"), "消耗：[00b4ff]足迹石[-]×[ff0000]6[-]")));
		Assert.Equal ("petSoulStar3", game.Find ("SpoorPanel/star3").GetComponent<UISprite> ().spriteName);
		close (game);
	}

	[Fact]
	public void ArrowsBrowseLooksWearTogglesAndTheNamePreviewsTheTrail ()
	{
		GameHarness game = open (", \"11403202\": [{\"id\": 51403202, \"fields\": {\"id\": 1001}}]");
		SpoorModel model = game.Find ("SpoorModel").GetComponent<SpoorModel> ();
		Button wear = game.Find ("SpoorModel/穿戴").GetComponent<Button> ();
		// The next look previews as GUI_spoor02 and can't be worn, so the wear button is disabled.
		game.Click ("rightArrow");
		Assert.True (game.Until (() => model.spoor != null && model.spoor.name == "GUI_spoor02"));
		Assert.False (wear.enable);
		game.Click ("leftArrow");
		// Back on the first look, wearing sends its id 1001, and the reply turns the button into
		// take-off.
		game.Click ("SpoorModel/穿戴");
		Assert.Equal (1001, ((Proto11403202)game.Request (11403202)).id);
		Assert.True (game.Until (() => wear.getText () == "卸下"));
		// The name opens a preview that hides the model's trail until the preview backdrop is
		// clicked.
		game.Click ("SpoorModel/mlgm");
		Assert.True (shows (game.Find ("SpoorPreview"), "流光"));
		Assert.False (model.spoor.activeSelf);
		UICamera.Click (game.Find ("SpoorPreviewParent"));
		game.Frames (2);
		Assert.True (model.spoor.activeSelf);
		close (game);
	}

	[Fact]
	public void SkinsListSixAPageWithTimeLockAndExpiryAndWearTheOneShown ()
	{
		GameHarness game = open (", \"11403205\": [{\"id\": 51403205, \"fields\": {\"id\": 2003, \"first_id\": 2002, \"illusion_list\": [{\"illusion_id\": 2002, \"left_sec\": 93784}, {\"illusion_id\": 2003, \"forever\": true}, {\"illusion_id\": 2004}]}}]"
			+ ", \"11403203\": [{\"id\": 51403203, \"fields\": {\"id\": 2002}}]");
		game.Click ("btnIllusion");
		Assert.True (game.Until (() => game.Find ("SpoorIllusionListPage1") != null));
		game.Frames (2);
		// Page 0 items 0 to 3 hold a locked entry, then 2002, 2003 and 2004 in list order.
		string[] times = Enumerable.Range (0, 4).Select (i => game.Text ("SpoorIllusionListPage0/SpoorIllusionItem" + i + "/lblLeftTime")).ToArray ();
		// left_sec 93784 is one day (86400) plus 7384 seconds, which is two hours and three
		// minutes with the last four seconds dropped. forever shows a fixed text, and 2004, with
		// neither field, shows nothing.
		Assert.Equal (new[] { "未解锁", "[00ff00]1天2时3分[-]", "[ff8844]永久[-]", "" }, times);
		// The skin with no time left that is not forever carries an overdue sprite.
		Assert.True (game.Find ("SpoorIllusionListPage0/SpoorIllusionItem3").GetComponentsInChildren<UIAtlasSimpleBg> ().Any (s => s.Url.Contains ("overdue")));
		// Six skins fit a page, so page 1 gets the seventh alone.
		Assert.Single (game.Find ("SpoorIllusionListPage1").GetComponentsInChildren<SpoorIllusionItem> ());
		Assert.Equal ("流星", game.Text ("lblName"));
		// The worn skin 2003 is shown first, so its button offers take-off.
		Assert.Equal ("卸下", game.Find ("btnSet").GetComponent<Button> ().getText ());
		// first_id 2002 is announced in the new-skin popup.
		Assert.Equal ("寒冰", game.Text ("SpoorIllusionNewGet/lblSpoorName"));
		game.Click ("SpoorIllusionListPage0/SpoorIllusionItem1");
		Assert.Equal ("寒冰", game.Text ("lblName"));
		// Wearing the shown skin sends its id, and the reply makes it the worn one.
		game.Click ("btnSet");
		Assert.Equal (2002, ((Proto11403203)game.Request (11403203)).id);
		Assert.True (game.Until (() => game.Find ("btnSet").GetComponent<Button> ().getText () == "卸下"));
		close (game);
	}
}
