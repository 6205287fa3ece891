/*
 * Covers several reward windows through GameHarness: red envelopes, first recharge, love gift,
 * login gifts, the experience exchange, the hunter activity and its medal shop, the fashion box,
 * the treasure draws and hunt, and the treasure pavilion. Helpers such as Envelopes,
 * LoginGiftWindow, ExchangeWindow, Hunter, FashionBox and Treasure start a harness with a script,
 * wait for the window's first rows and run the test body. Each closes the window in a finally, so
 * a failed assertion still takes it down before the harness is disposed. Scripts map a request id
 * to the replies and pushes sent for it, and several helpers splice their arguments into that
 * text, so every bracket one opens must be closed somewhere.
 */
using System.Linq;
using Proto;
using UnityEngine;
using Xunit;

public class GiftTests
{
	/// <summary>
	/// Reads the caption of the Button on the named object; it throws if no such object is active.
	/// </summary>
	static string BtnText (GameHarness g, string name) { return g.Find (name).GetComponent<Button> ().getText (); }
	/// <summary>
	/// The names of rows 0 to n-1 in display order, read from each RedPackInfoItem row's lbl_name.
	/// </summary>
	static string[] Names (GameHarness g, int n) { return Enumerable.Range (0, n).Select (i => g.Text ("RedPackInfoItem" + i + "/lbl_name")).ToArray (); }

	// Three envelopes (5 claimed, 7 and 9 claimable), sent twice: the second reply must not duplicate rows.
	const string List = "{\"id\": 50100081, \"fields\": {\"drawed_num\": 2, \"red_packet_list\": [{\"ID\": 5, \"status\": 1, \"count\": 0, \"money\": 50, \"role_name\": \"A\"}, {\"ID\": 7, \"status\": 0, \"count\": 3, \"money\": 70, \"role_name\": \"B\"}, {\"ID\": 9, \"status\": 0, \"count\": 1, \"money\": 90, \"role_name\": \"C\"}]}}";

	// The facade outlives each test's scene: the window is closed at the end so that its mediator goes too.
	static void Envelopes (string script, string more, System.Action<GameHarness> body)
	{
		// The info request is answered with List twice, then whatever more adds to the same reply
		// list. script follows as further entries, so it must start with ", ".
		using (GameHarness g = new GameHarness ("\"10100081\": [" + List + ", " + List + more + "]" + script))
			try {
				g.Open ("RedEnvelope");
				// Row 2 exists once all three envelopes are listed.
				Assert.True (g.Until (() => g.Find ("RedPackInfoItem2") != null));
				body (g);
			} finally {
				// Index -1 closes the module, and this also runs if body throws.
				g.Open ("RedEnvelope", -1);
			}
	}

	[Fact]
	public void RedEnvelopesListClaimableFirstThenByIdDescending ()
	{
		Envelopes ("", "", g => {
			Assert.Equal ("次数: 2", g.Text ("lbl_leftcount"));
			// Claimable envelopes 9 and 7 come first in descending id, then claimed 5: C, B, A.
			Assert.Equal (new[] { "C", "B", "A" }, Names (g, 3));
			// A 100-frame wait for a fourth row must fail, which shows that the repeated reply
			// replaced the rows instead of adding to them.
			Assert.False (g.Until (() => g.Find ("RedPackInfoItem3") != null, 100));
			// Row 1 is B, still claimable, while row 2 is A, already claimed, so it offers
			// viewing.
			Assert.Equal ("抢", BtnText (g, "RedPackInfoItem1/btn"));
			Assert.Equal ("查看", BtnText (g, "RedPackInfoItem2/btn"));
		});
	}

	[Fact]
	public void RedEnvelopeClaimUpdatesCountAndStatusAndShowsTheResult ()
	{
		// The claim reply marks envelope 9 claimed and leaves one try.
		Envelopes (", \"10100084\": [{\"id\": 50100084, \"fields\": {\"left_times\": 1, \"red_packet_id\": 9, \"change_status\": 1}}]", "", g => {
			g.Click ("RedPackInfoItem0/btn");
			Assert.Equal (9, ((Proto10100084)g.Request (10100084)).red_packet_id);
			Assert.True (g.Until (() => g.Text ("lbl_leftcount") == "次数: 1"));
			// With 9 now claimed, only 7 stays claimable, so B leads, followed by claimed 9 and 5
			// in descending id: B, C, A.
			Assert.Equal (new[] { "B", "C", "A" }, Names (g, 3));
			Assert.True (g.Until (() => g.Find ("lbl_result") != null));
			// The result names C and its money, 90.
			Assert.Equal ("抢到C的红包: 90", g.Text ("lbl_result"));
		});
	}

