/*
 * Builds and runs a treasure-hunt draw window. OnStart loads the config, builds every widget
 * through initUI and initEquips, and then registers a TreasureHuntMediator. The three draw buttons
 * share onDrawClick, which picks a notification by the clicked object's name. setData copies costs
 * and the brave value from TreasureHuntUtil.msg. setRecord fills the record text, and destroy
 * cleans the widgets, releases the atlases and removes the mediator. The instance shares the
 * static newMark with showNewMark, and it shares the ChestOpenWindow.inwindow flag, which a draw
 * click sets and destroy clears.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class TreasureHuntWindow : Window
{
    /// <summary>
    /// Widgets whose Clean is called in destroy. The button overlays and initEquips grid
    /// backgrounds are added here during building, and destroy appends the remaining widget fields
    /// before it runs the loop.
    /// </summary>
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();

    UILabel lblRecord;
    UILabel lblCostOnce;
    UILabel lblCostTen;
    UILabel lblCostFifty;
    UILabel lblBrave;
    UILabel lblTips;
    UILabel lblOwnKey;
    UILabel lblOwnGold;
    UILabel lblSendCopper1;
    UILabel lblSendCopper10;
    UILabel lblSendCopper50;
    UILabel lblBraveValue;
    UILabel lblTalk;
    CustomInlayButton btnDrawOnce;
    CustomInlayButton btnDrawTenTimes;
    CustomInlayButton btnDrawFiftyTimes;
    CustomInlayButton closeBtn;
    CustomInlayButton btnBrave;
    UISprite moneyIcon;
    UISprite rightMoneyIcon;
    UISprite stockIcon;
    UIAtlasSimpleBg previewBtn;
    UIAtlasSimpleBg preview;
    UIAtlasSimpleBg tempWareh;
    static UIAtlasSimpleBg newMark;
    UIAtlasSimpleBg moneyBg1;
    UIAtlasSimpleBg moneyBg2;
    UIAtlasSimpleBg key;
    UIAtlasSimpleBg title;
    UIAtlasSimpleBg chestRecordBg;
    UIAtlasSimpleBg chestRecord;
    UIAtlasSimpleBg chestLeftTitleBg;
    UIAtlasSimpleBg chestBg;
    UIAtlasSimpleBg chest;
    UIAtlasSimpleBg chestRightTitleBg;
    UIAtlasSimpleBg talkBg;
    SimpleBg allBg;
    SimpleBg roleBg;

    /// <summary>
    /// Result of TreasureHuntUtil.getConfig. initUI reads its "talk" list and initEquips reads its
    /// "edgeItemList" list, so it must be set before either of them runs.
    /// </summary>
    Dictionary<string, object> config;
    protected override void OnStart()
    {
        config = TreasureHuntUtil.getConfig();

        // Runs after config is loaded and before the mediator is registered, so any call from the
        // mediator into setData or setRecord finds the labels already created.
        initUI();

        AppFacade.getInstance().RegisterMediator(new TreasureHuntMediator(this));

        // Hides the inherited background sprite, because allBg drawn by initUI covers the window
        // instead.
        bgSprite.gameObject.SetActive(false);

        moduleName = null;
    }

    /// <summary>
    /// 后期初始化
    /// </summary>
    protected override void OnLaterStart()
    {
        base.OnLaterStart();

        // initUI hides the base window's close button. This replacement is this class's own
        // closeBtn field, placed at x 1015 with a 60x60 hit box centred at (-12, 36), and its
        // click goes to OnCloseClick.
        closeBtn = UICreate.createCustomInlayButton(content, "closeBtn", "close_up", "close_press", "",
            1015, -20, OnCloseClick, "MyUISettings", true);
        closeBtn.SetBoxCenter(-12, 36);
        closeBtn.SetBoxSize(new Vector3(60, 60));
        closeBtn.setDepth(10);
    }

    void initUI()
    {
        setSize(974, 535);
        base.closeBtn.gameObject.SetActive(false);

        // The null checks mean the full-window background and role image are created only once.
        // destroy unloads them and sets both fields back to null.
        if (allBg == null)
        {
            allBg = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("treasureHunt/bg.png"), 500, -h/2, 0, 0 ,0);
            // A depth of -1 keeps the background under every other widget on the content, since
            // those use depth 1 or higher.
            allBg.depth = -1;
        }
        if (roleBg == null)
        {
            roleBg = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("treasureHunt/role.png"), 565, -245, 0, 0, 0);
        }

        talkBg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("treasureHunt", "talkBg", "uiatlas"), 494, -108, 1, 1, 0);
        talkBg.depth = 1; 

        //说话
        List<object> talkList = JsonUtil.getMiniObject(config, "talk") as List<object>;
        string talkContent;
        if (talkList.Count > 0)
        {
            // The integer Random.Range excludes its upper bound, so with three talk entries the
            // index is 0, 1 or 2. When the list is empty, no label is made and lblTalk stays null.
            talkContent = talkList[UnityEngine.Random.Range(0, talkList.Count)].ToString();
            lblTalk = UICreate.createLabel(talkBg.gameObject, talkContent, 0, 0, 100, 30, 20);
            lblTalk.name = "lblTalk";
            lblTalk.depth = talkBg.depth + 1;
            lblTalk.overflowMethod = UILabel.Overflow.ShrinkContent;
            lblTalk.SetDimensions(186, 62);
            lblTalk.pivot = UIWidget.Pivot.TopLeft;
            // With a TopLeft pivot, the 186x62 text box starts at (-90, 40) inside talkBg.
            // ShrinkContent scales long lines down to fit that box.
            lblTalk.transform.localPosition = new Vector3(-90, 40);

            lblTalk.effectStyle = UILabel.Effect.None;
        }


        #region  记录
        //记录
        lblRecord = UICreate.createLabel(content, "", 745, -125, 100, 30, 20);
        lblRecord.name = "lblRecord";
        lblRecord.pivot = UIWidget.Pivot.TopLeft;
        lblRecord.overflowMethod = UILabel.Overflow.ClampContent;
        lblRecord.spacingY = 5;
        lblRecord.SetDimensions(231, 277);
        lblRecord.effectStyle = UILabel.Effect.None;
        lblRecord.depth = 1;
        lblRecord.fontSize = 18;
        // The label's pivot is TopLeft, so it extends right and down from its origin. For the
        // 231x277 size, the collider centre becomes (115.5, -138.5), which makes the click area
        // cover exactly the drawn text.
        BoxCollider boxCollider = lblRecord.gameObject.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(lblRecord.width, lblRecord.height);
        boxCollider.center = new Vector3(lblRecord.width / 2f, lblRecord.height / -2f);
        chatLinkEvent linkEvent = lblRecord.gameObject.AddComponent<chatLinkEvent>();
        linkEvent.SetHunt();
        linkEvent.parent = lblRecord.gameObject;

        #endregion

        //提示
        lblTips = UICreate.createLabel(content, LanUtil.getValue(111800), 65, -498, 100, 30, 20);
        lblTips.fontSize = 18;
        lblTips.name = "lblTips";
        lblTips.effectStyle = UILabel.Effect.None;
        lblTips.color = new Color32(93, 64, 28, 255);
        lblTips.depth = 2;

        #region 单抽按钮
        //btn
        //单抽按钮
        btnDrawOnce = UICreate.createCustomInlayButton(content, "btnDrawOnce", "spButton","spButton", "spButton", 300, -443, onDrawClick, "treasureHunt", false);
        btnDrawOnce.width = 190;
        btnDrawOnce.height = 60;
        btnDrawOnce.gameObject.AddComponent<ButtonAvailableUtil>();
        btnDrawOnce.depth = 2;

        var simpleBg = UICreate.createUIAtlasSimpleBg(btnDrawOnce.gameObject, UrlManager.ModuleAtlasPath("treasureHunt", "one", "uiatlas"), -65, 0, 1, 1, 0);
        simpleBg.depth = 2;
        // The overlay image is added to cleanList so that destroy calls Clean on it. The same is
        // done for the ten and fifty overlays.
        cleanList.Add(simpleBg);

        //十连按钮
        btnDrawTenTimes = UICreate.createCustomInlayButton(content, "btnDrawTenTimes", "spButton", "spButton", "spButton", 495, -444, onDrawClick, "treasureHunt", false);
        btnDrawTenTimes.width = 190;
        btnDrawTenTimes.height = 60;
        btnDrawTenTimes.gameObject.AddComponent<ButtonAvailableUtil>();
        btnDrawTenTimes.setDepth(1);

        simpleBg = UICreate.createUIAtlasSimpleBg(btnDrawTenTimes.gameObject, UrlManager.ModuleAtlasPath("treasureHunt", "ten", "uiatlas"), -65, 0, 1, 1, 0);
        simpleBg.depth = 2;
        cleanList.Add(simpleBg);

        //五十连按钮
        btnDrawFiftyTimes = UICreate.createCustomInlayButton(content, "btnDrawFiftyTimes", "spButton", "spButton", "spButton", 690, -444, onDrawClick, "treasureHunt", false);
        btnDrawFiftyTimes.width = 190;
        btnDrawFiftyTimes.height = 60;
        btnDrawFiftyTimes.gameObject.AddComponent<ButtonAvailableUtil>();
        btnDrawFiftyTimes.setDepth(1);

        simpleBg = UICreate.createUIAtlasSimpleBg(btnDrawFiftyTimes.gameObject, UrlManager.ModuleAtlasPath("treasureHunt", "fifty", "uiatlas"), -65, 0, 1, 1, 0);
        simpleBg.depth = 2;
        cleanList.Add(simpleBg);
        //消耗
        lblCostOnce = UICreate.createLabel(btnDrawOnce.gameObject, "label", 0, 0, 100, 30, 20);
        lblCostOnce.depth = 3;
        lblCostOnce.name = "lblCostOnce";
        lblCostOnce.effectStyle = UILabel.Effect.None;
        lblCostOnce.pivot = UIWidget.Pivot.Right;
        lblCostOnce.transform.localPosition = new Vector3(17, 11);
        lblCostOnce.color = new Color32(93, 64, 28, 255);

        lblCostTen = UICreate.createLabel(btnDrawTenTimes.gameObject, "label", 0, 0, 100, 30, 20);
        lblCostTen.depth = 3;
        lblCostTen.name = "lblCostTenTimes";
        lblCostTen.effectStyle = UILabel.Effect.None;
        lblCostTen.pivot = UIWidget.Pivot.Right;
        lblCostTen.transform.localPosition = new Vector3(17, 11);
        lblCostTen.color = new Color32(93, 64, 28, 255);

        lblCostFifty = UICreate.createLabel(btnDrawFiftyTimes.gameObject, "", 0, 0, 100, 30, 20);
        lblCostFifty.depth = 3;
        lblCostFifty.name = "lblCostFiftyTimes";
        lblCostFifty.effectStyle = UILabel.Effect.None;
        lblCostFifty.pivot = UIWidget.Pivot.Right;
        lblCostFifty.transform.localPosition = new Vector3(17, 11);
        lblCostFifty.color = new Color32(93, 64, 28, 255);

        //赠送天宫币数量
        lblSendCopper1 = UICreate.createLabel(btnDrawOnce.gameObject, "", 0, 0, 100, 30, 20);
        lblSendCopper1.fontSize = 16;
        lblSendCopper1.pivot = UIWidget.Pivot.Center;
        lblSendCopper1.transform.localPosition = new Vector3(20, -12);
        lblSendCopper1.alignment = NGUIText.Alignment.Center;
        lblSendCopper1.depth = 3;
        lblSendCopper1.overflowMethod = UILabel.Overflow.ShrinkContent;
        lblSendCopper1.SetDimensions(140, 20);
        lblSendCopper1.effectStyle = UILabel.Effect.None;
        lblSendCopper1.color = new Color32(93, 64, 28, 255);

        lblSendCopper10 = UICreate.createLabel(btnDrawTenTimes.gameObject, "", 0, 0, 100, 30, 20);
        lblSendCopper10.fontSize = 16;
        lblSendCopper10.pivot = UIWidget.Pivot.Center;
        lblSendCopper10.transform.localPosition = new Vector3(20, -12);
        lblSendCopper10.alignment = NGUIText.Alignment.Center;
        lblSendCopper10.depth = 3;
        lblSendCopper10.overflowMethod = UILabel.Overflow.ShrinkContent;
        lblSendCopper10.SetDimensions(140, 20);
        lblSendCopper10.effectStyle = UILabel.Effect.None;
        lblSendCopper10.color = new Color32(93, 64, 28, 255);

        lblSendCopper50 = UICreate.createLabel(btnDrawFiftyTimes.gameObject, "", 0, 0, 100, 30, 20);
        lblSendCopper50.fontSize = 16;
        lblSendCopper50.pivot = UIWidget.Pivot.Center;
        lblSendCopper50.transform.localPosition = new Vector3(20, -12);
        lblSendCopper50.alignment = NGUIText.Alignment.Center;
        lblSendCopper50.depth = 3;
        lblSendCopper50.overflowMethod = UILabel.Overflow.ShrinkContent;
        lblSendCopper50.SetDimensions(140, 20);
        lblSendCopper50.effectStyle = UILabel.Effect.None;
        lblSendCopper50.color = new Color32(93, 64, 28, 255);

        //勇气值按钮
        btnBrave = UICreate.createCustomInlayButton(content, "btnDrawFiftyTimes", "courageShop","courageShop", "courageShop", 885, -444, onBraveClick, "treasureHunt", false);
        btnBrave.gameObject.AddComponent<ButtonAvailableUtil>();
        btnBrave.setDepth(1);
        lblBrave = UICreate.createColorLabel(btnBrave.gameObject, LanUtil.getValue(111801), -14, 12, 100, 30, 20);
        // lblBraveValue starts with only the text for 111802. setData later rewrites it as that
        // same text followed by vo.brave_value.
        lblBraveValue = UICreate.createColorLabel(btnBrave.gameObject, LanUtil.getValue(111802), -14, -12, 100, 30, 20);
        lblBrave.effectStyle = lblBraveValue.effectStyle = UILabel.Effect.Outline;
        lblBrave.effectColor = lblBraveValue.effectColor = new Color32(85, 17, 10, 255);
        lblBrave.gradientBottom = lblBraveValue.gradientBottom = new Color32(236, 219, 102, 255);
        #endregion
        #region 拥有货币
        // lblOwnKey and lblOwnGold start empty and are filled only by setMoneyLabel. Their Right
        // pivot keeps the numbers ending just left of the key image and money icon.
        lblOwnKey = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        lblOwnKey.name = "lblOwnKey";
        lblOwnKey.pivot = UIWidget.Pivot.Right;
        lblOwnKey.transform.localPosition = new Vector3(795, -497);
        lblOwnKey.fontSize = 20;
        lblOwnKey.effectStyle = UILabel.Effect.None;

        lblOwnGold = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        lblOwnGold.name = "lblOwnGold";
        lblOwnGold.pivot = UIWidget.Pivot.Right;
        lblOwnGold.transform.localPosition = new Vector3(973, -497);
        lblOwnGold.fontSize = 20;
        lblOwnGold.effectStyle = UILabel.Effect.None;

        //柜台币

        moneyIcon = UICreate.createMoneyIcon(btnDrawTenTimes.gameObject, 3, 38, 14, -0.01f);
        moneyIcon.depth = 3;
        moneyIcon.name = "moneyIcon1";

        moneyIcon = UICreate.createMoneyIcon(btnDrawFiftyTimes.gameObject, 3, 38, 14, -0.01f);
        moneyIcon.depth = 3;
        moneyIcon.name = "moneyIcon2";

        moneyIcon = UICreate.createMoneyIcon(btnDrawOnce.gameObject, 3, 38, 14, -0.01f);
        moneyIcon.depth = 3;
        moneyIcon.name = "moneyIcon3";

        moneyIcon = UICreate.createMoneyIcon(content.gameObject, 3, 852, -495, -0.01f);
        moneyIcon.depth = 3;
        moneyIcon.name = "moneyIcon4";



        key = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("treasureHunt", "mini_key", "uiatlas"), 676, -495, 1, 1, 0);
        key.depth = 1;
        #endregion
        #region 预览
        previewBtn = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasureHunt", "sButton", "uiatlas"), 353, -130, 1, 1, 0);
        previewBtn.depth = 2;
        preview = UICreate.createUIAtlasSimpleBg(previewBtn.gameObject, UrlManager.ModuleAtlasPath("treasureHunt", "more", "uiatlas"), 0, 0, 1, 1, 0);
        preview.depth = 3;
        BoxCollider previewBox = previewBtn.gameObject.AddComponent<BoxCollider>();
        previewBox.size = new Vector3(71, 37);
        // The 71x37 collider on previewBtn turns the image into a button that asks for the
        // "TreasureHuntPreview" module through a "menuOpen" notification.
        UIEventListener.Get(previewBox.gameObject).onClick = (go) =>
        {
            AppFacade.getInstance().SendNotification("menuOpen",
                new ModuleParam("TreasureHuntPreview", 0, 0, null));
        };

        tempWareh = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasureHunt", "getReward", "uiatlas"), 143, -490, 1, 1, 0);
        tempWareh.depth = 2;
        tempWareh.gameObject.AddComponent<UIButtonScale>();
        // newMark is static, so showNewMark can reach it without an instance, and each initUI run
        // replaces it. It starts hidden and becomes visible only when tipsStatue holds key 1075
        // with a nonzero value.
        newMark = UICreate.createUIAtlasSimpleBg(tempWareh.gameObject,
                                                 UrlManager.ModuleAtlasPath("treasureHunt", "tip", "uiatlas"), 20, 10, 1, 1, 0);
        newMark.gameObject.SetActive(false);
        newMark.depth = 3;
        if (TipsIconVo.tipsStatue.ContainsKey(1075)) showNewMark(TipsIconVo.tipsStatue[1075] != 0);
        BoxCollider waBox = tempWareh.gameObject.AddComponent<BoxCollider>();
        waBox.size = new Vector3(85, 80);

        // The 85x80 collider on tempWareh opens the "TreasureHuntStock" module. UIButtonScale,
        // added above, gives the image a press effect.
        UIEventListener.Get(waBox.gameObject).onClick = (go) =>
         {
             AppFacade.getInstance().SendNotification("menuOpen",
                                                      new ModuleParam("TreasureHuntStock", 0, 0, null));
         };
        #endregion



        #region 下方货币底框
        // Both money frames come from the "treasure" atlas rather than "treasureHunt". destroy
        // unloads the texture through moneyBg1's atlas and removes that atlas path.
        moneyBg1 = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "bb1", "uiatlas"), 730, -547, 148, 26, 0);
        moneyBg2 = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "bb1", "uiatlas"),905, -547, 148, 26, 0);

        #endregion

        #region 标题
        title = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasureHunt", "title", "uiatlas"), 512, -75, 1, 1, 0);

        chestRecordBg = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasureHunt", "showBg", "uiatlas"), 215, -292, 299, 282, 0);
        chestRecord = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasureHunt", "preview", "uiatlas"), 215, -130, 1, 1, 0);
        chestRecord.depth = 1;
        chestLeftTitleBg = UICreate.createUIAtlasSimpleBg(chestRecord.gameObject, UrlManager.ModuleAtlasPath("treasureHunt", "titleBg", "uiatlas"), 0, 0, 285, 33, 0);
                
        chestBg = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasureHunt", "showBg", "uiatlas"), 858, -292, 246, 282, 0);
        chest = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasureHunt", "rumor", "uiatlas"), 858, -130, 1, 1, 0);
        chest.depth = 1;
        chestRightTitleBg = UICreate.createUIAtlasSimpleBg(chest.gameObject, UrlManager.ModuleAtlasPath("treasureHunt", "titleBg", "uiatlas"), 0, 0, 240, 33, 0);
        
        #endregion
        initEquips();
        // setData runs here only when a message has already arrived. Otherwise the cost and brave
        // labels keep their placeholder text until setData is called later.
        if (TreasureHuntUtil.msg != null) setData();
    }

    void initEquips()
    {
        // Each id in "edgeItemList" becomes one item cell. The count of entries decides how many
        // rows the grid has.
        List<object> itemList = JsonUtil.getMiniObject(config, "edgeItemList") as List<object>;
        GameObject obj = UICreate.createGameObject(content, 0, 0, 0);
        obj.name = "edgeitems";
        for (int i = 0; i < itemList.Count; i++)
        {
            ToolImage image = UICreate.create<ToolImage>(obj, 0, 0, 0);
            image.showBind = true;
            image.name = "itemImage" + i.ToString("D2");
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            // The grid has three columns 94 apart and rows 90 apart. For example, i = 4 gives
            // column 1 and row 1, so the cell is at (215, -241).
            image.setLocation(121 + 94*(i%3), -151 - 90*(i/3), 0);
            image.ShowSingleGrid= false;
            image.showItemCount = false;
            image.cellType = 12;
            image.setPackImageDepth(2);

            ToolVO vo = MoreUtil.getVoById(itemList[i].ToString());
            // bind is set to 2 on the VO returned by MoreUtil.getVoById before it is assigned,
            // together with showBind = true above.
            vo.bind = 2;
            image.Value = vo;

            UIAtlasSimpleBg bg = UICreate.createUIAtlasSimpleBg(image.gameObject,
                UrlManager.ModuleAtlasPath("treasure", "small_grid", "uiatlas"), 0, 0, 1, 1, 0);
            bg.depth = 1;

            // Each cell background goes into cleanList so that destroy calls Clean on it along
            // with the other widgets.
            cleanList.Add(bg);
        } 
    }

    void onDrawClick(GameObject go)
    {
        // Sets the shared flag that destroy resets to false. It is set before the notification is
        // sent.
        ChestOpenWindow.inwindow = true;
        // Invoke looks up the method by its string name after a 0.1-second delay, so the balances
        // refresh shortly after the request. The method must stay named setMoneyLabel for the
        // lookup to find it.
        Invoke("setMoneyLabel", 0.1f);
        // An object whose name matches none of the three cases sends nothing. The money refresh
        // above is still scheduled.
        switch (go.name)
        {
            case "btnDrawOnce":
                AppFacade.getInstance().SendNotification("sDrawHuntOnce");
                break;
            case "btnDrawTenTimes":
                AppFacade.getInstance().SendNotification("sDrawHuntTen");
                break;
            case "btnDrawFiftyTimes":
                AppFacade.getInstance().SendNotification("sDrawHuntFifty");
                break;
        }
    }

    void onBraveClick(GameObject go)
    {
        AppFacade.getInstance().SendNotification("menuOpen",
                                   new ModuleParam("BraveShop", 0, 0, null));
    }

    void OnCloseClick(GameObject go)
    {
        // Sends "menuOpen" for "TreasureHunt" with 2 as its third argument. The window's own
        // destroy does the teardown, not this handler.
        AppFacade.getInstance().SendNotification("menuOpen",
                                  new ModuleParam("TreasureHunt", 0, 2, null));
    }

    void setMoneyLabel()
    {
        // The key count is the counts field of the pack entry returned for "204000005". The gold
        // amount is read straight from the player's money data.
        lblOwnKey.text = PackListUtil.getInstance().getDragInfoVO("204000005").counts.ToString();
        lblOwnGold.text = PlayerData.getInstance().data.moneyData.gold.ToString();
    }
    internal void setData()
    {
        Proto51403501 vo = TreasureHuntUtil.msg;
        // Each cost array must have at least two elements. Element 0 is shown as the cost, and
        // element 1 is formatted into the text for 110079 on the matching send label.
        lblCostOnce.text = vo.cost_one[0].ToString();
        lblCostTen.text = vo.cost_ten[0].ToString();
        lblCostFifty.text = vo.cost_fifty[0].ToString();
        lblSendCopper1.text = string.Format(LanUtil.getValue(110079), vo.cost_one[1]);
        lblSendCopper10.text = string.Format(LanUtil.getValue(110079), vo.cost_ten[1]);
        lblSendCopper50.text = string.Format(LanUtil.getValue(110079), vo.cost_fifty[1]);
        lblBraveValue.text = LanUtil.getValue(111802) + vo.brave_value;
        setMoneyLabel();
    }
    public void setRecord(List<ProtoDivineRecord> list)
    {
        lblRecord.text = "";
        string output = "";
        // List.Reverse reorders the caller's list in place. The index i passed to
        // TreasureHuntUtil.record is therefore the position after reversal.
        list.Reverse();
        for (int i = 0; i < list.Count; i++)
        {
            string str = TreasureHuntUtil.record(list[i], i);

            // Each entry is merged into the running text through LanUtil.StringProfile. With two
            // entries, the result is StringProfile(StringProfile("", s0), s1), and an empty list
            // leaves the label as "".
            output = LanUtil.StringProfile(output, str);
        }
        lblRecord.text = output;
    }
    public override void destroy()
    {
        // The atlas textures of moneyBg1 and chestBg are unloaded first, while both widgets still
        // hold their atlas. The Clean calls below run after this.
        if (moneyBg1 != null && moneyBg1.atlas != null) Resources.UnloadAsset(moneyBg1.atlas.texture);
        if (chestBg != null && chestBg.atlas != null) Resources.UnloadAsset(chestBg.atlas.texture);
        if (btnDrawFiftyTimes != null)
        {
            btnDrawFiftyTimes.dispose();
            btnDrawFiftyTimes = null;
        }
        if (btnDrawTenTimes != null)
        {
            btnDrawTenTimes.dispose();
            btnDrawTenTimes = null;
        }
        
        if (allBg != null)
        {
            allBg.Unload();
            allBg = null;
        }
        if (roleBg != null)
        {
            roleBg.Unload();
            roleBg = null;
        }

        // The remaining widget fields are appended to cleanList here, so every entry gets Clean in
        // the single loop below.
        cleanList.Add(chest);
        cleanList.Add(moneyBg1);
        cleanList.Add(moneyBg2);
        cleanList.Add(title);
        cleanList.Add(chestRecordBg);
        cleanList.Add(chestRecord);
        cleanList.Add(chestLeftTitleBg);
        cleanList.Add(chestBg);
        cleanList.Add(chest);
        cleanList.Add(key);
        cleanList.Add(chestRightTitleBg);
        cleanList.Add(previewBtn);
        cleanList.Add(preview);
        cleanList.Add(tempWareh);
        cleanList.Add(newMark);
        cleanList.Add(talkBg);

        for (int i = 0; i < cleanList.Count; i++)
        {
            // The null check skips fields that were never created. One example is talkBg when
            // initUI did not run.
            if (cleanList[i] != null) cleanList[i].Clean();
        }

        // Clearing the list drops the references, so a later build starts from an empty list.
        cleanList.Clear();
        ChestOpenWindow.inwindow = false;

        // Releases the three atlas bundles by path after the widgets that used them have been
        // cleaned.
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("treasureHunt", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("treasure", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("firstCharge", "uiatlas"));

        // Removes the mediator registered in OnStart by its NAME, and then sends "sCloseTreasure".
        // base.destroy runs last, after all of this window's own cleanup.
        AppFacade.getInstance().RemoveMediator(TreasureHuntMediator.NAME);
        AppFacade.getInstance().SendNotification("sCloseTreasure");
        
        base.destroy();
    }

    public static void showNewMark(bool show)
    {
        // newMark is null until the first initUI. Until then the call does nothing, and the
        // tipsStatue check in initUI sets the mark's first state.
        if (newMark != null) newMark.gameObject.SetActive(show);
    }
}
