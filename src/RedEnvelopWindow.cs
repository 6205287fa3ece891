/*
 * Builds and drives the red packet window. InitUI lays out the panels, labels, buttons and a paged
 * DragList, then sends sOpenRedEnvelope to ask for data. RedEnvelopeMediator forwards replies to
 * setData, setResultData, setRecordData or StateChange. These edit the shared static
 * RedEnvelopeDataCenter.allRedEnvelope and redraw the list through Refresh or newDataCallBack. The
 * static instance and IsShieldTip fields outlive a window, so the checkbox choice carries over to
 * the next opening. destroy disposes the list, clears instance and unregisters the mediator.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class RedEnvelopWindow : Window
{
    /// <summary>
    /// Created in OnStart and removed by name in destroy, so destroy relies on OnStart having run
    /// first.
    /// </summary>
    private RedEnvelopeMediator mediator;

    private GameObject leftPanel;
    private GameObject rightPanel;
    private SimpleBg baseboard;

    private UIAtlasSimpleBg sp_title;

    private UIAtlasSimpleBg left_bg;
    private UIAtlasSimpleBg right_bg;
    private UIAtlasSimpleBg right_bg1;

    private UISprite base_bg;
    private UISprite title_bg;

    private UILabel lbl_leftcount;
    private UILabel lbl_detail;      //详情
    private UILabel lbl_tips;
    private UILabel lbl_rule;
    private UILabel lbl_charge;
    private UILabel lbl_record;

    private UILabel lbl_name;
    private UILabel lbl_level;
    private UILabel lbl_count;
    private UILabel lbl_operate;

    private CustomInlayButton closeBtn;

    private Button chargeBtn;
    private Button recordBtn;

    /// <summary>
    /// Set in OnStart and reset to null in destroy.
    /// </summary>
    public static RedEnvelopWindow instance;
    private CheckBox isShieldTip;
    /// <summary>
    /// Static, so the choice survives closing the window: InitUI copies it into the checkbox and
    /// Click copies it back.
    /// </summary>
    public static bool IsShieldTip = false;

    /// <summary>
    /// Backing field for leftcount, set from drawed_num in setData and from left_times in
    /// setResultData.
    /// </summary>
    private int _leftcount;

    #region 数据结构
    /// <summary>
    /// Rows handed to DragList.setListData; setData and Refresh clear and refill it each time.
    /// </summary>
    private List<object> list = new List<object>();

    /// <summary>
    /// Scratch buffer holding one extra page in newDataCallBack, emptied after addNewData.
    /// </summary>
    private List<object> list_newdata = new List<object>();

    /// <summary>
    /// Copy of allRedEnvelope given to SortAll in Refresh(1). A copy is needed because SortAll
    /// empties allRedEnvelope before it reads its argument.
    /// </summary>
    private List<ProtoRedPacketInfo> templist = new List<ProtoRedPacketInfo>();
    #endregion

    private DragList DList_RedEnvelope;
    private BoxCollider box_detail;
    private BoxCollider box_rule;
    /// <summary>
    /// Filled in InitUI from the redenvelope_times entry of the config; get_detail formats one line
    /// per element.
    /// </summary>
    private List<object> list_redenvelope_times = new List<object>();

    private Proto50100081 msg = new Proto50100081();
    public RedEnvelopWindow() 
    {
    
    }

    protected override void OnStart()
    {
        instance = this;
        InitUI();
        mediator = new RedEnvelopeMediator(this);
        // Once registered, the mediator receives the r* notifications and calls this window's
        // setters.
        AppFacade.getInstance().RegisterMediator(mediator);
    }

    public void InitUI()
    {
        // The shared window frame and title are hidden because this window draws its own board and
        // title sprite.
        if (mainBaseboard != null) mainBaseboard.gameObject.SetActive(false);
        title.gameObject.SetActive(false);

        setSize(974, 535);

        leftPanel = UICreate.createGameObject(content, 0, 0, 0);
        leftPanel.name = "leftPanel";
        rightPanel = UICreate.createGameObject(content, 0, 0, 0);
        rightPanel.name = "rightPanel";

        baseboard = UICreate.createSimpleBg(imageContain.gameObject, UrlManager.GetImagesPath("vip/vip_board.png"), 507, -290, 0, 0);
        baseboard.name = "baseboard";
        // Depths chain from here. baseboard is -1 and base_bg is 0. left_bg, right_bg and sp_title
        // are 1. right_bg1, title_bg and the buttons are 2. The header labels are 3. Each layer
        // therefore draws over the one it is based on.
        baseboard.depth = -1;

        base_bg = UICreate.createUISprite(content, "defaultBaseboard_vip", 500, -274, null, null, 0);
        base_bg.name = "base_bg";
        base_bg.SetDimensions(950, 480);
        base_bg.depth = baseboard.depth + 1;

        left_bg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("redEnvelope", "left_bg"), 200, -276, 326, 460, 0);
        left_bg.name = "left_bg";
        left_bg.depth = base_bg.depth + 1; 

        right_bg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("redEnvelope", "right_bg"), 668, -286, 590, 436, 0);
        right_bg.name = "right_bg";
        right_bg.depth = base_bg.depth + 1;

        right_bg1 = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("redEnvelope", "bottom_bg"), 668, -304, 574, 380, 0);
        right_bg1.name = "right_bg1";
        right_bg1.depth = right_bg.depth + 1;

        closeBtn = UICreate.createCustomInlayButton(content, "closeBtn", "closebtn_up", "closebtn_press", "", 980, -10, OnCloseClick, "MyUISettings", true);
        closeBtn.name = "closeBtn";
        closeBtn.depth = 0;

        sp_title = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("redEnvelope", "title"), 506, -5, 116, 42, 0);
        sp_title.name = "sp_title";
        sp_title.depth = base_bg.depth + 1;

        title_bg = UICreate.createUISprite(rightPanel, "titleBg6", 662, -90, null, null, 0);
        title_bg.name = "title_bg";
        title_bg.SetDimensions(580, 34);
        title_bg.depth = right_bg.depth + 1;

        chargeBtn = UICreate.createButton(leftPanel, "", 120, -446, 152, 58, 24);
        chargeBtn.name = "chargeBtn";
        chargeBtn.styleName = "Button_yellow";
        chargeBtn.onClick = OnChargeClick;
        chargeBtn.setDepth(base_bg.depth + 2);

        recordBtn = UICreate.createButton(leftPanel, "", 280, -446, 152, 58, 24);
        recordBtn.name = "recordBtn";
        recordBtn.styleName = "Button_yellow";
        recordBtn.onClick = OnRecordClick;
        recordBtn.setDepth(base_bg.depth + 2);

        // Starts from the static IsShieldTip, so the previous choice shows again.
        isShieldTip = UICreate.createCheckBox(rightPanel, LanUtil.getValue(116024), 524, -474);
        isShieldTip.name = "isShieldTip";
        isShieldTip.onClick = Click;
        isShieldTip.Selected = IsShieldTip;

        lbl_name = UICreate.createLabel(rightPanel, LanUtil.getValue(116003), 0, 0, 100, 30, 20);
        lbl_name.name = "lbl_name";
        lbl_name.pivot = UIWidget.Pivot.Center;
        lbl_name.transform.localPosition = new Vector3(450, -90, 0);
        lbl_name.effectStyle = UILabel.Effect.None;
        lbl_name.depth = title_bg.depth + 1;

        lbl_level = UICreate.createLabel(rightPanel, LanUtil.getValue(116004), 0, 0, 100, 30, 20);
        lbl_level.name = "lbl_level";
        lbl_level.pivot = UIWidget.Pivot.Center;
        lbl_level.transform.localPosition = new Vector3(640, -90, 0);
        lbl_level.effectStyle = UILabel.Effect.None;
        lbl_level.depth = title_bg.depth + 1;

        lbl_count = UICreate.createLabel(rightPanel, "", 0, 0, 100, 30, 20);
        lbl_count.name = "lbl_count";
        lbl_count.pivot = UIWidget.Pivot.Center;
        lbl_count.transform.localPosition = new Vector3(780, -90, 0);
        // The bracketed prefix is NGUI color markup applied to this header text.
        lbl_count.text = "[531801]" + LanUtil.getValue(116005);
        lbl_count.effectStyle = UILabel.Effect.None;
        lbl_count.depth = title_bg.depth + 1;

        lbl_operate = UICreate.createLabel(rightPanel, LanUtil.getValue(116006), 0, 0, 100, 30, 20);
        lbl_operate.name = "lbl_operate";
        lbl_operate.pivot = UIWidget.Pivot.Center;
        lbl_operate.transform.localPosition = new Vector3(894, -90, 0);
        lbl_operate.effectStyle = UILabel.Effect.None;
        lbl_operate.depth = title_bg.depth + 1;

        lbl_leftcount = UICreate.createLabel(rightPanel, LanUtil.getValue(116000), 390, -56, 100, 30, 20);
        lbl_leftcount.name = "lbl_leftcount";
        lbl_leftcount.effectStyle = UILabel.Effect.None;
        lbl_leftcount.depth = base_bg.depth + 1;

        lbl_detail = UICreate.createLabel(rightPanel, LanUtil.getValue(116001), 600, -56, 100, 30, 20);
        lbl_detail.name = "lbl_detail";
        lbl_detail.effectStyle = UILabel.Effect.None;
        lbl_detail.depth = base_bg.depth + 1;

        // NGUI sends clicks only to objects with a collider, so the label gets a BoxCollider
        // before OnDetail is attached. The collider is offset from the label origin.
        box_detail = lbl_detail.gameObject.AddComponent<BoxCollider>();
        box_detail.center = new Vector3(326, 0);
        box_detail.size = new Vector3(50, 20);

        UIEventListener.Get(lbl_detail.gameObject).onClick = OnDetail;

        lbl_tips = UICreate.createLabel(leftPanel, LanUtil.getValue(116007), 50, -78, 100, 30, 20);
        lbl_tips.name = "lbl_tips";
        lbl_tips.effectStyle = UILabel.Effect.None;
        lbl_tips.depth = base_bg.depth + 2;

        lbl_rule = UICreate.createLabel(leftPanel, LanUtil.getValue(116008), 50, -130, 100, 30, 20);
        lbl_rule.name = "lbl_rule";
        lbl_rule.effectStyle = UILabel.Effect.None;
        lbl_rule.depth = base_bg.depth + 2;

        // Same collider step as lbl_detail, needed for OnRule to receive clicks.
        box_rule = lbl_rule.gameObject.AddComponent<BoxCollider>();
        box_rule.center = new Vector3(140,-10);
        box_rule.size = new Vector3(80, 20);

        UIEventListener.Get(lbl_rule.gameObject).onClick = OnRule;

        lbl_charge = UICreate.createLabel(chargeBtn.gameObject, LanUtil.getValue(100905), 0, 0, 100, 30, 20);
        lbl_charge.name = "lbl_charge";
        lbl_charge.fontSize = 26;
        lbl_charge.pivot = UIWidget.Pivot.Center;
        lbl_charge.transform.localPosition = Vector3.zero;
        // Depth is set directly rather than chained, so the caption draws above its button at
        // depth 2.
        lbl_charge.depth = 5;

        lbl_record = UICreate.createLabel(recordBtn.gameObject, LanUtil.getValue(116009), 0, 0, 100, 30, 20);
        lbl_record.name = "lbl_record";
        lbl_record.fontSize = 26;
        lbl_record.pivot = UIWidget.Pivot.Center;
        lbl_record.transform.localPosition = Vector3.zero;
        lbl_record.depth = 5;

        // Keeps a repeated InitUI call from building a second list.
        if (DList_RedEnvelope == null)
        {
            DList_RedEnvelope = new DragList(gameObject, new Vector4(248, -140, 580, 322), DragList.Horizontal, "dragList");
            DList_RedEnvelope.setCell<RedPackInfoItem>(46, 560, 1, 20, 242);
            DList_RedEnvelope.setLocation(424, -188, -2);
            DList_RedEnvelope.setBarVisible(false);
            DList_RedEnvelope.depth = getParentDepth() + 1;

            // With paging on, the DragList calls newDataCallBack when it needs the next page.
            DList_RedEnvelope.isNeedToLoadNextData = true;
            DList_RedEnvelope.autoRefreshNextPageCallBack = newDataCallBack;
        }


        // The as cast gives null if the key does not hold a JSON list.
        list_redenvelope_times = JsonUtil.getMiniObject(RedEnvelopeConfig.getConfig(), "redenvelope_times") as List<object>;

        // Asks for the initial data; the mediator hands the rOpenRedEnvelope reply to setData.
        AppFacade.getInstance().SendNotification("sOpenRedEnvelope");
    }

    /// <summary>
    /// Appends the next page only when allRedEnvelope holds it in full. With a page size of 10 and
    /// currentPageNow 1, indices 10 to 19 are added, which needs at least 20 entries. A partial
    /// last page is not appended. Instead, an alert is raised if every entry already has a cell,
    /// and otherwise Refresh(1) reloads the whole list.
    /// </summary>
    private void newDataCallBack()
    {
        int startindex = DList_RedEnvelope.currentPageNow * DList_RedEnvelope._perPageCount;
        int endindex = (DList_RedEnvelope.currentPageNow + 1) * DList_RedEnvelope._perPageCount;

        if (RedEnvelopeDataCenter.allRedEnvelope.Count >= endindex)
        {
            for (int i = startindex; i < endindex; i++)
            {
                list_newdata.Add(RedEnvelopeDataCenter.allRedEnvelope[i]);
            }

            // The page counter moves on only after a full page is copied, so the same page is not
            // added twice.
            DList_RedEnvelope.currentPageNow++;
            DList_RedEnvelope.addNewData(list_newdata);
            list_newdata.RemoveAll(it => true);
        }
        else
        {
            if (DList_RedEnvelope.getTileList.cellList.Count == RedEnvelopeDataCenter.allRedEnvelope.Count)
            {
                OperateAlert.getInstance().show(LanUtil.getValue("100382"));
            }
            else
            {
                Refresh(1);
            }
        }
    }

    /// <summary>
    /// Rebuilds the shared list from the server list in sorted order and shows only its first page;
    /// later pages come through newDataCallBack.
    /// </summary>
    public void setData(Proto50100081 data)
    {
        // The gameObject test uses Unity's overloaded bool, so the label is skipped once its
        // object is destroyed.
        if(lbl_leftcount.gameObject) lbl_leftcount.text = string.Format(LanUtil.getValue(116000), data.drawed_num);

        if (DList_RedEnvelope != null)
        {
            // SortAll reorders data.red_packet_list in place and rebuilds allRedEnvelope from it.
            RedEnvelopeDataCenter.SortAll(data.red_packet_list);
            list.Clear();
            for (int i = 0; i < RedEnvelopeDataCenter.allRedEnvelope.Count && i < DList_RedEnvelope._perPageCount; i++)
            {
                list.Add(RedEnvelopeDataCenter.allRedEnvelope[i]);
            }
            DList_RedEnvelope.setListData(list);
        }

        leftcount = data.drawed_num;
    }

    /// <summary>
    /// A Proto50100084 body updates the remaining count and the status of the packet with the
    /// matching ID, then re-sorts through Refresh(1). A Proto50100082 body is only stored for
    /// RedEnvelopeResultWindow. Bodies of any other type are ignored.
    /// </summary>
    public void setResultData(object data)
    {
        if (data is Proto50100084)
        {
            leftcount = (data as Proto50100084).left_times;
            lbl_leftcount.text = string.Format(LanUtil.getValue(116000),leftcount);

            for (int i = 0; i < RedEnvelopeDataCenter.allRedEnvelope.Count; i++)
            {
                // Every entry with the matching ID is updated; nothing changes if the ID is
                // absent.
                if (RedEnvelopeDataCenter.allRedEnvelope[i].ID == (data as Proto50100084).red_packet_id)
                    RedEnvelopeDataCenter.allRedEnvelope[i].status = (data as Proto50100084).change_status;
            }

            RedEnvelopeResultWindow.data = data;
            // Re-sorting moves a packet whose status is no longer 0 behind the status 0 group.
            Refresh(1);
        }
        else if (data is Proto50100082)
        {
            RedEnvelopeResultWindow.data = data;
        }
    }

    public void setRecordData(Proto50100083 data)
    {
        // Uses the record window's static instance directly, so that window must already be open.
        RedEnvelopeRecordWindow.instance.setData(data);
    }

    #region 状态改变
    /// <summary>
    /// A uses value of 0 adds a new packet and 1 updates an existing one; other values change
    /// nothing.
    /// </summary>
    public void StateChange(Proto80100081 data)
    {
        switch (data.uses)
        {
            case 0:
                InsertRedEnvelope(data);
                break;

            case 1:
                StateOfRedEnvelope(data);
                break;
        }
    }

    /// <summary>
    /// Copies the pushed fields into a new entry at the front. Refresh(0) then redraws without
    /// re-sorting, so the new packet stays on top.
    /// </summary>
    private void InsertRedEnvelope(Proto80100081 data)
    {
        ProtoRedPacketInfo info = new ProtoRedPacketInfo();
        info.count = data.count;
        info.ID = data.ID;
        info.money = data.money;
        info.role_name = data.role_name;
        info.status = data.status;

        RedEnvelopeDataCenter.allRedEnvelope.Insert(0, info);
        Refresh(0);
    }

    /// <summary>
    /// Overwrites status, role_name and money on each entry with the given ID, then re-sorts
    /// through Refresh(1).
    /// </summary>
    private void StateOfRedEnvelope(Proto80100081 data)
    {
        for (int i = 0; i < RedEnvelopeDataCenter.allRedEnvelope.Count; i++)
        {
            if (data.ID == RedEnvelopeDataCenter.allRedEnvelope[i].ID)
            {
                RedEnvelopeDataCenter.allRedEnvelope[i].status = data.status;
                RedEnvelopeDataCenter.allRedEnvelope[i].role_name = data.role_name;
                RedEnvelopeDataCenter.allRedEnvelope[i].money = data.money;
            }
        }

        Refresh(1);
    }
    #endregion

    /// <summary>
    /// State 0 keeps the current order and trims the tail, while state 1 re-sorts through SortAll.
    /// Either way the whole list, not one page, goes to the DragList. Any other state value sends
    /// it an empty list.
    /// </summary>
    private void Refresh(int state)
    {
        list.RemoveAll(it => true);

        switch (state)
        {
            case 0:
                // Cap of 20. With 21 or more entries, the last one is removed only if its status
                // is not 0, and a single call removes at most one entry.
                if (RedEnvelopeDataCenter.allRedEnvelope.Count > 20)
                    if(RedEnvelopeDataCenter.allRedEnvelope[RedEnvelopeDataCenter.allRedEnvelope.Count - 1].status != 0)
                         RedEnvelopeDataCenter.allRedEnvelope.RemoveAt(RedEnvelopeDataCenter.allRedEnvelope.Count - 1);

                for (int i = 0; i < RedEnvelopeDataCenter.allRedEnvelope.Count; i++)
                {
                    list.Add(RedEnvelopeDataCenter.allRedEnvelope[i]);
                }
                break;

            case 1:
                // The copy is needed because SortAll empties allRedEnvelope before reading its
                // argument; passing allRedEnvelope itself would sort an empty list.
                for (int i = 0; i < RedEnvelopeDataCenter.allRedEnvelope.Count; i++)
                {
                    templist.Add(RedEnvelopeDataCenter.allRedEnvelope[i]);
                }

                RedEnvelopeDataCenter.SortAll(templist);

                for (int i = 0; i < RedEnvelopeDataCenter.allRedEnvelope.Count; i++)
                {
                    list.Add(RedEnvelopeDataCenter.allRedEnvelope[i]);
                }

            
                // Emptied so the next Refresh(1) does not append to stale entries and duplicate
                // them.
                templist.RemoveAll(it => true);
                break;
        }
        DList_RedEnvelope.setListData(list);

        // When the list fits in one page, for example 8 entries with a page size of 10, the scroll
        // panel springs to local position (1,1,0) with strength 46. At 11 entries it stays where
        // it is.
        if(!(list.Count > DList_RedEnvelope._perPageCount))
           SpringPanel.Begin(DList_RedEnvelope.uiPanel.gameObject, new Vector3(1, 1, 0), 46);
    }

    private void Click(GameObject go)
    {
        // Keeps the static copy in step so the next window opens with the same choice.
        IsShieldTip = isShieldTip.Selected;
    }

    public int leftcount
    {
        get { return _leftcount; }
        set { _leftcount = value; }
    }

    #region 关闭窗口
    private void OnCloseClick(GameObject go)
    {
        // The body is sent as a boxed bool because RedEnvelopeCommand unboxes it with a bool cast
        // for sCloseRedEnvelope.
        AppFacade.getInstance().SendNotification("sCloseRedEnvelope", isShieldTip.Selected);
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("RedEnvelope", 0, 2));
    }

    #endregion

    public void OnDetail(GameObject go)
    {
        // The tip text is rebuilt from the config on every click.
        TipsPanel.getInstance().ShowWindow(get_detail(), "", 260, 330, 18, 0, 0, true);
    }

    private void OnRecordClick(GameObject go)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("RedEnvelopeRecord", 0, 0));
    }

    private void OnRule(GameObject go)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("RedEnvelopeRule", 0, 0));
    }

    /// <summary>
    /// Joins one formatted line per config entry, passing the index and value to text 116010. Lines
    /// are separated by newlines with none after the last, so two entries give line0\nline1. The
    /// string starts as null, which += treats as empty, so an empty list returns null.
    /// </summary>
    private string get_detail()
    { 
        string detail = null;

        for (int i = 0; i < list_redenvelope_times.Count; i++)
        {
            detail += string.Format(LanUtil.getValue(116010), i, list_redenvelope_times[i]);

            if (i < list_redenvelope_times.Count - 1) detail += "\n";
        }

        return detail;
    }

    #region 充值功能
    private void OnChargeClick(GameObject go)
    {
        // PayWindow opens only while MainWinUtil.isOpenCharge is set; otherwise text 102219 is
        // shown as an alert.
        if (MainWinUtil.isOpenCharge)
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow", 0, 0));
        }
        else
        {
            OperateAlert.getInstance().show(LanUtil.getValue(102219));
        }
    }
    #endregion

    /// <summary>
    /// Releases the baseboard texture and the DragList before base.destroy, clears the static
    /// instance, and unregisters the mediator by its name.
    /// </summary>
    public override void destroy()
    {
        if (baseboard != null)
        {
            baseboard.Unload();
            Destroy(baseboard.gameObject);
            baseboard = null;
        }

        if (DList_RedEnvelope != null)
        {
            DList_RedEnvelope.dispose();
            DList_RedEnvelope = null;
        }

        instance = null;
        base.destroy();
        AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
    }
}