	[Fact]
	public void RedEnvelopeDetailListsWhoTookIt ()
	{
		Envelopes (", \"10100082\": [{\"id\": 50100082, \"fields\": {\"red_packet_id\": 5, \"red_packet_list\": [{\"role_name\": \"X\", \"money\": 30}, {\"role_name\": \"Y\", \"money\": 20}]}}]", "", g => {
			// Row 2 is envelope 5, so its detail request carries that id; the reply lists each
			// taker and amount, one per line.
			g.Click ("RedPackInfoItem2/btn");
			Assert.Equal (5, ((Proto10100082)g.Request (10100082)).red_packet_id);
			Assert.True (g.Until (() => g.Find ("lbl_result") != null));
			Assert.Equal ("X: 30\nY: 20", g.Text ("lbl_result"));
		});
	}

	[Fact]
	public void RedEnvelopeRecordOpensAndShowsTheRecord ()
	{
		Envelopes (", \"10100083\": [{\"id\": 50100083, \"fields\": {\"red_packet_list\": [{\"role_name\": \"B\", \"money\": 7}]}}]", "", g => {
			g.Click ("recordBtn");
			// The record reply's single entry shows as "B: 7". The label may exist before the text
			// arrives, hence both checks.
			Assert.True (g.Until (() => g.Find ("lbl_records") != null && g.Text ("lbl_records") == "B: 7"));
		});
	}

	[Fact]
	public void RedEnvelopePushesInsertAndUpdateEnvelopes ()
	{
		// Two 80100081 pushes follow the info replies: uses 0 adds envelope 11 as claimable, and
		// uses 1 updates envelope 7 to claimed.
		string push = ", {\"id\": 80100081, \"fields\": {\"uses\": 0, \"ID\": 11, \"status\": 0, \"count\": 2, \"money\": 110, \"role_name\": \"D\"}}"
			+ ", {\"id\": 80100081, \"fields\": {\"uses\": 1, \"ID\": 7, \"status\": 1, \"money\": 70, \"role_name\": \"B\"}}";
		Envelopes ("", push, g => {
			Assert.True (g.Until (() => g.Find ("RedPackInfoItem3") != null && BtnText (g, "RedPackInfoItem2/btn") == "查看"));
			// Claimable 11 leads, then claimed 9, 7 and 5 in descending id: D, C, B, A. B, now in
			// row 2, has turned to viewing.
			Assert.Equal (new[] { "D", "C", "B", "A" }, Names (g, 4));
		});
	}

	[Fact]
	public void RedEnvelopeCloseSendsTheShieldTipAndClosesTheWindow ()
	{
		Envelopes ("", "", g => {
			// The checkbox sets the static tip flag that closing sends; it is reset at the end so
			// other tests start with it off.
			g.Click ("isShieldTip");
			g.Click ("closeBtn");
			Assert.True (((Proto10100085)g.Request (10100085)).shield_tip);
			Assert.True (g.Until (() => g.Find ("RedEnvelope") == null));
			RedEnvelopWindow.IsShieldTip = false;
		});
	}

	[Fact]
	public void FirstRechargeShowsTheStatusClaimsAndAsksAgainOnGold ()
	{
		// status 1 makes the button offer claiming; the claim reply 51401802 has no fields.
		using (GameHarness g = new GameHarness ("\"11401801\": [{\"id\": 51401801, \"fields\": {\"status\": 1}}], \"11401802\": [{\"id\": 51401802}]")) {
			g.Open ("FirstChargeWindow");
			Assert.True (g.Until (() => BtnText (g, "btnAward") == "领取"));
			g.Click ("btnAward");
			g.Request (11401802);
			Assert.True (g.Until (() => BtnText (g, "btnAward") == "已领取"));
			Assert.False (g.Find ("btnAward").GetComponent<Button> ().enable);
			// A money update makes the window ask for its status again, which is the second
			// 11401801 request.
			AppFacade.getInstance ().SendNotification (GameCommand.UPDATE_MONEY);
			Assert.True (g.Until (() => g.Received (11401801) == 2));
			g.Open ("FirstChargeWindow", -1);
		}
	}

	class IconCommand : PureMVC.Patterns.SimpleCommand
	{
		/// <summary>
		/// Holds the body of the last aShowLoveGiftIcon notification. It is static because the
		/// facade makes the command instance from its type for each notification.
		/// </summary>
		public static object shown;
		public override void Execute (PureMVC.Interfaces.INotification n) { shown = n.Body; }
	}

	[Fact]
	public void LoveGiftShowsItsAwardsDrawsAndPushesTheIcon ()
	{
		string info = "{\"id\": 51401806, \"fields\": {\"state\": 1, \"awards\": [{\"id\": 3001, \"amount\": 2}]}}";
		// The draw reply is the same info with state 2, followed by the 81401805 icon push with
		// show 1.
		using (GameHarness g = new GameHarness ("\"11401806\": [" + info + "], \"11401807\": [" + info.Replace ("\"state\": 1", "\"state\": 2") + ", {\"id\": 81401805, \"fields\": {\"show\": 1}}]")) {
			// Registering the recording command lets the test see what the icon push turns into.
			AppFacade.getInstance ().RegisterCommand ("aShowLoveGiftIcon", typeof (IconCommand));
			g.Open ("LoveGiftWindow");
			Assert.True (g.Until (() => g.Find ("award0") != null));
			// award0's count label shows the award amount of 2.
			Assert.Equal ("2", g.Find ("award0").GetComponent<ToolImage> ().countLabel.text);
			g.Click ("btnDraw");
			g.Request (11401807);
			Assert.True (g.Until (() => BtnText (g, "btnDraw") == "已领取" && Equals (IconCommand.shown, true)));
			g.Open ("LoveGiftWindow", -1);
		}
	}

