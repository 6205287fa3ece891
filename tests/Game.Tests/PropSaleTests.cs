/*
 * Checks the timed-sale window, where tabs, pages, buy buttons and remaining counts come from
 * scripted sale replies. The item helper builds identical sale items that differ only in id and
 * left_times. Open is one sale with seven items, and Packs is a pack tab plus a buy reply. Each
 * test opens the window, waits for its cells and then clicks through to a buy request or a
 * timeout. Icon is a small mediator that records the body of the icon-show notification, so the
 * first test can check what the window broadcasts.
 */
using System;
using System.Collections.Generic;
using Proto;
using UnityEngine;
using Xunit;

public class PropSaleTests
{
	/// <summary>
	/// Every item costs 80 against an old price of 100, with count 5 and money_type 3. A left of -1
	/// is used below for an item shown with no remaining-count label.
	/// </summary>
	static string item (int id, int left)
	{
		return "{\"money_type\": 3, \"id\": " + id + ", \"count\": 5, \"sale_price\": 80, \"old_price\": 100, \"left_times\": " + left + "}";
	}

	/// <summary>
	/// The seven items have left_times 3, -1, 0, 1, 1, 1 and 1. Item0 shows a count of 3, item1
	/// hides the label and can be bought, and item2 at 0 has its buy button disabled. Seven items
	/// spill onto a second page, which is why item6 is looked for under itemPanel1.
	/// </summary>
	static readonly string Open = "\"11403701\": [{\"id\": 51403701, \"fields\": {\"all_tags\": [{\"name\": \"道具\", \"id\": 1}, {\"name\": \"礼包\", \"id\": 2}], " +
		"\"id\": 1, \"rule\": \"限时规则\", \"name\": \"限时特卖\", \"left_time\": 100, \"start_time\": 1700000000, \"end_time\": 1700600000, \"type\": 0, \"items\": [" +
		item (205910001, 3) + ", " + item (205910002, -1) + ", " + item (205910003, 0) + ", " + item (205910004, 1) + ", " + item (205910005, 1) + ", " + item (205910006, 1) + ", " + item (205910007, 1) + "]}}]";


	/// <summary>
	/// The reply to the pack buy lowers left_times from the shown 2 to 1. The pack's second item,
	/// with amount 2, becomes the "2" label in prop1.
	/// </summary>
	const string Packs = "\"11403702\": [{\"id\": 51403702, \"fields\": {\"id\": 2, \"rule\": \"礼包规则\", \"name\": \"礼包特卖\", \"left_time\": 100, \"type\": 1, " +
		"\"packs\": [{\"id\": 11, \"name\": \"超值礼包\", \"money_type\": 3, \"old_price\": 300, \"sale_price\": 200, \"left_times\": 2, \"items\": [{\"id\": 205910001}, {\"id\": 205910005, \"amount\": 2}]}]}}], " +
		"\"11403703\": [{\"id\": 51403703, \"fields\": {\"tag_id\": 2, \"index\": 0, \"id\": 11, \"left_times\": 1}}]";

	static Button buy (GameHarness game, string card)
	{
		return game.Find (card + "/btn_buy").GetComponent<Button> ();
	}

	class Icon : PureMVC.Patterns.Mediator
	{
		public object shown;

		public Icon () : base ("PropSaleIcon") { }

		public override IList<string> ListNotificationInterests () { return new[] { "propsaleIconShow" }; }

		public override void HandleNotification (PureMVC.Interfaces.INotification n) { shown = n.Body; }
	}

	[Fact]
	public void OpenShowsTabsDatesAndItemsOnPagesThenRuleIconAndClose ()
	{
		// The trailing bracket of Open is cut off so a second reply can be added to the same key.
		// That reply carries status 1, and the icon notification's body comes out as true.
		using (GameHarness game = new GameHarness (Open.Substring (0, Open.Length - 1) + ", {\"id\": 80103701, \"fields\": {\"status\": 1}}]")) {
			Icon icon = new Icon ();
			AppFacade.getInstance ().RegisterMediator (icon);
			try {
				game.Open ("PropSale");
				// The mediator is removed in finally because AppFacade is a shared singleton, and
				// a leftover registration would keep receiving notifications in later tests.
				Assert.True (game.Until (() => game.Find ("itemPanel1/item6") != null && icon.shown != null));
			} finally {
				AppFacade.getInstance ().RemoveMediator ("PropSaleIcon");
			}
			Assert.Equal (true, icon.shown);
			Assert.Equal ("道具", game.Text ("BookMarkPanel/1/UILabel"));
			Assert.Equal ("礼包", game.Text ("BookMarkPanel/2/UILabel"));
			Assert.Equal ("活动时间：11月15日06时13分~11月22日04时53分", game.Text ("lblTimeActivity"));
			Assert.StartsWith ("剩余时间 0天00:01:", game.Text ("lblTimeSurplus"));
			Assert.Equal ("[ff9600]金砖[-]", game.Text ("itemPanel0/item0/lbl_title"));
			Assert.Equal ("原价:    100", game.Text ("item0/lbl_original_price"));
			Assert.Equal ("现价:    80", game.Text ("item0/lbl_present_price"));
			Assert.Equal ("剩余3次", game.Text ("item0/lbl_lefttimes"));
			Assert.Null (game.Find ("item1/lbl_lefttimes"));
			Assert.True (buy (game, "item1").enable);
			Assert.False (buy (game, "item2").enable);
			// Only the first page dot is selected, because the window opens on page 1.
			Assert.Equal ("point_select", game.Find ("page/page1/UISprite").GetComponent<UISprite> ().spriteName);
			Assert.Equal ("point_normal", game.Find ("page/page2/UISprite").GetComponent<UISprite> ().spriteName);
			game.Click ("lbl_rule");
			Assert.Equal ("限时特卖", game.Text ("tipsTitle"));
			Assert.Equal ("限时规则", game.Text ("tipsContent"));
			game.Click ("PropSale/content/closeBtn");
			Assert.Null (game.Find ("PropSale"));
		}
	}

