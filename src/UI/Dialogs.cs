/*
 * Four dialogs drawn under DataUtils' window root. OperateAlert and TipsPanel are built once by
 * getInstance and then reused: each show call only rewrites their text and size and reactivates
 * them. IntroduceWindow also keeps one instance, whose text may be set before or after its label
 * exists. NoMoreTipsWindow makes a new window on each showPopup call, while the static tipsDic2 is
 * shared by all of them and is left for callers to check before they ask.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>A short notice: a label under the window root, hidden again after two seconds.</summary>
public class OperateAlert : MonoBehaviour
{
	private static OperateAlert instance;
	public UILabel label;

	public static OperateAlert getInstance ()
	{
		if (instance == null) {
			instance = UICreate.create<OperateAlert> (DataUtils.getWindowUIGo, 0, 0, -600);
			instance.label = UICreate.createLabel (instance.gameObject, "", 0, 0, 400, 30, 24);
			instance.label.name = "alertLabel";
		}
		return instance;
	}

	public void show (string text)
	{
		label.text = text;
		gameObject.SetActive (true);
		// Cancelling first drops the hide left pending by an earlier notice, so every notice stays
		// up for its full two seconds; for shows at 0 s and 1.5 s, the label hides at 3.5 s, not
		// at 2 s.
		CancelInvoke ();
		Invoke ("hide", 2f);
	}

	void hide ()
	{
		gameObject.SetActive (false);
	}
}

/// <summary>A tip: a title and a text on a background under the window root; a click on it hides it.</summary>
public class TipsPanel : MonoBehaviour
{
	private static TipsPanel instance;
	private UISprite bg;
	private UILabel title, content;

	public static TipsPanel getInstance ()
	{
		if (instance == null) {
			instance = UICreate.create<TipsPanel> (DataUtils.getWindowUIGo, 0, 0, -600);
			// The sprite's parent is this panel's own object, so a click anywhere on the
			// background hides the whole tip, title and text included.
			instance.bg = UICreate.createUISprite (instance.gameObject, "cellbg1", 0, 0, go => go.transform.parent.gameObject.SetActive (false));
			instance.title = UICreate.createLabel (instance.gameObject, "", 0, 0, 100, 30, 24);
			instance.title.name = "tipsTitle";
			instance.content = UICreate.createLabel (instance.gameObject, "", 0, 0, 100, 30, 20);
			instance.content.name = "tipsContent";
		}
		return instance;
	}

	public void ShowWindow (string text, string titleText, int w = 425, int h = 300, int fontSize = 20, int x = 0, int y = 0, bool isMask = false)
	{
		bg.SetDimensions (w, h);
		title.text = titleText;
		// Places the title 20 units below the background's top edge; with the default h of 300 it
		// sits at y 130.
		title.transform.localPosition = new Vector3 (0, h / 2 - 20, 0);
		content.text = text;
		content.fontSize = fontSize;
		// Leaves a 20-unit margin on each side and 60 units in height; the default 425 by 300
		// gives 385 by 240.
		content.SetDimensions (w - 40, h - 60);
		transform.localPosition = new Vector3 (x, y, -600);
		gameObject.SetActive (true);
	}
}

/// <summary>A window showing a module's rules text.</summary>
public class IntroduceWindow : Window
{
	private static IntroduceWindow instance;
	private string text;
	private UILabel label;

	public static IntroduceWindow getInstance (string text, long id = -1)
	{
		if (instance == null)
			instance = new GameObject ("IntroduceWindow").AddComponent<IntroduceWindow> ();
		// Before OnStart has run there is no label, so the text is only stored here and the label
		// is made with it later.
		instance.text = text;
		if (instance.label != null)
			instance.label.text = text;
		return instance;
	}

	protected override void OnStart ()
	{
		setSize (500, 400);
		label = UICreate.createLabel (content, text, 20, -10, 460, 330, 20);
		label.name = "introduceLabel";
	}
}

/// <summary>
/// A confirmation with a "do not ask again" box (shown with boxShow): OK runs the callback and, with
/// the box ticked, records the key in tipsDic2 so the caller skips the question next time.
/// </summary>
public class NoMoreTipsWindow : Window
{
	public delegate void OKCallback ();

	public static Dictionary<string, bool> tipsDic2 = new Dictionary<string, bool> ();
	public static bool boxShow = true;
	private string key, text, title, boxText;
	private OKCallback ok, cancel;
	private CheckBox box;

	public static void showPopup (string key, string text, OKCallback ok, OKCallback cancel, string title, string boxText)
	{
		NoMoreTipsWindow win = new GameObject ("NoMoreTipsWindow").AddComponent<NoMoreTipsWindow> ();
		win.key = key;
		win.text = text;
		win.ok = ok;
		win.cancel = cancel;
		win.title = title;
		win.boxText = boxText;
		win.show ();
	}

	protected override void OnStart ()
	{
		setSize (400, 250);
		UICreate.createLabel (content, title ?? "", 150, 23, 100, 30, 24).name = "tipsTitle";
		UICreate.createLabel (content, text, 30, -40, 340, 100, 20).name = "tipsText";
		box = UICreate.createCheckBox (content, boxText ?? "", 30, -140);
		box.name = "noMoreBox";
		// boxShow is read only when a window starts, so changing it affects the windows that start
		// afterwards.
		box.gameObject.SetActive (boxShow);
		Button okBtn = UICreate.createButton (content, MyAlert.OK_STR, 100, -185, 125, 60, 24);
		okBtn.onClick = go => {
			// The key is recorded only when the box is ticked on OK; cancel never records it.
			if (box.Selected)
				tipsDic2 [key] = true;
			// The window closes and the key is recorded before ok runs, so the callback already
			// sees the new tipsDic2 entry.
			destroy ();
			if (ok != null)
				ok ();
		};
		Button cancelBtn = UICreate.createButton (content, MyAlert.CANCEL_STR, 300, -185, 125, 60, 24);
		cancelBtn.onClick = go => {
			destroy ();
			if (cancel != null)
				cancel ();
		};
	}
}
