/*
 * Checks the friend popups that start from pushes scripted under "connect", sent as the connection
 * starts. One is the recommendation window, answered with 10100158. The other is the request icon,
 * whose alert answers with 10100159.
 */
using Proto;
using Xunit;

public class FriendTests
{
	/// <summary>
	/// Pushed at connect: a recommendation of role 42. The trailing ", " lets a reply entry follow
	/// in the same script.
	/// </summary>
	const string Recom = "\"connect\": [{\"id\": 80100109, \"fields\": {\"role_id\": 42, \"icon_id\": 2, \"name\": \"Amy\"}}], ";
	const string Ask = "\"connect\": [{\"id\": 80100110, \"fields\": {\"name\": \"Bob\", \"icon_id\": 3, \"role_id\": 9, \"level\": 1005}}]";


	[Fact]
	public void ARecommendationOpensTheWindowAndTheAcceptedAnswerClosesIt ()
	{
		// The 50100158 reply carries no code, so accepting closes the window.
		using (GameHarness game = new GameHarness (Recom + "\"10100158\": [{\"id\": 50100158}]")) {
			Assert.True (game.Until (() => game.Find ("nameLabel") != null));
			Assert.Equal ("Amy", game.Text ("nameLabel"));
			// icon_id 2 is expected to show sprite u1_f, as Ask's icon_id 3 shows u2_f.
			Assert.Equal ("u1_f", game.Find ("careerIcon").GetComponent<UISprite> ().spriteName);
			game.Click ("addBtn");
			Assert.Equal (1, ((Proto10100158)game.Request (10100158)).type);
			Assert.True (game.Until (() => game.Find ("RecomFriendWindow") == null));
		}
	}

	[Fact]
	public void AnErrorReplyKeepsTheWindowAndNoWindowOpensOverTheNewcomerIcon ()
	{
		// code 3 in the reply is an error, so the window must still be there after 20 frames.
		using (GameHarness game = new GameHarness (Recom + "\"10100158\": [{\"id\": 50100158, \"code\": 3}]")) {
			Assert.True (game.Until (() => game.Find ("ignoreBtn") != null));
			game.Click ("ignoreBtn");
			Assert.Equal (0, ((Proto10100158)game.Request (10100158)).type);
			game.Frames (20);
			Assert.NotNull (game.Find ("RecomFriendWindow"));
		}
		// The static flag keeps the recommendation from opening, and finally turns it off again
		// for other tests. TrimEnd drops the trailing ", " so the push is the script's only entry.
		NewBieOpenIconWindow.isShow = true;
		try {
			using (GameHarness game = new GameHarness (Recom.TrimEnd (' ', ','))) {
				game.Frames (50);
				Assert.Null (game.Find ("RecomFriendWindow"));
			}
		} finally {
			NewBieOpenIconWindow.isShow = false;
		}
	}

	[Fact]
	public void AFriendRequestRaisesTheIconWhoseAlertAcceptsTheFriend ()
	{
		using (GameHarness game = new GameHarness (Ask)) {
			Assert.True (game.Until (() => game.Find ("topRight/icon1") != null));
			game.Click ("icon1");
			Assert.Null (game.Find ("icon1"));
			Assert.Equal ("Bob请求添加您为好友", game.Text ("lbl_Title"));
			Assert.Equal ("Bob", game.Text ("lbl_Name"));
			// level 1005 is expected to read as 1转5级.
			Assert.Equal ("1转5级", game.Text ("lbl_Level"));
			Assert.Equal ("u2_f", game.Find ("sp_FriendIcon").GetComponent<UISprite> ().spriteName);
			game.Click ("btn_Accept");
			Proto10100159 add = (Proto10100159)game.Request (10100159);
			Assert.Equal (new long[] { 9 }, add.list);
			Assert.Equal (1, add.type);
			Assert.Null (game.Find ("lbl_Title"));
		}
	}

	[Fact]
	public void DecliningAFriendRequestOnlyClosesTheAlert ()
	{
		using (GameHarness game = new GameHarness (Ask)) {
			Assert.True (game.Until (() => game.Find ("icon1") != null));
			game.Click ("icon1");
			Assert.Equal ("Bob", game.Text ("lbl_Name"));
			game.Click ("btn_Refuce");
			game.Frames (20);
			Assert.Null (game.Find ("lbl_Name"));
			// Refusing sends no 10100159 at all.
			Assert.Equal (0, game.Received (10100159));
		}
	}
}