	// Days 1 to 3, each with five gifts, the fifth for VIP 2 (vip_type 101); the player (VIP type 3) lacks it.
	static string LoginGifts (int loginDays, string drawDays, string drawVips)
	{
		// Five items, ids 3001 to 3005, each with amount 1; only i == 5 gets vip_type 101.
		string items = string.Join (", ", Enumerable.Range (1, 5).Select (i => "{\"id\": " + (3000 + i) + ", \"amount\": 1, \"vip_type\": " + (i == 5 ? 101 : 0) + "}"));
		string days = string.Join (", ", Enumerable.Range (1, 3).Select (d => "{\"day\": " + d + ", \"items\": [" + items + "]}"));
		// E.g. LoginGifts (2, "1", "1") gives login_days 2 with day 1 in both draw_days and
		// draw_vips.
		return "{\"id\": 51401803, \"fields\": {\"login_days\": " + loginDays + ", \"draw_days\": [" + drawDays + "], \"draw_vips\": [" + drawVips + "], \"gift_list\": [" + days + "]}}";
	}

	/// <summary>
	/// The claim button of the given 0-based row, found through its cell's name.
	/// </summary>
	static Button DayButton (GameHarness g, int row) { return g.Find ("LoginGiftListCell" + row + "/领取").GetComponent<Button> (); }

	static void LoginGiftWindow (string claimReply, System.Action<GameHarness> body)
	{
		// The window opens on LoginGifts (2, "1", "1"), and claimReply is what the 11401804 claim
		// returns.
		using (GameHarness g = new GameHarness ("\"11401803\": [" + LoginGifts (2, "1", "1") + "], \"11401804\": [" + claimReply + "]"))
			try {
				g.Open ("LoginGiftWindow");
				// Cell 2 exists once all three days are listed.
				Assert.True (g.Until (() => g.Find ("LoginGiftListCell2") != null));
				body (g);
			} finally {
				g.Open ("LoginGiftWindow", -1);
			}
	}

	[Fact]
	public void LoginGiftRowsShowTheirDayGiftsAndStateAndClaim ()
	{
		LoginGiftWindow (LoginGifts (2, "1, 2", "1"), g => {
			string[] labels = g.Find ("LoginGiftListCell1").GetComponentsInChildren<UILabel> ().Select (l => l.text).ToArray ();
			// Row 1 is day 2. Its red VIP2 label belongs to the fifth gift, which the player's VIP
			// type 3 lacks.
			Assert.Contains ("第2天", labels);
			Assert.Contains (HtmlUtil.Color ("VIP2可领", "ff0000"), labels);
			// With 2 login days and day 1 already in both draw lists, only day 2's button is
			// enabled; day 1 shows the VIP text yet stays disabled.
			Assert.Equal (new[] { false, true, false }, Enumerable.Range (0, 3).Select (i => DayButton (g, i).enable));
			Assert.Equal ("VIP领取", DayButton (g, 0).getText ());
			g.Click ("LoginGiftListCell1/领取");
			Assert.Equal (2, ((Proto11401804)g.Request (11401804)).day);
			// The reply adds day 2 to draw_days, so its row turns to the VIP text and is disabled
			// like day 1, and the data center keeps both days.
			Assert.True (g.Until (() => DayButton (g, 1).getText () == "VIP领取" && !DayButton (g, 1).enable));
			Assert.Equal (2, LoginGiftDataCenter.drawDays.Count);
		});
	}

	[Fact]
	public void LoginGiftRowTakenBeforeIsLiveAgainWhenItsDayIsClaimable ()
	{
		// The claim reply lists only day 2 in draw_days and draw_vips, so day 1 drops out of both.
		LoginGiftWindow (LoginGifts (2, "2", "2"), g => {
			g.Click ("LoginGiftListCell1/领取");
			g.Request (11401804);
			// Day 1's button becomes enabled again, and clicking it sends day 1.
			Assert.True (g.Until (() => DayButton (g, 0).enable));
			g.Click ("LoginGiftListCell0/领取");
			Assert.True (g.Until (() => g.Received (11401804) == 2));
			Assert.Equal (1, ((Proto11401804)g.Request (11401804)).day);
		});
	}

