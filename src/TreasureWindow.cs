/*
 * Builds the treasure drawing window and keeps it in step with notifications sent through
 * AppFacade. OnStart loads the config, lays out every widget in initUI and registers a
 * TreasureMediator. initUI asks for panel info, the draw record and the open state, and the
 * replies arrive through setData and setRecord. The three draw buttons share one click handler
 * that sends a different notification for each button. destroy releases the images, atlases and
 * mediator that setup acquired. Static fields hold the latest costs, the free-draw flag and the
 * new-mark sprite, so other code can read or change them without a window reference.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using AssemblyCSharp;

public class TreasureWindow : Window
{
	public TreasureWindow()
	{

	}

	private const int LUCK_MAX = 1000;
	
	private int t = 0;
	
	/// <summary>
	/// Collects atlas images whose Clean is called in destroy. initEquips adds the item grid
	/// frames, and destroy adds the window's own images just before the cleaning loop.
	/// </summary>
	private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
	
	/// <summary>
	/// Twelve x,y positions for the edge items: five across the top row, one at each end of the
	/// middle row and five across the bottom row. The columns step 121 from 389 to 873, framing the
	/// chest drawn at (631,-262).
	/// </summary>
	private int[ , ] posArr = new int[ , ]{{389, -94}, {510, -94}, {631, -94},
	{752, -94}, {873, -94}, {389, -214}, {873, -214},
	{389, -330}, {510, -330}, {631, -330}, {752, -330}, {873, -330}};

    private UILabel lblRecord;

    private UILabel lblCostOnce;

    private UILabel lblCostTenTimes;
    
    private UILabel lblCostFiftyTimes;

    private UILabel lblTips;

    private UILabel lblBtnOnce;

    private UILabel lblBtnTenTimes;
    
    private UILabel lblBtnFiftyTimes;

    /// <summary>
    /// 拥有金币数
    /// </summary>
    private UILabel lblOwnGold;

    /// <summary>
    /// 拥有钥匙数
    /// </summary>
    private UILabel lblOwnKey;

    /// <summary>
    /// 发送铜钱1
    /// </summary>
    private UILabel lblSendCopper1;

    /// <summary>
    /// 发送铜钱10
    /// </summary>
    private UILabel lblSendCopper10;

    /// <summary>
    /// 发送铜钱50
    /// </summary>
    private UILabel lblSendCopper50;

    /// <summary>
    /// 抽一次按钮
    /// </summary>
    private Button btnDrawOnce;

    /// <summary>
    /// 抽10次按钮
    /// </summary>
    private CustomInlayButton btnDrawTenTimes;

    /// <summary>
    /// 抽50次按钮
    /// </summary>
    private CustomInlayButton btnDrawFiftyTimes;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    private CustomInlayButton closeBtn;

    /// <summary>
    /// 抽一次的铜钱图标
    /// </summary>
    private UISprite moneyIcon;
    
    /// <summary>
    /// 正在使用的铜钱图标
    /// </summary>
    private UISprite rightMoneyIcon;

    /// <summary>
    /// 临时仓库图标
    /// </summary>
    private UISprite stockIcon;
    
    private UISprite bg;
    
    private UIAtlasSimpleBg preview;//查看预览图标
    
    private UIAtlasSimpleBg tempWareh;//临时仓库图标
    
    private UIAtlasSimpleBg cutoffline;//切割线
    
    private UIAtlasSimpleBg centerFrame;//中间按钮边框
    
    private UIAtlasSimpleBg key;//钥匙图标
    
    /// <summary>
    /// Static so that showNewMark can toggle it without a window instance. It stays null until
    /// initUI has run.
    /// </summary>
    private static UIAtlasSimpleBg newMark;//new图标
    
    private UIAtlasSimpleBg chest;//宝箱图标
    
    private UIAtlasSimpleBg moneyBg1;//铜钱钥匙背景图标
    
    private UIAtlasSimpleBg moneyBg2;//铜钱钥匙背景图标
    
    private UIAtlasSimpleBg leftScroll;//记录左卷轴背景
    
    private UIAtlasSimpleBg rightScroll;//记录右卷轴背景
    
    private UIAtlasSimpleBg title;//标题的图片字
    
    private UIAtlasSimpleBg chestRecordBg;//宝箱记录的背景
    
    private UIAtlasSimpleBg chestRecord;//宝箱记录中的图片字
    
    private SimpleBg TitleBg;//标题背景

    private Dictionary<string, object> config;

    public static UIEffect centerFrameEffect;

    /// <summary>
    /// Set by setData from element 0 of each cost array in the server message.
    /// </summary>
    public static int costOnce;

    public static int costTenTimes;

    public static int costFiftyTimes;

    /// <summary>
    /// While true, the next click on btnDrawOnce sends sFreeDraw instead of sDrawOnce and clears
    /// the flag.
    /// </summary>
    public static bool freeDraw = false;

    /// <summary>
    /// The config must be loaded before initUI, because initEquips reads its item lists.
    /// CheckNewbie runs after initUI because it points the guide at btnDrawOnce and tempWareh,
    /// which initUI creates.
    /// </summary>
    protected override void OnStart()
    {
    	config = TreasureUtil.getConfig();
        
        initUI();
        
        AppFacade.getInstance().RegisterMediator (new TreasureMediator(this));
        
        CheckNewbie();
        
        moduleName = null;
    }
    
    protected override void OnLaterStart()
    {
    	base.OnLaterStart();
    }
    
	/// <summary>
	/// 新手指导
	/// </summary>
    private void CheckNewbie()
    {
    	if(NewBieUtil.IsGuiding())
    	{
			// The post-increment switches on the old step value. Step 0 highlights the draw button
			// and sets this method as the callback, so when that callback runs, the counter is
			// already 1 and the temp warehouse icon is highlighted next.
			switch(NewBieUtil.curGuideStep++)
			{
				case 0:
					NewBieUtil.ShowGuiding(btnDrawOnce, null, 1, 0.1f);
					NewBieUtil.callBack = CheckNewbie;
					break;
				case 1:
					NewBieUtil.ShowGuiding(tempWareh, null, 1, 0.01f);
					break;
			}
    	}
    }

    /// <summary>
    /// 初始化打开UI面板中内容
    /// </summary>
    void initUI()
    {
    	setSize(974, 535);
		// base.closeBtn is hidden for this window.
		base.closeBtn.gameObject.SetActive(false);
		
		// Replaces the hidden base button with an inlaid close button at the top right.
		closeBtn = UICreate.createCustomInlayButton(content, "closeBtn",
			"close_up", "close_press", "", 822+166, -34,
			OnCloseClick, "MyUISettings", true);
			
		closeBtn.setDepth(10);
			
		bg = UICreate.createUISprite(imageContain, "defaultBaseboard2", 500f, -323f, null, null, 0);
		
		bg.SetDimensions(950, 500);
		
		bg.depth = -1;
		
		bg.name = "bg";
		
		key = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("treasure", "mini_key", "uiatlas"), 638f, -502, 1, 1, 0);
		
		key.depth = 1;
		
		lblRecord = UICreate.createLabel(content, "", 70, -109, 100, 30);
		
		lblRecord.name = "lblRecord";
		
		lblRecord.pivot = UIWidget.Pivot.TopLeft;
		
		lblRecord.overflowMethod = UILabel.Overflow.ClampContent;
		
		lblRecord.spacingY = 5;
		
		lblRecord.SetDimensions(231, 277);
		
		lblRecord.effectStyle = UILabel.Effect.None;
		
		lblRecord.depth = 1;
		
		lblRecord.fontSize = 18;
		
		// The label has a TopLeft pivot, so it extends right and down from its origin, and the
		// collider centre is offset to (w/2, -h/2). For 231x277 that gives (115.5, -138.5), which
		// lets clicks land anywhere on the record text.
		BoxCollider box = lblRecord.gameObject.AddComponent<BoxCollider>();
		
		box.size = new Vector3(lblRecord.width, lblRecord.height);
		
		box.center = new Vector3(lblRecord.width/2f, lblRecord.height/-2f);
		
		lblRecord.gameObject.AddComponent<chatLinkEvent>().parent = lblRecord.gameObject;
		
		lblTips = UICreate.createLabel(content, LanUtil.getValue(110054), 334, -499, 100, 30);
		
		lblTips.name = "lblTips";
		
		lblTips.effectStyle = UILabel.Effect.None;
		
		lblTips.color = Color.red;
		
		lblTips.depth = 2;
		
		// Each button's GameObject name must match a case in onDrawClick, because all three share
		// that handler and it dispatches on go.name.
		btnDrawOnce = UICreate.createButton(content, "", 414, -443, 125, 60);
		
		btnDrawOnce.styleName = "Button_yellow";
		
		btnDrawOnce.setSize(152, 58);
		
		btnDrawOnce.gameObject.AddComponent<ButtonAvailableUtil>();
		
		btnDrawOnce.name = "btnDrawOnce";
		
		btnDrawOnce.setDepth(1);
		
		btnDrawOnce.onClick = onDrawClick;
		
		lblBtnOnce = UICreate.createLabel(btnDrawOnce.gameObject, LanUtil.getValue(110414), -64, 11, 100, 30);
		
		lblBtnOnce.name = "lblBtnOnce";
		
		lblBtnOnce.effectStyle = UILabel.Effect.None;
		
		lblBtnOnce.depth = 2;
		
		btnDrawTenTimes = UICreate.createCustomInlayButton(content, "chargeBtn", "chargeBtn", "btn_select", "btn_enabled", 629, -444, onDrawClick, "firstCharge", false);
		
		btnDrawTenTimes.gameObject.AddComponent<ButtonAvailableUtil>();
		
		btnDrawTenTimes.setSize(152, 58);
		
		btnDrawTenTimes.name = "btnDrawTenTimes";
		
		btnDrawTenTimes.setDepth(1);
		
		lblBtnTenTimes = UICreate.createLabel(btnDrawTenTimes.gameObject, LanUtil.getValue(110415), -64, 11, 100, 30);
		
		lblBtnTenTimes.name = "lblBtnTenTimes";
		
		lblBtnTenTimes.effectStyle = UILabel.Effect.None;
		
		lblBtnTenTimes.depth = 2;
		
		btnDrawFiftyTimes = UICreate.createCustomInlayButton(content, "chargeBtn", "chargeBtn", "btn_select", "btn_enabled", 848, -444, onDrawClick, "firstCharge", false);
		
		btnDrawFiftyTimes.gameObject.AddComponent<ButtonAvailableUtil>();
		
		btnDrawFiftyTimes.setSize(152, 58);
		
		btnDrawFiftyTimes.name = "btnDrawFiftyTimes";
		
		btnDrawFiftyTimes.setDepth(1);
		
		lblBtnFiftyTimes = UICreate.createLabel(btnDrawFiftyTimes.gameObject, LanUtil.getValue(110416), -64, 11, 100, 30);
		
		lblBtnFiftyTimes.name = "lblBtnFiftyTimes";
		
		lblBtnFiftyTimes.effectStyle = UILabel.Effect.None;
		
		lblBtnFiftyTimes.depth = 2;
		
		// The cost labels use a Right pivot at x 33, so the number grows leftward and stays clear
		// of the money icon placed at x 53 on the same button.
		lblCostOnce = UICreate.createLabel(btnDrawOnce.gameObject, "label", 0, 0, 100, 30, 20);
		
		lblCostOnce.depth = 2;
		
		lblCostOnce.name = "lblCostOnce";
		
		lblCostOnce.effectStyle = UILabel.Effect.None;
		
		lblCostOnce.pivot = UIWidget.Pivot.Right;

		lblCostOnce.transform.localPosition = new Vector3(33f, 11f);
		
		lblCostTenTimes = UICreate.createLabel(btnDrawTenTimes.gameObject, "label", 0, 0, 100, 30, 20);
		
		lblCostTenTimes.depth = 2;
		
		lblCostTenTimes.name = "lblCostTenTimes";
		
		lblCostTenTimes.effectStyle = UILabel.Effect.None;
		
		lblCostTenTimes.pivot = UIWidget.Pivot.Right;

		lblCostTenTimes.transform.localPosition = new Vector3(33f, 11f);
		
		lblCostFiftyTimes = UICreate.createLabel(btnDrawFiftyTimes.gameObject, "", 0, 0, 100, 30, 20);
		
		lblCostFiftyTimes.depth = 2;
		
		lblCostFiftyTimes.name = "lblCostFiftyTimes";
		
		lblCostFiftyTimes.effectStyle = UILabel.Effect.None;
		
		lblCostFiftyTimes.pivot = UIWidget.Pivot.Right;
		
		lblCostFiftyTimes.transform.localPosition = new Vector3(33f, 11f);
		
		// The per-button bonus text sits centred below the cost line and shrinks to fit a 135x20
		// box instead of overflowing.
		lblSendCopper1 = UICreate.createLabel(btnDrawOnce.gameObject, "", 0, 0, 100, 30, 20);
		
		lblSendCopper1.pivot = UIWidget.Pivot.Center;
		
		lblSendCopper1.transform.localPosition = new Vector3(0, -12f);
		
		lblSendCopper1.alignment = NGUIText.Alignment.Center;
		
		lblSendCopper1.depth = 3;
		
		lblSendCopper1.overflowMethod = UILabel.Overflow.ShrinkContent;
		
		lblSendCopper1.SetDimensions(135, 20);
		
		lblSendCopper1.effectStyle = UILabel.Effect.None;
		
		lblSendCopper10 = UICreate.createLabel(btnDrawTenTimes.gameObject, "", 0, 0, 100, 30, 20);
		
		lblSendCopper10.pivot = UIWidget.Pivot.Center;
		
		lblSendCopper10.transform.localPosition = new Vector3(0, -12f);
		
		lblSendCopper10.alignment = NGUIText.Alignment.Center;
		
		lblSendCopper10.depth = 3;
		
		lblSendCopper10.overflowMethod = UILabel.Overflow.ShrinkContent;
		
		lblSendCopper10.SetDimensions(135, 20);
		
		lblSendCopper10.effectStyle = UILabel.Effect.None;
		
		lblSendCopper50 = UICreate.createLabel(btnDrawFiftyTimes.gameObject, "", 0, 0, 100, 30, 20);
		
		lblSendCopper50.pivot = UIWidget.Pivot.Center;
		
		lblSendCopper50.transform.localPosition = new Vector3(0, -12f);
		
		lblSendCopper50.alignment = NGUIText.Alignment.Center;
		
		lblSendCopper50.depth = 3;
		
		lblSendCopper50.overflowMethod = UILabel.Overflow.ShrinkContent;
		
		lblSendCopper50.SetDimensions(135, 20);
		
		lblSendCopper50.effectStyle = UILabel.Effect.None;
		
		// The key and gold counts are right-aligned at x 749 and x 918, just left of their
		// background strips. setMoneyLabel fills in their text.
		lblOwnKey = UICreate.createLabel(content, "", 0, 0, 100, 30);
		
		lblOwnKey.name = "lblOwnKey";
		
		lblOwnKey.pivot = UIWidget.Pivot.Right;
		
		lblOwnKey.transform.localPosition = new Vector3(749, -503);
		
		lblOwnKey.fontSize = 20;
		
		lblOwnKey.effectStyle = UILabel.Effect.None;
		
		lblOwnGold = UICreate.createLabel(content, "", 0, 0, 100, 30);
		
		lblOwnGold.name = "lblOwnGold";
		
		lblOwnGold.pivot = UIWidget.Pivot.Right;
		
		lblOwnGold.transform.localPosition = new Vector3(918, -503);
		
		lblOwnGold.fontSize = 20;
		
		lblOwnGold.effectStyle = UILabel.Effect.None;
		
		// Four money icons are created, one on each button and one in the panel. The field is
		// reassigned each time, so it ends up holding only the panel icon.
		moneyIcon = UICreate.createMoneyIcon(btnDrawTenTimes.gameObject, 3, 53, 11, -0.01f);
		
		moneyIcon.depth = 2;
		
		moneyIcon.name = "moneyIcon";
		
		moneyIcon = UICreate.createMoneyIcon(btnDrawFiftyTimes.gameObject, 3, 53f, 11, -0.01f);
		
		moneyIcon.depth = 2;
		
		moneyIcon.name = "moneyIcon";
		
		moneyIcon = UICreate.createMoneyIcon(btnDrawOnce.gameObject, 3, 53f, 11, -0.01f);
		
		moneyIcon.depth = 2;
		
		moneyIcon.name = "moneyIcon";
		
		moneyIcon = UICreate.createMoneyIcon(content.gameObject, 3, 795, -502, -0.01f);
		
		moneyIcon.depth = 2;
		
		moneyIcon.name = "moneyIcon";
		
		preview = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "preview", "uiatlas"),
			111f, -513, 1, 1, 0);
		
		preview.depth = 2;
		
		preview.gameObject.AddComponent<UIButtonScale>();
		
		// The box variable is reused for each collider. A click on the preview icon opens the
		// TreasurePreview module.
		box = preview.gameObject.AddComponent<BoxCollider>();
		
		box.size = new Vector3(84f, 80);
		
		UIEventListener.Get(box.gameObject).onClick
		= delegate(GameObject go){AppFacade.getInstance().SendNotification ("menuOpen", new ModuleParam("TreasurePreview", 0, 0));};
		
		tempWareh = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "temp_warehouse", "uiatlas"),
			255f, -509, 1, 1, 0);
		
		tempWareh.depth = 2;

		tempWareh.gameObject.AddComponent<UIButtonScale>();
		
		// The new mark is a child of the temp warehouse icon and starts hidden. It is shown only
		// when tipsStatue contains key 1032 with a nonzero value.
		newMark = UICreate.createUIAtlasSimpleBg(tempWareh.gameObject, UrlManager.ModuleAtlasPath("treasure", "new_mark", "uiatlas"),
			19f, 22, 1, 1, 0f);
		
		newMark.gameObject.SetActive(false);
		
		newMark.depth = 3;
		
		if(TipsIconVo.tipsStatue.ContainsKey(1032))showNewMark(TipsIconVo.tipsStatue[1032] == 0 ? false : true);
		
		box = tempWareh.gameObject.AddComponent<BoxCollider>();
		
		box.size = new Vector3(85f, 80f);
		
		// A click on the temp warehouse icon opens the TreasureStock module.
		UIEventListener.Get(box.gameObject).onClick
		= delegate(GameObject go){AppFacade.getInstance().SendNotification ("menuOpen", new ModuleParam("TreasureStock", 0, 0));};
		
		cutoffline = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "cut_off_line", "uiatlas"),
			185, -454, 1, 1, 0f);
			
		cutoffline.depth = 2;
		
		centerFrame = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "center_frame", "uiatlas"),
			631, -262, 1, 1, 0f);
		
		centerFrame.depth = 1;
		
		// The glow effect is shifted 5 units left and scaled by 1.05 so it lines up with the
		// centre frame art.
		centerFrameEffect = UICreate.createEffect(centerFrame.gameObject, UrlManager.ModelPath("GUI_CBK_center", "effects"), 0, 0, 0);
		
		centerFrameEffect.transform.localPosition = new Vector3(-5, 0, 0);
		
		centerFrameEffect.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
		
		chest = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "chest", "uiatlas"),
			631f, -262, 618, 362, 0f);
		
		chest.depth = 0;
		
		moneyBg1 = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "bb1", "uiatlas"),
			690, -553, 130, 26, 0);
		
		moneyBg2 = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "bb1", "uiatlas"),
			850, -553, 148, 26, 0);
		
		title = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "title", "uiatlas"),
			503, -54, 1, 1, 0);
			
		title.depth = 1;
		
        TitleBg = UICreate.createSimpleBg(imageContain, UrlManager.GetImagesPath("others/winTitleBg.png"), 503, -54, 0, 0, 0);
		
		chestRecordBg = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "bb2", "uiatlas"),
			175, -321, 262, 488, 0);
		
		chestRecord = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "chest_record", "uiatlas"),
			170, -118, 1, 1, 0);
		
		// Items are built after the layout, and then three requests go out for the panel costs,
		// the draw record and the open state.
		initEquips();
		
		AppFacade.getInstance().SendNotification ("sTreasurePanelInfo");
		  
		AppFacade.getInstance().SendNotification ("sTreasureRecord");

		AppFacade.getInstance().SendNotification ("sOpenTreasure");
    }
    
    /// <summary>
    /// 初始化装备
    /// </summary>
    private void initEquips()
    {
    	List<object> equipIdList = JsonUtil.getMiniObject(config, "edgeItemList") as List<object>;
    	
    	List<object> musicCharmList = JsonUtil.getMiniObject(config, "centerItemList") as List<object>;
    	
    	GameObject itemContainer = UICreate.createGameObject(this.content, 0, 0, 0);
    	
    	itemContainer.name = "edgeitems";
    	
    	// The loop stops at whichever is shorter, the config list or the 12 positions in posArr,
    	// so any extra ids beyond 12 are not shown.
    	for(int i=0; i<equipIdList.Count && i<posArr.GetLength(0); i++)
    	{
    		ToolImage item = UICreate.create<ToolImage>(itemContainer, 0, 0, 0);
    		
    		item.name = "itemImage" + i.ToString("D2");
    		
    		item.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
    		
    		item.setLocation(posArr[ i, 0 ], posArr[ i, 1 ], 0);
    		
            item.ShowSingleGrid = false;

            item.showItemCount = false;

            item.cellType = 12;
            
            item.setPackImageDepth(2);

    		ToolVO vo = MoreUtil.getVoById(equipIdList[i].ToString());

    		item.Value = vo;

			UIAtlasSimpleBg image = UICreate.createUIAtlasSimpleBg(item.gameObject, UrlManager.ModuleAtlasPath("treasure", "small_grid", "uiatlas"), 0, 0, 1, 1, 0);

			image.depth = 1;
			
			cleanList.Add(image);
    	}
    	
    	GameObject centeritems = UICreate.createGameObject(this.content, 0, 0, 0);
    	
    	centeritems.name = "centeritems";
    	
    	// Three centre items sit at x 524, 632 and 740. They are tinted fully transparent, so the
    	// atlas sprite added below is what shows.
    	for (int i=0; i<3; i++)
    	{
    		ToolImage item = UICreate.create<ToolImage>(centeritems, 0, 0, 0);
    		
    		item.name = "itemImage" + i.ToString("D2");
    		
    		item.setSize(90, 90);
    		
    		item.setLocation((524+108*i), -212f, 0f);
    		
            item.ShowSingleGrid = false;

            item.showItemCount = false;
            
            item.usePackSize = false;

            item.cellType = 12;
            
            item.setPackImageDepth(2);
            
            item.color = new Color32(0, 0, 0, 0);
            
            // Slots 0 and 1 use list indexes 0 and 1, and slot 2 uses 1 plus the player's career.
            // For example, career 2 picks index 3, and the sprite "item_3" is loaded. The
            // centerItemList therefore needs at least career+2 entries.
            int id = i == 2 ? i - 1 + PlayerData.getInstance().data.career : i;
            
    		ToolVO vo = MoreUtil.getVoById(musicCharmList[id].ToString());

    		item.Value = vo;

            // A depth of 4 draws this sprite above the grid frame, which has depth 2.
            UIAtlasSimpleBg singleGrid = UICreate.createUIAtlasSimpleBg(item.gameObject, UrlManager.ModuleAtlasPath("treasure", "item_"+id, "uiatlas"), 0, 0, 85, 85, 0);

            singleGrid.depth = 4;

			UIAtlasSimpleBg image = UICreate.createUIAtlasSimpleBg(item.gameObject, UrlManager.ModuleAtlasPath("treasure", "big_grid", "uiatlas"), 0, 0, 1, 1, 0);

			image.depth = 2;
			
			cleanList.Add(image);
    	}
    }
    
    /// <summary>
    /// 点击抽奖
    /// </summary>
    void onDrawClick(GameObject go)
    {	
    	// The balance labels are refreshed 0.1 seconds later through Unity's Invoke, which looks
    	// the method up by its string name. Renaming setMoneyLabel would silently stop this
    	// refresh.
    	ChestOpenWindow.inwindow = true;
    	
    	Invoke("setMoneyLabel", 0.1f);
        switch (go.name)
        {
            case "btnDrawOnce":
            	// A pending free draw takes the place of one paid draw, and the flag is cleared so
            	// that only one free draw is sent.
            	if(freeDraw)
            	{
            		freeDraw = false;
            		
            		AppFacade.getInstance().SendNotification ("sFreeDraw");
            		
            		break;
            	}
            	
                AppFacade.getInstance().SendNotification("sDrawOnce");
                break;

            case "btnDrawTenTimes":
		        AppFacade.getInstance().SendNotification("sDrawTenTimes");
                break;

            case "btnDrawFiftyTimes":
		        AppFacade.getInstance().SendNotification("sDrawFiftyTimes");
                break;
        }
    }
    
    /// <summary>
    /// 关闭窗口
    /// </summary>
    void OnCloseClick(GameObject go)
    {
        // Closing goes through the menu module with parameter 2 rather than destroying the window
        // directly.
        AppFacade.getInstance().SendNotification ("menuOpen", new ModuleParam("Treasure", 0, 2));
    }

    /// <summary>
    /// 用来设置面板中的钥匙和金币的数量
    /// </summary>
    private void setMoneyLabel()
    {
        // The key count comes from the pack entry for that item id string, and the gold comes from
        // the player's money data.
        lblOwnKey.text = PackListUtil.getInstance().getDragInfoVO("204000004").counts.ToString();
        lblOwnGold.text = PlayerData.getInstance().data.moneyData.gold.ToString();
    }

    /// <summary>
    /// 藏宝长链接协议
    /// </summary>
    public static Proto.Proto51400902 msg;
    /// <summary>
    /// Stores the message in a static field and shows the three draw costs. In each cost array,
    /// element 0 is the price and element 1 is formatted into the bonus text, so each array needs
    /// at least two elements. setMoneyLabel runs at the end so the balances match the new costs.
    /// </summary>
    internal void setData(Proto.Proto51400902 msg)
    {
        TreasureWindow.msg = msg;
        // The assignment expression stores the static cost and returns it for the label in a
        // single step.
        lblCostOnce.text = (costOnce = msg.cost_one[0]).ToString();
        lblCostTenTimes.text = (costTenTimes = msg.cost_ten[0]).ToString();
        lblCostFiftyTimes.text = (costFiftyTimes = msg.cost_fifty[0]).ToString();

        lblSendCopper1.text = string.Format(LanUtil.getValue(110079), msg.cost_one[1]);
        lblSendCopper10.text = string.Format(LanUtil.getValue(110079), msg.cost_ten[1]);
        lblSendCopper50.text = string.Format(LanUtil.getValue(110079), msg.cost_fifty[1]);
        
        setMoneyLabel();
    }

    /// <summary>
    /// 藏宝抽中列表
    /// </summary>
    public void setRecord(List<Proto.ProtoDivineRecord> list)
    {
        lblRecord.text = "";
        string record = "";
        // Reverses the caller's list in place, so the index passed to TreasureUtil.record follows
        // the reversed order. StringProfile merges each formatted line into the accumulated text.
        list.Reverse();
        for (int i = 0; i < list.Count; i++)
        {
        	string newRecord = TreasureUtil.record(list[i], i);
            record = LanUtil.StringProfile(record, newRecord);
        }   
        lblRecord.text = record;
    }

    #region 释放内存
    /// <summary>
    /// 释放内存
    /// </summary>
    public override void destroy()
    {
        // The two inlay buttons and the title background are released here because they are not
        // part of cleanList.
        if (btnDrawFiftyTimes != null) { btnDrawFiftyTimes.dispose(); btnDrawFiftyTimes = null; }
        if (btnDrawTenTimes != null) { btnDrawTenTimes.dispose(); btnDrawTenTimes = null; }
        if (TitleBg != null) { TitleBg.Unload(); GameObject.Destroy(TitleBg.gameObject); TitleBg = null; }
		
		// The window's own images join the grid frames so that a single loop cleans all of them.
		// The null check skips any image that was never created.
		cleanList.Add(chest);
		cleanList.Add(key);
		cleanList.Add(moneyBg1);
		cleanList.Add(moneyBg2);
		cleanList.Add(title);
		cleanList.Add(chestRecordBg);
		cleanList.Add(preview);
		cleanList.Add(tempWareh);
		cleanList.Add(cutoffline);
		cleanList.Add(centerFrame);
		
		cleanList.Add(newMark);
		
		for(int i=0; i<cleanList.Count; i++)
		{
			if(cleanList[i] != null)
				cleanList[i].Clean();
		}
		
		// The list is emptied after cleaning, so it holds no references to the cleaned images.
		cleanList.Clear();
        
		// Undoes the flag that onDrawClick sets when a draw button is pressed.
		ChestOpenWindow.inwindow = false;
		
		// Drops the treasure atlas and the firstCharge atlas, which the ten and fifty draw buttons
		// use.
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("treasure", "uiatlas"));
		
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("firstCharge", "uiatlas"));

        // Removes the mediator registered in OnStart, then announces the close before the base
        // teardown.
        AppFacade.getInstance().RemoveMediator ("TreasureMediator");
        
        AppFacade.getInstance().SendNotification ("sCloseTreasure");

        base.destroy();
    }
    #endregion

    /// <summary>
    /// Can be called from anywhere. It does nothing while no new mark sprite exists.
    /// </summary>
    public static void showNewMark(bool show)
    {
    	if(newMark != null)newMark.gameObject.SetActive(show);
    }
}
