/// <summary>
/// Module "fubenBuyWindow": buys stamina for the dungeon of FuBenListWindow.addSelectData
/// ("sFubenBuyStrength" with its id), while MaxCanBuyNum buys are left today.
/// </summary>
public class FubenBuyWindow : Window
{
	public static string MyTitle;
	public static int MaxCanBuyNum;

	protected override void OnStart ()
	{
		setSize (400, 250);
		UICreate.createLabel (content, MyTitle, 30, -20, 340, 30, 24).name = "lblTitle";
		UICreate.createLabel (content, "今日可购买次数:" + MaxCanBuyNum, 30, -80, 340, 30, 20).name = "lblLeft";
		Button buy = UICreate.createButton (content, "购买", 200, -180);
		buy.name = "btnBuy";
		buy.enable = MaxCanBuyNum > 0;
		buy.onClick = g => {
			AppFacade.getInstance ().SendNotification ("sFubenBuyStrength", JsonUtil.getInt (FuBenListWindow.addSelectData, "id"));
			destroy ();
		};
	}
}

/// <summary>The sweep: the dungeon tier last asked to sweep.</summary>
public class FuBenMopupWindow
{
	public static int selectedId;
}