	[Fact]
	public void ATabShowsItsPacksAndBuyingOneConfirmsSendsAndUpdatesTheCount ()
	{
		using (GameHarness game = new GameHarness (Open + ", " + Packs)) {
			game.Open ("PropSale");
			Assert.True (game.Until (() => game.Find ("item0/lbl_title") != null));
			game.Click ("BookMarkPanel/2");
			Assert.Equal (2, ((Proto11403702)game.Request (11403702)).page_id);
			Assert.True (game.Until (() => game.Find ("item0/prop1") != null));
			// The pack tab has one pack, so no second cell exists.
			Assert.Null (game.Find ("item1"));
			Assert.Equal ("[00ff00]超值礼包", game.Text ("item0/lbl_title"));
			Assert.NotNull (game.Find ("item0/prop0/205910001"));
			Assert.Equal ("2", game.Text ("item0/prop1/UILabel"));
			Assert.Equal ("剩余2次", game.Text ("item0/lbl_lefttimes"));
			game.Click ("item0/btn_buy");
			Assert.Equal ("确定购买[00ff00]超值礼包吗？", game.Text ("myAlert/content/desLabel"));
			game.Click ("myAlert/content/button");
			Proto11403703 req = (Proto11403703)game.Request (11403703);
			// tag_id is the clicked tab 2, item_id is the pack id 11, item_index is its position
			// 0, and buy_number is 1 because a pack buy skips the count picker.
			Assert.Equal (new long[] { 2, 11, 0, 1 }, new long[] { req.tag_id, req.item_id, req.item_index, req.buy_number });
			Assert.True (game.Until (() => game.Text ("item0/lbl_lefttimes") == "剩余1次"));
			game.Open ("PropSale", 0, 2);
		}
	}

	[Fact]
	public void BuyingAnItemTakesACountUpToWhatIsLeftAndSendsIt ()
	{
		// The buy reply brings item0's left_times from 3 down to 0.
		string bought = ", \"11403703\": [{\"id\": 51403703, \"fields\": {\"tag_id\": 1, \"index\": 0, \"id\": 205910001, \"left_times\": 0}}]";
		using (GameHarness game = new GameHarness (Open + bought)) {
			game.Open ("PropSale");
			Assert.True (game.Until (() => game.Find ("item0/lbl_title") != null));
			game.Click ("item0/btn_buy");
			Assert.True (game.Until (() => game.Find ("MallBuyWindow/content/btnBuy") != null));
			Assert.Equal ("[ff9600]金砖[-]", game.Text ("lblName"));
			Assert.Equal ("总价：80", game.Text ("lblTotal"));
			// The buy window starts at a count of 1, total 80. Only two of the three plus clicks
			// take effect, because item0 has 3 left, so the total stops at 3 × 80 = 240.
			for (int i = 0; i < 3; i++)
				game.Click ("MallBuyWindow/content/+");
			Assert.Equal ("总价：240", game.Text ("lblTotal"));
			game.Click ("MallBuyWindow/content/btnBuy");
			Proto11403703 req = (Proto11403703)game.Request (11403703);
			Assert.Equal (new long[] { 1, 205910001, 0, 3 }, new long[] { req.tag_id, req.item_id, req.item_index, req.buy_number });
			Assert.True (game.Until (() => game.Text ("item0/lbl_lefttimes") == "剩余0次"));
			Assert.False (buy (game, "item0").enable);
			game.Open ("PropSale", 0, 2);
		}
	}

	[Fact]
	public void WhenTheTimeRunsOutEveryBuyButtonIsDisabled ()
	{
		// Only the remaining time is shortened, from 100 to 2, so the countdown ends within the 62
		// frames run below.
		using (GameHarness game = new GameHarness (Open.Replace ("\"left_time\": 100", "\"left_time\": 2"))) {
			game.Open ("PropSale");
			Assert.True (game.Until (() => game.Find ("itemPanel1/item6") != null));
			Assert.True (buy (game, "item0").enable);
			game.Frames (62);
			Assert.Equal ("剩余时间 0天00:00:00", game.Text ("lblTimeSurplus"));
			// The first and last of the seven items are checked, across both pages, showing the
			// timeout disables buttons beyond the current page.
			Assert.False (buy (game, "item0").enable);
			Assert.False (buy (game, "item6").enable);
			game.Open ("PropSale", 0, 2);
		}
	}
}
