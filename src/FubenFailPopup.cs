/*
 * Shows a failure popup for a dungeon run that counts down from five and then, or when its exit
 * button is clicked, sends the dungeon-exit notification and destroys itself. show starts the
 * countdown through the default FrameTimerManager with onFresh as the tick, and onExit removes
 * that tick before destroying.
 */
using UnityEngine;
using AssemblyCSharp;

// 副本失败弹出框（5秒自动退出副本）
public class FubenFailPopup : Window
{

	public static FubenFailPopup instance;
	// "%d秒后退出副本"
	string desStr = LanUtil.getValue (107419);
	UILabel desLabel;
	Button btnExit;
	private int leftCount;

	protected override void OnStart ()
	{
		initUI ();
		setBGStyle ("cellbg1");
		// With the close button hidden, the exit button and the countdown are the only ways out.
		closeBtn.gameObject.SetActive (false);
	}

	private void initUI ()
	{
		z = -500;//for pve 23 layer
		setSize (400, 250);

		desLabel = UICreate.createBlackLabel (content, string.Format (desStr, leftCount), 0, 0, 100, 30);
		desLabel.fontSize = 24;
		desLabel.name = "desLabel";
		desLabel.alignment = NGUIText.Alignment.Center;
		desLabel.overflowMethod = UILabel.Overflow.ClampContent;
		desLabel.SetDimensions (415, 200);
		desLabel.transform.localPosition = new Vector3 (5, -35, 0);

		btnExit = UICreate.createButton (content, "button", 0, 0, 125, 60, 24);
		btnExit.setText (LanUtil.getValue (107420));
		btnExit.setLocation (200, -145, -10);
		btnExit.setSize (85, 45);
		btnExit.onClick = onExit;
		btnExit.setDepth (2);
		// The collider is 1500 by 1000, far wider than the 400 by 250 window, and placed one unit
		// behind it on z.
		BoxCollider bc = NGUITools.AddWidgetCollider (content);// ****设置遮罩
		bc.center = new Vector3 (0, 0, this.transform.localPosition.z + 1);
		bc.size = new Vector3 (1500, 1000, 0);

	}

	public override void show ()
	{
		base.show ();
		refreshBg ();
		setBGStyle ("cellbg1");
		// isfail is cleared for the three quartet modes checked here and set for any other
		// dungeon.
		if (FuBenUtil.isQuartetChase (0) || FuBenUtil.isQuartetEscape (0) || FuBenUtil.isQuartetResuce (0))
			FuBenUtil.isfail = false;
		else
			FuBenUtil.isfail = true;
		leftCount = 5;
		FrameTimerManager.getInstance ("default").add (30, leftCount, onFresh);
	}

	private void onExit (GameObject g)
	{
		AppFacade.getInstance ().SendNotification ("sFubenExit");
		FrameTimerManager.getInstance ("default").remove (onFresh);
		destroy ();
	}

	public override void destroy ()
	{
		base.destroy ();
		instance = null;
	}

	private void onFresh ()
	{
		leftCount--;
		if (desLabel != null)
			desLabel.text = string.Format (desStr, leftCount);


		// Starting from 5 the label shows 4, 3, 2, 1 and 0, and the tick that reaches 0 exits.
		if (leftCount <= 0)
			onExit (null);

	}

	public static FubenFailPopup getInstance ()
	{
		if (instance == null) {
			GameObject window = new GameObject ();
			instance = window.AddComponent<FubenFailPopup> ();
			window.name = "fubenFail";
		}
		return instance;
	}
}
