/*
 * Checks that starting the harness alone logs in once and fills the player's role with the
 * scripted name, level and gold.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void GameWorldLogsInAndFillsThePlayersRole ()
	{
		using (GameHarness game = new GameHarness ()) {
			Assert.Equal (1, game.Received (10100001));
			RoleData role = PlayerData.getInstance ().data;
			Assert.Equal ("Tester", role.nickname);
			Assert.Equal (60, role.lvl);
			Assert.Equal (1000, role.moneyData.gold);
		}
	}
}
