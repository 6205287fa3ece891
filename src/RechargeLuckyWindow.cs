/*
 * Builds and runs a recharge lottery popup. Startup lays out the labels, bars, buttons and a
 * vertical award list, registers a mediator and requests activity data with the
 * "sRechargeLuckyInfo" notification. setData takes the activity message and fills the text,
 * progress bar and award list, then starts a once-per-second countDown. When the remaining time
 * reaches zero, countDown either requests the data again or closes the window, depending on
 * awardsStatus. destroy stops the timer, releases the backgrounds and atlas, and removes the
 * mediator.
 */
using UnityEngine;
using System.Collections;
using Proto;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// 充值抽奖
/// </summary>
public class RechargeLuckyWindow : Window {

    // 倒计时
    private UILabel lblCountDown;
    /// <summary>
    /// Filled only in destroy, so that the atlas backgrounds are cleaned in one loop and the list
    /// is cleared afterwards.
    /// </summary>
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    // 未领取或未充值奖励数量
    private UILabel lblPrizeCount;
    // 当前幸运值
    private UILabel lblSelfLucky;
    // 充值幸运值
    private UILabel lblChargeLucky;
    // 进度条进度
    private UILabel lblProgress;
    // 进度条提示
    private UILabel lblTips;
    // 活动时间
    private UILabel lblActivityTime;
    // 幸运规则
    private UILabel lblActivityRule;
    // 充值
    private UILabel lblCharge;
    // 标题
    private UIAtlasSimpleBg title;
    // 宝箱背景
    private UISprite chestBg;
    // 宝箱文字背景
    private UIAtlasSimpleBg chestTitleBg;
    // 进度条背景阴影
    private UIAtlasSimpleBg progressBg;
    // 进度条背景
    private UIAtlasSimpleBg progressBar;
    // 进度条背景光
    private UIAtlasSimpleBg progressBarLight;
    // 按钮
    private CustomInlayButton btnCharge;
    // 幸运值商城按钮
    private Button btnPoint;
    // 最终奖励列表
    private DragList finalAwards;
    private List<ToolImage> imageList = new List<ToolImage>();
    private SimpleBg allBg;
    // 倒计时时间
    private int awardsTick;
    // 进度条进度
    private float progress;
    /// <summary>
    /// Copied from the message in setData. Above zero, the charge button claims the prize and the
    /// countdown uses a different prefix. When the time runs out, 0 and 1 decide what countDown
    /// does.
    /// </summary>
    private int awardsStatus;

    protected override void OnStart()
    {
        // Builds the widgets first, so they exist before any activity data has to be shown.
        initUI();
        //创建中介者
        AppFacade.getInstance().RegisterMediator(new RechargeLuckyMediator(this));
        titleBar.gameObject.SetActive(false);
        moduleName = null;
    }

    protected override void OnLaterStart() {
        base.OnLaterStart();
        // Moves the close button to fit the custom 974x535 layout set in initUI.
        x_close.transform.localPosition = new Vector3(926, -230);
    }

    private void initUI()
    {
        setSize(974, 535);
        // The null check stops a repeated initUI from stacking a second background. destroy resets
        // allBg to null after unloading it. Depth -1 keeps it behind every other widget.
        if (allBg == null)
        {
            allBg = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("others/rechargeLuckyBg.png"), 440, -h / 2, 0, 0);
            allBg.depth = -1;
        }
        //倒计时
        lblCountDown = UICreate.createLabel(content, "", 642, -186, 100, 30, 20);
        lblCountDown.name = "lblCountDown";
        lblCountDown.pivot = UIWidget.Pivot.Center;
        // Set again after the pivot change so the label's centre, not its corner, sits at (642,
        // -186).
        lblCountDown.transform.localPosition = new Vector3(642, -186);
        lblCountDown.color = new Color32(236, 220, 38, 255);
        lblCountDown.effectColor = new Color32(111, 76, 31, 255);
        lblCountDown.effectStyle = UILabel.Effect.Outline;

