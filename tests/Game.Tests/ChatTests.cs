/*
 * Drives the horn-buying and chat windows by clicking named objects, then checks labels, the
 * request sent to the server and the static shield flags of ChannelChange.
 */
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;

public class ChatTests
{
	[Fact]
	public void BuyingHornsSendsTheCountAndCloses ()
	{
		using (GameHarness game = new GameHarness ()) {
			BuyHornWidnow.getInstance ().showWindow ();
			game.Frames (3);
			Assert.Equal ("1", game.Find ("numInput").GetComponent<NumTextInput> ().label.text);
			game.Click ("reduce");
			game.Click ("add");
			game.Click ("add");
			game.Click ("batchAdd");
			game.Click ("reduce");
			Assert.Equal ("12", game.Find ("numInput").GetComponent<NumTextInput> ().label.text);
			game.Click ("mybutton");
			// The count shown, 12, is the one carried by the request 10100160.
			Assert.Equal (12, ((Proto10100160)game.Request (10100160)).num);
			Assert.Null (game.Find ("ToolUseWindow"));
		}
	}

	[Fact]
	public void TheChannelButtonTogglesTheShieldBoxesExceptOnCrossServerMaps ()
	{
		using (GameHarness game = new GameHarness ()) {
			game.Open ("ChatWindow");
			Assert.Null (game.Find ("checkbox_World"));
			game.Click ("channelBtn");
			Assert.Equal ("世界", game.Find ("checkbox_World").GetComponent<CheckBox> ().label.text);
			game.Click ("checkbox_World");
			game.Click ("checkbox_System");
			// Clicking System twice leaves it unshielded, while World, clicked once, stays
			// shielded.
			game.Click ("checkbox_System");
			Assert.True (ChannelChange.isShieldWorld);
			Assert.False (ChannelChange.isShieldSystem);
			game.Click ("checkbox_World");
			Assert.False (ChannelChange.isShieldWorld);
			game.Click ("channelBtn");
			Assert.Null (game.Find ("checkbox_World"));

			// From scene 70401 the channel button no longer opens the boxes.
			PlayerData.getInstance ().data.sceneId = 70401;
			game.Click ("channelBtn");
			Assert.Null (game.Find ("checkbox_World"));
		}
	}
}
