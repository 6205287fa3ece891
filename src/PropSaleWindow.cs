/*
 * A paged sale window for single props or gift packs, driven by PropSaleMediator. OnStart
 * registers the mediator and sends "s_Open_PropSale". rOpenWindow builds the tag buttons and fills
 * the pages. Tag clicks send "sSelectPage", and rSelectPage refills the same window. Each page is
 * a 940-wide child of propGrid with its own dot under pageGrid. A one-second countdown updates the
 * remaining time and, at zero, ends every item. RefreshData updates one item's remaining count
 * when the tag id matches the shown activity.
 */
using UnityEngine;
using PureMVC.Interfaces;
using Proto;
using AssemblyCSharp;

public class PropSaleWindow:Window
{
	/// <summary>
	/// Page shown, from 0. Drags change it in DragFinishedEvent, and setPage clamps it.
	/// </summary>
	private int index_page = 0;
	private int index_goods = 0;
	private PropSaleMediator mediator;
	/// <summary>
	/// Set in OnStart and cleared in destroy.
	/// </summary>
	public static PropSaleWindow instance = null;

	private GameObject propPanel;//挂载物品
	private GameObject BookMarkPanel;//书签
	private GameObject tempPanel;
	private GameObject propGrid;
	private GameObject pagePoint;//小圆点

	private UIPanel uip;

	private UIDraggablePanel dragPanel;
	private UIGrid pageGrid;
	private Button[] btn_book_mark;
	/// <summary>
	/// RefreshData ignores updates whose tag_id differs from this id.
	/// </summary>
	private long activity_id = 0;
	private string str_activity_name = null;
	private string str_rule_content = null;

	private UIAtlasSimpleBg title;
	private UISprite bottomBg;
    private SimpleBg bgBoard;
    private SimpleBg topBg;
    private UILabel lbl_rule;
	private UILabel lbl_TimeActivity;
    private UILabel lbl_TimeSurplus;
    private CustomInlayButton closeBtn;

    /// <summary>
    /// Seconds left in the activity; CountDown lowers it once per second.
    /// </summary>
    private int leftTime;
	
	protected override void OnStart ()
	{
        setSize(974, 535);
        // The base close and help icons are hidden; InitUI builds a custom close button instead.
        closeButton.gameObject.SetActive(false);
        helpIcon.gameObject.SetActive(false);

        instance = this;
		
		mediator = new PropSaleMediator( this );

        AppFacade.getInstance().RegisterMediator( mediator );
		
		// The lists are created here because Refresh and setData use them when the data replies
		// arrive.
		pageShowList = new System.Collections.Generic.List<GameObject>();
		propItemList = new System.Collections.Generic.List<object>();
		propPageList = new System.Collections.Generic.List<GameObject>();
		AppFacade.getInstance().SendNotification("s_Open_PropSale");
	}
	
	protected override void OnLaterStart ()
	{	
		base.OnLaterStart ();
		
		setLocation(-467,312,-10);	
		
		InitUI();
	}
	