        title = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("rechargeLucky", "title", "uiatlas"), 618, -120, 1, 1);
        //宝箱背景
        chestBg = UICreate.createUISprite(content, "defaultBaseboard2", 638, -240);
        chestBg.name = "chestBg";
        chestBg.SetDimensions(513,148);

        // Parented to the countdown label at offset 0,0, so the strip stays centred behind the
        // countdown text. Depth 1 sets its draw order.
        chestTitleBg = UICreate.createUIAtlasSimpleBg(lblCountDown.gameObject, UrlManager.ModuleAtlasPath("rechargeLucky", "titleBg", "uiatlas"), 0, 0, 558, 31);
        chestTitleBg.setDepth(1);
        // 未领取或未充值数量
        lblPrizeCount = UICreate.createLabel(content, "", 489, -240, 100, 30, 20);
        lblPrizeCount.name = "lblPrizeCount";
        lblPrizeCount.color = new Color32(255, 198, 77, 255);
        lblPrizeCount.effectColor = new Color32(77, 55, 27, 255);
        lblPrizeCount.effectStyle = UILabel.Effect.Outline;
        // 未充值幸运值
        lblSelfLucky = UICreate.createLabel(content, "", 723, -214, 100, 30, 20);
        lblSelfLucky.name = "lblSelfLucky";
        lblSelfLucky.color = new Color32(243, 237, 210, 255);
        lblSelfLucky.effectStyle = UILabel.Effect.Outline;
        lblSelfLucky.effectColor = new Color32(86, 65, 43, 255);

        // 去充值
        btnCharge = UICreate.createCustomInlayButton(content, "btnCharge", "button_light", "button_light", "button_light", 777, -256, onChargeClick, "rechargeLucky", false);
        btnCharge.width = 134;
        btnCharge.height = 57;
        btnCharge.setDepth(2);
        // A child of the button so it moves with it. Its depth is one above the button so the text
        // draws on top.
        lblCharge = UICreate.createLabel(btnCharge.gameObject, "", 0, 0, 100, 30, 20);
        lblCharge.pivot = UIWidget.Pivot.Center;
        lblCharge.transform.localPosition = new Vector3(0,0);
        lblCharge.fontSize = 22;
        lblCharge.effectStyle = UILabel.Effect.None;
        lblCharge.depth = btnCharge.depth+1;

        UILabel lblPrizeChest = UICreate.createLabel(content, LanUtil.getValue(111902), 346, -345, 100, 30, 20);
        lblPrizeChest.name = "lblPrizeProgress";
        lblPrizeChest.color = new Color32(255, 198, 77, 255);
        lblPrizeChest.effectColor = new Color32(77, 55, 27, 255);
        lblPrizeChest.effectStyle = UILabel.Effect.Outline;
        // 进度条背景阴影
        progressBg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("rechargeLucky", "progress1", "uiatlas"), 568, -345, 244, 24);
        // 进度条背景
        progressBar = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("rechargeLucky", "progress2", "uiatlas"), 568, -344, 242, 20);
        // Filled mode makes fillAmount a 0 to 1 horizontal fraction. It starts empty until setData
        // supplies the progress.
        progressBar.type = UISprite.Type.Filled;
        progressBar.fillAmount = 0;
        progressBar.fillDirection = UISprite.FillDirection.Horizontal;
        // 进度条进度
        lblProgress = UICreate.createLabel(progressBar.gameObject, "", 0, 0, 100, 30, 20);
        lblProgress.name = "lblProgress";
        lblProgress.fontSize = 18;
        lblProgress.pivot = UIWidget.Pivot.Center;
        lblProgress.effectStyle = UILabel.Effect.None;
        // 幸运积分商城
        btnPoint = UICreate.createButton(content, LanUtil.getValue(111903), 818, -348, 150, 60, 24);
        btnPoint.effectStyle(UILabel.Effect.None, Color.white);
        btnPoint.styleName = "Button_yellow";
        btnPoint.onClick = onLuckyPointClick;
        // 进度条提示
        lblTips = UICreate.createLabel(content, LanUtil.getValue(111904), 346, -373, 100, 30, 20);
        lblTips.name = "lblTips";
        lblTips.fontSize = 18;
        lblTips.color = new Color32(12, 255, 0, 255);
        lblTips.effectColor = new Color32(74, 79, 18, 255);
        lblTips.effectStyle = UILabel.Effect.Outline;
        // 幸运规则
        lblActivityTime = UICreate.createLabel(content, "", 345, -405, 100, 30, 20);
        lblActivityTime.name = "lblActivityTime";
        lblActivityTime.color = new Color32(241, 236, 209, 255);
        lblActivityTime.effectColor = new Color32(40, 66, 112, 255);
        lblActivityTime.effectStyle = UILabel.Effect.Outline;
        lblActivityRule = UICreate.createLabel(content, "", 345, -420, 100, 30, 20);
        lblActivityRule.name = "lblActivityRule";
        // ShrinkContent scales long rule text down to fit the 550x96 box. The TopLeft pivot and
        // the repeated position make the text grow down and right from (345, -420).
        lblActivityRule.overflowMethod = UILabel.Overflow.ShrinkContent;
        lblActivityRule.SetDimensions(550, 96);
        lblActivityRule.pivot = UIWidget.Pivot.TopLeft;
        lblActivityRule.transform.localPosition = new Vector3(345, -420);
        lblActivityRule.color = new Color32(241, 236, 209, 255);
        lblActivityRule.effectColor = new Color32(40, 66, 112, 255);
        lblActivityRule.effectStyle = UILabel.Effect.Outline;

        finalAwards = new DragList(gameObject, new Vector4(60, 0, 130, 84), DragList.Vertical, "dragList");
        finalAwards.setCell<SpanRankListItem>(90, 90, 1, 1, 38);
        finalAwards.setLocation(395, -300, 0);
        finalAwards.isHorizontalPage = false;
        finalAwards.setBarVisible(false);
        // Takes a fresh depth from PopupUtil so the scrolling award cells draw at their own layer.
        finalAwards.depth = PopupUtil.getNewDepth();
        finalAwards.autoShowAndHideEffect();
        // Sent last so the data request goes out only after every widget setData touches has been
        // created.
        AppFacade.getInstance().SendNotification("sRechargeLuckyInfo");
    }


    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="gameObject"></param>
    private void OnCloseClick(GameObject gameObject)
    {
        // Sends the same menuOpen parameters that countDown uses when the activity ends.
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("RechargeLucky", 0, 2));
    }

    /// <summary>
    /// 充值单击事件
    /// </summary>
    /// <param name="go"></param>
    private void onChargeClick(GameObject go)
    {
        // awardsStatus comes from the latest setData, and the button text switches to match. The
        // panel instance is fetched before the prize request, and setPrizeInfo later fills that
        // panel.
        if (awardsStatus > 0)
        {
            RechargeLuckyRankPanel.getInstance();
            AppFacade.getInstance().SendNotification("sRechargeLuckyPrize");
        }
        else
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow", 0, 0));
        }
    }

    /// <summary>
    /// 打开幸运积分商城
    /// </summary>
    /// <param name="go"></param>
    private void onLuckyPointClick(GameObject go)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("LuckyShop", 0, 0));
    }

    /// <summary>
    /// 设置活动信息
    /// </summary>
    /// <param name="msg"></param>
    internal void setData(Proto50100043 msg)
    {
        // Stops any running timer, so repeated setData calls never leave several repeating
        // countDown invocations active.
        CancelInvoke("countDown");
        string starTime=TimeTransform.getInstance().transSeconds13(msg.start_tick);
        string stopTime = TimeTransform.getInstance().transSeconds13(msg.stop_tick);
        string content = msg.content;
        // Must be assigned before setTime below, because setTime picks its prefix from
        // awardsStatus.
        awardsStatus = msg.awards_status;

        lblPrizeCount.text = string.Format(LanUtil.getValue(111905), msg.count);
        lblSelfLucky.text = string.Format(LanUtil.getValue(111906), msg.self_lucky);
        // Clamps the ratio to at most 1. For example, lucky 150 with total 100 gives 1.5, which
        // becomes 1. Lucky 40 with total 100 gives 0.4.
        progress = (float)msg.lucky / (float)msg.total_lucky > 1 ? 1 : (float)msg.lucky / (float)msg.total_lucky;
        setTime(msg.awards_tick);

        progressBar.fillAmount = progress;
        if (awardsStatus > 0) lblCharge.text = LanUtil.getValue(111909);
        else lblCharge.text = LanUtil.getValue(111901);
        // Once the bar is full the text caps at the total. For example, 150 of 100 shows "100/100"
        // and not "150/100".
        lblProgress.text = progress >= 1 ? msg.total_lucky + "/" + msg.total_lucky : msg.lucky + "/" + msg.total_lucky;
        lblActivityTime.text = string.Format(LanUtil.getValue(111907), starTime, stopTime);
        lblActivityRule.text = string.Format(LanUtil.getValue(111908), msg.content);
        // With an empty award list the drag list keeps whatever data it showed before.
        if (msg.awards.Count > 0)
        {
            List<object> list = new List<object>();
            for (int i = 0; i < msg.awards.Count; i++)
            {
                ProtoItem awards = msg.awards[i];
                ToolVO vo = new ToolVO();
                vo.id = awards.id.ToString();
                // PackVo returns a new object, so index, counts and bind are set after it, on the
                // returned value.
                vo = MoreUtil.PackVo(vo.id);
                vo.index = awards.index;
                vo.counts = awards.amount;
                vo.bind = awards.bind;
                list.Add(vo);
            }
            finalAwards.setListData(list);
        }
        // Zero delay runs countDown at once and then every second.
        InvokeRepeating("countDown", 0, 1);
    }

    public void setTime(int _awardsTick)
    {
        // Ignores zero or negative ticks, so both awardsTick and the displayed text keep their
        // previous values.
        if (_awardsTick > 0)
        {
            awardsTick= _awardsTick;
            string tip = awardsStatus > 0? LanUtil.getValue(111912) : LanUtil.getValue(111900);
            lblCountDown.text = tip + TimeTransform.getInstance().transSeconds1(awardsTick, true);
        }
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    private void countDown()
    {
        // Shows the current value, then decrements. Starting at 3, it shows 3, 2 and 1, then
        // awardsTick reaches 0 and the next call takes a branch below.
        if (awardsTick > 0)
        {
            setTime(awardsTick);
            awardsTick--;
        }
        else if (awardsStatus == 0)
        {
            // With status 0 and no time left, this requests fresh data every second until setData
            // arrives and restarts the timer.
            AppFacade.getInstance().SendNotification("sRechargeLuckyInfo");
        }
        else if (awardsStatus == 1)
        {
            // Status 1 and no time left sends the same close notification as the close handler and
            // shows an alert. No repeat is cancelled here, so this runs again on each later tick
            // while the window remains.
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("RechargeLucky", 0, 2));
            OperateAlert.getInstance().show(LanUtil.getValue(111913));
        }
        // Checked on every tick, separately from the branches above. If status 1 has expired and
        // this flag is false, the close and alert happen twice in one tick.
        if (!RechargeLuckyUtil.showRechargeLucky)
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("RechargeLucky", 0, 2));
            OperateAlert.getInstance().show(LanUtil.getValue(111913));
        }
    }

    public void setPrizeInfo(Hashtable data)
    {
        // Passes the prize data straight to the shared rank panel instance.
        RechargeLuckyRankPanel.getInstance().showWindow(data);
    }

    public override void destroy()
    {
        // Stops the repeating timer before the widgets it writes to are torn down.
        CancelInvoke("countDown");
        if (allBg != null)
        {
            allBg.Unload();
            allBg = null;
        }
        // Entries that were never created stay null and are skipped by the loop below.
        cleanList.Add(title);
        cleanList.Add(chestTitleBg);
        cleanList.Add(progressBg);
        cleanList.Add(progressBar);
        cleanList.Add(progressBarLight);
        for (int i = 0; i < cleanList.Count; i++)
        {
            if (cleanList[i] != null) cleanList[i].Clean();
        }
        cleanList.Clear();

        // Releases the module atlas and removes the mediator registered in OnStart, before the
        // base teardown.
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("rechargeLucky", "uiatlas"));
        AppFacade.getInstance().RemoveMediator("RechargeLuckyMediator");
        base.destroy();
    }
}
