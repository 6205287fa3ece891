/*
 * Checks framework UI pieces without scripted replies. A window's parent frame is reused when the
 * same window opens again, and buttons ignore clicks while disabled. A drag list builds one cell
 * per item and asks for more at the end of its scroll, and the alert runs its OK or close
 * callback. Each test starts with EngineLoop.Reset and runs frames itself.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class UiTests
{
	class TestWindow : Window
	{
		/// <summary>
		/// A minimal window with a fixed size of 400 by 300.
		/// </summary>
		protected override void OnStart () { setSize (400, 300); }
	}

	class TestCell : DragListCell
	{
		/// <summary>
		/// Keeps the item the cell was given, so the test can read back the list's order.
		/// </summary>
		public object item;
		protected override void setData (object data) { item = data; }
	}

	static Button button (GameObject root, string text)
	{
		// Returns the first button under root whose text matches; First throws if there is none.
		return root.GetComponentsInChildren<Button> ().First (b => b.getText () == text);
	}

	[Fact]
	public void SecondWindowUnderTheSameParentReusesTheFrame ()
	{
		EngineLoop.Reset ();
		new GameObject ("TestWindow").AddComponent<TestWindow> ().show ();
		EngineLoop.Run (1);
		Transform parent = DataUtils.getWindowUIGo.transform.Find ("TestWindowParent");
		UICamera.Click (parent.Find ("frameGo/closeButton").gameObject);
		EngineLoop.Run (1);
		// Closing removes the window but leaves its parent.
		Assert.Null (parent.Find ("TestWindow"));
		new GameObject ("TestWindow").AddComponent<TestWindow> ().show ();
		EngineLoop.Run (1);
		// The second show reuses the parent's frame and background instead of adding new ones.
		Assert.Single (parent.Cast<Transform> (), t => t.name == "frameGo");
		Assert.Single (parent.Cast<Transform> (), t => t.name == "Background");
		Assert.True (parent.Find ("frameGo/closeButton").gameObject.activeSelf);
		Assert.True (AssemblyCSharp.MainWinUtil.wins.ContainsKey ("TestWindow"));
	}

	[Fact]
	public void ButtonClickRunsOnClickOnlyWhileEnabled ()
	{
		EngineLoop.Reset ();
		Button b = UICreate.createButton (DataUtils.getWindowUIGo, "go");
		int clicks = 0;
		b.onClick = go => clicks++;
		UICamera.Click (b.gameObject);
		// Disabling after the first click makes the second click do nothing.
		b.enable = false;
		UICamera.Click (b.gameObject);
		Assert.Equal (1, clicks);
	}

	[Fact]
	public void DragListShowsACellPerItemAndAsksForTheNextPageAtTheEnd ()
	{
		EngineLoop.Reset ();
		DragList list = new DragList (DataUtils.getWindowUIGo, new Vector4 (0, 0, 100, 100), DragList.Horizontal, "list");
		list.setCell<TestCell> (50, 100);
		list.isNeedToLoadNextData = true;
		int asked = 0, page = -1;
		list.autoRefreshNextPageCallBack = () => asked++;
		list.pageScrollCallBack = (p, diff) => page = p;
		list.setListData (new List<object> { "a", "b", "c" });
		Assert.Equal (new object[] { "a", "b", "c" }, list.getTileList.cellList.Select (c => ((TestCell)c).item));
		// At the start of the scroll, a finished drag asks for nothing.
		list.uiDPanel.onDragFinished ();
		Assert.Equal (0, asked);
		// Moving the content up by 100 puts the list at its end, so the next drag end asks once
		// and reports page 1.
		list.myDragScrollList.transform.localPosition = new Vector3 (0, 100, 0);
		list.uiDPanel.onDragFinished ();
		Assert.Equal (1, asked);
		Assert.Equal (1, page);
		list.addNewData (new List<object> { "d" });
		Assert.Equal (4, list.myDragScrollList.GetComponentsInChildren<TestCell> ().Length);
		// Appended cells continue the layout: the fourth, index 3, sits three steps of 50 below
		// the first, at -150.
		Assert.Equal (-150, list.getTileList.cellList [3].transform.localPosition.y);
	}

	[Fact]
	public void MyAlertRunsItsCallbackOnOkAndItsCloseCallbackOnCancel ()
	{
		EngineLoop.Reset ();
		int ok = 0, closed = 0;
		MyAlert.getInstance ().showWindow ("sure?", () => ok++);
		EngineLoop.Run (1);
		UICamera.Click (button (DataUtils.getWindowUIGo, MyAlert.OK_STR).gameObject);
		EngineLoop.Run (1);
		// The cancel button shows only when enabled; this second alert also gets a close callback.
		MyAlert.cancelEnable = true;
		MyAlert.getInstance ().showWindow ("sure?", () => ok++, "", () => closed++);
		EngineLoop.Run (1);
		UICamera.Click (button (DataUtils.getWindowUIGo, MyAlert.CANCEL_STR).gameObject);
		EngineLoop.Run (1);
		// OK ran only the first callback, and cancel ran only the close callback.
		Assert.Equal (1, ok);
		Assert.Equal (1, closed);
		Assert.False (MyAlert.isWinShow);
	}
}