	private void InitUI()
	{
        // Builds the backgrounds, title, labels, draggable prop panel with its grid and the
        // page-dot grid. Most widgets sit one depth above bgBoard at -1.
        bgBoard = UICreate.createSimpleBg(imageContain.gameObject, UrlManager.GetImagesPath("vip/vip_board.png"), 507, -290, 0, 0, 0f);
        bgBoard.setSize(1028, 616);
        bgBoard.depth = -1;
        bgBoard.name = "bgBoard";

        title = UICreate.createUIAtlasSimpleBg(content, "", 502, -4, 1, 1, 0f);
        title.SetDimensions(154, 44);
        title.depth = bgBoard.depth + 1;
        closeBtn = UICreate.createCustomInlayButton(this.content, "closeBtn", "closebtn_up", "closebtn_press", "", 982, -12, OnCloseClick, "MyUISettings", true);
        closeBtn.setDepth(bgBoard.depth + 1);

        topBg = UICreate.createSimpleBg(base.gameObject, UrlManager.GetImagesPath("others/propsaleBg.png"), 498, -128, 0, 0, 0f);
        topBg.depth = bgBoard.depth + 1;
        bottomBg = UICreate.createUISprite(content, "defaultBaseboard_vip",498, -316, null, null, 0);
        bottomBg.name = "bottomBg";
        bottomBg.SetDimensions(940, 380);
        bottomBg.depth = bgBoard.depth + 1;

        lbl_rule = UICreate.createHyLabel(content,LanUtil.getValue(111500),892,-520,onRule);
        lbl_rule.name = "lbl_rule";
        lbl_rule.effectStyle = UILabel.Effect.None;

        lbl_TimeActivity = UICreate.createLabel(this.content, "", 0, 0, 100, 30, 20);
        lbl_TimeActivity.gameObject.name = "lblTimeActivity";
        lbl_TimeActivity.depth = topBg.depth + 1;
        lbl_TimeActivity.effectStyle = UILabel.Effect.None;
	    lbl_TimeActivity.transform.localPosition = new Vector3(36, -60);
		
		lbl_TimeSurplus =  UICreate.createLabel(this.content, "", 0, 0, 100, 30, 20);
        lbl_TimeSurplus.gameObject.name = "lblTimeSurplus";
        lbl_TimeSurplus.depth = topBg.depth + 1;
        lbl_TimeSurplus.effectStyle = UILabel.Effect.None;
		lbl_TimeSurplus.transform.localPosition = new Vector3(36,-92);

        propPanel = new GameObject();
		propPanel.transform.parent = this.content.transform;
		propPanel.name = "propPanle";

        // The panel clipping is applied one second later. CreatePanel also reapplies it for each
        // slot.
        Invoke("resetLocation", 1f);


		BookMarkPanel = new GameObject();
		BookMarkPanel.transform.parent = this.content.transform;
		BookMarkPanel.name = "BookMarkPanel";
		BookMarkPanel.transform.localScale = Vector3.one;
		BookMarkPanel.transform.localPosition = new Vector3(-140, -64, 0);


		dragPanel = propPanel.AddComponent<UIDraggablePanel>();
		// A scale of (1,0,0) limits dragging to the horizontal axis.
		dragPanel.scale = new Vector3(1, 0, 0);
		dragPanel.dragEffect = UIDraggablePanel.DragEffect.Momentum;
		dragPanel.onDragFinished += DragFinishedEvent;
		
		propGrid = new GameObject();
		UIGrid grid = propGrid.AddComponent<UIGrid>();
		grid.name = "propGrid";
		grid.cellHeight = 0;
		grid.cellWidth = 940;
		propGrid.transform.parent = propPanel.transform;	
		propGrid.transform.localPosition = Vector3.zero;
		propGrid.transform.localScale = Vector3.one;
		
		GameObject page = UICreate.createGameObject(this.content,480,-520);
		pageGrid = page.AddComponent<UIGrid>();
		page.name = "page";
		// The page dots lie in a horizontal row, 35 units apart, centred near the bottom.
		pageGrid.arrangement = UIGrid.Arrangement.Horizontal;
		pageGrid.pivot = UIWidget.Pivot.Center;
		pageGrid.cellHeight = 35;
		pageGrid.cellWidth = 35;
	}
	
	/// <summary>
	/// Creates one tag button per entry in all_tags, stacked 80 units apart and named by tag id,
	/// then selects the first one. With no tags, nothing is selected.
	/// </summary>
	private void InitBookMark(Proto.Proto51403701 data)
	{
		btn_book_mark = new Button[data.all_tags.Count];
		for(int i = 0;i < data.all_tags.Count;i++)
		{
            btn_book_mark[i] = UICreate.createButton(BookMarkPanel, data.all_tags[i].name, 0, 0, 125, 60, 24);
            btn_book_mark[i].name = data.all_tags[i].id + "";
            btn_book_mark[i].styleName = "ButtonRedSwitch";
			btn_book_mark[i].isClickSound = false;
			btn_book_mark[i].setLocation(100,-i*80 - 8,-10);
			// Handlers run in the order added: onBookMarkClick stores the clicked name first, so
			// OnSelected then highlights that tag.
			btn_book_mark[i].onClick += onBookMarkClick;
            btn_book_mark[i].onClick += OnSelected;
            btn_book_mark[i].labelColor = Color.black;
            btn_book_mark[i].effectStyle(UILabel.Effect.None, Color.black);
		}
		if (btn_book_mark.Length > 0)
		{
            str_select_name = btn_book_mark[0].name;
		    OnSelected(btn_book_mark[0].gameObject);
	    }
	}
	