	// Need 500 experience, have 480; gold 100 buys the first row (50) but not the second (200).
	const string Exchange = "\"11402704\": [{\"id\": 51402704, \"fields\": {\"need_exp\": 500, \"extra_exp\": 480, \"cultivation\": 100, \"get_cultivation\": 10, \"copper\": 2000, \"left_times\": 3, \"gold\": 100, \"Item_list\": [{\"item_id\": 201402701, \"cur_price\": 50}, {\"item_id\": 201402702, \"cur_price\": 200}]}}]"
		+ ", \"11402703\": [{\"id\": 51402703, \"fields\": {\"cultivation\": 110, \"extra_exp\": 500, \"left_times\": 2}}]"
		+ ", \"11402705\": [{\"id\": 51402705, \"fields\": {\"flag\": 1, \"get_cultivation\": 20, \"gold\": 50, \"cultivation\": 130}}]";

	static void ExchangeWindow (System.Action<GameHarness> body)
	{
		using (GameHarness g = new GameHarness (Exchange))
			try {
				g.Open ("ExchangeBehaviourWindow");
				// The second item row is named by its item id, so its presence means the list is
				// built.
				Assert.True (g.Until (() => g.Find ("201402702") != null));
				body (g);
			} finally {
				g.Open ("ExchangeBehaviourWindow", -1);
			}
	}

	[Fact]
	public void ExchangeShowsTheServersFigures ()
	{
		ExchangeWindow (g => {
			// 480 experience against the 500 needed adds the shortfall note.
			Assert.Equal ("当前经验: 480 (不足)", g.Text ("current_exp"));
			Assert.Equal ("当前修为: 100", g.Text ("current_behaviour"));
			// need_exp 500 and get_cultivation 10 make up the rate line.
			Assert.Equal ("500经验兑换10修为", g.Text ("exp_to_behaviour"));
			Assert.Equal ("剩余次数: 3", g.Text ("last_num"));
			// Item 201402701's row carries its colored name.
			Assert.Contains (HtmlUtil.Color ("修为丹", "00b4ff"), g.Find ("201402701").GetComponentsInChildren<UILabel> ().Select (l => l.text));
		});
	}

	[Fact]
	public void ExchangeUpdatesCultivationExperienceAndTimes ()
	{
		ExchangeWindow (g => {
			g.Click ("btn_exchange");
			// The 11402703 reply gives cultivation 110, experience 500 and 2 times left, and the
			// window shows each.
			g.Request (11402703);
			Assert.True (g.Until (() => g.Text ("last_num") == "剩余次数: 2"));
			Assert.Equal ("当前修为: 110", g.Text ("current_behaviour"));
			Assert.Equal ("当前经验: 500", g.Text ("current_exp"));
			Assert.Equal ("兑换成功", g.Text ("alertLabel"));
		});
	}

	[Fact]
	public void QuickBuyWithinGoldBuysElseAsksToRecharge ()
	{
		ExchangeWindow (g => {
			g.Click ("201402701/购买");
			// Row 201402701 costs 50, within the gold of 100, so buying it sends its item id.
			Assert.Equal (201402701, ((Proto11402705)g.Request (11402705)).item_id);
			// The buy reply sets cultivation to 130, with 20 gained and gold down to 50.
			Assert.True (g.Until (() => g.Text ("current_behaviour") == "当前修为: 130"));
			Assert.Equal ("购买成功, 获得20修为", g.Text ("alertLabel"));
			// Row 201402702 costs 200, above the 50 gold left, so a recharge prompt opens and no
			// second 11402705 request goes out.
			g.Click ("201402702/购买");
			Assert.True (g.Until (() => g.Find ("desLabel") != null));
			Assert.Equal ("元宝不足, 是否充值?", g.Text ("desLabel"));
			Assert.Equal (1, g.Received (11402705));
			// The prompt is destroyed here so that it does not outlast the test.
			g.Find ("myAlert").GetComponent<MyAlert> ().destroy ();
		});
	}

	[Fact]
	public void ExchangeCloseEntersChangeLifeAgain ()
	{
		ExchangeWindow (g => {
			// Closing through the parent frame's button sends 11402701 and removes the window.
			g.Click ("ExchangeBehaviourWindowParent/frameGo/closeButton");
			g.Request (11402701);
			Assert.Null (g.Find ("ExchangeBehaviourWindow"));
		});
	}

	static string HunterInfo (int score, int time)
	{
		// Starts with ", " so it appends to the 11403901 reply list after 51403901; score sets
		// both the own score and Tester's row.
		return ", {\"id\": 81403901, \"fields\": {\"score\": " + score + ", \"count\": 3, \"time\": " + time + ", \"score_list\": [{\"name\": \"Tester\", \"value\": " + score + "}, {\"name\": \"B\", \"value\": 90}]"
			+ ", \"tool_list\": [{\"name\": \"网\", \"value\": 3}], \"back_list\": [{\"name\": \"C\", \"value\": 1}]}}";
	}

