/*
 * Shows a list of items as cells in a clipped, draggable NGUI panel. setCell<T> must be called
 * before any data arrives, because addNewData makes each cell by adding that type. setListData
 * destroys the cells and restarts from home, while addNewData appends; both end in refresh, which
 * places every cell by its index. The panel's offset from home drives both the page sent on drag
 * end and which cells show their effects. ScrollContainer, ButtonList and BasePanel are smaller
 * pieces built the same way in code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void VoidCallback ();

/// <summary>
/// A cell of a DragList: its children are made when it is added (createChildren), then it is given
/// its item (setData). A click on it runs onClick.
/// </summary>
public class DragListCell : MonoBehaviour
{
	public UIEventListener.VoidDelegate onClick;
	public BoxCollider bgCollider;
	public bool isSelected;
	/// <summary>The item the cell shows.</summary>
	public object data;

	/// <summary>
	/// Awake runs when DragList adds the component, so a subclass's createChildren builds its parts
	/// before show gives the cell an item.
	/// </summary>
	void Awake ()
	{
		createChildren ();
	}

	protected virtual void createChildren ()
	{
		bgCollider = gameObject.AddComponent<BoxCollider> ();
		gameObject.AddComponent<UIDragPanelContents> ();
		UIEventListener.Get (gameObject).onClick = go => {
			if (onClick != null)
				onClick (go);
		};
	}

	internal void show (object item)
	{
		data = item;
		setData (item);
	}

	protected virtual void setData (object data)
	{
	}

	public virtual void selected (bool s)
	{
		isSelected = s;
	}

	public virtual void clean ()
	{
	}

	public virtual void showEffect (bool show)
	{
	}
}

/// <summary>
/// A clipped, draggable list with one cell per item, laid out in lines of cols cells (rows of cells
/// for Horizontal, columns for Vertical). When a drag ends, pageScrollCallBack gets the page in view;
/// at the end of the list, with isNeedToLoadNextData, autoRefreshNextPageCallBack asks for the next
/// page, which comes in through addNewData.
/// </summary>
public class DragList
{
	public const int Horizontal = 0, Vertical = 1;

	/// <summary>
	/// pageNow counts from 0, and isDiff is true when it differs from the page of the last drag
	/// end.
	/// </summary>
	public delegate void PageScrollCallBack (int pageNow, bool isDiff);

	public class TileList
	{
		public List<DragListCell> cellList = new List<DragListCell> ();
		public List<object> items = new List<object> ();
	}

	public GameObject myDragScrollList;
	public UIPanel uiPanel;
	public UIDraggablePanel uiDPanel;
	public TileList getTileList = new TileList ();
	public bool isHorizontalPage = true, isNeedToLoadNextData;
	public int currentPageNow, _perPageCount = 10;
	public VoidCallback autoRefreshNextPageCallBack;
	public PageScrollCallBack pageScrollCallBack;
	public UIEventListener.VoidDelegate onComplete;

	private readonly int arrangement;
	private Type cellType;
	/// <summary>
	/// setCell raises any cols value below 1 to 1, so i / cols in refresh never divides by zero.
	/// </summary>
	private int cellH, cellW, cols = 1, gap;
	private float offX, offY;
	private Vector4 view;
	/// <summary>
	/// home is set by setLocation. scrolled is measured from it, and setListData moves the panel
	/// back to it.
	/// </summary>
	private Vector3 home;
	private int page;
	private bool effects;
	private UISprite bar;
	private UILabel waiting;

	public DragList (GameObject parent, Vector4 clip, int arrangement, string name)
	{
		this.arrangement = arrangement;
		myDragScrollList = UICreate.createGameObject (parent, 0, 0, 0);
		myDragScrollList.name = name;
		uiPanel = myDragScrollList.AddComponent<UIPanel> ();
		uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
		uiDPanel = myDragScrollList.AddComponent<UIDraggablePanel> ();
		uiDPanel.onDragFinished = dragFinished;
		updateClipRange (clip);
		// The bar and the waiting label go under parent, not under the panel, so they neither
		// scroll nor clip; dispose destroys them separately.
		bar = UICreate.createUISprite (parent, "scrollBar");
		waiting = UICreate.createLabel (parent, "...", 0, 0, 100, 30, 20);
		waiting.gameObject.SetActive (false);
	}

	public TileList list { get { return getTileList; } }
	public int depth { get { return uiPanel.depth; } set { uiPanel.depth = value; } }

	public void setCell<T> (int cellHeight, int cellWidth, int cols = 1, int gap = 0, float offsetX = 0, float offsetY = 0) where T : DragListCell
	{
		cellType = typeof (T);
		cellH = cellHeight;
		cellW = cellWidth;
		this.cols = Math.Max (1, cols);
		this.gap = gap;
		offX = offsetX;
		offY = offsetY;
	}

	/// <summary>
	/// Each old cell gets clean before Destroy, and Destroy only takes effect at the end of the
	/// frame. Null data leaves the list empty, and onComplete runs after the new cells are placed.
	/// </summary>
	public void setListData (IList data)
	{
		foreach (DragListCell c in getTileList.cellList) {
			c.clean ();
			UnityEngine.Object.Destroy (c.gameObject);
		}
		getTileList = new TileList ();
		myDragScrollList.transform.localPosition = home;
		page = 0;
		currentPageNow = 1;
		addNewData (data);
		if (onComplete != null)
			onComplete (myDragScrollList);
	}

	/// <summary>
	/// waiting is hidden even for null data, so passing null ends a pending next-page load with
	/// nothing added.
	/// </summary>
	public void addNewData (IList data)
	{
		waiting.gameObject.SetActive (false);
		if (data == null)
			return;
		foreach (object item in data) {
			GameObject go = UICreate.createGameObject (myDragScrollList, 0, 0, 0);
			go.name = cellType.Name + getTileList.cellList.Count;
			DragListCell cell = (DragListCell)go.AddComponent (cellType);
			// The collider covers one cell without the gap, so the gaps take no clicks.
			if (cell.bgCollider != null)
				cell.bgCollider.size = new Vector3 (cellW, cellH, 0);
			getTileList.cellList.Add (cell);
			getTileList.items.Add (item);
			cell.show (item);
		}
		refresh ();
	}

	/// <summary>Places the cells, and with autoShowAndHideEffect shows the effects of those in view only.</summary>
	public void refresh ()
	{
		for (int i = 0; i < getTileList.cellList.Count; i++) {
			int line = i / cols, across = i % cols;
			int col = arrangement == Horizontal ? across : line, row = arrangement == Horizontal ? line : across;
			DragListCell c = getTileList.cellList [i];
			c.transform.localPosition = new Vector3 (offX + col * (cellW + gap), offY - row * (cellH + gap), 0);
			if (effects) {
				float along = lineStep * line - scrolled;
				c.showEffect (along > -lineStep && along < viewLength);
			}
		}
	}

	/// <summary>
	/// This is one line's stride along the scroll axis: rows go down for Horizontal, and columns go
	/// right for Vertical.
	/// </summary>
	private float lineStep { get { return (arrangement == Horizontal ? cellH : cellW) + gap; } }
	private float viewLength { get { return arrangement == Horizontal ? view.w : view.z; } }

	private float scrolled {
		get {
			Vector3 d = myDragScrollList.transform.localPosition - home;
			return arrangement == Horizontal ? d.y : -d.x;
		}
	}

	private void dragFinished ()
	{
		// This counts whole views scrolled, rounded: scrolled 400 over viewLength 300 gives page
		// 1. A zero viewLength gives page 0 rather than dividing by zero.
		int now = viewLength > 0 ? Mathf.RoundToInt (scrolled / viewLength) : 0;
		if (pageScrollCallBack != null)
			pageScrollCallBack (now, now != page);
		page = now;
		refresh ();
		// This is ceiling division: 7 cells in lines of 3 make 3 lines.
		int lines = (getTileList.cellList.Count + cols - 1) / cols;
		// The test is true once the view's far edge reaches the end of the last line. For example,
		// 3 lines of 60 end at 180, so with viewLength 300 a list that short asks for the next
		// page even at scrolled 0.
		if (isNeedToLoadNextData && autoRefreshNextPageCallBack != null && scrolled + viewLength >= lines * lineStep) {
			waiting.gameObject.SetActive (true);
			autoRefreshNextPageCallBack ();
		}
	}

	public void dragable (bool on)
	{
		uiDPanel.enabled = on;
	}

	/// <summary>
	/// effects stay on from this call onward, and they apply from the next refresh, which this
	/// method does not call itself.
	/// </summary>
	public void autoShowAndHideEffect (int marginX = 0, int marginY = 0, int marginZ = 0)
	{
		effects = true;
	}

	public void setAutoRefreshPos (float x, float y)
	{
		waiting.transform.localPosition = new Vector3 (x, y, 0);
	}

	public void setLocation (float x, float y, float z = 0)
	{
		home = new Vector3 (x, y, z);
		myDragScrollList.transform.localPosition = home;
	}

	public void updateClipRange (Vector4 clip)
	{
		view = clip;
		uiPanel.baseClipRegion = clip;
	}

	public void setBarVisible (bool on)
	{
		bar.gameObject.SetActive (on);
	}

	public void setBarLocation (float x, float y, float z = 0)
	{
		bar.transform.localPosition = new Vector3 (x, y, z);
	}

	/// <summary>
	/// Destroying the panel takes its cell objects with it, since they are its children. The bar
	/// and waiting sit under parent, so each needs its own Destroy.
	/// </summary>
	public void dispose ()
	{
		foreach (DragListCell c in getTileList.cellList)
			c.clean ();
		UnityEngine.Object.Destroy (myDragScrollList);
		UnityEngine.Object.Destroy (bar.gameObject);
		UnityEngine.Object.Destroy (waiting.gameObject);
	}
}

/// <summary>A clipped, draggable area; onComplete runs once it is made, with the content's object.</summary>
public class ScrollContainer : MonoBehaviour
{
	public UIPanel content;
	public UIEventListener.VoidDelegate onComplete;
	public int w, h;
	private UISprite bar;

	void Awake ()
	{
		GameObject go = UICreate.createGameObject (gameObject, 0, 0, 0);
		go.name = "content";
		content = go.AddComponent<UIPanel> ();
		content.clipping = UIDrawCall.Clipping.SoftClip;
		go.AddComponent<UIDraggablePanel> ();
		go.AddComponent<BoxCollider> ();
		bar = UICreate.createUISprite (gameObject, "scrollBar");
	}

	void Start ()
	{
		if (onComplete != null)
			onComplete (content.gameObject);
	}

	public int depth { get { return content.depth; } set { content.depth = value; } }
	public bool dragable { get { return content.GetComponent<UIDraggablePanel> ().enabled; } set { content.GetComponent<UIDraggablePanel> ().enabled = value; } }

	public void setSize (int w, int h)
	{
		this.w = w;
		this.h = h;
		// The clip's centre is (w / 2, -h / 2), so the region hangs right and down from the
		// content's origin. For example, a 400 by 300 area is centred at (200, -150).
		content.baseClipRegion = new Vector4 (w / 2, -h / 2, w, h);
		content.GetComponent<BoxCollider> ().size = new Vector3 (w, h, 0);
	}

	public void setLocation (float x, float y, float z = 0)
	{
		transform.localPosition = new Vector3 (x, y, z);
	}

	public void setDepth (int d)
	{
		depth = d;
	}

	public void showBar (bool on)
	{
		bar.gameObject.SetActive (on);
	}

	public void setBarLocation (Vector3 pos)
	{
		bar.transform.localPosition = pos;
	}
}

/// <summary>Tab buttons, one per window of the list type, named after the window; a click opens that window.</summary>
public class ButtonList : MonoBehaviour
{
	public enum ListType { LUCKYSPIN, PURCHASESPIN, RECHARGESPIN }

	public ArrayList pageArr = new ArrayList ();
	public Action onCreateCompletely;

	void Start ()
	{
		if (onCreateCompletely != null)
			onCreateCompletely ();
	}

	public void setType (int type, string current)
	{
		// LUCKYSPIN gets both tabs. PURCHASESPIN gets SpinPurchase, and any other type gets
		// SpinRecharge.
		string[] names = type == (int)ListType.LUCKYSPIN ? new [] { "SpinPurchase", "SpinRecharge" } : new [] { type == (int)ListType.PURCHASESPIN ? "SpinPurchase" : "SpinRecharge" };
		for (int i = 0; i < names.Length; i++) {
			Button b = UICreate.createButton (gameObject, "", 0, -70 * i, 125, 60, 24);
			b.name = names [i];
			b.Selected = names [i] == current;
			b.onClick = go => {
				// current is captured by the handler, so a tap on the open window's own tab sends
				// nothing.
				if (go.name != current)
					AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam (go.name));
			};
			pageArr.Add (b);
		}
	}

	public void SetStyleName (string style)
	{
		foreach (Button b in pageArr)
			b.styleName = style;
	}
}

public interface ITabbed
{
	void init ();
}

public interface ISetData
{
	void setData (object data);
}

/// <summary>A panel made by UICreate.create that removes itself through dispose.</summary>
public class BasePanel : MonoBehaviour
{
	public virtual void dispose ()
	{
	}
}
