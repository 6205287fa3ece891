/*
 * Builds and runs a popup that converts dried fish into gold at a rate given by the caller.
 * showWindow stores the maximum fish amount, the maximum gold amount and both ratios, then calls
 * show(). initUI reads those fields when it formats the rate and result labels, so they must be
 * set before it runs. Editing the number input clamps it to the fish maximum and recomputes the
 * gold preview. The exchange button posts the chosen fish count as the "sMoneyCatConvert"
 * notification and closes the window, and getInstance keeps a single instance in a static field,
 * creating it on demand.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using AssemblyCSharp;

public class MoneyCatExchangeWindow : Window
{
    public static MoneyCatExchangeWindow instance;
    private int maxFishNum; //鱼干最大数量
    private int maxGoldNum; //黄金最大数量
    /// <summary>
    /// fishRatio and goldRatio together give the rate, so gold = fish × goldRatio / fishRatio; both
    /// keep their default of 0 until showWindow sets them.
    /// </summary>
    private float fishRatio; //鱼干比例
    private float goldRatio; //黄金比例

    private UILabel lblTitle;
    private UILabel lblExchangeRateText;
    private UILabel lblFishRate;
    private UILabel lblGoldRate;
    private UILabel lblFishExchange;
    private UILabel lblGoldExchange;
    private NumTextInput inputExchangeNum;

    private UIAtlasSimpleBg bgTitle;
    private UIAtlasSimpleBg bgBlue;
    private UISprite btnExchange;
    private List<UIAtlasSimpleBg> cloudList;
    private UIAtlasSimpleBg allBG;
    private UIAtlasSimpleBg fishIcon1;
    private UIAtlasSimpleBg fishIcon2;
    private UISprite goldIcon1;
    private UISprite goldIcon2;

    private CustomInlayButton closeBtn;
    private UISprite cutoffRule;

    protected override void OnStart()
    {
        initUI();
    }

    protected override void OnLaterStart()
    {
        base.OnLaterStart();
        // The dimmer is switched off after the base call, so this window shows no dimmed backdrop
        // behind it.
        dimmerBg.gameObject.SetActive(false);
    }

    void initUI()
    {
        setSize(337, 298);
        setBGStyle("cellbg1");

        base.cutoffRule.gameObject.SetActive(false);

        dimmerBg.depth = -2;

        closeBtn = UICreate.createCustomInlayButton(content, "closeBtn", "closeBtn", "closeBtn2", "", 400, 40, OnCloseClick, "moneyCat");
        closeBtn.setDepth(10);

        allBG = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("moneyCat","convert_di","uiatlas"));
        allBG.setDepth(-2);
        allBG.SetDimensions(470, 335);
        allBG.transform.localPosition = new Vector3(170, -115, 0);

        bgTitle = UICreate.createUIAtlasSimpleBg(imageContain.gameObject, UrlManager.ModuleAtlasPath("moneyCat", "title_convert", "uiatlas"), 168, -45);
        bgTitle.name = "bgTitle";
        bgTitle.SetDimensions(430, 33);
        lblTitle = UICreate.createLabel(content, LanUtil.getValue(112602), 128, 5, 100, 30, 20);
        lblTitle.depth = 3;
        lblTitle.name = "lblTitle";
        lblTitle.effectStyle = UILabel.Effect.None;

        lblExchangeRateText = UICreate.createLabel(content, LanUtil.getValue(112612), 0, 0, 100, 30, 20);
        lblExchangeRateText.depth = 3;
        lblExchangeRateText.name = "lblExchangeRate";
        lblExchangeRateText.effectStyle = UILabel.Effect.None;
        lblExchangeRateText.transform.localPosition = new Vector3(55, -35);
        

        fishIcon1 = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("moneyCat","driedFish","uiatlas"), 165, -35);
        fishIcon1.depth = 1;
        fishIcon1.name = "fishIcon1";

        // Formats with fishRatio as it is when initUI runs; a value set after this point is not
        // shown here.
        lblFishRate = UICreate.createLabel(content, string.Format(LanUtil.getValue(112613), fishRatio), 0, 0, 100, 30, 20);
        lblFishRate.depth = 3;
        lblFishRate.name = "lblFishRate";
        lblFishRate.effectStyle = UILabel.Effect.None;
        lblFishRate.transform.localPosition = new Vector3(185, -35);
        
        // The gold icon's x follows the fish rate label's width so that the icon sits just past
        // the text: with a label width of 100 the icon lands at x 309 and the gold rate label at x
        // 333.
        goldIcon1 = UICreate.createUISprite(content, "money_3", 185 + lblFishRate.width + 24, -35);
        goldIcon1.depth = 1;
        goldIcon1.name = "goldIcon1";

        lblGoldRate = UICreate.createLabel(content, string.Format(LanUtil.getValue(112614), goldRatio), 0, 0, 100, 30, 20);
        lblGoldRate.depth = 3;
        lblGoldRate.name = "lblGoldRate";
        lblGoldRate.effectStyle = UILabel.Effect.None;
        lblGoldRate.transform.localPosition = new Vector3(185 + lblFishRate.width + 48, -35);

        fishIcon2 = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("moneyCat","driedFish","uiatlas"), 75, -160);
        fishIcon2.depth = 1;
        fishIcon2.name = "fishIcon1";

        goldIcon2 = UICreate.createUISprite(imageContain, "money_3", 75, -190);
        goldIcon2.depth = 1;
        goldIcon2.name = "goldIcon2";

        lblFishExchange = UICreate.createLabel(content, LanUtil.getValue(112615), 0, 0, 100, 30, 20);
        lblFishExchange.depth = 3;
        lblFishExchange.name = "lblLingqiExchange";
        lblFishExchange.effectStyle = UILabel.Effect.None;
        lblFishExchange.transform.localPosition = new Vector3(95, -110);

        // Starts out showing maxGoldNum; confirmInputValue later replaces this with the amount
        // computed from the typed fish count.
        lblGoldExchange = UICreate.createLabel(content, string.Format(LanUtil.getValue(112616), maxGoldNum), 0, 0, 100, 30, 20);
        lblGoldExchange.depth = 3;
        lblGoldExchange.name = "lblXianqiExchange";
        lblGoldExchange.effectStyle = UILabel.Effect.None;
        lblGoldExchange.transform.localPosition = new Vector3(95, -140);

        // confirmInputValue is the input's callback, and the field starts at the full fish
        // maximum.
        inputExchangeNum = UICreate.CreateNumTextInput(content, "numInput", 128, 27, 165, -110, confirmInputValue);
        inputExchangeNum.text = maxFishNum;
		
		bgBlue = UICreate.createUIAtlasSimpleBg(imageContain.gameObject, UrlManager.ModuleAtlasPath("moneyCat", "convert_di1", "uiatlas"), 168, -130);
        bgBlue.depth = -1;
        bgBlue.name = "bgBlue";
        bgBlue.SetDimensions(420, 225);

        btnExchange = UICreate.createUISprite(content, "btn_yellow_select");
        btnExchange.name = "btnExchange";
        btnExchange.depth = 2;
        btnExchange.SetDimensions(136, 58);
        btnExchange.transform.localPosition = new Vector3(170, -225);

        UILabel lbl = UICreate.createLabel(btnExchange.gameObject, LanUtil.getValue("108016"), -25, 0, 100, 30, 20);
        lbl.depth = 3;
        lbl.fontSize = 22;

        // The sprite gets its own BoxCollider so that it can receive clicks through
        // UIEventListener.
        BoxCollider box = btnExchange.gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(125, 60, 0);
        UIEventListener.Get(box.gameObject).onClick = onBtnClick;

        // cloudList starts empty here, and destroy cleans whatever it holds.
        cloudList = new List<UIAtlasSimpleBg>();
    }

    private void onBtnClick(GameObject go)
    {
        // A zero count is rejected with an alert and the window stays open; any other value
        // becomes the notification body and the window closes.
        if (inputExchangeNum.text == 0)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(108017));
        }
        else
        {
            AppFacade.getInstance().SendNotification("sMoneyCatConvert", inputExchangeNum.text);
            destroy();
        }
    }

    private void OnCloseClick(GameObject go)
    {
        destroy();
    }

    private void confirmInputValue()
    {
        // Caps the count at the fish maximum: 30 typed with maxFishNum 25 becomes 25.
        if (inputExchangeNum.text > maxFishNum)
        {
            inputExchangeNum.text = maxFishNum;
        }

        // The conversion is done in float and floored for display: fishRatio 10, goldRatio 1 and
        // 25 fish give 2.5, which is shown as 2.
        float converValue = inputExchangeNum.text * (goldRatio / fishRatio);
        lblGoldExchange.text = string.Format(LanUtil.getValue(112616), Math.Floor(converValue).ToString());
    }

    public static MoneyCatExchangeWindow getInstance()
    {
        // On the first call a new GameObject is created to carry the component; later calls reuse
        // the stored instance.
        if (instance == null)
        {
            GameObject obj = new GameObject();
            instance = obj.AddComponent<MoneyCatExchangeWindow>();
            obj.name = "MoneyCatExchangeWindow";
        }

        return instance;
    }

    public void showWindow(int _fishNum, int _goldNum, float _fishRatio, float _goldRatio)
    {
        // The values are stored before show() so that the labels built in initUI pick them up.
        maxFishNum = _fishNum;
        maxGoldNum = _goldNum;
        fishRatio = _fishRatio;
        goldRatio = _goldRatio;

        show();
    }

    public override void destroy()
    {
        base.destroy();

        // Runs after the base teardown: each cloud is cleaned and the list is emptied, so a later
        // destroy finds nothing left to clean.
        foreach (UIAtlasSimpleBg cloud in cloudList)
        {
            cloud.Clean();
        }

        cloudList.Clear();
    }

}