	static void Hunter (string pushes, System.Action<GameHarness> body)
	{
		// pushes is spliced after the 51403901 reply and the harness closes the list. pushes may
		// therefore end that list early with "]" and open another entry.
		using (GameHarness g = new GameHarness ("\"11403901\": [{\"id\": 51403901}" + pushes + "]"))
			try {
				g.Open ("Hunter");
				Assert.True (g.Until (() => g.Find ("enter") != null));
				body (g);
			} finally {
				// HunterPanel is destroyed rather than closed as a module. Object.Destroy takes
				// effect at the end of a frame, hence the one frame after it.
				Object.Destroy (HunterPanel.instance);
				g.Frames (1);
			}
	}

	[Fact]
	public void HunterLobbyShowsTheRulesAndEntersTheActivity ()
	{
		Hunter (HunterInfo (120, 100), g => {
			g.Click ("rule");
			Assert.Equal ("[044d83]活动期间击败怪物获得积分, 积分可在商店兑换奖励[-]", g.Text ("tipsContent"));
			g.Click ("enter");
			g.Request (11403901);
			// Entering swaps the lobby for the HUD.
			Assert.True (g.Until (() => g.Find ("HunterPanel") != null && g.Find ("Hunter") == null));
		});
	}

	[Fact]
	public void HunterHudShowsEachTabOwnFiguresAndTheTimeLeft ()
	{
		Hunter (HunterInfo (120, 100), g => {
			g.Click ("enter");
			// The score tab shows the own score and rows of name and value, and the tool tab shows
			// the tool count. The back tab hides lblSelfText.
			Assert.True (g.Until (() => g.Find ("lblSelfText") != null && g.Text ("lblSelfText") == "120"));
			Assert.Equal ("Tester  120", g.Text ("HunterPanelItem0/lblItem"));
			g.Click ("btnTool");
			Assert.Equal ("3", g.Text ("lblSelfText"));
			Assert.Equal ("网  3", g.Text ("HunterPanelItem0/lblItem"));
			g.Click ("btnBackTool");
			Assert.Null (g.Find ("lblSelfText"));
			Assert.Equal ("C  1", g.Text ("HunterPanelItem0/lblItem"));
			// time 100 counts down to 97 seconds, formatted as 00:01:37.
			Assert.True (g.Until (() => g.Text ("lblLeftTime") == "活动剩余时间:00:01:37"));
		});
	}

	[Fact]
	public void HunterCountdownRunsOnceASecondAfterASecondUpdate ()
	{
		// Substring (2) strips the leading ", " so that the second info push, with score 130,
		// opens the 11401806 reply list; the harness supplies its closing bracket.
		Hunter (HunterInfo (120, 100) + "], \"11401806\": [" + HunterInfo (130, 100).Substring (2), g => {
			g.Click ("enter");
			Assert.True (g.Until (() => HunterPanel.instance != null));
			AppFacade.getInstance ().SendNotification ("sLoveGiftInfo");
			Assert.True (g.Until (() => g.Find ("lblSelfText") != null && g.Text ("lblSelfText") == "130"));
			// After the second push, 91 frames are expected to leave the same 00:01:37 reading
			// that the single-push test waits for.
			g.Frames (91);
			Assert.Equal ("活动剩余时间:00:01:37", g.Text ("lblLeftTime"));
		});
	}

	[Fact]
	public void HunterDamageBannerShowsForTenSeconds ()
	{
		// The server pushes the banner when asked for anything once the HUD is up: here, the love gift.
		Hunter ("], \"11401806\": [{\"id\": 81403902}", g => {
			g.Click ("enter");
			Assert.True (g.Until (() => HunterPanel.instance != null));
			AppFacade.getInstance ().SendNotification ("sLoveGiftInfo");
			Assert.True (g.Until (() => MainPanel.topMiddle.GetComponentInChildren<UILabel> () != null));
			Assert.Equal ("你对宝物的饥渴，使你造成的伤害增加30%！", MainPanel.topMiddle.GetComponentInChildren<UILabel> ().text);
			// The banner must survive 270 frames and be gone 40 frames later.
			g.Frames (270);
			Assert.NotNull (MainPanel.topMiddle.GetComponentInChildren<UILabel> ());
			g.Frames (40);
			Assert.Null (MainPanel.topMiddle.GetComponentInChildren<UILabel> ());
		});
	}

	[Fact]
	public void MedalShopFromTheLobbyListsItemsAndTheMedalsAndABuyShowsTheMedalsLeft ()
	{
		string shop = "\"11400301\": [{\"id\": 51400301, \"fields\": {\"shop_id\": 5, \"item_list\": [{\"item_id\": 201403901, \"cur_price\": 300}, {\"item_id\": 201402701, \"cur_price\": 80}]}}], " +
			"\"11400302\": [{\"id\": 51400302, \"fields\": {\"medal\": 50}}]";
		// "], " ends the 11403901 list first, and the trailing "]" is dropped because the Hunter
		// helper closes the last list itself.
		Hunter ("], " + shop.Substring (0, shop.Length - 1), g => {
			g.Click ("shop");
			Assert.Equal (5, ((Proto11400301)g.Request (11400301)).shop_id);
			Assert.True (g.Until (() => g.Find ("HunterShopItem1") != null));
			Assert.Equal (HtmlUtil.Color ("猎魔令", "c800ff"), g.Text ("HunterShopItem0/lblName"));
			Assert.Equal ("300", g.Text ("HunterShopItem0/lblPrice"));
			// The medal count shows 0 before any buy, then 50 from the buy reply.
			Assert.Equal ("战勋点数：0", g.Text ("lblScore"));
			// The shop asks for its list a second time after opening, and a third time after the
			// buy.
			Assert.True (g.Until (() => g.Received (11400301) == 2));
			g.Click ("HunterShopItem0/btnBuy");
			Proto11400302 buy = (Proto11400302)g.Request (11400302);
			Assert.Equal (5, buy.shop_id);
			Assert.Equal (201403901, buy.item_id);
			Assert.True (g.Until (() => g.Text ("lblScore") == "战勋点数：50"));
			Assert.True (g.Until (() => g.Received (11400301) == 3));
			g.Open ("HunterShop", -1);
		});
	}

