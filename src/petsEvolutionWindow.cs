/*
 * Builds and drives a three-phase pet evolution screen. initUI lays out the widgets and reads the
 * level cap, bar maximum and reset cost from the evolution config. The static
 * setData(Proto51400502) and the r* handlers store server data in BeastEvolveList, and the
 * instance setData redraws costs, stat bonuses, the bound pet and skill text for the entry at
 * showPhase. The upgrade and reset buttons send requests tagged with showPhase + 1 and record the
 * phase they came from. The reply handlers read that recorded phase to decide whether to redraw
 * and whether to play the evolution effect or open the appearance window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AssemblyCSharp;


/// <summary>
/// A single live instance is reached through the static instance field. The static data502 holds
/// the last full server reply, so that reply can arrive before or after initUI and still be shown.
/// </summary>
public class petsEvolutionWindow : Window
{
	//宠物进化
    public static int depth = 0;
    /// <summary>
    /// Assigned in the constructor and cleared in destroy. The static setData does nothing while it
    /// is null.
    /// </summary>
    public static petsEvolutionWindow instance;

    /// <summary>
    /// Each entry is cleaned and the list emptied in destroy.
    /// </summary>
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    private CustomInlayButton btnLeft;
	private CustomInlayButton btnRight;
    private CustomInlayButton AppearanceBtn;

	/// <summary>
	/// Shows either a "+" icon that opens the pet chooser or the bound pet's head portrait,
	/// depending on beast_Sort in setData.
	/// </summary>
	private UIAtlasSimpleBg choosePetBtn;
	/// <summary>
	/// Shown instead of the cost, progress bar and upgrade controls once the level reaches MAX_LVL.
	/// </summary>
	private UIAtlasSimpleBg riseToFull;
	
	private CheckBox autoUseBox;
    private UILabel lblCost;
	/// <summary>
	/// Sized in setData to cover the cost text, so clicking the material string opens the item
	/// detail.
	/// </summary>
	private BoxCollider lblCostBc;
    private UILabel lblContinuousClick;

	private CustomInlayButton btnUpgrade;
	
	/// <summary>
	/// moneyLabel shows the money cost of the next step. moneyLabel2 shows the gold shortfall from
	/// getLackByGold and is visible only while the auto-use box is ticked.
	/// </summary>
	private MoneyLabel moneyLabel;
    private MoneyLabel moneyLabel2;
	private ProgressBar bar;
	private UISprite upArrow;
	private UILabel roleAttributeAddition;
	private UILabel roleAttributeNext;
	private UILabel petsAttributeAddition;
	private UILabel petsAttributeNext;
	private UILabel choosePet;
    private UILabel skillLevel;
	private UILabel explain;
	/// <summary>
	/// Enabled only while no pet is bound, so the chooser can't open over a bound pet.
	/// </summary>
	private BoxCollider choosePetBc;
    private UIEffect evolutionEffect;
    private UIPanel explainPanel;
    private UIDraggablePanel dragPanel;

    /// <summary>
    /// Read from the "max_lvl" config key in initUI. Every level comparison in this class treats
    /// msg.lvl &gt;= MAX_LVL as fully evolved.
    /// </summary>
    public static int MAX_LVL = 0;
	/// <summary>
	/// Maximum of the progress bar, read from "evolutionLevel" and compared against msg.degree.
	/// </summary>
	private int evolutionLevel =0;
    /// <summary>
    /// Reset cost as read from "unbind_cost". reset uses entry 0 as an item id and entry 1 as the
    /// amount shown in the confirmation text.
    /// </summary>
    private List<object> unbindCost;
    //上箭头列表
    private List<UISprite> upArrowList = new List<UISprite>();
    /// <summary>
    /// Fixed order of stat keys. It drives the order of lines in the bonus texts and the keys of
    /// every stat dictionary built here.
    /// </summary>
    private List<string> propStringList = new List<string>
    {
        "blood", "attack", "defence", "crit",
        "toughness", "hit", "avoid", "element_attack",
        "all_element_defence"
    };

    /// <summary>
    /// Filled in initUI from propStringList. propText uses these values to pick label keys.
    /// </summary>
    private Dictionary<string, int> propOrderDic = new Dictionary<string, int>();

    /// <summary>
    /// Map view that is told about phase switches and upgrades through setMap, and about a full
    /// reply through setData.
    /// </summary>
    private petsEvolutionMap PetsEvolutionMap;
    /// <summary>
    /// While true, OnArrowClick returns at once, so only the first arrow click is taken.
    /// </summary>
    public bool b_ArrowBtn = false;
    public static Proto.Proto51400502 data502;
    public List<Proto.ProtoBeastEvolve> BeastEvolveList = new List<Proto.ProtoBeastEvolve>();
    /// <summary>
    /// Index 0..2 into BeastEvolveList. It also forms the config prefix showPhase + 1 and the
    /// request type sent to the server.
    /// </summary>
    public int showPhase = 0;
    /// <summary>
    /// Level seen in the previous setData call. It tells an upgrade that crossed a level from one
    /// that only raised degree, and picks the effect position.
    /// </summary>
    private int lastLvl = 11;
    /// <summary>
    /// Phases that were current when the last evolution or reset request was sent. The reply
    /// handlers compare them with the phase named in the reply.
    /// </summary>
    int i_EvolutionPhase = 0;
    int i_ResetPhase = 0;
    /// <summary>
    /// Sort id of the pet bound to the shown phase, 0 when none. firme refuses to reset while it is
    /// 0.
    /// </summary>
    int beast_Sort = 0;
    string headIconId;
    /// <summary>
    /// Auto-buy flag for the reset request. It is true only when the reset comes through
    /// autoAndReset.
    /// </summary>
    private bool b_reset = false;

    public petsEvolutionWindow()
        :base()
    {
	    instance = this;
	}
    
   /// <summary>
   /// Asks for the pet list and registers the mediator before the widgets exist. initUI then draws
   /// any data502 reply that has already been stored.
   /// </summary>
   protected override void OnStart()
   {
        // Runs one level above the parent window. explainPanel in initUI also offsets from
        // getParentDepth().
        depth = getParentDepth() + 1;
	    AppFacade.getInstance().SendNotification("sGetPetLIst");
        AppFacade.getInstance().RegisterMediator(new petsEvolutionMediator(this));
        this.setSize(974, 535);
        initUI();
    }

    protected override void OnLaterStart()
    {
        base.OnLaterStart();
        titleSprite.gameObject.SetActive(true);
        titleLabel.text = "宠物进化";
    }

    /// <summary>
    /// Creates every widget once, under three parents: the window itself (backdrops and phase
    /// arrows), belowObject (cost, bar, upgrade and reset controls) and rightObject at x 855 (stat
    /// bonuses, pet slot and skill text). It then loads config values, fills propOrderDic and draws
    /// the stored reply, if there is one, for the current phase.
    /// </summary>
    private void initUI()
    {
        //白底板
        UISprite whiteBg = UICreate.createUISprite(gameObject, "defaultBaseboard2", 499, -331);
        whiteBg.SetDimensions(950, 475);
        UISprite lightBg = UICreate.createUISprite(gameObject, "defaultBaseboard6", 853, -331);
        lightBg.SetDimensions(226, 460);
        lightBg.depth = 1;
        // Both arrows share OnArrowClick. That handler tells them apart by GameObject name, which
        // here equals the sprite name ("leftArrow" or "rightArrow").
        btnLeft = UICreate.createCustomInlayButton(gameObject,
            "leftArrow", "leftArrow", "leftArrow", "",
            72, -293, OnArrowClick, "commonEquip",true);
        btnLeft.setDepth(2);
        btnRight = UICreate.createCustomInlayButton(gameObject,
            "rightArrow", "rightArrow", "rightArrow", "",
            691, -293, OnArrowClick, "commonEquip",true);
        btnRight.setDepth(2);

		PetsEvolutionMap = UICreate.create<petsEvolutionMap>(content, 10f, 0f);
		PetsEvolutionMap.name = "petsEvolutionMap";
		// Plain container for the bottom controls, kept at unit scale and zero offset so its
		// children use content coordinates.
		GameObject belowObject = new GameObject();
		belowObject.name = "belowObject";
		belowObject.transform.parent = content.transform;
		belowObject.transform.localScale =new Vector3(1, 1, 1);
		belowObject.transform.localPosition = new Vector3(0, 0, 0);
		//升满等级
		riseToFull = UICreate.createUIAtlasSimpleBg(belowObject.gameObject, UrlManager.ModuleAtlasPath("petsEvolution", "riseToFull", "uiatlas"), 0, 0, 1, 1);
		riseToFull.pivot = UIWidget.Pivot.Center;
		riseToFull.SetDimensions(560, 76);
		riseToFull.transform.localPosition = new Vector3(420, -463, 0);
		riseToFull.depth = 4;

        CustomInlayButton btnReset = UICreate.createCustomInlayButton(belowObject, "gradeAttribute", "chatInput", "click_Mask", "",
            85, -450, reset, "MyUISettings", false);
        btnReset.setText(LanUtil.getValue("112530"), true);
        btnReset.setTextlabelColor(Color.white);
        btnReset.setSize(85, 35);
        btnReset.SetBoxSize(new Vector3(85, 35));
        btnReset.name = "btnReset";
        btnReset.setDepth(3);

		//继续点击进化
		lblContinuousClick = UICreate.createLabel(belowObject, LanUtil.getValue("112534"), 136,-493);
		lblContinuousClick.effectStyle = UILabel.Effect.None;
        lblContinuousClick.fontSize = 18;
		lblContinuousClick.depth = 2;
        //升阶本金需求
        lblCost = UICreate.createLabel(belowObject, "", 333, -493);
		lblCost.effectStyle = UILabel.Effect.None;
        lblCost.depth = 2;
        lblCost.fontSize = 18;
        lblCostBc = lblCost.gameObject.AddComponent<BoxCollider>();
        UIEventListener.Get(lblCostBc.gameObject).onClick=ClickDetail;
		//元宝
		moneyLabel = UICreate.createMoneyLabel(belowObject, 0, 525, -493, -0.01f);//yuanbao
        moneyLabel.setDepth(2);
        moneyLabel2 = UICreate.createMoneyLabel(belowObject, 3, 145, -493, -0.01f);
        moneyLabel2.setDepth(2);
        moneyLabel2.gameObject.SetActive(false);

		bar = UICreate.createProgressBar(belowObject);
		bar.setDepth(2);
		bar.setSize(233, 25);
		bar.setLocation(350, -455);
		bar.styleName = "ProgressBarGreen";
		bar.showLeftRight = 0;
		bar.setText("");

		//升阶
        btnUpgrade = UICreate.createCustomInlayButton(belowObject, "evolution", "evolution", "evolution1", "",
            664, -452, upgrade, "petsEvolution", false); //升阶
		btnUpgrade.name = "btnUpgrade";
		btnUpgrade.setDepth(2);
		btnUpgrade.setSize(110, 55);
        // Lets a held press fire upgrade repeatedly. setData calls StopContinueClick when the max
        // level hides the button.
        btnUpgrade.isCanContinueClick = true;
		UILabel l = UICreate.createLabel(btnUpgrade.gameObject, LanUtil.getValue(112531), -20, 0);
		l.name = "lblBtnUpgrade";
		l.depth = 3;

        autoUseBox = UICreate.createCheckBox(belowObject, LanUtil.getValue("100575"), 148, -455);
        autoUseBox.fontSize = 18;
        autoUseBox.name = "autoUseBox";
        // Ticking the box swaps the "continue clicking" hint for the gold shortfall label, through
        // onBoxChange.
        autoUseBox.onStateChange = onBoxChange;

        //tips
        UICreate.createHyLabel(belowObject, "规则说明", 88, -491, onTips).effectStyle = UILabel.Effect.None;

        //右侧————分割线
        GameObject rightObject = new GameObject();
        rightObject.name = "rightObject";
        rightObject.transform.parent = content.transform;
        rightObject.transform.localScale = new Vector3(1, 1, 1);
        rightObject.transform.localPosition = new Vector3(855, 0, 0);
        //角色属性加成
        UISprite roleTitleBg = UICreate.createUISprite(rightObject, "titleBg2", 0, -70);
        roleTitleBg.SetDimensions(200, 34);
        roleTitleBg.depth = 3;
        UIAtlasSimpleBg roleTitle = UICreate.createUIAtlasSimpleBg(roleTitleBg.gameObject, UrlManager.ModuleAtlasPath("petsEvolution", "roleAttributeAdd", "uiatlas"), 0, 0, 1, 1);
        roleTitle.pivot = UIWidget.Pivot.Center;
        roleTitle.transform.localPosition = new Vector3(0, 0, 0);
        roleTitle.depth = 4;
        // The sample text and numbers are placeholders. setData overwrites every one of these
        // labels before they matter.
        roleAttributeAddition = UICreate.createLabel(rightObject, "生命:51850\n攻击:1037", -105, -112);
        roleAttributeAddition.transform.localPosition = new Vector3(-105, -112);
        roleAttributeAddition.depth = 2;
        roleAttributeNext = UICreate.createLabel(rightObject, "+1111\n+22222", 35, -112);
        roleAttributeNext.transform.localPosition = new Vector3(35, -112);
        roleAttributeNext.color = Color.green;
        roleAttributeNext.depth = 2;
        //宠物属性加成
        UISprite petsTitleBg = UICreate.createUISprite(rightObject, "titleBg2", 0, -151);
        petsTitleBg.SetDimensions(200, 34);
        petsTitleBg.depth = 3;
        UIAtlasSimpleBg petsTitle = UICreate.createUIAtlasSimpleBg(petsTitleBg.gameObject, UrlManager.ModuleAtlasPath("petsEvolution", "petsAttributeAdd", "uiatlas"), 0, 0, 1, 1);
        petsTitle.pivot = UIWidget.Pivot.Center;
        petsTitle.transform.localPosition = new Vector3(0, 0, 0);
        petsTitle.depth = 4;
        petsAttributeAddition = UICreate.createLabel(rightObject, "生命:51850\n攻击:1037", -105, -197);
        petsAttributeAddition.transform.localPosition = new Vector3(-105, -197);
        petsAttributeAddition.depth = 2;
        petsAttributeNext = UICreate.createLabel(rightObject, "+111\n+222", 35, -197);
        petsAttributeNext.transform.localPosition = new Vector3(35, -197);
        petsAttributeNext.color = Color.green;
        petsAttributeNext.depth = 2;
        //上箭头
        for (int i = 0; i < 4; i++)
        {
            UISprite arrow = UICreate.createUISprite(rightObject, "up_arrow", 25, -101-i*21);
            arrow.depth = 3;
            arrow.SetDimensions(18, 18);
            if(i<2)
                arrow.transform.localPosition = new Vector3(25, -101 - i * 21);
            else
                arrow.transform.localPosition = new Vector3(25, -186 - (i-2) * 21);
            arrow.gameObject.SetActive(true);
            upArrowList.Add(arrow); 
        }

		UIAtlasSimpleBg petHeadGrid = UICreate.createUIAtlasSimpleBg(rightObject, UrlManager.ModuleAtlasPath("pet", "petHeadGrid", "uiatlas"), 0, -257, 76, 76);
		petHeadGrid.name = "petHeadGrid";
		petHeadGrid.depth = 1;
        choosePetBtn = UICreate.createUIAtlasSimpleBg(rightObject, UrlManager.ModuleAtlasPath("petsEvolution", "+", "uiatlas"), 0, -257, 1, 1);
		choosePetBtn.SetDimensions(75, 75);
		choosePetBtn.depth = 2;
		choosePetBc = choosePetBtn.gameObject.AddComponent<BoxCollider>();
		choosePetBc.size = new Vector3(75, 75);
		choosePetBc.center =new Vector3(0, 0);
          // Opens the pet chooser. Its reply comes back through rChoosePets.
          UIEventListener.Get(choosePetBc.gameObject).onClick = (GameObject btnObj) =>
          {
              AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("choosePetWindow", 0, 0, null));
          };

        AppearanceBtn = UICreate.createCustomInlayButton(rightObject, "gradeAttribute", "chatInput", "click_Mask", "",
            75, -257, ClickAppearance, "MyUISettings", false);
        AppearanceBtn.setText(LanUtil.getValue("112532"), true);                     //宠物外观
        AppearanceBtn.setTextlabelColor(Color.white);
        AppearanceBtn.setSize(65, 35);
        AppearanceBtn.SetBoxSize(new Vector3(65, 35));
        AppearanceBtn.name = "AppearanceBtn";
        AppearanceBtn.setDepth(3);
        // Hidden until setData finds a bound pet.
        AppearanceBtn.gameObject.SetActive(false);

        choosePet = UICreate.createLabel(rightObject, LanUtil.getValue("112535"), 0, -310);
		choosePet.pivot = UIWidget.Pivot.Center;
		choosePet.transform.localPosition = new Vector3(0, -310, 0);
		choosePet.depth = 2;
        skillLevel = UICreate.createLabel(rightObject, LanUtil.getValue("112536"), 0, -335);                         //技能等级
        skillLevel.pivot = UIWidget.Pivot.Center;
        skillLevel.fontSize = 18;
        skillLevel.transform.localPosition = new Vector3(0, -335, 0);
        skillLevel.depth = 2;
        UISprite skillTitleBg = UICreate.createUISprite(rightObject, "titleBg2", 0, -365);
        skillTitleBg.SetDimensions(176, 34);
        skillTitleBg.depth = 3;
        UIAtlasSimpleBg skillTitle = UICreate.createUIAtlasSimpleBg(skillTitleBg.gameObject, UrlManager.ModuleAtlasPath("petsEvolution", "skillEffect", "uiatlas"), 0, 0, 1, 1);
        skillTitle.pivot = UIWidget.Pivot.Center;
        skillTitle.transform.localPosition = new Vector3(0, 0, 0);
        skillTitle.depth = 4;

		//技能介绍
		explain = UICreate.createLabel(rightObject, "", -102, -385);
		explain.pivot = UIWidget.Pivot.TopLeft;
        explain.overflowMethod = UILabel.Overflow.ResizeHeight;
		explain.SetDimensions(221, 85);
		explain.transform.localPosition = new Vector3(-111, -385, 0);
		explain.depth = 2;
        explain.gameObject.AddComponent<UnityEngine.BoxCollider>();

        explainPanel = explain.gameObject.AddComponent<UIPanel>();
        explainPanel.depth = getParentDepth() + 5;
        explainPanel.clipping = UIDrawCall.Clipping.SoftClip;
        // The label pivot is TopLeft with a 221 by 85 size, so centering the clip at (110, -41)
        // with the same size covers the label box: 221 / 2 is about 110 and 85 / 2 is about 42.
        explainPanel.baseClipRegion = new Vector4(110, -41, 221, 85);
        explainPanel.clipOffset = Vector2.zero;

        dragPanel = explain.gameObject.AddComponent<UIDraggablePanel>();
        // Vector3.up limits dragging to the vertical axis. disableDragIfFits turns dragging off
        // when the text fits in the 85-pixel height.
        dragPanel.scale = Vector3.up;
        dragPanel.disableDragIfFits = true;
        explain.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = dragPanel;

        CustomInlayButton btnPreview = UICreate.createCustomInlayButton(rightObject, "gradeAttribute", "chatInput", "click_Mask", "",
            0, -487, ClickPreview, "MyUISettings", false);
        btnPreview.setText("预览", true);
        btnPreview.setTextlabelColor(Color.white);
        btnPreview.setSize(90, 35);
        btnPreview.SetBoxSize(new Vector3(90, 35));
        btnPreview.name = "btnPreview";
        btnPreview.setDepth(3);
        // MAX_LVL is static, so each new window reloads it from config here.
        MAX_LVL = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(), "max_lvl");
        evolutionLevel = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(), "evolutionLevel");
        unbindCost = JsonUtil.getMiniObject(MountEvolutionConfig.getEvolutionConfig(), "unbind_cost") as List<object>;
       
        // Placed under the map so its local position from config lines up with the map. It stays
        // hidden until an upgrade crosses a level.
        evolutionEffect = UICreate.createEffect(PetsEvolutionMap.gameObject, UrlManager.ModelPath("GUI_CWJINHUA_shine", "effects/pet"),
            0f, 0f, 0f, null);
        evolutionEffect.gameObject.SetActive(false);

        //为下间排序
        for (int i = 0; i < propStringList.Count; ++i)
        {
            // Each stat key maps to its list position + 2, so "blood" gives 2, "element_attack"
            // gives 9 and "all_element_defence" gives 10. propText relies on this offset: 2..8
            // build the "10490"+index keys, 9 picks 112024 and anything else picks 112025.
            propOrderDic.Add(propStringList[i], i + 1 + 1);
        }
        // Covers a reply that arrived before the widgets existed. A reply that arrives later goes
        // through the static setData instead.
        if (data502 != null)
        {
            BeastEvolveList = data502.beast_evolve;
            setData(BeastEvolveList[showPhase]);
        }
    }

    /// <summary>
    /// Moves showPhase through 0, 1, 2 with wraparound: right from 2 goes to 0, and left from 0
    /// goes to 2. It then redraws the map and the panel for the new phase. The arrow GameObject
    /// names select the direction, and any other name leaves showPhase unchanged but still redraws.
    /// </summary>
    private void OnArrowClick(GameObject go)
    {
        if (b_ArrowBtn)
            return;
        if(null!=go)
        {
            switch (go.name)
            {
                case "rightArrow":
                    if (showPhase < 2)
                        ++showPhase;
                    else
                        showPhase = 0;
                    break;
                case "leftArrow":
                    if (showPhase > 0)
                        --showPhase;
                    else
                        showPhase = 2;
                    break;
            }
            b_ArrowBtn = true;

            PetsEvolutionMap.setMap(BeastEvolveList[showPhase],showPhase);
            setData(BeastEvolveList[showPhase]);
        }
    }

    private void setArrowEnable()
    {
        btnRight.setEnable(showPhase < 3);
        btnLeft.setEnable(showPhase > 1);
    }

    /// <summary>
    /// Works out how much gold would cover the missing items and money for the next step of the
    /// shown phase. Example: the step needs 5 of item 204000006 and the bag has 2, so 3 are
    /// lacking. The step costs 12500 and the player holds 10000 bound plus unbound copper, so 2500
    /// is lacking. The result is 3 * goldPrice + ceil(2500 / 1000) = 3 * goldPrice + 3, and it is 0
    /// when nothing is lacking.
    /// </summary>
    private long getLackByGold()
    {
        int itemNum = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(), 
            "cost." + BeastEvolveList[showPhase].lvl + ".item.1");
        int bagNum = PackListUtil.getInstance().getVoInBag("204000006").counts;
        int lackItem = itemNum > bagNum ? itemNum - bagNum : 0;
        int cost = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(), 
            "cost." + BeastEvolveList[showPhase].lvl + ".money.3");
        long hasMoney = PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper;
        long lackMoney = cost > hasMoney ? cost - hasMoney : 0;
        // Dividing by 1000f keeps the fraction, so any shortfall above a multiple of 1000 rounds
        // up to one more gold.
        long lackGold = lackItem * MoreUtil.PackVo("204000006").goldPrice + Mathf.CeilToInt(lackMoney / 1000f);
        return lackGold;
    }

    private void setArrowsVisible(bool visible)
    {
        foreach (UISprite arrow in upArrowList)
        {
            arrow.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// Redraws the whole panel for one phase entry. It picks in-progress or maxed layout by msg.lvl
    /// against MAX_LVL, fills the role and pet bonus texts, plays the evolution effect after an
    /// upgrade that crossed a level, resolves the bound pet from data502.beast_set, and fills the
    /// skill texts. It needs data502 to be set, because the pet lookup reads it.
    /// </summary>
    internal void setData(Proto.ProtoBeastEvolve msg, bool isUpgrade = false)
    {
        if (msg.lvl < MAX_LVL)
        {
            // Config keys follow "cost.<lvl>.item.1" for the material count and
            // "cost.<lvl>.money.3" for money. getLackByGold reads the same keys for the shown
            // phase.
            int itemNum = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(),
                "cost." + msg.lvl + ".item.1");
            lblCost.text = LanUtil.StringProfile(new string[2]
            {
                LanUtil.getValue(110391),
                ToolUtil.makeMaterialString("204000006", itemNum, lblCost, 2, true)
            });
            lblCostBc.size = new Vector3(150, 20);
            lblCostBc.center = new Vector3(72, 0);
            
            int cost = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(),
                "cost." + msg.lvl + ".money.3");
            moneyLabel.setText(MoneyConfig.makeMoneyString(cost, 4, true));
            moneyLabel2.setText(MoneyConfig.makeLongMoneyString(getLackByGold(), 3, true));
            bar.gameObject.SetActive(true);
            bar.setMax(evolutionLevel);
            bar.setValue(msg.degree);
            bar.setText(msg.degree.ToString("0.##") + "/" + evolutionLevel);
			riseToFull.gameObject.SetActive(false);
			moneyLabel.gameObject.SetActive(true);
			lblCost.gameObject.SetActive(true);
			lblContinuousClick.gameObject.SetActive(true);
			
            lblContinuousClick.text = LanUtil.getValue(112541);
            lblContinuousClick.fontSize = 18;
            // Exactly one of the "continue clicking" hint and the gold shortfall is visible,
            // chosen by the auto-use box, matching onBoxChange.
            lblContinuousClick.gameObject.SetActive(!autoUseBox.Selected);
            lblContinuousClick.transform.localPosition = new Vector3(136, -493);

            moneyLabel2.gameObject.SetActive(autoUseBox.Selected);
            btnUpgrade.gameObject.SetActive(true);
            autoUseBox.gameObject.SetActive(true);
            setArrowsVisible(true);
        }
        else
        {
			riseToFull.gameObject.SetActive(true);
			moneyLabel.gameObject.SetActive(false);
            moneyLabel2.gameObject.SetActive(false);
			lblCost.gameObject.SetActive(false);
			lblContinuousClick.gameObject.SetActive(false);
            btnUpgrade.gameObject.SetActive(false);
            // Stops a held continuous click, so the upgrade no longer fires once the level is
            // maxed and the button is hidden.
            btnUpgrade.StopContinueClick();
            autoUseBox.gameObject.SetActive(false);
            setArrowsVisible(false);
            bar.gameObject.SetActive(false);
        }
        int index = msg.lvl % 10;
        //角色属性加成部分
        if (msg.lvl < MAX_LVL)
        {
            // The current totals and the per-stat increase to the next level are drawn side by
            // side. The increase text comes from getUpgradeProp, which reads level lvl + 1 from
            // config.
            roleAttributeAddition.text = getPropText(getPropDic(msg.lvl));
            roleAttributeAddition.transform.localPosition = new Vector3(-105, -112);
            roleAttributeNext.text = getPropText(getUpgradeProp(), false);
            // When the next-level text is a single line, arrow 0 moves down 10 to sit between the
            // two line slots and arrow 1 is hidden. Otherwise they sit at -101 and -122 beside the
            // two lines.
            if (!roleAttributeNext.text.Contains('\n'))
            {
                upArrowList[0].transform.localPosition = new Vector3(25, -111, 0);
                upArrowList[1].gameObject.SetActive(false);
            }
            else
            {
                upArrowList[0].transform.localPosition = new Vector3(25, -101, 0);
                upArrowList[1].gameObject.SetActive(true);
            }
            petsAttributeAddition.text = getPetsPropText(getPetsPropDic(msg.lvl));
            petsAttributeAddition.transform.localPosition = new Vector3(-105, -197);
            petsAttributeNext.text = getPetsPropText(getPetsUpgradeProp(), false);
            // Same arrow layout for the pet block, decided here from the current pet bonus text,
            // using arrows 2 and 3.
            if (!petsAttributeAddition.text.Contains('\n'))
            {
                upArrowList[2].transform.localPosition = new Vector3(25, -196, 0);
                upArrowList[3].gameObject.SetActive(false);
            }
            else
            {
                upArrowList[2].transform.localPosition = new Vector3(25, -186, 0);
                upArrowList[3].gameObject.SetActive(true);
            }
        }
        else//满级
        {
            roleAttributeAddition.text = getPropText(getPropDic(msg.lvl));
            // At max level there is no next-value column, so the totals move right from x -105 to
            // -55.
            roleAttributeAddition.transform.localPosition = new Vector3(-55, -112);
            roleAttributeNext.text = "";
            petsAttributeAddition.text = getPetsPropText(getPetsPropDic(msg.lvl));
            petsAttributeAddition.transform.localPosition = new Vector3(-55, -197);
            petsAttributeNext.text = "";
        }
        // The effect plays only for an upgrade reply whose level went up, not for degree-only
        // progress. The position comes from "<phase+1>.position.<lastLvl % 10>". For example,
        // going from level 12 to 13 in phase 0 reads "1.position.2", and the entries are cast to
        // long to match the config's integer values.
        if (isUpgrade && msg.lvl > lastLvl)
        {
            List<object> position = JsonUtil.getMiniObject(MountEvolutionConfig.getEvolutionConfig(), (showPhase + 1) + ".position." + (lastLvl % 10)) as List<object>;
            evolutionEffect.gameObject.SetActive(true);
            evolutionEffect.transform.localPosition = new Vector3((long)position[0], (long)position[1], 0);

            // Hides the effect again after half a second through disableStar.
            Invoke("disableStar", 0.5f);
        }
        lastLvl = msg.lvl;
        // Name lookup uses beast_Sort from the previous call. The loop below overwrites both the
        // name and beast_Sort when a pet in beast_set matches msg.bind_beast.
        string petName = JsonUtil.getString(MountEvolutionConfig.getPetConfig(), 
            beast_Sort + ".name");
        // A match stops the loop, and each non-match before it resets beast_Sort to 0. So
        // beast_Sort ends as the matching pet's sort, or as 0 when no entry matches.
        for (int i = 0; i < data502.beast_set.Count; i++)
        {
			if (msg.bind_beast == data502.beast_set[i].beast_id)
			{
				beast_Sort = data502.beast_set[i].beast_sort;
				petName = data502.beast_set[i].beast_name;
				break;
			} else
			{
				beast_Sort = 0;
			}
        }
		// A bound pet shows its portrait from "<sort>.headPortrait", turns off the chooser
		// collider and enables the appearance button. With no pet, the "+" slot and chooser come
		// back.
		if (beast_Sort != 0)
        {
            headIconId = JsonUtil.getString(MountEvolutionConfig.getPetConfig(),
            beast_Sort + ".headPortrait");
            choosePetBtn.Url = UrlManager.ModuleAtlasPath("petIcon", headIconId, "uiatlas");
            AppearanceBtn.gameObject.SetActive(true);
			choosePetBc.enabled = false;
			choosePet.text =  petName;
		}
		else
		{
			choosePet.text =  LanUtil.getValue("112535");
			choosePetBtn.Url = UrlManager.ModuleAtlasPath("petsEvolution", "+", "uiatlas");
			choosePetBc.enabled = true;
            AppearanceBtn.gameObject.SetActive(false);
		}
        if (msg.lvl < MAX_LVL)
        {
            // Threshold of the first skill entry for the phase. Below it, the texts show the
            // unlock level split as tens and units. For example, a threshold of 23 is formatted as
            // 2 and 3.
            int skillLvl = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(),
                (showPhase + 1) + ".skill_set.0.skill_lvl.0");
            if (msg.lvl < skillLvl)
            {
                skillLevel.text = string.Format(LanUtil.getValue("112536"),
                                0, skillLvl / 10, skillLvl % 10);//技能等级
                explain.text = string.Format(LanUtil.getValue("112543"), skillLvl / 10, skillLvl % 10);
            }
            else
            {
                skillLevel.text = string.Format(LanUtil.getValue("112536"),
                    getSkillIntroduce(msg.lvl, true), getSkillLevel(msg.lvl, true) / 10, getSkillLevel(msg.lvl, true) % 10);//技能等级
                explain.text = getSkillIntroduce(msg.lvl);
                // Collider is centered and sized on the printed text, so the drag panel can scroll
                // the whole description and not only the fixed 85-pixel area.
                explain.GetComponent<BoxCollider>().center = new Vector3(explain.width / 2, -explain.printedSize.y / 2);
                explain.GetComponent<BoxCollider>().size = new Vector3(explain.width, explain.printedSize.y);
            }
        }
        else//满级
        {
            skillLevel.text = string.Format(LanUtil.getValue("112545"), getSkillIntroduce(msg.lvl, true));
            explain.text = getSkillIntroduce(msg.lvl);
            explain.GetComponent<BoxCollider>().center = new Vector3(explain.width / 2, -explain.printedSize.y / 2);
            explain.GetComponent<BoxCollider>().size = new Vector3(explain.width, explain.printedSize.y);
        }
    }
    private void disableStar()
    {
        evolutionEffect.gameObject.SetActive(false);
    }
    /// <summary>
    /// Per-stat increase from the current level of the shown phase to the next. For example, blood
    /// 500 at level 4 and 650 at level 5 gives 150.
    /// </summary>
    private Dictionary<string, int> getUpgradeProp()
    {
        Dictionary<string, int> upgradeProp = new Dictionary<string, int>();
        foreach (string i in propStringList)
        {
            upgradeProp.Add(i, getPropDic(BeastEvolveList[showPhase].lvl + 1)[i] - getPropDic(BeastEvolveList[showPhase].lvl)[i]);
        }
        return upgradeProp;
    }

    /// <summary>
    /// Reads each stat in propStringList for the shown phase from "&lt;showPhase +
    /// 1&gt;.role_attr.&lt;lvl&gt;.&lt;stat&gt;". For example, phase 0 at level 5 reads
    /// "1.role_attr.5.blood" and so on.
    /// </summary>
    private Dictionary<string, int> getPropDic(int lvl)
    {
        Dictionary<string, int> propList = new Dictionary<string, int>();
        foreach (string i in propStringList)
        {
            int value = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(),
                (showPhase + 1) + ".role_attr." + lvl + "." + i);
            propList.Add(i, value);
        }
        return propList;
    }

    /// <summary>
    /// Builds one line per shown stat, joined by newlines through the b_Change flag. With need true
    /// a line is a label and a value. With need false the text opens with the green color tag, and
    /// each line uses "+" as its label so the increases render in green. The closing "[-]" ends the
    /// color tag.
    /// </summary>
    private string getPropText(Dictionary<string, int> propList, bool need = true)
    {
        bool b_Change = false;
        string text = need ? "" : "[00ff00]";
        for (int i = 0; i < propStringList.Count; i++)
        {
            // At level 0 a stat is listed when it becomes nonzero at level 1, so the coming
            // bonuses appear before any are earned. From level 1 on, a stat is listed when the
            // current level already grants it. Both checks use the shown phase's level, not the
            // dictionary passed in.
            if (BeastEvolveList[showPhase].lvl == 0
                && getPropDic(BeastEvolveList[showPhase].lvl + 1)[propStringList[i]] != 0)
            {
                text = LanUtil.StringProfile(new string[]
                    {
                        text, b_Change ? "\n" : "", propText(propOrderDic[propStringList[i]], need), 
                        propList[propStringList[i]].ToString()
                    });
                b_Change = true;
            }
            else
            {
                if (propList.ContainsKey(propStringList[i])
                    && getPropDic(BeastEvolveList[showPhase].lvl)[propStringList[i]] != 0)
                {
                    text = LanUtil.StringProfile(new string[]
                        {
                            text, b_Change ? "\n" : "", propText(propOrderDic[propStringList[i]], need), 
                            propList[propStringList[i]].ToString()
                        });
                    b_Change = true;
                }
            }
        }
        text += "[-]";
        return text;
    }

    /// <summary>
    /// Pet counterpart of getUpgradeProp. It takes the difference of "beast_attr" values between
    /// the next and current level.
    /// </summary>
    private Dictionary<string, int> getPetsUpgradeProp()
    {
        Dictionary<string, int> upgradeProp = new Dictionary<string, int>();
        foreach (string i in propStringList)
        {
            upgradeProp.Add(i, getPetsPropDic(BeastEvolveList[showPhase].lvl + 1)[i] - getPetsPropDic(BeastEvolveList[showPhase].lvl)[i]);
        }
        return upgradeProp;
    }

    /// <summary>
    /// Same lookup as getPropDic but under "&lt;showPhase +
    /// 1&gt;.beast_attr.&lt;lvl&gt;.&lt;stat&gt;".
    /// </summary>
    private Dictionary<string, int> getPetsPropDic(int lvl)
    {
        Dictionary<string, int> propList = new Dictionary<string, int>();
        foreach (string i in propStringList)
        {
            int value = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(),
                (showPhase + 1) + ".beast_attr." + lvl + "." + i);
            propList.Add(i, value);
        }
        return propList;
    }

    /// <summary>
    /// Pet counterpart of getPropText. The listing rule is the same, but it checks the pet
    /// attribute table.
    /// </summary>
    private string getPetsPropText(Dictionary<string, int> propList, bool need = true)
    {
        bool b_Change = false;
        string text = need ? "" : "[00ff00]";
        for (int i = 0; i < propStringList.Count; i++)
        {
            if (BeastEvolveList[showPhase].lvl == 0
                && getPetsPropDic(BeastEvolveList[showPhase].lvl + 1)[propStringList[i]] != 0)
            {
                text = LanUtil.StringProfile(new string[]
                    {
                        text, b_Change ? "\n" : "", propText(propOrderDic[propStringList[i]], need), 
                        propList[propStringList[i]].ToString()
                    });
                b_Change = true;
            }
            else
            {
                if (propList.ContainsKey(propStringList[i])
                    && getPetsPropDic(BeastEvolveList[showPhase].lvl)[propStringList[i]] != 0)
                {
                    text = LanUtil.StringProfile(new string[]
                        {
                            text, b_Change ? "\n" : "", propText(propOrderDic[propStringList[i]], need), 
                            propList[propStringList[i]].ToString()
                        });
                    b_Change = true;
                }
            }
        }
        text += "[-]";
        return text;
    }

    /// <summary>
    /// Walks the phase's skill_set in list order. For each entry whose unlock level lvl has
    /// reached, it records the following entry's threshold when b_NextLvl is set, or the entry's
    /// own threshold otherwise. The last qualifying entry wins, and 0 is returned when none
    /// qualifies.
    /// </summary>
    private int getSkillLevel(int lvl,bool b_NextLvl=true)
    {
        int skillLvl = 0;
        List<object> list = JsonUtil.getMiniObject(MountEvolutionConfig.getEvolutionConfig(), 
            (showPhase + 1) + ".skill_set") as List<object>;
        for (int i = 0; i < list.Count; i++)
        {
            int skillLvl1 = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(),
                (showPhase + 1) + ".skill_set." + i + ".skill_lvl.0");
            if (lvl >= skillLvl1)
                if(b_NextLvl)
                    skillLvl = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(),
                        (showPhase + 1) + ".skill_set." + (i + 1) + ".skill_lvl.0");
                else
                    skillLvl = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(),
                        (showPhase + 1) + ".skill_set." + i + ".skill_lvl.0");
        }
        return skillLvl;
    }

    /// <summary>
    /// Walks skill_set in list order and keeps the text of the last entry whose unlock level has
    /// been reached. With b_lvl set that is "skill_lvl.1", otherwise "reMark". It returns an empty
    /// string when no entry qualifies.
    /// </summary>
    private string getSkillIntroduce(int lvl,bool b_lvl=false)
    {
        string introduce = "";
        List<object> list = JsonUtil.getMiniObject(
            MountEvolutionConfig.getEvolutionConfig(),
            (showPhase + 1) + ".skill_set") as List<object>;
        for (int i = 0; i < list.Count; i++)
        {
            int skillLvl = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(),
                (showPhase + 1) + ".skill_set." + i + ".skill_lvl.0");
            if (lvl >= skillLvl)
            {
                if (b_lvl)
                    introduce = JsonUtil.getString(MountEvolutionConfig.getEvolutionConfig(),
                        (showPhase + 1) + ".skill_set." + i + ".skill_lvl.1");
                else
                    introduce = JsonUtil.getString(MountEvolutionConfig.getEvolutionConfig(),
                        (showPhase + 1) + ".skill_set." + i + ".reMark");
            }
                
        }
        return introduce;
    }

    /// <summary>
    /// Returns the language label for a propOrderDic value, or just "+" when need is false, so
    /// next-level lines show "+150" and not a label.
    /// </summary>
    private string propText(int index,bool need)
    {
        string label = "";
        if (index < 9)
            label = LanUtil.getValue("10490" + index);
        else
        {
            if (index == 9)
                label = LanUtil.getValue(112024);
            else
                label = LanUtil.getValue(112025);
        }
        return need ? label : "+";
    }

    /// <summary>
    /// Handles an evolution reply. It keeps the old level of the phase recorded by Upgrade, stores
    /// the new entry, and redraws with the effect only when the reply's phase equals that recorded
    /// phase. If the level rose and a pet is bound, reaching a level listed in
    /// "&lt;phase&gt;.PetPhase" opens the appearance window for the previous level.
    /// </summary>
    internal void rPetsEvolution(Proto.Proto51400528 data528)
    {
        int lvl = BeastEvolveList[i_EvolutionPhase].lvl;
        //需要判断是哪个进化界面发来的协议
        showPhase = data528.evolve_type.type - 1;
        BeastEvolveList[i_EvolutionPhase] = data528.evolve_type;
        if (i_EvolutionPhase == showPhase)
        {
            setData(BeastEvolveList[i_EvolutionPhase], true);
            PetsEvolutionMap.setMap(BeastEvolveList[showPhase], showPhase);
        }
        #region 显示
        // Degree-only progress, or a phase with no bound pet, never opens the appearance window.
        if (lvl == BeastEvolveList[i_EvolutionPhase].lvl || BeastEvolveList[i_EvolutionPhase].bind_beast==0)
            return;
        List<object> list = JsonUtil.getMiniObject(MountEvolutionConfig.getEvolutionConfig(),(i_EvolutionPhase+1).ToString()+".PetPhase") as List<object>;
        for (int i = 0; i < list.Count; i++)
        {
            int skillLvl = JsonUtil.getInt(MountEvolutionConfig.getEvolutionConfig(),
                (i_EvolutionPhase+1).ToString() + ".PetPhase." + i + ".lvl.0");
            if (BeastEvolveList[i_EvolutionPhase].lvl == skillLvl)
            {
                petsAppearanceWindow.getInstance().showWindow(headIconId, i_EvolutionPhase + 1, 
                    BeastEvolveList[i_EvolutionPhase].lvl-1, true);
            }
        }
        #endregion
    }

    /// <summary>
    /// Handles a reset reply. It stores the new entry at the phase recorded by resetSendOut and
    /// redraws when that phase is the one the reply names.
    /// </summary>
    internal void rPetsReset(Proto.Proto51400527 data527)
    {
        showPhase = data527.evolve_type.type - 1;
        BeastEvolveList[i_ResetPhase] = data527.evolve_type;
        if (i_ResetPhase == showPhase)
        {
            setData(BeastEvolveList[i_ResetPhase]);
            PetsEvolutionMap.setMap(BeastEvolveList[showPhase], showPhase);
        }
    }

    /// <summary>
    /// Handles the chooser's reply. It stores the entry for the named phase and updates beast_Sort
    /// from the newly bound pet before redrawing, so setData starts from that pet's sort.
    /// </summary>
    internal void rChoosePets(Proto.Proto51400529 data529)
    {
        showPhase = data529.evolve_type.type - 1;
        BeastEvolveList[showPhase] = data529.evolve_type;
		for (int i = 0; i < data502.beast_set.Count; i++)
		{
            if (data529.evolve_type.bind_beast == data502.beast_set[i].beast_id)
                beast_Sort = data502.beast_set[i].beast_sort;
		}
        setData(BeastEvolveList[showPhase]);
        PetsEvolutionMap.setMap(BeastEvolveList[showPhase], showPhase);
    }

    private void onBoxChange(bool state)
    {
        moneyLabel2.gameObject.SetActive(state);
        lblContinuousClick.gameObject.SetActive(!state);
    }
    /// <summary>
    /// Opens the detail popup for material 204000006, the same item counted in the cost and in
    /// getLackByGold.
    /// </summary>
    public void ClickDetail(GameObject go)
    {
        ToolVO toolVo = new ToolVO();
        toolVo = MoreUtil.PackVo("204000006");
        toolVo.packType = PackType.Other;
        ItemDetailUtil.openDetail(12,toolVo);
    }

    /// <summary>
    /// Asks the player to confirm a reset, naming the unbind_cost item and amount. Confirming runs
    /// firme, and cancelling runs close, which does nothing.
    /// </summary>
    private void reset(GameObject go)
    {
        MyAlert.cancelEnable = true;
        MyAlert.getInstance().showWindow(
            string.Format(LanUtil.getValue("112539"),
                ToolUtil.getItemNameWithColorById(unbindCost[0].ToString()), unbindCost[1]),
            firme, "", close, 0, false, 24, 400, 250, null);
    }

    /// <summary>
    /// Resets only when a pet is bound. With none of item 204000007 in the bag, it offers an
    /// auto-buy reset unless the "petsReset" popup was suppressed, in which case it auto-buys at
    /// once. With the item present, it sends the reset without auto-buy.
    /// </summary>
    private void firme()
    {
        if (beast_Sort != 0)
        {
            if (PackListUtil.getInstance().getVoInBag("204000007").counts==0)
            {
                bool b_select = false;
                if (!NoMoreTipsWindow.tipsDic2.TryGetValue("petsReset", out b_select) || b_select == false)
                {
                    NoMoreTipsWindow.boxShow = false;
                    NoMoreTipsWindow.showPopup("petsReset",
                        LanUtil.getValue("112552"), autoAndReset, null, null, LanUtil.getValue(107427));
                }
                else
                {
                    autoAndReset();
                }
            }
            else
            {
                b_reset = false;
                resetSendOut();
            }
        }
        else
        {
            OperateAlert.getInstance().show(LanUtil.getValue("112540"));
        }
    }
    private void autoAndReset()
    {
        b_reset = true;
        resetSendOut();
    }
    /// <summary>
    /// Sends the reset for the shown phase as a 1-based type, with auto_buy taken from b_reset. It
    /// records the phase so rPetsReset can match the reply to it.
    /// </summary>
    private void resetSendOut()
    {
        Proto.Proto11400527 msg = new Proto.Proto11400527();
        msg.type = showPhase + 1;
        msg.auto_buy = b_reset ? 1 : 0;
        AppFacade.getInstance().SendNotification("sResetBtn", msg);
        i_ResetPhase = showPhase;
    }
    private void close()
    {
    }

    /// <summary>
    /// When gold is lacking and auto-use is off, it either asks the player to confirm auto-buying
    /// the shortfall or auto-buys at once. Otherwise it sends the request directly.
    /// </summary>
    private void upgrade(GameObject go)
    {
        if (getLackByGold() > 0 && !autoUseBox.Selected)
        {
            bool b_select = false;
            // The confirmation is skipped once the player ticked "don't show again" for
            // "petsEvolution", and auto-buy is turned on as accepting it would.
            if (!NoMoreTipsWindow.tipsDic2.TryGetValue("petsEvolution", out b_select) || b_select == false)
            {
                NoMoreTipsWindow.boxShow = true;
                NoMoreTipsWindow.showPopup("petsEvolution", 
                    string.Format(LanUtil.getValue(110958), getLackByGold()),
                    autoAndUpgrade, null, LanUtil.getValue(107426), LanUtil.getValue(107427));
                return;
            }
            autoAndUpgrade();
            return;
        }
        Upgrade();
    }
    /// <summary>
    /// Ticks the auto-use box first, so Upgrade sends auto_buy = 1 and later clicks skip the
    /// shortfall prompt.
    /// </summary>
    private void autoAndUpgrade()
    {
        autoUseBox.Selected = true;
        Upgrade();
    }
    /// <summary>
    /// Sends the evolution request for the shown phase and records it in i_EvolutionPhase, which
    /// rPetsEvolution uses to decide on the effect and the appearance window.
    /// </summary>
    private void Upgrade()
    {
        Proto.Proto11400528 msg = new Proto.Proto11400528();
        msg.type = showPhase + 1;
        msg.auto_buy = autoUseBox.Selected ? 1 : 0;
        AppFacade.getInstance().SendNotification("sEvolutionBtn", msg);
        i_EvolutionPhase = showPhase;
    }

    private void ClickAppearance(GameObject go)
    {
        petsAppearanceWindow.getInstance().showWindow(headIconId, showPhase + 1, BeastEvolveList[showPhase].lvl);
    }

    private void ClickPreview(GameObject go)
    {
        skillPreviewWindow.getInstance().showWindow(showPhase + 1, BeastEvolveList[showPhase].lvl, MAX_LVL);
    }

    private void onTips(GameObject go)
    {
        IntroduceWindow.getInstance(LanUtil.getValue("112538")).show();
    }

    /// <summary>
    /// Tears the window down, then reopens the "cutePet" module.
    /// </summary>
    public override void onClose(GameObject gameobject)
    {
        destroy();
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("cutePet", 0, 1, null));
    }

    /// <summary>
    /// Clears the static reply and instance, so a later static setData call does nothing and a new
    /// window starts without old data. It also removes the mediator and unloads the module atlas.
    /// </summary>
    public override void destroy()
    {
        data502 = null;
        AppFacade.getInstance().RemoveMediator(petsEvolutionMediator.NAME);
        foreach (UIAtlasSimpleBg it in cleanList) it.Clean();
        cleanList.Clear();
        instance = null;
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("petsEvolution", "uiatlas"));
        base.destroy();
    }

    /// <summary>
    /// Receives the full reply. It stores the reply statically, draws the phase 0 entry and passes
    /// the reply to the map. It does nothing while no window instance exists.
    /// </summary>
    internal static void setData(Proto.Proto51400502 msg)
    {//请求某宠物进阶详细回来以后调用
       if (instance != null)
        {
            data502 = msg;
            if (data502 != null)
            {
                instance.BeastEvolveList = data502.beast_evolve;
                instance.setData(data502.beast_evolve[0]);
            }
            instance.PetsEvolutionMap.setData(msg);
        }
    }
}