	private string str_select_name = "";
	/// <summary>
	/// Restyles every tag. The one whose name equals str_select_name gets width 115, font 20 and x
	/// 105; the others get width 100, font 18 and x 107. The y position is kept.
	/// </summary>
	private void OnSelected(GameObject go)
	{
        for (int i = 0; i < btn_book_mark.Length; i++)
        {
            if (str_select_name == btn_book_mark[i].name)
            {
                btn_book_mark[i].Selected = true;
                btn_book_mark[i].setSize(115,70);
                btn_book_mark[i].FontSize = 20;
                btn_book_mark[i].setLocation(105, (int)btn_book_mark[i].gameObject.transform.localPosition.y, -10);
                btn_book_mark[i].ResetLablePos(new Vector3(10, 0, 0));
            }
            else
            {
                btn_book_mark[i].Selected = false;
                btn_book_mark[i].setSize(100,70);
                btn_book_mark[i].FontSize = 18;
                btn_book_mark[i].setLocation(107, (int)btn_book_mark[i].gameObject.transform.localPosition.y, -10);
                btn_book_mark[i].ResetLablePos(new Vector3(5, 0, 0));
            }
        }
	}
	
	private void onBookMarkClick(GameObject go)
	{
        str_select_name = go.name;
        // The tag id, stored as the button name in InitBookMark, is parsed back and sent as the
        // body.
        AppFacade.getInstance().SendNotification("sSelectPage",System.Convert.ToInt64(go.name));

	}

	/// <summary>
	/// 重设propPanel的位置及裁剪区
	/// 宽度为940
	/// 可视区为926
	/// </summary>
	private void resetLocation()
	{
        // propPanel only exists once InitUI has run.
        if (propPanel == null) return;

		propPanel.transform.localPosition = new Vector3(45, -138, 0);
		propPanel.transform.localScale = Vector3.one;
		
		uip = propPanel.GetComponent<UIPanel>();
		uip.clipping = UIDrawCall.Clipping.SoftClip;
		// The clip region is 926 wide, 14 units narrower than a page.
		uip.baseClipRegion = new Vector4(450, -180, 926, 374);
		uip.clipSoftness = Vector2.zero;
		uip.clipOffset = Vector2.zero;

        // Puts the prop panel above its parent window.
        uip.depth = getParentDepth() + 1;
	}

	private void setActivityId(long id)
	{
		activity_id = id;
	}

	private void setActivityName(string name)
	{
		str_activity_name = name;
	}

	private void setRuleContent(string content)
	{
		str_rule_content = content;
	}
	
	private void setDate(long left_time,long start_time,long end_time)
	{
		// The long seconds value is cut to int.
		leftTime = (int)left_time;
		lbl_TimeActivity.text = string.Format(LanUtil.getValue(101925),
												 TimeTransform.getInstance().transSeconds8(start_time),
												 TimeTransform.getInstance().transSeconds8(end_time));
		lbl_TimeSurplus.text = string.Format(LanUtil.getValue(101414),TimeTransform.getInstance().transSeconds11((int)left_time));
		// Cancelling first keeps repeated replies from stacking timers.
		this.CancelInvoke("CountDown");
		this.InvokeRepeating("CountDown",0,1);
	}

