/*
 * Shows the cross-server ranking board: the activity time span with two countdowns, five ranking
 * rows, a paging bar, a rules link and a recharge button. On start it builds the widgets,
 * registers its mediator and asks for the activity info and page 0. The replies come back through
 * setActData, which stores the activity and starts a countdown timer, and through setPage, which
 * fills the rows. Page buttons only send a new page request; currPage and maxPage are overwritten
 * from each reply, which then updates the page label and greys the buttons. destroy stops the
 * timer and removes the mediator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class SpanRankWindow : Window
{
    /// <summary>
    /// Row count for one page; the proxy sets its request size of 5 separately, so the two must
    /// stay equal.
    /// </summary>
    public const int NUM_PER_PAGE = 5;

    private CustomInlayButton closeBtn;

    private UILabel lblTime;
    private UILabel lblTitle;
    private UILabel lblRecharge;
    private UILabel lblRanking;
    private UILabel lblPage;
    private UILabel lblRule;
    private AtlasButton btnFirstPage;
    private AtlasButton btnPrePage;
    private AtlasButton btnNextPage;
    private AtlasButton btnLastPage;
    private CustomInlayButton btnRecharge;

    private SimpleBg bg_title;
    private SimpleBg base_bg;

    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    private List<SpanRankListCell> cellList = new List<SpanRankListCell>();

    /// <summary>
    /// Zero-based; the page label shows it plus one.
    /// </summary>
    private int currPage = 0;
    private int maxPage;
    private int dayLeft = 0;
    /// <summary>
    /// Set by setActData and used for the time text, the rule tip and each row; it stays null until
    /// that reply arrives.
    /// </summary>
    private ProtoTravelAct info;
    /// <summary>
    /// Seconds until the activity stops, lowered by one on each timer call.
    /// </summary>
    private int leftTime;

    protected override void OnStart()
    {
        initUI();
        AppFacade.getInstance().RegisterMediator(new SpanRankMediator(this));
        AppFacade.getInstance().SendNotification("sSpanActivityInfo");
        AppFacade.getInstance().SendNotification("sSpanRankInfo", currPage);
        setSize(1058, 618);
    }

    private void initUI()
    {
        mask.gameObject.SetActive(false);
        scroll.gameObject.SetActive(false);
        
        closeBtn = UICreate.createCustomInlayButton(content, "closeBtn", "closebtn_up", "closebtn_press", "", 1050, 30
                                                    , new UIEventListener.VoidDelegate(OnCloseClick), "MyUISettings", true);
        closeBtn.setDepth(10);
        UIAtlasSimpleBg title_bg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("spanRank", "title", "uiatlas"), 536, 39);
        title_bg.depth = 1;
        cleanList.Add(title_bg);

        base_bg = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("vip/SpanRank_board.png"), 524, -254, 1080, 642, 0);
        base_bg.depth = -2;

        bg_title = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("vip/SpanRank_bg.png"), 527, -20, 1040, 70, 0);
        UIAtlasSimpleBg bg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("spanRank", "title_bg", "uiatlas"), 526, -86, 1000, 33);
        bg.depth = 1;
        cleanList.Add(bg);

        UIAtlasSimpleBg page_bg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("spanRank", "page_bg", "uiatlas"), 559, -543);
        cleanList.Add(page_bg);

        //分割线
        for (int i = 0; i < 4; i++)
		{
            // The lines sit at y -188, -271, -354 and -437, each 45 below one of the first four
            // row positions set at the end of this method, so they separate the five rows.
            UIAtlasSimpleBg cut_off_line = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("spanRank", "cutoff_line", "uiatlas"), 520, (int)(-188 - 83 * i), 1000, 4);
            cut_off_line.depth = 2;
            cleanList.Add(cut_off_line);
		}

        UIAtlasSimpleBg red_bg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("spanRank", "bg_red", "uiatlas"), 527, -294);
        red_bg.SetDimensions(1032, 464);
        cleanList.Add(red_bg);

        lblTime = UICreate.createLabel(content, "", 25, -25, 100, 30);
        lblTime.effectStyle = UILabel.Effect.None;
        lblTime.depth = 1;
        lblTime.name = "lblTime";
        lblTime.spacingY = 10;

        lblTitle = UICreate.createLabel(content, LanUtil.getValue(111403), 49, -86);
        lblTitle.effectStyle = UILabel.Effect.None;
        lblTitle.depth = 2;
        lblTitle.name = "lblTitle";
    
        lblRecharge = UICreate.createLabel(content, "", 36, -545);
        lblRecharge.fontSize = 20;
        lblRecharge.effectStyle = UILabel.Effect.None;
        lblRecharge.color = Color.white;
        lblRecharge.name = "lblRecharge";

        lblRanking = UICreate.createLabel(content, "", 255, -545);
        lblRanking.fontSize = 20;
        lblRanking.effectStyle = UILabel.Effect.None;
        lblRanking.color = Color.white;
        lblRanking.name = "lblRanking";

        lblPage = UICreate.createLabel(content, "", 534, -545);
        lblPage.fontSize = 24;
        lblPage.effectStyle = UILabel.Effect.None;
        lblPage.depth = 1;
        lblPage.name = "lblPage";
        lblPage.overflowMethod = UILabel.Overflow.ShrinkContent;
        lblPage.SetDimensions(51, 24);
        lblPage.alignment = NGUIText.Alignment.Center;

        lblRule = UICreate.CreateUnderlineLabel(content, LanUtil.getValue(111406), 885, -545);
        lblRule.fontSize = 24;
        lblRule.effectStyle = UILabel.Effect.None;
        lblRule.color = Color.white;
        lblRule.name = "lblRule";
        BoxCollider box_rule = lblRule.gameObject.AddComponent<BoxCollider>();
        // The collider matches the label size; centring it at half the width spans it from the
        // label's origin to its right edge, so clicks on the text open the rule tip.
        box_rule.size = new Vector3(lblRule.width, lblRule.height);
        box_rule.center = new Vector3(lblRule.width / 2, 0);
        UIEventListener.Get(box_rule.gameObject).onClick = showRule;

        btnFirstPage = UICreate.createAtlasBtn(content, UrlManager.ModuleAtlasPath("spanRank", "first_page", "uiatlas"), "", 420, -544, 37, 28);
        btnFirstPage.onClick = onBtnClick;
        btnFirstPage.name = "btnFirstPage";

        btnPrePage = UICreate.createAtlasBtn(content, UrlManager.ModuleAtlasPath("spanRank", "pre_page", "uiatlas"), "", 488, -544, 26, 28);
        btnPrePage.onClick = onBtnClick;
        btnPrePage.name = "btnPrePage";

        
        btnNextPage = UICreate.createAtlasBtn(content, UrlManager.ModuleAtlasPath("spanRank", "next_page", "uiatlas"), "", 628, -544, 26, 28);
        btnNextPage.onClick = onBtnClick;
        btnNextPage.name = "btnNextPage";

        btnLastPage = UICreate.createAtlasBtn(content, UrlManager.ModuleAtlasPath("spanRank", "last_page", "uiatlas"), "", 695, -544, 38, 30);
        btnLastPage.onClick = onBtnClick;
        btnLastPage.name = "btnLastPage";

        btnRecharge = UICreate.createCustomInlayButton(content, "btnRecharge", "chargeBtn", "btn_select", "btn_enabled", 910, -20, onBtnClick, "firstCharge");
        btnRecharge.fontSize = 24;
        btnRecharge.setText(LanUtil.getValue(100905), true);
        btnRecharge.setTextlabelColor(Color.white);
        btnRecharge.setTextlabelPosition(Vector3.zero);
        btnRecharge.setDepth(1);

        for (int i = 0; i < NUM_PER_PAGE; i++)
        {
            // Rows are 83 apart starting at y -143: -143, -226, -309, -392 and -475.
            SpanRankListCell cell = UICreate.create<SpanRankListCell>(content, 60, -143 - 83 * i, 0);
            cell.name = "SpanRankListCell_"+i;
            cellList.Add(cell);
        }
    }

    private void showRule(GameObject go)
    {
        int depth = PopupUtil.getNewDepth();
        // Shows the description stored by setActData; info is null until that reply has arrived.
        TipsPanel.getInstance().ShowWindow(info.desc, "");
    }

    private void onBtnClick(GameObject go)
    {
        string name = go.name;
        switch (name)
        {
            case "btnFirstPage":
                currPage = 0;
                AppFacade.getInstance().SendNotification("sSpanRankInfo", currPage);
                break;
            case "btnPrePage":
                // The request goes out before currPage changes; setPage later replaces currPage
                // with the reply's pre_page, so this local change only holds until the reply
                // arrives.
                AppFacade.getInstance().SendNotification("sSpanRankInfo", currPage - 1);
                if (currPage > 0)
                    currPage -= 1;
                break;
            case "btnNextPage":
                AppFacade.getInstance().SendNotification("sSpanRankInfo", currPage + 1);
                if (currPage < maxPage)
                    currPage += 1;
                break;
            case "btnLastPage":
                // maxPage is a page count, so the last zero-based page is maxPage - 1; for
                // example, 4 pages gives page 3.
                currPage = maxPage - 1;
                AppFacade.getInstance().SendNotification("sSpanRankInfo", currPage);
                break;
            case "btnRecharge":
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow", 0, 0, null));
                break;
            default:
                break;
        }
    }

    internal void setPage(Proto50100041 msg)
    {
        // Both values come from the server, so the window's page state follows the last reply.
        // Example: total_page 3 and pre_page 2 give "3/3", and setBtnGray greys the next and last
        // buttons.
        maxPage = msg.total_page;
        currPage = msg.pre_page;
        lblPage.text = (currPage + 1) + "/" + maxPage;
        setBtnGray();

        lblRecharge.text = LanUtil.getValue(111404) + msg.self.value;
        // A rank of 0 is shown as a text from the language table instead of a number.
        lblRanking.text = LanUtil.getValue(111405) + (msg.self.rank != 0 ? msg.self.rank.ToString() : LanUtil.getValue(111408));
        // Rows beyond the reply's entries are hidden, so a short last page shows fewer rows.
        for (int i = 0; i < cellList.Count; i++)
        {
            if (i < msg.rank_info.Count)
            {
                // Each row receives the activity info stored by setActData; until that reply has
                // run, it passes null.
                cellList[i].setData(msg.rank_info[i], info); 
                cellList[i].gameObject.SetActive(true);
            }
            else
                cellList[i].gameObject.SetActive(false);
        }
    }

    internal void setActData(Proto50100042 msg)
    {
        info = msg.info;
        // Both ticks are in seconds; for example, stop_tick 1000 and tick 400 leave 600.
        leftTime = (int)(info.stop_tick - msg.tick);
        // This takes the seconds until tick reaches the next whole multiple of a day, then shifts
        // the value by 16 hours modulo a day. Example: tick % 86400 = 0 gives 86400, then (86400 +
        // 57600) % 86400 = 57600. tick % 86400 = 10000 gives 76400, then 47600.
        dayLeft = 3600 * 24 - (int)(msg.tick % (3600 * 24));
        dayLeft = (dayLeft + 3600 * 16) % (3600 * 24);
        setleftTick();
    }
    void setleftTick()
    {
        string left = leftTime > 0 ? "[ff0000]" + TimeTransform.getInstance().transSeconds11(leftTime) + "[-]" : "[ff0000]活动已结束[-]";
        string dayleft = leftTime > 0 ? "[00ff00]" + TimeTransform.getInstance().transSeconds13( dayLeft + 3600 * 16, "HH时mm分ss秒") : "[ff0000]活动已结束";
        // When the activity stops before dayLeft runs out, the next-reward countdown is replaced
        // by the no-reward text.
        if (leftTime < dayLeft)
            dayleft = "[ff0000]无下次奖励";
        lblTime.text = LanUtil.getValue(111400) + "[00ff00]" + TimeTransform.getInstance().transSeconds13(info.start_tick, "MM月dd日HH:mm") +
            "-" + TimeTransform.getInstance().transSeconds13(info.stop_tick, "MM月dd日HH:mm") + "[-]    " + LanUtil.getValue(111401) + dayleft + "[-]\n" + LanUtil.getValue(111402) + left;
        // Both counters drop by one per call, which keeps them in step with the time since the
        // reply.
        dayLeft--;
        leftTime--;
        // Each call registers itself again, so removing first keeps a single registration; the
        // timer is dropped once leftTime falls below zero.
        FrameTimerManager.getInstance("default").remove(setleftTick);
        FrameTimerManager.getInstance("default").add(30, int.MaxValue, setleftTick);
        if (leftTime < 0)
            FrameTimerManager.getInstance("default").remove(setleftTick);
    }

    private void setBtnGray()
    {
        // With maxPage 0 and currPage 0, every condition is true and all four buttons grey.
        btnFirstPage.SetBtnGray(currPage <= 0);
        btnPrePage.SetBtnGray(currPage <= 0);
        btnNextPage.SetBtnGray(currPage >= maxPage - 1);
        btnLastPage.SetBtnGray(currPage >= maxPage - 1);
    }

    private void OnCloseClick(GameObject go)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("SpanRank", 0, 2, null));
    }

    public override void destroy()
    {
        // The timer holds a delegate to this window, so it is removed before the window is torn
        // down.
        FrameTimerManager.getInstance("default").remove(setleftTick);
        AppFacade.getInstance().RemoveMediator("SpanRankMediator");

        base.destroy();
        // A static shared by the row class, reset after the base teardown.
        SpanRankListCell.dragListDepth = -1;
    }
}
