/*
 * Covers the ranking window: the board request it sends on opening, the rows and tabs it draws,
 * paging at the end of the list, and the role or mount model shown for a clicked row. List is a
 * two-row board in which the harness player, role 7 named Tester, is row 2. Model adds the reply
 * to the row-detail request. open waits for the second row cell unless the board is expected to be
 * empty.
 */
using System;
using System.IO;
using Proto;
using UnityEngine;
using Xunit;

public class RankingTests
{
	const string Rows = "\"rank_list\": [{\"rank\": 1, \"role_id\": 11, \"name\": \"Ann\", \"value\": 99}, {\"rank\": 2, \"role_id\": 7, \"name\": \"Tester\", \"value\": 60}]";
	const string List = "\"10100701\": [{\"id\": 50100701, \"fields\": {\"rank_type\": 1, " + Rows + ", \"my_record\": {\"rank\": 2, \"name\": \"Tester\", \"value\": 60}}}]";

	static string Model (string fields)
	{
		return List + ", \"10100702\": [{\"id\": 50100702, \"fields\": {" + fields + "}}]";
	}


	/// <summary>
	/// Pass rows false for a board with no rows, where RankingListCell1 never appears and the wait
	/// would fail.
	/// </summary>
	static GameHarness open (string script, bool rows = true)
	{
		GameHarness game = new GameHarness (script);
		game.Open ("RankingWindow");
		if (rows)
		Assert.True (game.Until (() => game.Find ("RankingListCell1") != null));
		return game;
	}

	[Fact]
	public void OpeningAsksForTheFirstBoardAndShowsItsRowsTabsAndOwnRow ()
	{
		using (GameHarness game = open (List)) {
			Proto10100701 req = (Proto10100701)game.Request (10100701);
			Assert.Equal (1, req.rank_type);
			// The first board request on opening carries is_first_time 0.
			Assert.Equal (0, req.is_first_time);
			Assert.Equal ("Ann", game.Text ("RankingListCell0/nameLabel"));
			Assert.Equal ("99", game.Text ("RankingListCell0/valueLabel"));
			Assert.Equal ("等级", game.Text ("TitleLabel"));
			// The own-row rank label takes its value from my_record, not from the list rows.
			Assert.Equal ("2", game.Text ("Model/New Game Object/rankLabel"));
			Assert.True (game.Until (() => game.Find ("tab4") != null));
			Assert.Equal ("rank_mount", game.Find ("tab4/image").GetComponent<UISprite> ().spriteName);
			Assert.True (game.Find ("tab1").GetComponent<RankImageCell> ().isSelected);
		}
	}

	[Fact]
	public void AnEmptyBoardAlertsAndLeavesThePlayerOffTheBoard ()
	{
		// The reply carries no rank_list and no my_record, so no cells are drawn and the own row
		// shows the not-ranked text.
		using (GameHarness game = open ("\"10100701\": [{\"id\": 50100701, \"fields\": {\"rank_type\": 3}}]", false)) {
			Assert.True (game.Until (() => game.Find ("alertLabel") != null));
			Assert.Equal ("已全部显示", game.Text ("alertLabel"));
			Assert.Equal ("未上榜", game.Text ("Model/New Game Object/rankLabel"));
			Assert.Null (game.Find ("RankingListCell0"));
		}
	}

	[Fact]
	public void TheEndOfTheListAppendsTheNextPageAndATabAsksForItsBoard ()
	{
		using (GameHarness game = open (List)) {
			// Calling onDragFinished directly stands in for dragging to the end of the list. The
			// same two-row reply comes back, which is why cell 2 shows Ann again.
			game.Find ("dragList").GetComponent<UIDraggablePanel> ().onDragFinished ();
			Assert.True (game.Until (() => game.Find ("RankingListCell3") != null));
			Assert.Equal (1, ((Proto10100701)game.Request (10100701)).is_first_time);
			Assert.Equal ("Ann", game.Text ("RankingListCell2/nameLabel"));

			Assert.True (game.Until (() => game.Find ("tab4") != null));
			game.Click ("tab4");
			// The third board request is the one made by the tab, after the opening request and
			// the paging request.
			Assert.True (game.Until (() => game.Received (10100701) == 3));
			Assert.Equal (4, ((Proto10100701)game.Request (10100701)).rank_type);
			// The new board replaces the appended rows, so cell 3 disappears.
			Assert.True (game.Until (() => game.Find ("RankingListCell3") == null));
			Assert.True (game.Find ("tab4").GetComponent<RankImageCell> ().isSelected);
			Assert.False (game.Find ("tab1").GetComponent<RankImageCell> ().isSelected);
		}
	}

	[Fact]
	public void ARoleRowShowsTheRoleWhoseButtonsSendFlowersAndBefriend ()
	{
		using (GameHarness game = open (Model ("\"rank_type\": 1, \"role_id\": 11, \"sex\": 2, \"career\": 3"))) {
			game.Click ("RankingListCell0");
			Assert.Equal (11, ((Proto10100702)game.Request (10100702)).role_id);
			Assert.True (game.Until (() => RankModelPanel.instance.player.model is UsData));
			// career 3 and sex 2 from the detail reply give the source id role_3_2.
			Assert.Equal ("role_3_2", ((UsData)RankModelPanel.instance.player.model).srcCid);
			// Console output is captured and restored in finally, so a failed click cannot leave
			// stdout redirected for other tests.
			StringWriter log = new StringWriter ();
			TextWriter was = Console.Out;
			Console.SetOut (log);
			try {
				game.Click ("send_flower");
			} finally {
				Console.SetOut (was);
			}
			Assert.Equal (11, MarryUtil.selectedUserId);
			Assert.Contains ("chooseFlowerWindow is not in this build", log.ToString ());
			Assert.False (RankModelPanel.instance.player.go.activeSelf);
			game.Click ("be_friend");
			Assert.Equal (new long[] { 11 }, ((Proto10100159)game.Request (10100159)).list);
		}
	}

	[Fact]
	public void MountBoardsShowTheMountOrThePetAndRefuseFlowersToOneself ()
	{
		// Board 4 shows the mount id 305 as mounts/305, and board 3 shows the pet_sort 21 as
		// mounts/21. Row 1 is the player's own row, so no flower button appears.
		foreach (var c in new[] { ("4", "mounts/305"), ("3", "mounts/21") })
			using (GameHarness game = open (Model ("\"rank_type\": " + c.Item1 + ", \"role_id\": 7, \"pet_sort\": 21, \"mounter\": 305"))) {
				game.Click ("RankingListCell1");
				Assert.True (game.Until (() => RankModelPanel.instance.player.model as string == c.Item2));
				Assert.False (game.Find ("send_flower") != null);
			}
		using (GameHarness game = open (Model ("\"rank_type\": 1, \"role_id\": 7"))) {
			game.Click ("RankingListCell1");
			Assert.True (game.Until (() => RankModelPanel.instance.player.model is UsData));
			game.Click ("send_flower");
			Assert.Equal ("不能给自己送花", game.Text ("alertLabel"));
			// With the player's level set to 1, clicking befriend on the own row sends no friend
			// request within 20 frames.
			PlayerData.getInstance ().data.lvl = 1;
			game.Click ("be_friend");
			game.Frames (20);
			Assert.Equal (0, game.Received (10100159));
		}
	}
}