	private void CountDown()
	{
        // The count drops before the test. With 3 seconds left, the first tick shows 2, the next
        // shows 1, and the tick that reaches 0 calls OverTime and stops the timer.
        leftTime--;
        if (leftTime > 0)
		{
            lbl_TimeSurplus.text = string.Format(LanUtil.getValue(101414), TimeTransform.getInstance().transSeconds11(leftTime));
		}
		else
		{
            OverTime();
            this.CancelInvoke("CountDown");
            lbl_TimeSurplus.text = string.Format(LanUtil.getValue(101414), TimeTransform.getInstance().transSeconds11(0));
        }
	}
	
	private void Filter(int type,System.Collections.Generic.List<ProtoSalePropsItem> itemlist = null,System.Collections.Generic.List<ProtoSalePropsPack> packlist = null)
	{
		// Type 0 shows single items and type 1 shows packs; other types leave the pages as they
		// are.
		switch (type)
		{
		case 0:setData(itemlist);break;
		case 1:setData(packlist);break;
		}
	}
	
	System.Collections.Generic.List<GameObject> pageShowList;
	System.Collections.Generic.List<object> propItemList;
	System.Collections.Generic.List<GameObject> propPageList;
    /// <summary>
    /// Clears old pages, makes one page per six items and attaches a PropItem to each slot. Slot j
    /// of page i is list index i*6+j, so page 1, slot 2 is item 8.
    /// </summary>
    private void setData(System.Collections.Generic.List<ProtoSalePropsItem> list)
    {
        Refresh();
        CreatePanel(list.Count, 6);
        for (int i = 0; i < propPageList.Count; i++)
        {
            for (int j = 0; j < propPageList[i].transform.childCount; j++)
            {
                GameObject go = propPageList[i].transform.GetChild(j).gameObject;
                index_goods = i * 6 + j;
                go.AddComponent<PropItem>();
                go.GetComponent<PropItem>().setData(list[index_goods], index_goods, activity_id, leftTime);
                ReSetPos(go, index_goods);
                propItemList.Add(go.GetComponent<PropItem>());
            }
        }
        // Refreshes the dot highlight for the new pages.
        DragFinishedEvent();
        pageGrid.repositionNow = true;
    }

    /// <summary>
    /// Works like the item overload, but with four packs per page, PropGiftItem and ReSetGiftPos.
    /// </summary>
    private void setData(System.Collections.Generic.List<ProtoSalePropsPack> list)
    {
        Refresh();
        CreatePanel(list.Count, 4);
        for (int i = 0; i < propPageList.Count; i++)
        {
            for (int j = 0; j < propPageList[i].transform.childCount; j++)
            {
                GameObject go = propPageList[i].transform.GetChild(j).gameObject;
                index_goods = i * 4 + j;
                go.AddComponent<PropGiftItem>();
                go.GetComponent<PropGiftItem>().setData(list[index_goods], index_goods, activity_id, leftTime);
                ReSetGiftPos(go, index_goods);
                propItemList.Add(go.GetComponent<PropGiftItem>());
            }
        }
        DragFinishedEvent();
        pageGrid.repositionNow = true;
    }

	/// <summary>
	/// Makes one page per num entries, each placed at 940 times its ordinal, with one dot per page
	/// and one empty slot per entry. For example, total 7 with num 6 gives two pages holding 6 and
	/// 1 slots. A total of 0 makes no page.
	/// </summary>
	private void CreatePanel(int total,int num)
	{
        for (int i = 0; i < total; i++)
        {
            if (i % num == 0)
            {
                tempPanel = new GameObject();
                tempPanel.transform.parent = propGrid.transform;
                tempPanel.transform.localScale = Vector3.one;
                // pageShowList.Count is read before this page's dot is added, so it is the page's
                // 0-based ordinal.
                tempPanel.transform.localPosition = new Vector3(pageShowList.Count * 940    , 0, 0);
                propPageList.Add(tempPanel);
                tempPanel.name = "itemPanel" + pageShowList.Count;

                pagePoint = new GameObject();
                pagePoint.AddComponent<MailPagePrb>();
                pagePoint.transform.parent = pageGrid.transform;
                pagePoint.transform.localScale = Vector3.one;
                pageShowList.Add(pagePoint);
                pagePoint.name = "page" + pageShowList.Count;
            }
            resetLocation();
            GameObject item = new GameObject();
            item.name = "item" + i;
            item.transform.parent = tempPanel.transform;
            item.transform.localScale = Vector3.one;
            // UIDragPanelContents lets a drag that starts on a slot scroll the panel.
            item.AddComponent<UIDragPanelContents>();
        }
    }
	
