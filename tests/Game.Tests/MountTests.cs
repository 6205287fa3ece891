/*
 * Sends each mount notification through the facade and checks that the matching request reached
 * the scripted server. The three requests that carry a value have it read back; the rest are
 * fetched by id alone.
 */
using Proto;
using Xunit;

public class MountTests
{
	[Fact]
	public void EachMountRequestReachesTheServerWithItsValue()
	{
		using (GameHarness h = new GameHarness())
		{
			AppFacade f = AppFacade.getInstance();
			foreach (string n in new[] { "sGetMountInfo", "sSitonMount", "sGetOffMount", "sGetMounIllusion", "sRelieveMountIllusion" })
				f.SendNotification(n);
			f.SendNotification("sChooseMount", 3);
			f.SendNotification("sMountEvolution", 1);
			f.SendNotification("S_PANEL_MONEY", new Proto11400152());
			f.SendNotification("sSelectMountIllusion", 7);
			Assert.Equal(3, ((Proto11400204)h.Request(11400204)).mount_id);
			Assert.Equal(1, ((Proto11400205)h.Request(11400205)).type);
			Assert.Equal(7, ((Proto11400207)h.Request(11400207)).illusion_id);
			foreach (int id in new[] { 11400201, 11400202, 11400203, 11400206, 11400208, 11400152 })
				h.Request(id);
		}
	}
}
