/*
 * Base class for popup windows: it builds or reuses a frame with title bar, close button and
 * background beside the window, gives subclasses a content object to fill, and keeps those pieces
 * placed and sized with the window. Start runs createChildren, OnStart, a centring setLocation and
 * then OnLaterStart, so subclasses build widgets in OnStart and adjust placement or render order
 * in OnLaterStart. setSize defers resizing to Update while the background does not exist yet, and
 * destroy hides the frame pieces and reports the close to MainWinUtil by the window's name.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

public class Window : Popup{

	//透明静态窗口指示
	public bool isStatic = true;
	// NGUI

	// 背景
	protected UISlicedSprite bgSprite;
	// 标题条背景
	protected UISprite titleSprite;
	// 关闭按钮
	protected Button closeBtn;
	protected GameObject content;

	// 背景图片Panel
	protected GameObject imageContain;
	
	// 容器框体
	protected GameObject frameGo;
	private UIPanel frameUIpanel;
	// 标题文字
	protected UILabel titleLabel;
	// 整体背景偏移
	private Vector2 bgPos = Vector2.zero;
	/// <summary>
	/// Height of the title bar; content starts this far below the window's top.
	/// </summary>
	private int titleSpriteHeight = 50;

	void Start ()
	{
		AssemblyCSharp.MainWinUtil.startTime = UnityEngine.Time.realtimeSinceStartup;
		isModel = false;
		resetReaderQ ();
		createChildren ();
		OnStart ();
		setLocation (-w / 2, h / 2);
		OnLaterStart ();

		this.transform.localScale = Vector3.one;
	}

	protected override void OnLaterStart ()
	{
		base.OnLaterStart ();
		// Nothing below runs until createChildren has found or made the frame panel.
		if (frameUIpanel == null)
			return;
		frameUIpanel.depth = getParentDepth () + 1;
		// MainWindow 扩展按钮上方面板，特殊排列
		if (MainWinUtil.isContainExpPanel (this.gameObject.name)) {
			this.bgPos = new Vector2 (12, -54);
			this.closeBtn.transform.localPosition = new Vector3 (w, -88, -0.01f);
			setLocation (-w / 2 + 20, h / 2 + 45);
		} else if (w == 974 && h == 535) {
			bgPos = new Vector2 (12, -54);
			this.closeBtn.transform.localPosition = new Vector3 (w, -88, -0.01f);
			setLocation (-w / 2 - 20, h / 2 + 45);
		} else {
			// For a 400 by 250 window this gives (-200, 125); expansion panels and 974 by 535
			// windows are instead shifted, with the background offset by bgPos and the close
			// button placed lower.
			bgPos = Vector2.zero;
			setLocation (-w / 2, h / 2);
			this.closeBtn.transform.localPosition = new Vector3 (w, -40, -0.01f);
		}
		// Replaces the depth set above, leaving the frame panel at the parent depth plus 4.
		setCloseBtnDepth (getParentDepth () + 2);
		if (closeBtn != null && closeBtn.gameObject.activeSelf) {
			NewBieUtil.closeBtn = closeBtn;
		}
		// The title bar shows only for a 974 by 535 window that has a module name.
		if (string.IsNullOrEmpty (moduleName) || w != 974 || h != 535) {
			this.titleSprite.gameObject.SetActive (false);
		} else {
			this.titleSprite.gameObject.SetActive (true);
			this.titleLabel.text = moduleName;
		}
	}

	public override void show ()
	{
		base.show ();
		setCloseBtnDepth (getParentDepth () + 2);
	}

	//刷新调整背景框背景
	public void refreshBg ()
	{
		// Reapplies size and layout and turns the background back on, since destroy hides it.
		setSize (w, h);
		OnLaterStart ();
		if (bgSprite != null)
			bgSprite.gameObject.SetActive (true);
	}
	
	//彻底刷新背景
	public void _refreshBg ()
	{
		if (bgSprite != null) {
			bgSprite.gameObject.SetActive (false);// 隐藏再显示，刷新+切换背景
			bgSprite.gameObject.SetActive (true);
		}
	}
	
	//重置CloseBtn前所有Depth
	public void setCloseBtnDepth (int d)
	{
		if (frameUIpanel != null) {
			// The frame panel goes two above d, with the close button and title sprite ordered
			// inside it.
			frameUIpanel.depth = d + 2;
		}
		if (closeBtn != null) {
			closeBtn.setDepth (2);
		}
		if (titleSprite != null) {
			titleSprite.depth = 1;
		}
	}
	
	protected virtual void OnStart ()
	{
	}
	protected virtual void OnUpdate ()
	{
	}

	// 创建窗体
	protected void createChildren ()
	{
		GameObject window = this.gameObject;
		
		base.gameObject.transform.localScale = new Vector3 (1, 1, 1);
		base.gameObject.transform.localPosition = Vector3.zero;
		
		// Windows under the same parent share one frame and background, found by the names frameGo
		// and Background; they are created only when not found.
		if (window.transform.parent != null && base.gameObject.transform.parent.FindChild ("frameGo") != null) {
			frameGo = (base.gameObject.transform.parent.FindChild ("frameGo")).gameObject;
			frameUIpanel = frameGo.GetComponent<UIPanel> ();
			titleSprite = (frameGo.transform.FindChild ("titleSprite")).gameObject.GetComponent<UISprite> ();
			closeBtn = (frameGo.transform.FindChild ("closeButton")).gameObject.GetComponent<Button> ();
			titleLabel = (frameGo.transform.FindChild ("titleLabel")).gameObject.GetComponent<UILabel> ();
		} else {
			// This branch uses the parent's GameObject, so the window needs a parent by the time
			// Start runs.
			frameGo = UICreate.createGameObject (window.transform.parent.gameObject, 0, 0, 0);
			frameGo.transform.localPosition = new Vector3 (0, 0, -2);
			frameGo.name = "frameGo";
			frameUIpanel = frameGo.AddComponent<UIPanel> ();
			titleSprite = NGUITools.AddWidget<UISprite> (frameGo);
			titleSprite.type = UIBasicSprite.Type.Sliced;
			titleSprite.name = "titleSprite";
			titleSprite.depth = 0;
			titleSprite.atlas = MyUISettings.atlas2;
			titleSprite.spriteName = "window_title";
			titleSprite.transform.localScale = new Vector3 (1, 1, 1);
			titleSprite.SetDimensions (w + 15, 50);

			closeBtn = UICreate.createButton (frameGo, "", 0, 0, 125, 60, 24);
			closeBtn.gameObject.name = "closeButton";
			closeBtn.isClickSound = true;
			closeBtn.styleName = "closeButton";
			closeBtn.width = 84;
			closeBtn.height = 126;
			closeBtn.setColliderCenter (-12, 35);
			closeBtn.setColliderSize (60, 60);

			titleLabel = UICreate.createLabel (frameGo, "", 0, 0, 100, 30, 20);
			titleLabel.name = "titleLabel";
			titleLabel.spacingX = 10;
			titleLabel.fontSize = 30;
			titleLabel.fontStyle = FontStyle.Bold;
			titleLabel.pivot = UIWidget.Pivot.Center;
			titleLabel.transform.localPosition = new Vector3 (497, -60);
			titleLabel.depth = 2;
			titleLabel.color = Color.black;
			titleLabel.effectColor = Color.white;
		}

		closeBtn.gameObject.SetActive (true);
		closeBtn.transform.localPosition = new Vector3 (w - 10, -20, -0.01f);
		closeBtn.onClick = onClose;

		content = new GameObject ("content");
		content.layer = window.layer;
		content.transform.parent = window.transform; // 2.0	
		// Subclass coordinates inside content start below the title bar, at y -50.
		content.transform.localPosition = new Vector3 (0, -titleSpriteHeight, 0);
		content.transform.localScale = new Vector3 (1, 1, 1);

		imageContain = UICreate.createGameObject (base.gameObject, 0, 0, 0);
		imageContain.name = "bgImagePanel";
		imageContain.transform.localPosition = new Vector3 (0, 0, 0.3f);
		imageContain.transform.localScale = Vector3.one;

		if (window.transform.parent != null && base.gameObject.transform.parent.FindChild ("Background") != null) {
			bgSprite = base.gameObject.transform.parent.FindChild ("Background").gameObject.GetComponent<UISlicedSprite> ();
		} else {
			// A new background gets depth -1 and a top-left pivot, so setLocation puts its corner
			// at the window's corner.
			bgSprite = NGUITools.AddWidget<UISlicedSprite> (window.transform.parent.gameObject);
			bgSprite.depth = -1;
			bgSprite.pivot = UIWidget.Pivot.TopLeft;
			bgSprite.name = "Background";
		}
		
		bgSprite.atlas = MyUISettings.atlas;
		bgSprite.spriteName = "window_bg";
		bgSprite.gameObject.SetActive (true);

		// Dragging moves only the window's transform; the background and frame sit under the
		// parent, not under the window.
		UIDragObject uidrag = base.gameObject.AddComponent<UIDragObject> ();
		uidrag.target = base.gameObject.transform;
		uidrag.dragEffect = UIDragObject.DragEffect.None;


	}
	
	// 是否全部窗体集体设置为透明状态
	public void setWidgetsAreStatic (bool isSta)
	{
	}
	
	public void setSize (int w, int h)
	{
		this.w = w;
		this.h = h;
		// Before createChildren there is no background, so gd asks Update to apply the size on a
		// later frame.
		if (bgSprite != null)
			changeSize ();
		else
			gd = true;
	}
	
	public virtual void setLocation (float x, float y, float z = -10)
	{
		this.transform.localPosition = new Vector3 (x, y, z); // 2.0
		// 背景窗体位移
		if (bgSprite != null) {
			// The background follows the window offset by bgPos, while the frame stays at z -2
			// whatever z is passed.
			bgSprite.transform.localPosition = new Vector3 (x + bgPos.x, y + bgPos.y, z); // 2.0	
		}
		if (frameGo != null) {
			frameGo.transform.localPosition = new Vector3 (x, y, -2);
		}
	}
	
	public void SetBGLocation (float x, float y, float z = -10)
	{
		if (bgSprite != null) {
			bgSprite.transform.localPosition = new Vector3 (x, y, z); 
		}
	}
	
	//Bg
	public void setBGStyle (string name)
	{
		if (bgSprite != null) {
			// The first of the three atlases holding the sprite wins; if none holds it, the atlas
			// stays as it was but the sprite name still changes.
			if (MyUISettings.atlas.GetSprite (name) != null)
				bgSprite.atlas = MyUISettings.atlas;
			else if (MyUISettings.atlas2.GetSprite (name) != null)
				bgSprite.atlas = MyUISettings.atlas2;
			else if (MyUISettings.atlas3.GetSprite (name) != null)
				bgSprite.atlas = MyUISettings.atlas3;
			bgSprite.spriteName = name;	
		}
	}
	
	//CloseBtn
	public void setCloseBtnStyle (string name)
	{
		// Searches the atlases in the same order as setBGStyle.
		if (closeBtn != null) {
			if (MyUISettings.atlas.GetSprite (name) != null)
				closeBtn.atlas = MyUISettings.atlas;
			else if (MyUISettings.atlas2.GetSprite (name) != null)
				closeBtn.atlas = MyUISettings.atlas2;
			else if (MyUISettings.atlas3.GetSprite (name) != null)
				closeBtn.atlas = MyUISettings.atlas3;
			closeBtn.styleName = name;	
		}
	}

	protected void changeSize ()
	{
		this.closeBtn.transform.localPosition = new Vector3 (w - 10, -20, -0.01f);
		bgSprite.SetDimensions (w, h);
		// The title bar is 15 wider than the window, so 415 for a window 400 wide.
		titleSprite.transform.localPosition = new Vector3 (w / 2 + 10, -60, 0);
		titleSprite.SetDimensions (w + 15, 50);
		gd = false;
	}

	public virtual void onClose (GameObject gameobject)
	{
		// The click sound plays even when the guide state keeps the window open.
		if (NewBieUtil.isCanOperationWin) {
			destroy ();
		}
		AudioUtil.playClickBtnSound ();
	}
	
	public override void destroy ()
	{
		// The name passed is the GameObject's name, which subclasses set in getInstance or initUI.
		MainWinUtil.closeWin (this.gameObject.name);
		base.destroy ();
		if (titleSprite != null)
			titleSprite.gameObject.SetActive (false);
		if (closeBtn != null)
			closeBtn.gameObject.SetActive (false);
		if (bgSprite != null)
			bgSprite.gameObject.SetActive (false);
		if (titleLabel != null)
			titleLabel.text = "";
	}
	
	public GameObject GetBg ()
	{
		if (bgSprite != null)
			return bgSprite.gameObject;
		else
			return null;
	}

	public Transform GetBgPanelTrans ()
	{
		if (imageContain != null)
			return imageContain.transform;
		else
			return null;
	}
	
	public virtual void Update ()
	{
		// A subclass that overrides Update must call this one to keep the deferred resize and
		// OnUpdate.
		if (gd) {
			changeSize ();
		}
		OnUpdate ();
	}
}