	/// <summary>
	/// Two rows of three: slots 0-2 sit at y -88 and slots 3-5 at y -270, with x = 140 +
	/// column*310. For example, index 10 is slot 4, giving x 450 and y -270.
	/// </summary>
	private void ReSetPos(GameObject obj,int index)
	{
		if(index % 6 > 2)obj.transform.localPosition = new Vector3((index % 6 - 3) * 310 + 140,-270);
		else obj.transform.localPosition = new Vector3(index % 6 * 310 + 140,-88);
	}
	
	/// <summary>
	/// Two rows of two with x = 214 + column*476. For example, index 5 is slot 1, giving x 690 and
	/// y -88.
	/// </summary>
	private void ReSetGiftPos(GameObject obj,int index)
	{
		if(index % 4 > 1)obj.transform.localPosition = new Vector3((index % 4 - 2) * 476 + 214,-270);
		else obj.transform.localPosition = new Vector3(index % 4 * 476 + 214,-88);
	}
	
	/// <summary>
	/// Springs the panel so page pageIndex sits at x 45 - 940*pageIndex; page 2 goes to -1835. The
	/// index becomes 0 when index_page is at most 0 or the clip x is not positive, and it is capped
	/// at the last page.
	/// </summary>
	private void setPage(int pageIndex)
	{
        if (uip.baseClipRegion.x <= 0 || index_page <= 0)
            pageIndex = 0;

        if (pageIndex > pageShowList.Count - 1)
            pageIndex = pageShowList.Count - 1;
		SpringPanel.Begin(uip.gameObject, new Vector3(45 + pageIndex * -940, -138, 0f), 5);
		index_page = pageIndex;
	}
	
	private void OnCloseClick(GameObject go)
	{
        // Closing goes through a "menuOpen" notification for "PropSale".
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PropSale", 0, 2));
	}

	private void onRule(GameObject go)
	{
		// The tip shows only after a reply has set both the name and the rule.
		if(str_activity_name != null && str_rule_content != null)
		{
		    TipsPanel.getInstance().ShowWindow(str_rule_content, str_activity_name, 425, 300, 20, 0, 0, true);
	    }
	}
	
	/// <summary>
	/// A total horizontal drag of 15 units or more moves one page against its direction; a drag of
	/// -40 adds 1 to index_page. Shorter drags keep the page. Every dot is then updated so only the
	/// one at index_page is chosen.
	/// </summary>
	private void DragFinishedEvent() 
	{
        if (dragPanel == null) return;
        if (UICamera.currentTouch != null)
        {
            if (UICamera.currentTouch.totalDelta.x >= 15 ||
                UICamera.currentTouch.totalDelta.x <= -15)
            {
                float xx = UICamera.currentTouch.totalDelta.x;
                index_page = index_page - (int)Mathf.Sign(xx);
                setPage(index_page);
            }
        }
        MailPagePrb mpp;
        for (int i = 0; i < pageShowList.Count; i++)
        {
            mpp = pageShowList[i].GetComponent<MailPagePrb>();
            mpp.setChoose(i == index_page);
            mpp.ResetSpriteShape("point_normal", "point_select");
        }
    }
	
