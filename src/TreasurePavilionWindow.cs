/*
 * Builds and drives a treasure pavilion panel. On the left it has up to six display icons, a
 * reward package icon and a purchase record; on the right it has a 3x3 grid of TreasureItem cells
 * with refresh, one-key refresh and purchase buttons. OnStart registers a TreasureGeMediator and
 * sends "sGetTreasureInfo", and OnLaterStart builds the widgets. The public methods initData,
 * updateSetData, updateBuyInfo and setRefurbishInfo then take protocol messages and rewrite
 * labels, icons and glow effects. Requests go out as facade notifications, and canClick blocks
 * further refresh requests from the moment one is sent until updateSetData runs.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class TreasurePavilionWindow : Window
{
    /// <summary>
    /// Static handle set in OnStart and cleared in destroy, so it is null whenever no window is
    /// open.
    /// </summary>
    public static TreasurePavilionWindow instance;

    private CustomInlayButton closeBtn;

    private UISprite leftBg1;
    private UISprite leftBg3;
    private UISprite downBG;
    private UISprite icon_gold;
    private UIAtlasSimpleBg title;
    private UIAtlasSimpleBg rightBg;
    //裝備title
    private UIAtlasSimpleBg btn_board1;

    private SimpleBg base_board;

    private UILabel frequencyLabel1;
    private UILabel frequencyLabel2;
    private UILabel frequencyLabel3;
    private UILabel lbl_record;
    private UILabel lbl_rule;
    private UILabel lbl_refresh_time;
    private UILabel lbl_activity_time;
    private UILabel lbl_refresh_once;
    private UILabel lbl_once_cost;
    private UILabel lbl_capital;
    private GameObject leftUp;

    private ToolVO toolData;
    private ToolImage PackageImage;
    private TreasureItem treasureItem;
    /// <summary>
    /// The six left display icons in creation order; setDisplayData indexes it by position in the
    /// incoming list.
    /// </summary>
    private List<ToolImage> imageList = new List<ToolImage>();
    /// <summary>
    /// Small grid sprites, one parented to each left icon at the same index; resetGridSp switches
    /// them on or off.
    /// </summary>
    private List<UIAtlasSimpleBg> cleanList1 = new List<UIAtlasSimpleBg>();
    private List<TreasureItem> treasureItemList = new List<TreasureItem>();
    /// <summary>
    /// Glow effects on the left icons; only cleanALLEffect destroys them, so they survive the
    /// updates handled by updateSetData and updateBuyInfo.
    /// </summary>
    private List<UIEffect> effectLeftList = new List<UIEffect>();
    /// <summary>
    /// Glow effects on right cells whose type is at least 1; HasSpecial treats a non-empty list as
    /// the reason to confirm before refreshing.
    /// </summary>
    private List<UIEffect> effectlist = new List<UIEffect>();
    /// <summary>
    /// Cleared when a refresh request is sent and set again in updateSetData, so refresh clicks
    /// made before the reply arrives are ignored.
    /// </summary>
    public bool canClick = true;
    /// <summary>
    /// Remembers the last hideUIEffect or showUIEffect choice so ShowEffectOrNot can apply it to
    /// effects that setData creates.
    /// </summary>
    private bool isShowEffect = true;

    private Button btn_refresh_once;
    private Button btn_refresh_one_key;
    private Button btn_purchase;
    /// <summary>
    /// Total cost of a one-key refresh, computed in showRefreshResultUI as the count times the unit
    /// price.
    /// </summary>
    private int i_refurbish_price = 0;
    /// <summary>
    /// Sum of sale prices of every right cell with a positive id; setContentData rebuilds it and
    /// the purchase confirmation shows it.
    /// </summary>
    private int i_buy_price = 0;
    private int i_type = 0;
    /// <summary>
    /// Refresh count reported by the last Proto51400155.
    /// </summary>
    private int i_refurbish_count = 0;
    /// <summary>
    /// Unit price of one refresh, stored by setRefreshPrice.
    /// </summary>
    private int refresh_price = 0;
    private string _des;

    /// <summary>
    /// Set by the button handler to tell showRefreshResultUI whether the reply belongs to a one-key
    /// refresh.
    /// </summary>
    private bool isOneKeyRefresh = false;
    /// <summary>
    /// Static, so a Proto80100120 that arrives before InitUI has built the labels is kept and
    /// applied at the end of InitUI.
    /// </summary>
    public static Proto80100120 _data120;
    /// <summary>
    /// Seconds left on the refresh countdown; startCountDown replaces the 15 before the timer runs.
    /// </summary>
    private int times = 15;

    /// <summary>
    /// Number of newest purchase records that setRecord shows.
    /// </summary>
    private const int max_num_record = 5;

    /// <summary>
    /// The base close button is hidden because InitUI creates its own closeBtn at the panel corner.
    /// setRefurbishInfo null-checks its labels and InitUI replays _data120, so the info reply may
    /// come before or after the widgets exist.
    /// </summary>
    protected override void OnStart()
    {
        instance = this;
        setSize(972, 602);
        base.closeBtn.gameObject.SetActive(false);
        AppFacade.getInstance().RegisterMediator(new TreasureGeMediator(this));
        AppFacade.getInstance().SendNotification("sGetTreasureInfo");

    }

    /// <summary>
    /// Hides the base window background before InitUI lays its own board over content.
    /// </summary>
    protected override void OnLaterStart()
    {
        base.OnLaterStart();

        bgSprite.gameObject.SetActive(false);

        InitUI();
    }

    private void InitUI()
    {
        // Depth -1 keeps this board beneath every other widget created here.
        base_board = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("vip/SpanRank_board.png"), 490, -246, 0, 0, 0f);
        base_board.setSize(1080, 642);
        base_board.depth = -1;
        base_board.name = "base_board";

        closeBtn = UICreate.createCustomInlayButton(content, "closeBtn", "closebtn_up", "closebtn_press", "", 1018, 35, OnCloseClick, "MyUISettings",true);
        closeBtn.setDepth(10);

        title = UICreate.createUIAtlasSimpleBg(content,
           UrlManager.ModuleAtlasPath("BaoGe", "title", "uiatlas"),500,48, 1, 1);
        title.name = "title";
        title.SetDimensions(114, 44);
        title.depth = base_board.depth + 1;

        leftBg1 = UICreate.createUISprite(content, "defaultBaseboard10", 162, -95, null, null, 0);
        leftBg1.SetDimensions(360, 228);
        leftBg1.name = "leftBg1";
        leftBg1.depth = 1;

        UIAtlasSimpleBg lefttitleBg = UICreate.createUIAtlasSimpleBg(leftBg1.gameObject,
            UrlManager.ModuleAtlasPath("BaoGe", "titleBg", "uiatlas"), 0, 88, 1, 1);
        lefttitleBg.SetDimensions(338, 26);
        lefttitleBg.depth = leftBg1.depth + 1;
        UIAtlasSimpleBg rareTitle = UICreate.createUIAtlasSimpleBg(lefttitleBg.gameObject,
            UrlManager.ModuleAtlasPath("BaoGe", "rareTitle", "uiatlas"), 0, 0, 1, 1);
        rareTitle.SetDimensions(126, 42);
        rareTitle.depth = lefttitleBg.depth + 1;


        leftBg3 = UICreate.createUISprite(content, "defaultBaseboard10", 162, -409, null, null, 0);
        leftBg3.SetDimensions(360, 194);
        leftBg3.name = "leftBg3";
        leftBg3.depth = 1;

        UIAtlasSimpleBg buttitleBg = UICreate.createUIAtlasSimpleBg(leftBg3.gameObject,
            UrlManager.ModuleAtlasPath("BaoGe", "titleBg", "uiatlas"), 0, 71, 1, 1);
        buttitleBg.SetDimensions(338, 26);
        buttitleBg.depth = leftBg3.depth + 1;
        UIAtlasSimpleBg purchaseTitle = UICreate.createUIAtlasSimpleBg(buttitleBg.gameObject,
            UrlManager.ModuleAtlasPath("BaoGe", "purchaseTitle", "uiatlas"), 0, 0, 1, 1);
        purchaseTitle.SetDimensions(126, 40);
        purchaseTitle.depth = buttitleBg.depth + 1;

        rightBg = UICreate.createUIAtlasSimpleBg(content,
            UrlManager.ModuleAtlasPath("BaoGe", "TreasurePavilionBg2", "uiatlas"), 680, -218, 1, 1);
        rightBg.SetDimensions(612, 450);
        rightBg.name = "rightBg";
        rightBg.depth = 0;

        #region 奖励内容
        // Container for the six left icons, placed at the origin of content.
        leftUp = new GameObject();
        leftUp.name = "leftUp";
            leftUp.transform.parent = content.transform;
            leftUp.transform.localScale = new Vector3(1f, 1f, 1f);
            leftUp.transform.localPosition = new Vector3(0f, 0f, 0f);

        // Single package icon that setRewardData fills with a box item describing all rewards.
        PackageImage = UICreate.create<ToolImage>(content, 0, 0, 0);
        PackageImage.name = "itemImage";
        PackageImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        PackageImage.setLocation(293, -267, 0f);
        PackageImage.setPackImageDepth(2);
        PackageImage.cellType = 12;

        // Lays out six icons in two rows of three. For i = 4 the x is 40 + (4 - 3) * 120 = 160 and
        // the y is -156, and the name is zero-padded as itemImage04.
        for (int i = 0; i < 6; i++)
        {
            ToolImage image1 = UICreate.create<ToolImage>(leftUp, 0, 0, 0);
            image1.name = "itemImage" + i.ToString("D2");
            image1.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            if (i < 3)
                image1.setLocation(40 + (i * 120), -66, 0f);
            else
                image1.setLocation(40 + ((i - 3) * 120), -156, 0f);
            image1.ShowSingleGrid = false;
            image1.gameObject.AddComponent<UIDragPanelContents>();
            image1.cellType = 12;
            image1.setPackImageDepth(2);
            imageList.Add(image1);

            // Each icon gets its own small grid sprite, hidden until resetGridSp turns on as many
            // grids as there are display items.
            UIAtlasSimpleBg smallGrid = UICreate.createUIAtlasSimpleBg(image1.gameObject,
           UrlManager.ModuleAtlasPath("treasure", "small_grid", "uiatlas"), 0, 0, 1, 1);
            smallGrid.depth = 1;
            smallGrid.gameObject.SetActive(false);
            cleanList1.Add(smallGrid);
        }

        frequencyLabel1 = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        frequencyLabel1.overflowMethod = UILabel.Overflow.ClampContent;
        frequencyLabel1.effectStyle = UILabel.Effect.None;
        frequencyLabel1.pivot = UIWidget.Pivot.Left;
        frequencyLabel1.SetDimensions(230, 24);
        frequencyLabel1.depth = 3;
        frequencyLabel1.name = "frequencyLabel1";
        frequencyLabel1.gameObject.transform.localPosition = new Vector3(16, -238);
        frequencyLabel1.text = LanUtil.getValue(111008);

        frequencyLabel2 = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        frequencyLabel2.overflowMethod = UILabel.Overflow.ClampContent;
        frequencyLabel2.pivot = UIWidget.Pivot.Center;
        frequencyLabel2.effectStyle = UILabel.Effect.None;
        frequencyLabel2.SetDimensions(230, 24);
        frequencyLabel2.depth = 3;
        frequencyLabel2.name = "frequencyLabel2";
        frequencyLabel2.gameObject.transform.localPosition = new Vector3(131, -258);

        frequencyLabel3 = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        frequencyLabel3.overflowMethod = UILabel.Overflow.ClampContent;
        frequencyLabel3.pivot = UIWidget.Pivot.Left;
        frequencyLabel3.effectStyle = UILabel.Effect.None;
        frequencyLabel3.SetDimensions(230, 40);
        frequencyLabel3.depth = 3;
        frequencyLabel3.name = "frequencyLabel3";
        frequencyLabel3.gameObject.transform.localPosition = new Vector3(16, -288);

        lbl_record = UICreate.createLabel(content, "", 18, -367, 100, 30, 20);
        lbl_record.name = "lblRecord";
        lbl_record.pivot = UIWidget.Pivot.TopLeft;
        lbl_record.overflowMethod = UILabel.Overflow.ClampContent;
        lbl_record.spacingY = 5;
        lbl_record.SetDimensions(321, 126);
        lbl_record.effectStyle = UILabel.Effect.None;
        lbl_record.depth = 3;
        lbl_record.fontSize = 20;
        // The collider covers the label so chatLinkEvent can receive clicks. With a TopLeft pivot
        // the box center is offset by half the size, here (160.5, -63) for a 321 x 126 label.
        BoxCollider boxCollider = lbl_record.gameObject.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(lbl_record.width, lbl_record.height);
        boxCollider.center = new Vector3(lbl_record.width / 2f, lbl_record.height / -2f);
        lbl_record.gameObject.AddComponent<chatLinkEvent>().parent = lbl_record.gameObject;
        lbl_record.gameObject.GetComponent<chatLinkEvent>().SetBaoGe();

        #endregion

        //right
        GameObject rightObj = new GameObject();
        rightObj.name = "rightObj";
        rightObj.transform.parent = content.transform;
        rightObj.transform.localScale = new Vector3(1f, 1f, 1f);
        rightObj.transform.localPosition = new Vector3(0f, -288, 0f);

        // Builds nine cells in three columns at x 472, 680 and 879, each column stepping y by 154
        // from -84 inside rightObj. For i = 7 that gives x 879 and y -84 + 154 = 70, and the
        // treasureItem field ends up holding the last cell.
        for (int i = 0; i < 9; i++)
        {
            GameObject objItem = new GameObject();
            treasureItem = objItem.AddComponent<TreasureItem>();
            objItem.gameObject.layer = rightObj.layer;
            objItem.transform.parent = rightObj.transform;
            objItem.transform.localScale = Vector3.one;
            if (i < 3)
                treasureItem.setLocation(472, -84 + (i * 154), 0f);
            else if (i >= 3 && i < 6)
                treasureItem.setLocation(680, -84 + ((i - 3) * 154), 0f);
            else
                treasureItem.setLocation(879, -84 + ((i - 6) * 154), 0f);
            treasureItem.name = "treasureItem" + i;
            treasureItemList.Add(treasureItem);
        }


        // The three bottom buttons share onBtnClick, which tells them apart by GameObject name, so
        // these names must match its switch cases.
        btn_refresh_once = UICreate.createButton(content, "", 461, -488, 125, 60, 24);
        btn_refresh_once.name = "refreshBtn";
        btn_refresh_once.styleName = "Button_yellow";
        btn_refresh_once.setSize(155, 55);
        btn_refresh_once.setDepth(1);
        btn_refresh_once.FontSize = 20;
        btn_refresh_once.onClick = onBtnClick;

        lbl_refresh_once = UICreate.createLabel(btn_refresh_once.gameObject, "label", 0, 0, 100, 30, 20);
        lbl_refresh_once.name = "lbl_refresh_once";
        lbl_refresh_once.pivot = UIWidget.Pivot.Center;
        lbl_refresh_once.depth = 3;
        lbl_refresh_once.text = LanUtil.getValue(111003);
        lbl_refresh_once.gameObject.transform.localPosition = new Vector3(0, 8.5f, 0);

        lbl_once_cost = UICreate.createLabel(btn_refresh_once.gameObject, "label", 0, 0, 100, 30, 20);
        lbl_once_cost.name = "lbl_once_cost";
        lbl_once_cost.pivot = UIWidget.Pivot.Left;
        lbl_once_cost.depth = 3;
        lbl_once_cost.gameObject.transform.localPosition = new Vector3(-6, -12, 0);

        // Money icon beside the cost label inside the single refresh button; setRefreshPrice
        // writes the cost text.
        icon_gold = UICreate.createMoneyIcon(btn_refresh_once.gameObject, 3, -30, -12);
        icon_gold.depth = 3;
        icon_gold.name = "icon_gold";

        btn_refresh_one_key = UICreate.createButton(content, LanUtil.getValue(111005), 665, -488, 125, 60, 24);
        btn_refresh_one_key.name = "refreshBtn2";
        btn_refresh_one_key.styleName = "Button_yellow";
        btn_refresh_one_key.setSize(155, 55);
        btn_refresh_one_key.setDepth(1);
        btn_refresh_one_key.FontSize = 20;
        btn_refresh_one_key.onClick = onBtnClick;

        btn_purchase = UICreate.createButton(content, LanUtil.getValue(111006), 863, -488, 125, 60, 24);
        btn_purchase.name = "purchaseBtn";
        btn_purchase.styleName = "Button_yellow";
        btn_purchase.setSize(155, 55);
        btn_purchase.setDepth(1);
        btn_purchase.FontSize = 20;
        btn_purchase.onClick = onBtnClick;

        lbl_refresh_time = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        lbl_refresh_time.depth = 3;
        lbl_refresh_time.name = "lbl_refresh_time";
        lbl_refresh_time.fontSize = 20;
        lbl_refresh_time.gameObject.transform.localPosition = new Vector3(450, -539);
        lbl_refresh_time.effectStyle = UILabel.Effect.None;

        lbl_activity_time = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        lbl_activity_time.depth = 3;
        lbl_activity_time.name = "lbl_activity_time";
        lbl_activity_time.fontSize = 20;
        lbl_activity_time.gameObject.transform.localPosition = new Vector3(144, -539);
        lbl_activity_time.effectStyle = UILabel.Effect.None;

        // Hyperlink label that opens the rule text through onTips.
        lbl_rule = UICreate.createHyLabel(content, "[52360b]" + LanUtil.getValue(110554) + "[-]", 38, -539,onTips);
        lbl_rule.depth = 3;
        lbl_rule.effectStyle = UILabel.Effect.None;
        lbl_rule.alignment = NGUIText.Alignment.Left;

        // Gold balance box; showMyFunds rewrites lbl_capital after data and purchase updates.
        downBG = UICreate.createUISprite(content, "customprogressBar_bg1", 862,-539,null,null,0);
        downBG.SetDimensions(155, 30);
        downBG.name = "leftBg2";
        downBG.depth = 1;

        UISprite goldIcon = UICreate.createMoneyIcon(downBG.gameObject, 3, -60, 0);
        goldIcon.depth = 2;
        goldIcon.name = "glodIcon";

        lbl_capital = UICreate.createLabel(downBG.gameObject, "label", 0, 0, 100, 30, 20);
        lbl_capital.depth = 3;
        lbl_capital.effectStyle = UILabel.Effect.None;
        lbl_capital.pivot = UIWidget.Pivot.Right;
        lbl_capital.name = "goldTextLabel";
        lbl_capital.gameObject.transform.localPosition = new Vector3(72, -1);
        lbl_capital.text = PlayerData.getInstance().data.moneyData.gold.ToString();

        // Applies refurbish info that arrived before this method built its labels.
        if (_data120 != null)
            setRefurbishInfo(_data120);

    }
    /// <summary>
    /// Shows the rule text for key 111002 in an IntroduceWindow.
    /// </summary>
    private void onTips(GameObject go)
    {
        IntroduceWindow.getInstance(LanUtil.getValue("111002"), -1L).show();
    }
    /// <summary>
    /// The single refresh sends request type 1 and the one-key refresh sends type 0. The purchase
    /// button only asks for confirmation with the total i_buy_price, and purchaseClick sends the
    /// request.
    /// </summary>
    private void onBtnClick(GameObject go)
    {
        switch (go.name)
        {
            case "refreshBtn":
                isOneKeyRefresh = false;
                refreshHandler(1);
                break;
            case "refreshBtn2":
                isOneKeyRefresh = true;
                refreshHandler(0);
                break;
            case "purchaseBtn":
                MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue(111011), i_buy_price), purchaseClick);
                break;
        }
    }

    /// <summary>
    /// Does nothing while a refresh is pending. TryGetValue sets isShow to false for a missing key,
    /// so the popup appears unless "BaoGeRefresh" is stored as true, and only when a right cell
    /// currently glows; otherwise the request goes out at once. canClick turns false only when the
    /// request is actually sent, so if the OK callback never runs the buttons stay usable.
    /// </summary>
    private void refreshHandler(int type)
    {
        if (canClick)
        {
            bool isShow = true;
            if ((!NoMoreTipsWindow.tipsDic2.TryGetValue("BaoGeRefresh", out isShow) || !isShow) && HasSpecial())
            {
                NoMoreTipsWindow.boxShow = true;
                NoMoreTipsWindow.showPopup("BaoGeRefresh", LanUtil.getValue(111010), new NoMoreTipsWindow.OKCallback(
                    () =>
                    {
                        AppFacade.getInstance().SendNotification("sRefurbishTreasure", type);
                        canClick = false;
                    }), null, LanUtil.getValue(100205), "");
            }
            else
            {
                AppFacade.getInstance().SendNotification("sRefurbishTreasure", type);
                canClick = false;
            }
        }
    }

    /// <summary>
    /// Runs only after a one-key refresh. It shows the number of refreshes and their total cost
    /// unless "BaoGeBuyRefresh" is stored as true; for example, 4 refreshes at 20 each show 80. The
    /// popup is informational, so its OK callback does nothing.
    /// </summary>
    private void showRefreshResultUI()
    {
        if (isOneKeyRefresh)
        {
            bool isShow = true;
            i_refurbish_price = i_refurbish_count * refresh_price;
            if (!NoMoreTipsWindow.tipsDic2.TryGetValue("BaoGeBuyRefresh", out isShow) || !isShow)
            {
                NoMoreTipsWindow.boxShow = true;
                NoMoreTipsWindow.showPopup("BaoGeBuyRefresh",
                string.Format(LanUtil.getValue(111012), i_refurbish_count, i_refurbish_price),
                new NoMoreTipsWindow.OKCallback(DoNothing), null, LanUtil.getValue(100205), LanUtil.getValue(111013));

            }
        }
    }
    private void DoNothing()
    { }

    /// <summary>
    /// Sends the buy request with type, index and item_id all set to 0.
    /// </summary>
    private void purchaseClick()
    {
        Hashtable ht = new Hashtable();
        ht.Add("type", 0);
        ht.Add("index", 0);
        ht.Add("item_id", 0);
        AppFacade.getInstance().SendNotification("sBuyTreasure", ht);
    }

    /// <summary>
    /// Treats the string as Unix seconds: appending seven zeros multiplies by 10^7, turning seconds
    /// into 100 ns ticks, so "86400" adds one day to the local-time epoch. The result is
    /// year.month.day with no zero padding, and a non-numeric string makes long.Parse throw.
    /// </summary>
    private string GetNoralTime2(string timeStamp)
    {
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(
         new System.DateTime(1970, 1, 1));
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        DateTime targetDt = startTime.Add(toNow);
        string hour = targetDt.Hour < 10 ? "0" + targetDt.Hour : targetDt.Hour.ToString();
        string minute = targetDt.Minute < 10 ? "0" + targetDt.Minute : targetDt.Minute.ToString();

        return targetDt.Year + "." + targetDt.Month + "." + targetDt.Day;
    }

    /// <summary>
    /// 双方初始化完毕
    /// 设置活动时间
    /// 设置刷新时间参数
    /// 设置刷新价格
    /// </summary>
    public void initData(Proto51400154 data)
    {
        // Order matters here. setRefreshPrice stores refresh_price before any later refresh result
        // is priced, and setData clears effects before building new ones. setData calls
        // setActivityTime again with data.stop as the end, so the label ends up with that text.
        setActivityTime(data.start, data.start);
        setRefreshTime(data.tick);
        startCountDown(data.tick);
        setRefreshPrice(data.price);
        setData(data);
        showMyFunds();
    }

    /// <summary>
    /// 更新资金
    /// </summary>
    private void showMyFunds()
    {
        lbl_capital.text = PlayerData.getInstance().data.moneyData.gold.ToString();
    }

    /// <summary>
    /// 设置活动时间
    /// </summary>
    private void setActivityTime(long start_time, long end_time)
    {
        // Underlined colored text made of the label prefix followed by the start and end dates
        // from GetNoralTime2.
        lbl_activity_time.text = "[u][52360b]" + LanUtil.getValue("101113") + GetNoralTime2(start_time.ToString()) + "-" + GetNoralTime2(end_time.ToString()) + "[-]";
    }

    /// <summary>
    /// 设置刷新时间
    /// </summary>
    private void setRefreshTime(int time)
    {
        // startCountDown writes the same format right after this call.
        lbl_refresh_time.text = "[u][ff0000]" + LanUtil.getValue("111007") + TimeTransform.getInstance().transSeconds3(time, true) + "[-]";
    }

    /// <summary>
    /// 设置刷新价格
    /// </summary>
    private void setRefreshPrice(int sprice)
    {
        // Stores the unit price alongside its label text for the one-key total.
        lbl_once_cost.text = sprice.ToString();
        refresh_price = sprice;
    }


    /// <summary>
    /// Destroys both left and right glow effects and empties both lists, so later show or hide
    /// loops never touch destroyed objects.
    /// </summary>
    private void cleanALLEffect()
    {
        foreach (UIEffect e in effectLeftList)
        {
            UIEffect effect = (UIEffect)e;
            GameObject.Destroy(effect.gameObject);
        }
        effectLeftList.Clear();

        foreach (UIEffect e in effectlist)
        {
            UIEffect effect = (UIEffect)e;
            GameObject.Destroy(effect.gameObject);
        }
        effectlist.Clear();

    }
    /// <summary>
    /// Destroys only the right-grid effects; the left icon glow stays.
    /// </summary>
    private void cleanEffect()
    {
        foreach (UIEffect e in effectlist)
        {
            UIEffect effect = (UIEffect)e;
            GameObject.Destroy(effect.gameObject);
        }
        effectlist.Clear();
    }

    /// <summary>
    /// 全部数据更新
    /// </summary>
    private void setData(Proto51400154 data)
    {
        // Full update. Effects are cleared first because setDisplayData and setContentData only
        // append to the effect lists, which would otherwise accumulate across updates.
        cleanALLEffect();//先清除特效

        setDisplayData(data.jewel_id);//左侧图标更新
        setRewardData(data.awards);//奖励
        setContentData(data.item_set);//右侧图标更新
        // New effects are created active; this reapplies the stored hide or show choice to them.
        ShowEffectOrNot();
        setActivityTime(data.start, data.stop);
    }
    /// <summary>
    /// The effect is parented to obj at pos, or the zero vector if pos is omitted, and tracked in
    /// list so the clean methods can destroy it.
    /// </summary>
    private void AddEffect(GameObject obj, List<UIEffect> list, Vector3 pos = default(Vector3))
    {

        UIEffect effect = UICreate.createEffect(obj, UrlManager.ModelPath("GUI_qianghua_gold", "effects/equipEffect"), pos.x, pos.y, pos.z);
        list.Add(effect);

    }
    /// <summary>
    /// 左侧图标更新
    /// </summary>
    private void setDisplayData(List<ProtoItem> list)
    {
        // Only the first six entries get icons; each gets counts 0, its list index and a glow.
        // With an empty list the loop never runs and resetGridSp is not called, so the small grids
        // keep their previous state.
        for (int i = 0; i < list.Count; i++)
        {
            if (i < imageList.Count)
            {
                ToolVO vo = MoreUtil.getVoById(list[i].id.ToString());
                vo.counts = 0;
                vo.bind = list[i].bind;
                vo.index = i;
                imageList[i].Value = vo;

                AddEffect(imageList[i].gameObject, effectLeftList);
            }
            resetGridSp(list.Count);//整理小方格
        }
    }

    /// <summary>
    /// 整理小方格
    /// </summary>
    private void resetGridSp(int num)
    {
        // If there are more items than grids, all grids are left unchanged. Otherwise all are
        // hidden and the first num are shown; for example, num 4 turns on grids 0 to 3.
        if (num > cleanList1.Count)
        {
            return;
        }
        else
        {
            for (int j = 0; j < cleanList1.Count; j++)
            {
                cleanList1[j].gameObject.SetActive(false);
            }
            for (int i = 0; i < num; i++)
            {
                cleanList1[i].gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 右侧图标更新
    /// </summary>
    private void setContentData(List<ProtoJewelItemInfo> list)
    {
        // Reset on each call so i_buy_price only covers the current list.
        i_buy_price = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (i < treasureItemList.Count)
            {
                // A positive id is a live cell whose sale price counts toward the purchase total;
                // sale prices 30 and 50 on two such cells give 80. A glow is added when type is at
                // least 1.
                if (list[i].id > 0)
                {
                    ToolVO vo = MoreUtil.getVoById(list[i].id.ToString());
                    vo.counts = list[i].amount;
                    vo.bind = list[i].bind;
                    vo.index = i;
                    vo.goldPrice = list[i].sale_price;
                    i_buy_price += list[i].sale_price;
                    treasureItemList[i].SetData(list[i].type, list[i].price, list[i].sale_price, vo);

                    if (list[i].type >= 1)
                    {
                        AddEffect(treasureItemList[i].gameObject, effectlist, new Vector3(0, 20f, 0f));
                    }
                }
                else
                {
                    // For a non-positive id the first character of its text is dropped before
                    // lookup, so -20015 is looked up as 20015. The cell is shown with bind 2, no
                    // count and the extra true flag, and it adds nothing to i_buy_price.
                    ToolVO vo = MoreUtil.getVoById(list[i].id.ToString().Substring(1, list[i].id.ToString().Length - 1));
                    vo.counts = 0;
                    vo.bind = 2;
                    vo.index = i;
                    treasureItemList[i].SetData(list[i].type, list[i].price, list[i].sale_price, vo,true);

                    // A cell like this with type at least 1 gets no new glow, and a child named
                    // GUI_qianghua_gold is hidden if present.
                    if (list[i].type >= 1)
                    {
                        //档位（已翻开）已有蓝色光
                        if (treasureItemList[i].transform.Find("GUI_qianghua_gold") != null)
                            treasureItemList[i].transform.FindChild("GUI_qianghua_gold").gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 刷新奖励
    /// </summary>
    private void setRewardData(List<ProtoItem> list)
    {
        // Each reward is appended to _des as a colored line of name and amount, with newlines
        // separating entries after the first.
        _des = "";
        for (int i = 0; i < list.Count; i++)
        {

            ToolVO vo = MoreUtil.getVoById(list[i].id.ToString());
            vo.counts = 0;
            if(i >= 1)
                _des = _des + "\n" + FontConfig.makeColorStr(vo.name + list[i].amount + "个", ToolUtil.QuasInt[vo.color]);
            else
                _des += FontConfig.makeColorStr(vo.name + list[i].amount + "个", ToolUtil.QuasInt[vo.color]);
            
            // Each pass reshapes the looked-up item into the pavilion box, type 3004, carrying the
            // combined text so far, and assigns it to PackageImage. After the loop the icon shows
            // the last vo holding every line; with an empty list PackageImage is left as it was.
            vo.des = _des;
            vo.use_lvl = 1;
            vo.name = LanUtil.getValue(111014);
            vo.type = 3004;//宝阁宝箱
            vo.url = UrlManager.ModuleAtlasPath("BaoGe", "Package", "uiatlas");
            if (PackageImage != null)
                PackageImage.Value = vo;
        }
    }

    /// <summary>
    /// 刷新前同步判断是否“发出了耀眼的光芒or放出五彩光圈or闪烁绚丽”
    /// </summary>
    private bool HasSpecial()
    {
        // True when any right cell has a glow, meaning a live cell with type at least 1 after the
        // last content update.
        if (effectlist.Count > 0)
            return true;

        return false;
    }

    /// <summary>
    /// 刷新更新
    /// 区别指定购买和免费刷新
    /// </summary>
    public void updateSetData(Proto51400155 data)
    {
        // Handles a refresh reply: it stores the count, rebuilds the right grid, shows the one-key
        // summary, updates gold and re-enables refresh clicks. Left icons and their glow are
        // untouched.
        refresh_lefttime(data.count);
        cleanEffect();
        refreshData(data.item_set);
        showRefreshResultUI();
        showMyFunds();
        canClick = true;
    }

    private void refresh_lefttime(int num)
    {
        i_refurbish_count = num;
    }


    private void refreshData(List<ProtoJewelItemInfo> list)
    {
        cleanEffect();
        setContentData(list);
    }

    private void ShowEffectOrNot()
    {
        if (!isShowEffect)
            hideUIEffect();
        else
            showUIEffect();
    }
    /// <summary>
    /// 指定购买
    /// </summary>
    public void updateBuyInfo(Proto51400156 data)
    {
        // Rebuilds only the right grid and the gold label after a purchase; canClick is left as it
        // is.
        refreshData(data.item_set);
        showMyFunds();
    }

    /// <summary>
    /// Sets the remaining seconds and the label. If a countdown is already running, it takes over
    /// the new value instead of a second timer starting; with sec of 0 or less no timer starts.
    /// </summary>
    private void startCountDown(int sec)
    {
        times = sec;
        if (times > 0)
        {
            if (lbl_refresh_time != null)
                lbl_refresh_time.text = "[u][ff0000]" + LanUtil.getValue(111007) + TimeTransform.getInstance().transSeconds3(times, true) + "[-]";
        }
        if (times > 0 && !IsInvoking("countDown"))
        {
            stopCountDown();
            // First tick after 1 second, then one tick every second.
            InvokeRepeating("countDown", 1, 1);
        }
    }

    /// <summary>
    /// Counts down to 0 and stops on the tick after reaching 0; the label is rewritten on every
    /// tick, including the stopping one.
    /// </summary>
    private void countDown()
    {
        if (times <= 0)
        {
            stopCountDown();

        }
        else
        {
            times -= 1;
        }

        lbl_refresh_time.text = "[u][ff0000]" + LanUtil.getValue(111007) + TimeTransform.getInstance().transSeconds3(times, true) + "[-]";
    }

    /// <summary>
    /// CancelInvoke without arguments cancels every pending Invoke on this component, not only
    /// countDown.
    /// </summary>
    private void stopCountDown()
    {
        CancelInvoke();
    }

    /// <summary>
    /// 更新宝阁面板及次数
    /// </summary>
    public void setRefurbishInfo(Proto80100120 data)
    {
        // Caches the data first so InitUI can replay it; each label is null-checked because this
        // may run before InitUI.
        _data120 = data;

        // Used count in red over the total, as in 3/10.
        if (frequencyLabel2 != null)
            frequencyLabel2.text = "[ff0000]" + data.fresh_count + "[-][52360b]/" + data.total_count + "[-]";

        if (frequencyLabel3 != null)
            frequencyLabel3.text = string.Format( LanUtil.getValue(111009),PlayerInfoUtil.ChangeLvl(data.lvl));

        if (lbl_record != null)
            setRecord(data.record);
    }

    /// <summary>
    /// An empty list clears the label. With more than five records only the last five are shown; 8
    /// records show indices 3 to 7, and each record's original index is passed to
    /// TreasureUtil.recordTreasure.
    /// </summary>
    public void setRecord(List<ProtoDivineRecord> list)
    {
        lbl_record.text = "";
        string lblRecord = "";
        if (list.Count > max_num_record)
        {
            for (int i = list.Count - max_num_record; i < list.Count; i++)
            {
                string s = TreasureUtil.recordTreasure(list[i],i);
                lblRecord = LanUtil.StringProfile(lblRecord, s);
            }
            lbl_record.text = lblRecord;
        }
        else
        {
            for (int i = 0; i < list.Count; i++)
            {
                string s = TreasureUtil.recordTreasure(list[i],i);
                lblRecord = LanUtil.StringProfile(lblRecord, s);
            }
            lbl_record.text = lblRecord;
        }
    }

    /// <summary>
    /// Stores the choice so later setData calls keep effects hidden, then deactivates every current
    /// glow.
    /// </summary>
    public void hideUIEffect()
    {
        isShowEffect = false;
        foreach (UIEffect e in effectLeftList)
        {
            UIEffect effect = (UIEffect)e;
            effect.gameObject.SetActive(false);
        }
        foreach (UIEffect e in effectlist)
        {
            UIEffect effect = (UIEffect)e;
            effect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Mirror of hideUIEffect: stores the choice and activates every current glow.
    /// </summary>
    public void showUIEffect()
    {
        isShowEffect = true;
        foreach (UIEffect e in effectLeftList)
        {
            UIEffect effect = (UIEffect)e;
            effect.gameObject.SetActive(true);
        }
        foreach (UIEffect e in effectlist)
        {
            UIEffect effect = (UIEffect)e;
            effect.gameObject.SetActive(true);
        }
    }

    private void OnCloseClick(GameObject go)
    {
        destroy();
    }

    /// <summary>
    /// Releases the board texture, removes the mediator named "TreasureGeMediator" and drops the
    /// BaoGe and treasure atlas resources, then clears instance and runs the base cleanup.
    /// </summary>
    public override void destroy()
    {
        if (btn_board1 != null && btn_board1.atlas != null)
            Resources.UnloadAsset(btn_board1.atlas.texture);
        if (base_board != null)
        {
            base_board.Unload();

            Destroy(base_board.gameObject);
            base_board = null;
        }
        AppFacade.getInstance().RemoveMediator("TreasureGeMediator");
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("BaoGe", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("treasure", "uiatlas"));
        instance = null;
        base.destroy();
    }
}