	// The box opens when the server pushes it: here as the connection starts.
	static void FashionBox (System.Action<GameHarness> body)
	{
		// 81404001, pushed at connect, opens the box with two outfits, the second one already
		// owned.
		string push = "\"connect\": [{\"id\": 81404001, \"fields\": {\"fashion_index\": 2, \"fashion_list\": [{\"fashion_id\": 130000101, \"is_owner\": 0}, {\"fashion_id\": 130000102, \"is_owner\": 1}]}}]";
		using (GameHarness g = new GameHarness (push))
			try {
				Assert.True (g.Until (() => g.Find ("BoxToolPanelItem1") != null));
				body (g);
			} finally {
				g.Open ("FashionBoxWindow", -1);
			}
	}

	[Fact]
	public void FashionBoxCellsShowTheOutfitsAndAClickPreviewsOne ()
	{
		FashionBox (g => {
			Assert.Equal (HtmlUtil.Color ("青云时装", "ff9600"), g.Text ("BoxToolPanelItem0/equipNameLabel"));
			// alreadyHave appears only on the owned cell.
			Assert.Null (g.Find ("BoxToolPanelItem0/alreadyHave"));
			Assert.NotNull (g.Find ("BoxToolPanelItem1/alreadyHave"));
			g.Click ("BoxToolPanelItem0");
			Assert.NotNull (g.Find ("BoxToolPanelItem0/lightBg"));
			// Reads BoxViewPanel's private avatar field by reflection, so renaming that field
			// breaks this test; slot 2 of its model holds the clicked outfit.
			object avatar = typeof (BoxViewPanel).GetField ("avatar", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (g.Find ("BoxViewPanel").GetComponent<BoxViewPanel> ());
			Assert.Equal ("130000101", ((System.Collections.Generic.Dictionary<int, EquipVO>)((RotationPlayer)avatar).model) [2].id);
		});
	}

	[Fact]
	public void FashionBoxChoosingAnOwnedOutfitWarnsConfirmsSendsAndCloses ()
	{
		FashionBox (g => {
			// An owned outfit gets a duplicate warning first, then the usual confirm, and only the
			// second button press sends 11404002.
			g.Click ("BoxToolPanelItem1/batchAdd");
			Assert.True (g.Until (() => g.Find ("desLabel") != null && g.Text ("desLabel") == "已经激活了相同的时装，确定获取该时装吗？"));
			g.Click ("myAlert/content/button");
			Assert.True (g.Until (() => g.Find ("desLabel") != null && g.Text ("desLabel") == "确认选择这件时装吗？"));
			Assert.Equal (0, g.Received (11404002));
			g.Click ("myAlert/content/button");
			Assert.Equal (130000102, ((Proto11404002)g.Request (11404002)).fashion_id);
			Assert.True (g.Until (() => g.Find ("FashionBoxWindow") == null));
		});
	}

	[Fact]
	public void FashionBoxChoosingANewOutfitOnlyConfirms ()
	{
		FashionBox (g => {
			g.Click ("BoxToolPanelItem0/batchAdd");
			Assert.True (g.Until (() => g.Find ("desLabel") != null));
			Assert.Equal ("确认选择这件时装吗？", g.Text ("desLabel"));
			g.Click ("myAlert/content/button");
			Assert.Equal (130000101, ((Proto11404002)g.Request (11404002)).fashion_id);
		});
	}

	static string Records (params string[] names)
	{
		// Entry i gets id 20140090 followed by i + 1, e.g. Records ("A", "B") gives A 201400901
		// and B 201400902.
		return "{\"record\": [" + string.Join (", ", names.Select ((n, i) => "{\"name\": \"" + n + "\", \"id\": 20140090" + (i + 1) + ", \"amount\": 1}")) + "]}";
	}

	static void Treasure (string module, string script, System.Action<GameHarness> body)
	{
		using (GameHarness g = new GameHarness (script))
			try {
				g.Open (module);
				body (g);
			} finally {
				// Closes the module even when body throws.
				g.Open (module, -1);
			}
	}

	static string Line (string verb, string name, string item, string color)
	{
		// The expected text of one record line: a green name, the verb, the colored item, ×1 and a
		// newline.
		return "[00ff00]" + name + "[-]" + verb + HtmlUtil.Color (item, color) + "×1\n";
	}

	[Fact]
	public void TreasureShowsCostsAndRecordsDrawsAndCloses ()
	{
		string script = "\"11400902\": [{\"id\": 51400902, \"fields\": {\"cost_one\": [10, 100], \"cost_ten\": [90, 1000], \"cost_fifty\": [400, 5000]}}]"
			+ ", \"11400903\": [{\"id\": 51400903, \"fields\": " + Records ("A", "B") + "}]";
		Treasure ("Treasure", script, g => {
			Assert.True (g.Until (() => g.Text ("lblCostFiftyTimes") == "400" && g.Text ("lblRecord") != ""));
			Assert.Equal ("10", g.Text ("lblCostOnce"));
			Assert.Contains ("赠送1000铜钱", g.Find ("btnDrawTenTimes").GetComponentsInChildren<UILabel> ().Select (l => l.text));
			// Records are listed newest first: B's 201400902 line comes before A's 201400901 line.
			Assert.Equal (Line ("开启宝箱获得", "B", "金钥匙", "c800ff") + Line ("开启宝箱获得", "A", "藏宝图", "00b4ff"), g.Text ("lblRecord"));
			// Waits for the 11400901 request the window sends once open.
			g.Request (11400901);
			// A free draw, a second press of the same button within a second (dropped), ten draws; a second on, one draw.
			TreasureWindow.freeDraw = true;
			g.Click ("btnDrawOnce");
			g.Click ("btnDrawOnce");
			g.Click ("btnDrawTenTimes");
			g.Frames (31);
			g.Click ("btnDrawOnce");
			// Three requests are expected. The free draw goes as type 0, the ten draws as 10, and
			// the draw after 31 frames as 1; the immediate second press adds none.
			Assert.True (g.Until (() => g.Received (11400904) == 3));
			lock (g.server.received)
				Assert.Equal (new[] { 0, 10, 1 }, g.server.received.Where (r => r.id == 11400904).Select (r => ((Proto11400904)r.msg).type));
			// Closing sends 11400905 and removes the window.
			g.Click ("closeBtn");
			g.Request (11400905);
			Assert.Null (g.Find ("Treasure"));
		});
	}

	// The hunt's costs come once logged in; a draw brings new ones and a new record.
	const string Hunt = "\"11403501\": [{\"id\": 51403501, \"fields\": {\"cost_one\": [20, 200], \"cost_ten\": [180, 2000], \"cost_fifty\": [800, 9000], \"brave_value\": 7}}]"
		+ ", \"11403503\": [{\"id\": 51403501, \"fields\": {\"cost_one\": [20, 200], \"cost_ten\": [180, 2000], \"cost_fifty\": [800, 9000], \"brave_value\": 8}}]";

	[Fact]
	public void TreasureHuntShowsCostsBraveValueAndRecordAndDraws ()
	{
		// 11403501 is answered with brave value 7. The ten-draw request 11403503 is answered with
		// the same costs and brave value 8.
		Treasure ("TreasureHunt", Hunt + ", \"11403502\": [{\"id\": 51403502, \"fields\": " + Records ("C") + "}]", g => {
			Assert.True (g.Until (() => g.Find ("lblRecord") != null && g.Text ("lblRecord") != ""));
			Assert.Equal ("20", g.Text ("lblCostOnce"));
			Assert.Equal ("勇者, 来寻宝吧!", g.Text ("lblTalk"));
			Assert.Equal (Line ("寻宝获得", "C", "藏宝图", "00b4ff"), g.Text ("lblRecord"));
			Assert.Contains ("勇气值:7", g.Find ("TreasureHunt").GetComponentsInChildren<UILabel> ().Select (l => l.text));
			g.Click ("btnDrawTenTimes");
			Assert.Equal (10, ((Proto11403503)g.Request (11403503)).type);
			Assert.True (g.Until (() => g.Find ("TreasureHunt").GetComponentsInChildren<UILabel> ().Any (l => l.text == "勇气值:8")));
			g.Click ("closeBtn");
			g.Request (11400905);
		});
	}

	[Fact]
	public void TreasureHuntReopenedGetsItsRecordAgain ()
	{
		Treasure ("TreasureHunt", Hunt + ", \"11403502\": [{\"id\": 51403502, \"fields\": " + Records ("C") + "}]", g => {
			Assert.True (g.Until (() => g.Find ("lblRecord") != null && g.Text ("lblRecord") != ""));
			g.Click ("closeBtn");
			g.Open ("TreasureHunt");
			// Reopening the module requests the record again, a second 11403502.
			Assert.True (g.Until (() => g.Received (11403502) == 2 && g.Find ("lblRecord") != null && g.Text ("lblRecord") != ""));
		});
	}

	[Fact]
	public void HuntPrizeCellShowsUpToTenIcons ()
	{
		// No harness here: the list is built directly on a reset engine loop.
		EngineLoop.Reset ();
		DragList list = new DragList (DataUtils.getWindowUIGo, new Vector4 (0, 0, 600, 200), DragList.Horizontal, "prizes");
		list.setCell<AssemblyCSharp.HunrChestListItem> (200, 600);
		// One cell whose data is a list of three items, 201400901 to 201400903; child item02 shows
		// the third and item03 stays empty.
		list.setListData (new System.Collections.Generic.List<object> { Enumerable.Range (1, 3).Select (i => MoreUtil.PackVo ("20140090" + i)).ToList () });
		Assert.Equal ("201400903", Prize (list, "item02").Value.id);
		Assert.Null (Prize (list, "item03").Value);
	}

	/// <summary>
	/// The ToolImage of the named child of the list's first cell.
	/// </summary>
	static ToolImage Prize (DragList list, string item) { return list.getTileList.cellList [0].transform.Find (item).GetComponent<ToolImage> (); }

	// Nine slots: the first for sale at 100 (was 120), the second bought (a negative id); the push gives the refresh counts and the record.
	static string Slots (int sale)
	{
		// Slot 0 sells at sale, slot 1 has a negative id, and seven more slots of 201400903 sell
		// at 10.
		return "\"item_set\": [{\"id\": 201400901, \"amount\": 1, \"sale_price\": " + sale + ", \"type\": 0, \"price\": 120}, {\"id\": -201400902, \"sale_price\": 50, \"price\": 60}"
			+ string.Concat (Enumerable.Repeat (", {\"id\": 201400903, \"amount\": 1, \"sale_price\": 10, \"price\": 12}", 7)) + "]";
	}

	[Fact]
	public void TreasurePavilionShowsItsShopRefreshesBuysAllAndTheRecord ()
	{
		// Records ("D").Substring (1) drops its opening brace so the record field joins the push's
		// fields, and its closing brace ends them.
		string script = "\"11400154\": [{\"id\": 51400154, \"fields\": {\"start\": 1700000000, \"tick\": 3600, \"price\": 20, \"jewel_id\": [{\"id\": 201400903}], \"awards\": [{\"id\": 201400901, \"amount\": 2}], " + Slots (100) + ", \"stop\": 1700600000}}"
			+ ", {\"id\": 80100120, \"fields\": {\"fresh_count\": 2, \"total_count\": 5, \"lvl\": 60, " + Records ("D").Substring (1) + "}]"
			+ ", \"11400155\": [{\"id\": 51400155, \"fields\": {\"count\": 1, " + Slots (90) + "}}]"
			+ ", \"11400156\": [{\"id\": 51400156, \"fields\": {" + Slots (80) + "}}]";
		Treasure ("TreasurePavilionWindow", script, g => {
			Assert.True (g.Until (() => g.Find ("treasureItem0/lblSale") != null && g.Text ("treasureItem0/lblSale") == "100" && g.Text ("lblRecord") != ""));
			Assert.Equal ("20", g.Text ("lbl_once_cost"));
			// tick 3600 reads 01:00:00, or a few seconds less if the clock has moved on, within
			// 00:59:50 to 00:59:59.
			Assert.Matches (@"^\[u\]\[ff0000\]刷新时间:(01:00:00|00:59:5\d)\[-\]$", g.Text ("lbl_refresh_time"));
			// fresh_count 2 of total_count 5.
			Assert.Equal ("[ff0000]2[-][52360b]/5[-]", g.Text ("frequencyLabel2"));
			Assert.Equal (Line ("在宝阁购得", "D", "藏宝图", "00b4ff"), g.Text ("lblRecord"));
			// Slot 1, already bought, is drawn gray.
			Assert.Equal (Color.gray, g.Find ("treasureItem1").GetComponentInChildren<ToolImage> ().icon.color);
			g.Click ("refreshBtn");
			// Two quick presses send one refresh request, of type 1.
			g.Click ("refreshBtn");
			Assert.Equal (1, ((Proto11400155)g.Request (11400155)).type);
			Assert.True (g.Until (() => g.Text ("treasureItem0/lblSale") == "90"));
			Assert.Equal (1, g.Received (11400155));
			g.Click ("purchaseBtn");
			Assert.True (g.Until (() => g.Find ("desLabel") != null));
			// After the refresh, slot 0 sells at 90 and the seven others at 10, with bought slot 1
			// left out: 90 + 7 * 10 = 160.
			Assert.Equal ("确定花费160元宝购买全部宝物吗?", g.Text ("desLabel"));
			g.Click ("myAlert/content/button");
			Proto11400156 buy = (Proto11400156)g.Request (11400156);
			// Buying all sends type, index and item_id that add to zero, and the reply's price of
			// 80 then shows.
			Assert.Equal (0, buy.type + buy.index + buy.item_id);
			Assert.True (g.Until (() => g.Text ("treasureItem0/lblSale") == "80"));
		});
	}
}