	/// <summary>
	/// Destroys every page and one dot per recorded page, clears the lists and returns to page 0.
	/// Destroy takes effect at the end of the frame, so childCount stays fixed during the loop.
	/// </summary>
	public void Refresh()
	{
        for (int i = 0; i < propGrid.transform.childCount; i++)
        {
            GameObject.Destroy(propGrid.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < propPageList.Count; i++)
        {
            GameObject.Destroy(pageGrid.transform.GetChild(i).gameObject);
        }
        pageShowList.Clear();

        propPageList.Clear();
        propItemList.Clear();
        index_page = 0;
    }

	private bool check(long id)
	{
		// Returns false for the shown activity, which is the case RefreshData acts on.
		if(activity_id == id) return false;
		return true;
	}
	
	public void rOpenWindow(Proto.Proto51403701 data)
	{
		// The tag buttons are built only here; rSelectPage keeps them.
		InitBookMark(data);
		setActivityId(data.id);
		setRuleContent(data.rule);
		setActivityName(data.name);
        setDate(data.left_time, data.start_time, data.end_time);
		Filter(data.type,data.items,data.packs);
		this.CurrentType = data.type;
		ResetTitle();
	}
	
	public void rSelectPage(Proto.Proto51403702 data)
	{
		setActivityId(data.id);
		setRuleContent(data.rule);
		setActivityName(data.name);
        setDate(data.left_time, data.start_time, data.end_time);
		Filter(data.type,data.items,data.packs);
		this.CurrentType = data.type;
        ResetTitle();
	}
	
	/// <summary>
	/// Passes the new count to every shown item, but only the item whose index and id match is
	/// updated. CurrentType picks the cast, so it has to match the kind of items built.
	/// </summary>
	public void RefreshData(Proto.Proto51403703 data)
	{
		if(!check(data.tag_id))
		{
            for (int i = 0; i < propItemList.Count; i++)
            {
                switch (CurrentType)
                {
                    case 0:
                        RefreshLeftTimes_single(propItemList[i] as PropItem, data.index, data.id, data.left_times);
                        break;
                    case 1:
                        RefreshLeftTimes_multiple(propItemList[i] as PropGiftItem, data.index, data.id, data.left_times);
                        break;
                }
            }
		}
	}

	/// <summary>
	/// Kind of items shown: 0 for single props and 1 for gift packs, taken from the last reply.
	/// </summary>
	private int type = 0;
	
	public int CurrentType
	{
		set
		{
			type = value;
		}
		get
		{
			return type;
		}
	}

    private void ResetTitle()
    {
        // The title sprite follows the type, so type 1 loads "title1" from the propsale atlas.
        string nameTitle = "title" + CurrentType;
        title.Url = UrlManager.ModuleAtlasPath("propsale", nameTitle, "uiatlas");
    }

	/// <summary>
	/// Runs when the countdown reaches zero and ends every shown item, cast by CurrentType.
	/// </summary>
	private void OverTime()
	{
        for (int i = 0; i < propItemList.Count; i++)
        {
            switch (CurrentType)
            {
                case 0:
                    (propItemList[i] as PropItem).OverTime();
                    break;
                case 1:
                    (propItemList[i] as PropGiftItem).OverTime();
                    break;
            }
        }
	}
	
	private void RefreshLeftTimes_single(PropItem obj,int index,long id ,long left_times)//单件
	{
		// Updates obj only when both its index and its id match.
		if(obj.GetIndex() == index && obj.GetId() == id)
		{
			obj.Refresh(left_times);
		}
	}
	
	private void RefreshLeftTimes_multiple(PropGiftItem obj,int index,long id ,long left_times)//多件
	{
		if(obj.GetIndex() == index && obj.GetId() == id)
		{
			obj.Refresh(left_times);
		}
	}

    /// <summary>
    /// Frees the two image backgrounds, clears the static instance, stops the countdown, then
    /// removes the mediator and the propsale and treasure atlases.
    /// </summary>
    public override void destroy()
    {
        if (topBg != null)
        {
            topBg.Unload();
            GameObject.Destroy(topBg.gameObject);
            topBg = null;
        }
        if (bgBoard != null)
        {
            bgBoard.Unload();
            GameObject.Destroy(bgBoard.gameObject);
            bgBoard = null;
        }

        instance = null;

        CancelInvoke("CountDown");
        base.destroy();

        AppFacade.getInstance().RemoveMediator(mediator.MediatorName);



        LoadManager.getInstance().removeResource(UrlManager.ModelPath("propsale", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("treasure", "uiatlas"));
	}
}
