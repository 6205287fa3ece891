/*
 * Shows another player's pet and mount in a tab. It builds an NGUI layout, requests the data once,
 * and fills labels, soul stars and the skill list from the reply. It also loads the pet and mount
 * 3D models and attaches their effects. Start calls createChildren, which builds the fixed widgets
 * and a scroll container; that container's completion callback, onContainerComplete, adds the stat
 * rows and the 24 soul stars. init may run before or after the layout is ready: the iscreatedOver
 * and isWaiting flags hold the request until then, and isHaveSend lets it go out only once.
 * setDataInfo fills the view and starts asynchronous model loads, whose callbacks place the models
 * and their effects; destroy releases sprites, models and loaded resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Works as a tab through ITabbed (isCreated, getTitle, getEnglishTitle), and the MonoBehaviour
/// Start drives building the layout.
/// </summary>
public class OtherCutePanel : MonoBehaviour,ITabbed
{
	//天灵
	private List<UISprite> skyStarList;
	//地灵
	private List<UISprite> landStarList;
	//命灵
	private List<UISprite> lifeStarList;

	/// <summary>
	/// Placeholder labels in the three soul rows. setDataInfo shows one only when that soul value
	/// is zero or less, which is when every star in its row is hidden.
	/// </summary>
	private UILabel skySoulText;
	private UILabel landSoulText;
	private UILabel lifeSoulText;

	/// <summary>
	/// NGUI inline colour tags put in front of the pet name. setDataInfo picks one by the highest
	/// aptitude threshold the ability reaches, so the threshold index must stay below six.
	/// </summary>
	private string[] nameColor = new string[]{"[ffffff]","[07ff01]","[00deff]","[cc00ff]","[ffb400]","[ff0000]"};

	/// <summary>
	/// Vertical list of PetSkillCell2 cells that setDataInfo fills with one entry per skill.
	/// </summary>
	private DragList petsskilldraglist;
	private List<PetSkillCell> petskillList;

	//资质加成
	private UILabel aptitudeLab;
	//成长加成
	private UILabel growUpLab;
	//等级
	private UILabel lvlLab;

	private UILabel petNameLab;

	//战力
	private UILabel capabilitylab;
	public GameObject petModel = null;

	private UILabel gongjiLab;
	private UILabel mingzhongLab;
	private UILabel baojiLab;
	private UILabel elementalAttackLab;

	/// <summary>
	/// Growth bonus column: right-pivoted at x 450, filled from growUpData by the growth value.
	/// </summary>
	private UILabel gongjiGrowAdd;
	private UILabel mingzhongGrowAdd;
	private UILabel baojiGrowAdd;

	private UILabel gongjiSoulAdd;
	private UILabel mingzhongSoulAdd;
	private UILabel baojiSoulAdd;

	/// <summary>
	/// Config tables read once near the end of createChildren: growth thresholds and bonuses, soul
	/// config, and pet config looked up by beast sort and by model key.
	/// </summary>
	private Dictionary<string, object> growUpData;
	private Dictionary<string, object> petSoulData;
	private Dictionary<string, object> petData;

	private UILabel currentSkillLabel;

	/// <summary>
	/// Atlas backgrounds added by createChildren and onContainerComplete; destroy only empties the
	/// list.
	/// </summary>
	private List<UIAtlasSimpleBg> listSimpleBG = new List<UIAtlasSimpleBg>();

	GameObject effectGo;
	GameObject effectGo2;
		
	/// <summary>
	/// Static, so shared by every panel, and Start replaces it with a new list. destroy unloads the
	/// effects/petMount resource for each id held here and then clears it.
	/// </summary>
	public static List<int> skillList; //记录宠物技能特效

	UILabel m_nameLab;
	UILabel m_lvlLab;
	UILabel m_speedLab;
	UILabel m_attackLab;
	UILabel m_liftValueLab;
	UILabel m_defenseLab;
	UILabel m_critLab;
	UILabel m_tenacityLab;
	UILabel m_hitLab;
	UILabel m_dodgeLab;
	public GameObject mountModel = null;
	/// <summary>
	/// Mount config, looked up by grade and by shape in setDataInfo and by model name in
	/// loadMountComplete.
	/// </summary>
	Dictionary<string,object> m_mountData;
	GameObject content;
	GameObject imgConteng;
	/// <summary>
	/// Set at the end of createChildren; until then init only records the request in isWaiting.
	/// </summary>
	bool iscreatedOver = false;
	bool isWaiting = false;
	
	/// <summary>
	/// Once true, sendMsg returns at once, so the notification goes out at most once per panel.
	/// </summary>
	bool isHaveSend = false;
	string beastSort;         // 魂带

	/// <summary>
	/// Keys of the last requested models. setDataInfo compares against them to skip a reload, and
	/// destroy unloads the bundles by these names.
	/// </summary>
	string petModelName;		//宠物模型名称
	string mountModelName;		//坐骑模型名称
	
	private UISprite Bg;		                   //背景面板
	private UISprite leftTitleBg;					//第左面板
	private UISprite petBg;
	private UISprite mountBg;
	private UISprite mountModelBg;
	private UISprite skillBg;
	private UISprite currentProperty;

	private UIAtlasSimpleBg soul;
	private UISprite petNameBg;
	
	private UIAtlasSimpleBg cellBg;
	
	private UILabel title;
	private UISprite petModelBg;
	private UISprite mountTitleBg;

	private UIAtlasSimpleBg leftFigure;
	private UIAtlasSimpleBg rightFigure;
	
	private ScrollContainer shieldContainer;

	/// <summary>
	/// Copied from the reply before the pet load starts, because loadPetComplete runs later and
	/// chooses the evolved asset from it.
	/// </summary>
	int evolveLvl = 0;
	// Use this for initialization
	void Start ()
	{
		// Created before any data arrives, so destroy can loop over it even when no skill effect
		// was recorded.
		skillList = new List<int>();
		gameObject.name = "OtherCutePanel";
		createChildren ();
		this.gameObject.transform.localPosition = new Vector3(101,-39,0);
	}
	
	/// <summary>
	/// Builds the fixed layout. A content UIPanel at a fresh depth holds the text, and an
	/// imgConteng layer holds the backgrounds. It also creates the labels that setDataInfo fills,
	/// the scroll container and the skill list. It ends by loading the configs, marking the layout
	/// ready and sending any request that init deferred.
	/// </summary>
	protected void createChildren()
	{
		beastSort = "";
		petModelName = "";
		mountModelName = "";
		content = UICreate.createGameObject(this.gameObject,0,0,0);
		content.name = "content";
		content.AddComponent<UIPanel>();
		content.transform.localPosition = new Vector3(0, -30.3f, 0);
		// The text panel takes a new depth from PopupUtil so it draws over the background layer
		// created next.
		content.GetComponent<UIPanel>().depth = PopupUtil.getNewDepth();

		imgConteng = UICreate.createGameObject(this.gameObject,0, 0, 0);
		imgConteng.name = "imgConteng";
		// The small positive z keeps the background layer just behind the content panel's labels.
		imgConteng.transform.localPosition = new Vector3(0, 0, 0.1f);

		UISprite Child5 = NGUITools.AddWidget<UISprite>(imgConteng);
		Child5.type = UISprite.Type.Sliced;
		Child5.name = "titleSprite";
		Child5.depth = 0;
		
		Child5.atlas = MyUISettings.atlas2;
		Child5.spriteName = "window_title";
		Child5.transform.localScale = new Vector3(1,1,1);
		Child5.transform.localPosition = new Vector3(396,-4,0);
		Child5.SetDimensions(974,50);

		UILabel title = UICreate.createBlackLabel(content,"label", 0, 0, 100, 30, 20);
		title.fontSize = 30;
		title.text = LanUtil.getValue(110330);
		title.fontStyle=FontStyle.Bold;
		title.effectStyle=UILabel.Effect.None;	
		title.pivot = UIWidget.Pivot.Center;
		title.transform.localPosition = new Vector3(394,24);

		title = UICreate.createColorLabel(imgConteng.gameObject, LanUtil.getValue(100387), 231, -62, 100, 30 ,20);
		title.name = "title1";
		title.effectStyle=UILabel.Effect.Outline;
		title.depth = 10;
		title.fontSize = 22;

		title = UICreate.createColorLabel(imgConteng.gameObject, LanUtil.getValue(100388), 701, -62, 100, 30 ,20);
		title.name = "title2";
		title.depth = 10;
		title.effectStyle=UILabel.Effect.Outline;
		title.fontSize = 22;

		//背景
		Bg = UICreate.createUISprite(imgConteng.gameObject,"defaultBaseboard2",398, -272, null,null,0);
		Bg.SetDimensions(940, 468);
		Bg.depth = 0;  
		Bg.name = "Bg";
		
		//下方属性名背景
		Bg = UICreate.createUISprite(imgConteng.gameObject,"titleBg2",265, -395, null,null,0);
		Bg.SetDimensions(305, 30);
		Bg.depth = 2;  
		Bg.name = "Bg2";	
		
		leftTitleBg = UICreate.createUISprite(imgConteng.gameObject,"titleBg2",259, -61, null, null, 0);
		leftTitleBg.name = "leftTitleBg";
		leftTitleBg.SetDimensions(504, 32);
		leftTitleBg.depth = 1;
		
		//	4	//宠物背景
		petBg = UICreate.createUISprite(imgConteng.gameObject,"defaultBaseboard1",71,-226,null,null,0);
		petBg.SetDimensions(274, 284);
		petBg.depth = 1;
		petBg.name = "petBg";
		
		petModelBg = UICreate.createUISprite(imgConteng.gameObject,"petBg",71,-286,null,null,0);
		petModelBg.SetDimensions(262,98);
		petModelBg.name = "petModelBg";
		petModelBg.depth = 2;
		
		//	5	//坐骑背景2魂带类型
		mountBg = UICreate.createUISprite(imgConteng.gameObject,"defaultBaseboard1",727, -232,null,null,0);
		mountBg.SetDimensions(272, 282);
		mountBg.depth = 1;
		mountBg.name = "mountBg";
		
		mountModelBg = UICreate.createUISprite(mountBg.gameObject,"petBg",0, -72, null, null, 0);
		mountModelBg.name = "mountModelBg1";
		mountModelBg.SetDimensions(262,98);
		mountModelBg.depth = 2;
		
		mountTitleBg = UICreate.createUISprite(mountBg.gameObject,"titleBg2",-6, 171, null, null, 0);
		mountTitleBg.name = "mountModelBg2";
		mountTitleBg.SetDimensions(260, 32);
		mountTitleBg.depth = 2;
		
		mountTitleBg = UICreate.createUISprite(mountBg.gameObject,"titleBg2",-6, 114, null, null, 0);
		mountTitleBg.name = "mountModelBg3";
		mountTitleBg.SetDimensions(205, 32);
		mountTitleBg.depth = 2;

		//	6 //技能
		skillBg = UICreate.createUISprite(imgConteng.gameObject, "defaultBaseboard6", 259, -439, null, null, 0);
		skillBg.SetDimensions(650, 120);
		skillBg.depth = 1;           
		skillBg.name = "skillBg";

		leftFigure = UICreate.createUIAtlasSimpleBg(skillBg.gameObject, UrlManager.ModuleAtlasPath("pet", "leftFigure", "uiatlas"), -292, 0, 62, 116, 0);
		leftFigure.name = "leftFigure";
		leftFigure.depth = 1;

		rightFigure = UICreate.createUIAtlasSimpleBg(skillBg.gameObject, UrlManager.ModuleAtlasPath("pet", "rightFigure", "uiatlas"), 292, 0, 62, 116, 0);
		rightFigure.name = "rightFigure";
		rightFigure.depth = 1;
		
		UISprite rightBottomBg = UICreate.createUISprite(imgConteng,"defaultBaseboard6",726,-439,null,null,0);
		rightBottomBg.name = "rightBottomBg";
		rightBottomBg.SetDimensions(272, 120);
		

		currentSkillLabel = UICreate.createColorLabel(skillBg.gameObject, LanUtil.getValue(100389), -38, 42, 100, 30, 20);
		currentSkillLabel.name = "currentSkillLabel";
		currentSkillLabel.depth = 3;
		currentSkillLabel.fontSize = 22;
		currentSkillLabel.effectStyle=UILabel.Effect.Outline;
		
		//宠物名字背景
		petNameBg = UICreate.createUISprite(imgConteng.gameObject, "ComboBox_defaultImage", 398, -101,null,null,0);
		petNameBg.name = "petNameBg";
		petNameBg.SetDimensions(370, 30);
		petNameBg.depth = 1;

		currentProperty = UICreate.createUISprite(imgConteng.gameObject, "scroll",  239, -243, null, null, 0);
		currentProperty.SetDimensions(40, 247);
		currentProperty.depth = 1;
		currentProperty.name = "currentProperty";

		UIAtlasSimpleBg images = UICreate.createUIAtlasSimpleBg(imgConteng, UrlManager.ModuleAtlasPath("pet", "petInfoPro","uiatlas"), 404, -243, 360, 240, 0);
		images.depth = 1;
		listSimpleBG.Add(images);

		UILabel shuxing = UICreate.createLabel(imgConteng,LanUtil.getValue("110519"),360,-150,100,30,20);
		shuxing.name = "shuxing";
		shuxing.depth = 2;
		UILabel chengzhang = UICreate.createLabel(imgConteng,LanUtil.getValue("110520"),438,-150,100,30,20);
		chengzhang.name = "chengzhang";
		chengzhang.depth = 2;
		UILabel jinghun = UICreate.createLabel(imgConteng,LanUtil.getValue("110521"),522,-150,100,30,20);
		jinghun.name = "jinghun";
		jinghun.depth = 2;

		UILabel labelPro = UICreate.createColorLabel(imgConteng,LanUtil.getValue("104919"),260,-150,100,30,20);
		labelPro.spacingY = 5;
		labelPro.SetDimensions(20, 92);
		labelPro.transform.localPosition = new Vector3(260,-150,0);
        labelPro.name = "labelPro";
		labelPro.depth = 2;
		
//资质加成
		aptitudeLab = UICreate.createLabel(content, "", 0, 0, 100, 30,20);
		aptitudeLab.transform.localPosition = new Vector3(-50, -81, 0);
		aptitudeLab.depth = 2;
		aptitudeLab.name = "aptitudeLab";
		aptitudeLab.effectStyle = UILabel.Effect.None;

//成长加成
		growUpLab = UICreate.createLabel(content, "", 0, 0, 100, 30,20);
		growUpLab.name = "growUpLab";
		growUpLab.depth = 2;
		growUpLab.effectStyle = UILabel.Effect.None;
		growUpLab.transform.localPosition = new Vector3(-50, -106, 0); 

//等级
		lvlLab = UICreate.createLabel(content, "", 0, 0, 100, 30,20);
		lvlLab.name = "lblLab";
		lvlLab.fontSize = 30;
		lvlLab.effectStyle = UILabel.Effect.None;
		lvlLab.pivot = UIWidget.Pivot.Right;
		lvlLab.transform.localPosition = new Vector3(195, -91, 0); 
		lvlLab.depth = 2;
// 战力
		capabilitylab = UICreate.createLabel(content, "0", 0, 0, 100, 30, 20);
		capabilitylab.name = "capabilitylab";
		capabilitylab.effectStyle = UILabel.Effect.None;
		capabilitylab.transform.localPosition = new Vector3(20, -318);
		
		//添加鼠标控制
        shieldContainer = UICreate.createScrollContainer(this.gameObject);
		shieldContainer.setSize(782,200);
        shieldContainer.setLocation(0, -30);
        shieldContainer.dragable = true;
        // Set one above the OtherPlayerInfoWinodw depth so the draggable area draws over that
        // window.
        shieldContainer.setDepth(OtherPlayerInfoWinodw.depth + 1);
		shieldContainer.onComplete = onContainerComplete;

		petNameLab = UICreate.createLabel(content,LanUtil.getValue(102801),0,0,100,30,20);
		petNameLab.name = "petNameLab";
		petNameLab.pivot = UIWidget.Pivot.Center;
		petNameLab.transform.localPosition = new Vector3(390,-72,0);

		// Clip rectangle of the skill strip; each cell is 100 by 105 and the scroll bar is hidden.
		petsskilldraglist = new DragList(this.gameObject, new Vector4(210, 0, 525, 90), DragList.Vertical, "dragList");
		petsskilldraglist.setCell<PetSkillCell2>(100 ,105, 1, 1, 83, 0);
		petsskilldraglist.setLocation(50, -453 , 0);
		petsskilldraglist.setBarVisible(false);
		petsskilldraglist.depth = PopupUtil.getNewDepth();
		petsskilldraglist.autoShowAndHideEffect(50, 40);

		growUpData = MountEvolutionConfig.getGrowUpConfig();
		petSoulData = MountEvolutionConfig.getSoulConfig();
		petData = MountEvolutionConfig.getPetConfig();

		m_lvlLab = UICreate.createLabel(content, "", 736, -89, 100, 30, 20);
		m_lvlLab.name = "m_lvlLab";
		m_lvlLab.effectStyle = UILabel.Effect.None;
		
		m_nameLab = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		m_nameLab.name = "m_nameLab";
		m_nameLab.effectStyle = UILabel.Effect.None;
		m_nameLab.pivot = UIWidget.Pivot.Center;
		m_nameLab.transform.localPosition = new Vector3(685, -90, 0);

		m_speedLab = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		m_speedLab.name = "m_speedLab";
		m_speedLab.effectStyle = UILabel.Effect.None;
		m_speedLab.transform.localPosition = new Vector3(596, -366, 0);
		
		m_liftValueLab = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		m_liftValueLab.name = "m_liftValueLab";
		m_liftValueLab.effectStyle = UILabel.Effect.None;
		m_liftValueLab.transform.localPosition = new Vector3(596, -396, 0); 
		
		m_attackLab = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		m_attackLab.name = "m_attackLab";
		m_attackLab.effectStyle = UILabel.Effect.None;
		m_attackLab.transform.localPosition = new Vector3(596, -424, 0);
		
		m_defenseLab = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		m_defenseLab.name = "m_defenseLab";
		m_defenseLab.effectStyle = UILabel.Effect.None;
		m_defenseLab.transform.localPosition = new Vector3(596, -453, 0);
		
		m_critLab = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		m_critLab.name = "m_critLab";
		m_critLab.effectStyle = UILabel.Effect.None;
		m_critLab.transform.localPosition = new Vector3(739, -366, 0); 
		
		m_tenacityLab = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		m_tenacityLab.name = "m_tenacityLab";
		m_tenacityLab.effectStyle = UILabel.Effect.None;
		m_tenacityLab.transform.localPosition = new Vector3(739, -396, 0); 
		
		m_hitLab = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		m_hitLab.name = "m_hitLab";
		m_hitLab.effectStyle = UILabel.Effect.None;
		m_hitLab.transform.localPosition = new Vector3(739, -424, 0); 
		
		m_dodgeLab = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		m_dodgeLab.name = "m_dodgeLab";
		m_dodgeLab.effectStyle = UILabel.Effect.None;
		m_dodgeLab.transform.localPosition = new Vector3(739, -453, 0);

		// Only now is the layout ready. If init already ran, isWaiting is set and the deferred
		// request is sent here.
		m_mountData = MountEvolutionConfig.getConfig();
		iscreatedOver = true ;
		if(isWaiting){
			isWaiting = false ;
			sendMsg();
		}
	}
	
	/// <summary>
	/// Callback from the scroll container once its content exists. It adds the attack, hit, crit,
	/// elemental attack and three soul rows over text backgrounds, then the value labels, bonus
	/// labels and the 24 star sprites. setDataInfo writes into all of these, so it depends on this
	/// callback having run first.
	/// </summary>
	private void onContainerComplete(GameObject obj)
	{
		// Clips the scrolling rows to a 320 by 192 window centred at (420, -230) in content space.
		shieldContainer.content.baseClipRegion = new Vector4(420, -230, 320, 192);

		UILabel gongji = UICreate.createLabel(shieldContainer.content.gameObject,LanUtil.getValue("110522"),272,-151,100,30,20);
		gongji.name = "gongji";
		gongji.depth = 2;
		UIAtlasSimpleBg images  = UICreate.createUIAtlasSimpleBg(shieldContainer.content.gameObject, UrlManager.ModuleAtlasPath("pet", "textbg", "uiatlas"), 408, -151, 330, 25, 0);
		images.type = UISprite.Type.Sliced;
		images.depth = 1;
		listSimpleBG.Add(images);
		UILabel mingzhong = UICreate.createLabel(shieldContainer.content.gameObject,LanUtil.getValue("110523"),272,-182,100,30,20);
		mingzhong.name = "mingzhong";
		mingzhong.depth = 2;
		images  = UICreate.createUIAtlasSimpleBg(shieldContainer.content.gameObject, UrlManager.ModuleAtlasPath("pet", "textbg", "uiatlas"), 408, -182, 330, 25, 0);
		images.type = UISprite.Type.Sliced;
		images.depth = 1;
		listSimpleBG.Add(images);
		UILabel baoji = UICreate.createLabel(shieldContainer.content.gameObject,LanUtil.getValue("110524"),272,-216,100,30,20);
		baoji.name = "baoji";
		baoji.depth = 2;
		images  = UICreate.createUIAtlasSimpleBg(shieldContainer.content.gameObject, UrlManager.ModuleAtlasPath("pet", "textbg", "uiatlas"), 408, -216, 330, 25, 0);
		images.type = UISprite.Type.Sliced;
		images.depth = 1;
		listSimpleBG.Add(images);
		UILabel elementalAttack = UICreate.createLabel(shieldContainer.content.gameObject,"元素攻击",272,-247,100,30,20);
		elementalAttack.name = "elementalAttack";
		elementalAttack.depth = 2;
		images  = UICreate.createUIAtlasSimpleBg(shieldContainer.content.gameObject, UrlManager.ModuleAtlasPath("pet", "textbg", "uiatlas"), 408, -247, 330, 25, 0);
		images.type = UISprite.Type.Sliced;
		images.depth = 1;
		listSimpleBG.Add(images);
		
		UILabel tianhun = UICreate.createLabel(shieldContainer.content.gameObject,LanUtil.getValue("110525"),272,-278,100,30,20);
		tianhun.name = "tianhun";
		tianhun.depth = 2;
		images  = UICreate.createUIAtlasSimpleBg(shieldContainer.content.gameObject, UrlManager.ModuleAtlasPath("pet", "textbg", "uiatlas"), 408, -278, 330, 25, 0);
		images.type = UISprite.Type.Sliced;
		images.depth = 1;
		listSimpleBG.Add(images);
		UILabel dihun = UICreate.createLabel(shieldContainer.content.gameObject,LanUtil.getValue("110526"),272,-311,100,30,20);
		dihun.name = "dihun";
		dihun.depth = 2;
		images  = UICreate.createUIAtlasSimpleBg(shieldContainer.content.gameObject, UrlManager.ModuleAtlasPath("pet", "textbg", "uiatlas"), 408, -311, 330, 25, 0);
		images.type = UISprite.Type.Sliced;
		images.depth = 1;
		listSimpleBG.Add(images);
		UILabel minghun = UICreate.createLabel(shieldContainer.content.gameObject,LanUtil.getValue("110527"),272,-344,100,30,20);
		minghun.name = "minghun";
		minghun.depth = 2;
		images  = UICreate.createUIAtlasSimpleBg(shieldContainer.content.gameObject, UrlManager.ModuleAtlasPath("pet", "textbg", "uiatlas"), 408, -344, 330, 25, 0);
		images.type = UISprite.Type.Sliced;
		images.depth = 1;
		listSimpleBG.Add(images);

		skySoulText = UICreate.createLabel(shieldContainer.content.gameObject,LanUtil.getValue(102801),0,0,100,30,20);
		skySoulText.name = "skySoulText";
		skySoulText.depth = 2;
		skySoulText.effectStyle = UILabel.Effect.None;
		skySoulText.transform.localPosition = new Vector3(369,-278, 0);

		landSoulText = UICreate.createLabel(shieldContainer.content.gameObject,LanUtil.getValue(102801),0,0,100,30,20);
		landSoulText.transform.localPosition = new Vector3(369,-311, 0);
		landSoulText.name = "landSoulText";
		landSoulText.depth = 2;
		landSoulText.effectStyle = UILabel.Effect.None;

		lifeSoulText = UICreate.createLabel(shieldContainer.content.gameObject,LanUtil.getValue(102801),0,0,100,30,20);
		lifeSoulText.transform.localPosition = new Vector3(369,-344, 0);
		lifeSoulText.name = "lifeSoulText";
		lifeSoulText.depth = 2;
		lifeSoulText.effectStyle = UILabel.Effect.None;

		// The no-soul texts start hidden; setDataInfo decides their visibility from each soul
		// value.
		skySoulText.gameObject.SetActive(false);
		landSoulText.gameObject.SetActive(false);
		lifeSoulText.gameObject.SetActive(false);

//攻击力
		gongjiLab = UICreate.createLabel(shieldContainer.content.gameObject,"0",0,0,100,30,20);
		gongjiLab.name = "gongjiLab";
		gongjiLab.effectStyle = UILabel.Effect.None;
		gongjiLab.pivot = UIWidget.Pivot.Left;
		gongjiLab.transform.localPosition = new Vector3(358,-151,0);
		gongjiLab.depth = 2;

//命中
		mingzhongLab = UICreate.createLabel(shieldContainer.content.gameObject,"0",0,0,100,30,20);
		mingzhongLab.name = "mingzhongLab";
		mingzhongLab.effectStyle = UILabel.Effect.None;
		mingzhongLab.pivot = UIWidget.Pivot.Left;
		mingzhongLab.transform.localPosition = new Vector3(358,-182,0);
		mingzhongLab.depth = 2;

//暴击
		baojiLab = UICreate.createLabel(shieldContainer.content.gameObject,"0",0,0,100,30,20);
		baojiLab.name = "baojiLab";
		baojiLab.effectStyle = UILabel.Effect.None;
		baojiLab.pivot = UIWidget.Pivot.Left;
		baojiLab.transform.localPosition = new Vector3(358,-216,0);
		baojiLab.depth = 2;

//元素攻击
		elementalAttackLab = UICreate.createLabel(shieldContainer.content.gameObject,"0",0,0,100,30,20);
        elementalAttackLab.pivot = UIWidget.Pivot.Left;
		elementalAttackLab.transform.localPosition = new Vector3(358,-247,0);
		elementalAttackLab.name = "elementalAttackLab";
		elementalAttackLab.depth = 2;

//攻击力成长加成
		gongjiGrowAdd = UICreate.createLabel(shieldContainer.content.gameObject,"+0",0,0,100,30,20);
		gongjiGrowAdd.name = "gongjiGrowAdd";
		gongjiGrowAdd.effectStyle = UILabel.Effect.None;
		gongjiGrowAdd.transform.localPosition = new Vector3(450,-149,0);
		gongjiGrowAdd.pivot = UIWidget.Pivot.Right;
		gongjiGrowAdd.depth = 2;

//命中成长加成
		mingzhongGrowAdd = UICreate.createLabel(shieldContainer.content.gameObject,"+0",0,0,100,30,20);
		mingzhongGrowAdd.name = "mingzhongGrowAdd";
		mingzhongGrowAdd.effectStyle = UILabel.Effect.None;
		mingzhongGrowAdd.transform.localPosition = new Vector3(450,-182,0);
		mingzhongGrowAdd.pivot = UIWidget.Pivot.Right;
		mingzhongGrowAdd.depth = 2;

//暴击成长加成
		baojiGrowAdd = UICreate.createLabel(shieldContainer.content.gameObject,"+0",0,0,100,30,20);
		baojiGrowAdd.name = "baojiGrowAdd";
		baojiGrowAdd.effectStyle = UILabel.Effect.None;
		baojiGrowAdd.transform.localPosition = new Vector3(450,-216,0);
		baojiGrowAdd.pivot = UIWidget.Pivot.Right;
		baojiGrowAdd.depth = 2;

//天魂成长加成
		gongjiSoulAdd = UICreate.createLabel(shieldContainer.content.gameObject,"+0",0,0,100,30,20);
		gongjiSoulAdd.name = "gongjiSoulAdd";
		gongjiSoulAdd.effectStyle = UILabel.Effect.None;
		gongjiSoulAdd.transform.localPosition = new Vector3(530,-149,0);
		gongjiSoulAdd.pivot = UIWidget.Pivot.Right;
		gongjiSoulAdd.depth = 2;
//地魂成长加成
		mingzhongSoulAdd = UICreate.createLabel(shieldContainer.content.gameObject,"+0",0,0,100,30,20);
		mingzhongSoulAdd.name = "mingzhongSoulAdd";
		mingzhongSoulAdd.effectStyle = UILabel.Effect.None;
		mingzhongSoulAdd.transform.localPosition = new Vector3(530,-182,0);
		mingzhongSoulAdd.pivot = UIWidget.Pivot.Right;
		mingzhongSoulAdd.depth = 2;
//命魂成长加成
		baojiSoulAdd = UICreate.createLabel(shieldContainer.content.gameObject,"+0",0,0,100,30,20);
		baojiSoulAdd.name = "baojiSoulAdd";
		baojiSoulAdd.effectStyle = UILabel.Effect.None;
		baojiSoulAdd.transform.localPosition = new Vector3(530,-216,0);
		baojiSoulAdd.pivot = UIWidget.Pivot.Right;
		baojiSoulAdd.depth = 2;
		
		skyStarList = new List<UISprite>();
		landStarList = new List<UISprite>();
		lifeStarList = new List<UISprite>();
		// Makes 24 stars in three rows of eight, each 29 units apart starting at x 338. Indexes
		// 0-7 are sky at y -261, 8-15 land at -293 and 16-23 life at -325. Example: i 10 is the
		// third land star, at x 338 + 29 * 2 = 396.
		for(int i=0;i<24;i++)
		{
			UISlicedSprite star = NGUITools.AddWidget<UISlicedSprite>(shieldContainer.content.gameObject);
			star.depth = 2;
			star.pivot = UIWidget.Pivot.TopLeft;
			star.name = LanUtil.StringProfile("Tempfeather"+i);
			
			star.atlas = MyUISettings.atlas;
			star.spriteName = "petSoulStar0";
			star.MakePixelPerfect(); 
			
			if(i<8)
			{
				star.transform.localPosition = new Vector3((29 * i) + 338,-261,-0.01f);
				skyStarList.Add(star);
			}
			if(i<16 && i>=8)
			{
				star.transform.localPosition = new Vector3((29 * (i-8)) + 338,-293,-0.01f);
				landStarList.Add(star);
			}
			if(i>=16)
			{
				star.transform.localPosition = new Vector3((29 * (i-16)) + 338,-325,-0.01f);
				lifeStarList.Add(star);
			}
		}
	}
	
	/// <summary>
	/// Public entry point for requesting data. Before createChildren finishes it only sets
	/// isWaiting, and createChildren sends the request later; after that it sends at once.
	/// </summary>
	public void init()
	{
		if(iscreatedOver){
			sendMsg();
		}else{
			isWaiting = true ;
		}
	}
	
	/// <summary>
	/// Posts the sOtherPetMountInfo notification through AppFacade, guarded so a second call does
	/// nothing.
	/// </summary>
	private void sendMsg()
	{
		if(isHaveSend){
			return ;
		}
		isHaveSend = true ;
		AppFacade.getInstance().SendNotification("sOtherPetMountInfo");
	}
	
	/// <summary>
	/// Tears the panel down. It drops sprite references, disposes the star sprites, destroys both
	/// models and cleans the atlas backgrounds it holds. It then unloads the pet and payPage
	/// atlases, every recorded skill effect and both model bundles under their last stored names.
	/// </summary>
	public void destroy()
	{
		Bg = null;
		skillBg = null;
		petNameBg = null;
		
		DestoryUtil.disposeUISprite(skyStarList);
		skyStarList = null;
		DestoryUtil.disposeUISprite(landStarList);
		landStarList = null;
		DestoryUtil.disposeUISprite(lifeStarList);
		lifeStarList = null;
		
		if(petModel != null)
		{
			GameObject.Destroy (petModel.gameObject);
			petModel = null;
		}
		
		if(mountModel != null)
		{
			GameObject.Destroy (mountModel.gameObject);
			mountModel = null;
		}
		
		if(petBg != null)
		{
			petBg = null;
		}
		
		if(mountModelBg != null)
		{
			mountModelBg = null;
		}
		
		if(currentProperty != null)
		{
			currentProperty = null;
		}
		
		if(leftFigure != null)
		{
			leftFigure.Clean();
			leftFigure = null;
		}
		
		if(rightFigure != null)
		{
			rightFigure.Clean();
			rightFigure = null;
		}
		
		if(soul != null)
		{
			soul.Clean();
			soul = null;
		}
		
		if(cellBg != null)
		{
			cellBg.Clean();
			cellBg = null;
		}

		listSimpleBG.Clear();
		
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("pet", "uiatlas"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("payPage", "uiatlas"));
		
		// skillList is static, so this loop unloads effects recorded by any panel instance, not
		// only this one.
		for (int i = 0; i < skillList.Count; i++) 
		{
			LoadManager.getInstance().removeResource(UrlManager.ModelPath(skillList[i].ToString(), "effects/petMount"));
		}

		skillList.Clear();

		LoadManager.getInstance().removeResource(UrlManager.ModelPath(mountModelName, "mounts"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath(petModelName, "mounts"));
	}
	
	public void dispose(){
		
	}

	/// <summary>
	/// Fills the whole view from one reply: header labels, coloured name, skill list, soul stars,
	/// stats and bonuses, and mount grade stats. It then reloads the pet and mount models when
	/// their keys changed. It writes into widgets from both createChildren and onContainerComplete,
	/// so both must have run. If the ability reaches no threshold, the name label keeps its
	/// previous text.
	/// </summary>
	public void setDataInfo(Proto.Proto50100031 obj)
	{
		// Each label is a language-table prefix joined to the reply value; the level puts its
		// suffix after the number.
		aptitudeLab.text = LanUtil.getValue( 100390 ) + obj.ability;
		growUpLab.text = LanUtil.getValue( 100391 ) + obj.growth;
		lvlLab.text = obj.beast_level + LanUtil.getValue(100660);
		capabilitylab.text = LanUtil.getValue( 100392 ) + obj.beast_force.ToString();

		// Number of aptitude thresholds, which the loop below walks.
		int count = (JsonUtil.getMiniObject(growUpData, "aptitude") as List<object>).Count;
		// This walks the aptitude thresholds from the highest index down and stops at the first
		// one the ability meets, testing down to index 0. The index also picks from nameColor,
		// which has six entries, so the aptitude list must not go past six.
		for (int i = count - 1; i >= 0; i--) 
		{
			if(obj.ability >= JsonUtil.getInt(growUpData, "aptitude." + i))
			{
				petNameLab.text = nameColor[i]+obj.beast_name;
				break;
			}
		}

		// Wraps each skill in a Hashtable holding the skill entry, the pet level and its position
		// in the list, and passes the list to the drag list for its cells.
		List<object> listdata=new List<object>(); 
		Hashtable skill;
		for (int i = 0; i < obj.skill_set.Count; i++) 
		{
			skill=new Hashtable();
			skill["listdata"]=obj.skill_set[i];
			skill["beastLvl"]=obj.beast_level;  
			skill["currentIndex"]=i;  
			listdata.Add(skill);
		}            
		petsskilldraglist.setListData(listdata);

		// Spreads each soul value over eight stars. Stars below value % 8 show tier value / 8 + 1
		// and the rest show tier value / 8, so the tier rises every eight points. Example:
		// sky_soul 11 gives stars 0-2 petSoulStar2 and stars 3-7 petSoulStar1.
		string starSpriteName = "petSoulStar";
		for(int i = 0; i < 8; i++)
		{
			if(i < obj.sky_soul % 8)
				skyStarList[i].spriteName = starSpriteName + (obj.sky_soul / 8 + 1);
			else
				skyStarList[i].spriteName = starSpriteName + (obj.sky_soul / 8);
			
			if(i < obj.earth_soul % 8)
				landStarList[i].spriteName = starSpriteName + (obj.earth_soul / 8 + 1);
			else
				landStarList[i].spriteName = starSpriteName + (obj.earth_soul / 8);
			
			if(i < obj.life_soul % 8)
				lifeStarList[i].spriteName = starSpriteName + (obj.life_soul / 8 + 1);
			else
				lifeStarList[i].spriteName = starSpriteName + (obj.life_soul / 8);

			// Every star is shown first, then those at or past the soul value are hidden. Example:
			// sky_soul 3 leaves only stars 0-2, each petSoulStar1; with 11 all eight stay visible.
			skyStarList[i].gameObject.SetActive(true);
			landStarList[i].gameObject.SetActive(true);
			lifeStarList[i].gameObject.SetActive(true);

			if(i >= obj.sky_soul)
				skyStarList[i].gameObject.SetActive(false);
			if(i >= obj.earth_soul)
				landStarList[i].gameObject.SetActive(false);
			if(i >= obj.life_soul)
				lifeStarList[i].gameObject.SetActive(false);
		}
		skySoulText.gameObject.SetActive(!(obj.sky_soul > 0));
		landSoulText.gameObject.SetActive(!(obj.earth_soul  > 0));
		lifeSoulText.gameObject.SetActive(!(obj.life_soul > 0));

		gongjiLab.text = obj.attack.ToString( );
		mingzhongLab.text = obj.hit.ToString();
		baojiLab.text = obj.crit.ToString( );
		elementalAttackLab.text = obj.element_attack.ToString( );

		// The bonus table is looked up by the growth value itself, so growth 5 reads
		// "5.property.0" for attack, "5.property.1" for hit and "5.property.2" for crit.
		gongjiGrowAdd.text = JsonUtil.getInt(growUpData, obj.growth + ".property.0").ToString( );
		mingzhongGrowAdd.text = JsonUtil.getInt(growUpData, obj.growth + ".property.1").ToString( );
		baojiGrowAdd.text = JsonUtil.getInt(growUpData, obj.growth + ".property.2").ToString( );

		// The sky, earth and life soul values go into the attack, hit and crit rows.
		gongjiSoulAdd.text = obj.sky_value.ToString( );
		mingzhongSoulAdd.text = obj.earth_value.ToString( );
		baojiSoulAdd.text = obj.life_value.ToString( );

		// md is the mount config entry for this grade, and its name fills m_lvlLab; m_nameLab
		// takes the name stored under the shape key. md needs a currentProperty list of at least
		// eight values, read by fixed index, with speed at index 0 shown as a percentage.
		Dictionary<string,object> md = JsonUtil.getMiniObject(m_mountData ,obj.mount_grade.ToString()) as Dictionary<string,object>;
		m_lvlLab.text = JsonUtil.getString(md, "name")??"";
		m_nameLab.text = JsonUtil.getString(m_mountData ,obj.mount_shape+".name")??"";
		
		List<object>  list = md["currentProperty"] as List<object>;
		
		m_speedLab.text = LanUtil.getValue(104901) + list[0] + "%";
		m_liftValueLab.text = LanUtil.getValue(104902) + list[1];
		m_attackLab.text = LanUtil.getValue(104903) + list[2];
		m_defenseLab.text = LanUtil.getValue(104904) + list[3];
		m_critLab.text = LanUtil.getValue(104905) + list[4];
		m_tenacityLab.text = LanUtil.getValue(104906) + list[5];
		m_hitLab.text = LanUtil.getValue(104907) + list[6];
		m_dodgeLab.text = LanUtil.getValue(104908) + list[7];

		// Stored before the load starts so loadPetComplete can choose the evolved asset.
		evolveLvl = obj.evolve_lvl;
		// If the configured model key for this beast sort matches the stored name, the loaded
		// model is kept and its Animator action is reset to 0. Otherwise the new key is stored and
		// an asynchronous load starts, handled by loadPetComplete.
		if(petModelName == JsonUtil.getString(petData,obj.beast_sort+".modelID"))
		{
			petModel.GetComponent<Animator>().SetInteger("action", 0);
		} else {
			petModelName = JsonUtil.getString(petData,obj.beast_sort+".modelID");
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(petModelName, "mounts"), loadPetComplete, null, null, null, 2);
		}

		// Same check for the mount, whose key is the shape number as a string; a new key loads
		// through loadMountComplete.
		if(mountModelName == obj.mount_shape.ToString())
		{
			mountModel.GetComponent<Animator>().SetInteger("action", 0);
		} else {
			mountModelName = obj.mount_shape.ToString();
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(mountModelName, "mounts"), loadMountComplete, null, null, null, 2);
		}
	}

	/// <summary>
	/// Walks every PetPhase entry of the pet, where lvl.0 is the threshold and lvl.1 the phase id.
	/// It returns the id of the last entry whose threshold lvl reaches, or 0 if none does. Example:
	/// thresholds 1 and 5 with ids 10 and 20 give 20 for lvl 6 and 10 for lvl 3.
	/// </summary>
	private int getPetsPhaseLvl(int petId, int lvl)
	{
		int modelPhaseID = 0;
		List<object> list = JsonUtil.getMiniObject(petData, petId + ".PetPhase") as List<object>;
		for (int i = 0; i < list.Count; i++) 
		{
			int phaseEvovleLvl = JsonUtil.getInt(petData, petId + ".PetPhase." + i + ".lvl.0");
			if(lvl >= phaseEvovleLvl)
			{
				modelPhaseID = JsonUtil.getInt(petData, petId + ".PetPhase." + i + ".lvl.1");
			}
		}
		return modelPhaseID;
	}

	/// <summary>
	/// Rebuilds the pet model key from beastSort and restarts the load with loadPetComplete as
	/// handler.
	/// </summary>
	void loadError( LoadRequest param)
    {
		petModelName = JsonUtil.getString(petData,beastSort+".modelID");
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(petModelName, "mounts"), loadPetComplete, null, null, null, 2);
    }

	/// <summary>
	/// Replaces any existing pet model with the one in the loaded bundle. The stored key is used as
	/// a pet config id to choose the asset name. Once evolveLvl reaches the first phase threshold,
	/// the name comes from the modelPhaseID entry for getPetsPhaseLvl's result; otherwise it is the
	/// key's modelID entry. petModelName then holds that asset name.
	/// </summary>
	private void loadPetComplete(LoadParam param)
	{
		if(petModel != null){
			GameObject.Destroy (petModel);
		}
		
		if(evolveLvl >= JsonUtil.getInt(MountEvolutionConfig.getPetConfig(), petModelName + ".PetPhase.0.lvl.0"))
		{
			// Int32.Parse needs the key to be numeric text; anything else throws FormatException.
			petModelName = JsonUtil.getString(petData,petModelName+".modelPhaseID."+getPetsPhaseLvl( Int32.Parse(petModelName), evolveLvl));
		}else{
			petModelName = JsonUtil.getString(petData,petModelName+".modelID");
		}
		petModel = GameObject.Instantiate(param.assetbundle.Load(petModelName, typeof(GameObject)), this.gameObject.transform.localPosition, Quaternion.identity)as GameObject;
		petModel.transform.parent = this.gameObject.transform;
		petModel.transform.localScale = new Vector3(1,1,1);
		petModel.transform.localPosition = new Vector3(69,-315,-100);
		// Default facing; each following block matches one group of three model names and
		// overrides rotation and scale. The groups don't overlap, so at most one block applies.
		petModel.transform.eulerAngles = new Vector3(0,-180,0);
		if(petModelName =="70000003" || petModelName =="70001003" || petModelName =="70002003") {
			petModel.transform.eulerAngles = new Vector3(0,-180,0);
			petModel.transform.localScale = new Vector3(1.3f,1.3f,1.3f);
		}
		if(petModelName =="70000005" || petModelName =="70001005" || petModelName =="70002005") {
			petModel.transform.eulerAngles = new Vector3(0,180,0);
			petModel.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		}
		if(petModelName =="70000004" || petModelName =="70001004" || petModelName =="70002004") {
			petModel.transform.eulerAngles = new Vector3(0,-180,0);
			petModel.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		}
		if(petModelName =="70000002" || petModelName =="70001002" || petModelName =="70002002") {
			petModel.transform.eulerAngles = new Vector3(0,150,0);
			petModel.transform.localScale = new Vector3(1.6f,1.6f,1.6f);
		}
		if(petModelName =="70000001" || petModelName =="70001001" || petModelName =="70002001") {
			petModel.transform.eulerAngles = new Vector3(0,120,0);
			petModel.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		}
		if(petModelName =="70000006" || petModelName =="70001006" || petModelName =="70002006") {
			petModel.transform.eulerAngles = new Vector3(10,180,0);
			petModel.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		}

		// Each petPoint entry is [attach point, effect name]; entries with an empty effect name
		// are skipped. Every effect loads on its own, with a dictionary that carries the name and
		// point through to loadPetEffectComplete.
		List<object> pointlist = JsonUtil.getMiniObject(MountEvolutionConfig.getPetConfig(), petModelName + ".petPoint") as List<object>;

		if (pointlist != null) {
			int listlength = pointlist.Count;
			for (int i = 0; i < listlength; i++) {
				List<object> templist = pointlist[i] as List<object>;
				string effectname = templist[1].ToString();
				if (effectname != "") {
					Dictionary<string, string> temppetparam = new Dictionary<string, string>();
					temppetparam["effectName"] = "GUI_" + effectname;
					temppetparam["effectPoint"] = templist[0].ToString();
					string URL = UrlManager.ModelPath("GUI_" + effectname, "mounts/effects");
					LoadManager.getInstance().LoadSceneUnity3d(URL, loadPetEffectComplete, temppetparam,null, null, 2);
				}
			}
		}

		// The bundle is released once the model has been instantiated from it.
		LoadManager.getInstance().removeResource(param.url);
	}

    /// <summary>
    /// Attaches one loaded pet effect to its named point under root/root_renwu and zeroes its local
    /// transform. If the point is missing, it only logs.
    /// </summary>
    void loadPetEffectComplete(LoadParam param)
    {
         String pointname, effectname;
		Dictionary<string,string> tempparam=param.customParam as Dictionary<string, string>;

		pointname = tempparam["effectPoint"];
        effectname = tempparam["effectName"];

		// "rootLayer" is a special point name that attaches to the root node instead of a child of
		// root_renwu.
		Transform pointTs=petModel.transform.FindChild("root/root_renwu/" + pointname);
		if(pointname == "rootLayer")
			pointTs=petModel.transform.FindChild("root/");
		if (pointTs == null)
		{
			Debug.Log("找不到挂点root/root_renwu/" + pointname);
		}
		else
		{
			GameObject effect = GameObject.Instantiate(param.assetbundle.Load(effectname, typeof(GameObject))) as GameObject;
			effect.transform.parent = pointTs;
			effect.transform.localPosition = Vector3.zero;
			effect.transform.localEulerAngles = Vector3.zero;
			effect.transform.localScale = Vector3.one;
			EffectUitl.resetShader(effect.transform, false);
		}
    }
	
	/// <summary>
	/// Replaces any existing mount model with the one in the loaded bundle. It places the model,
	/// releases the bundle, applies rotation and scale from the mount config, then requests each
	/// configured mount effect.
	/// </summary>
	public void loadMountComplete(LoadParam param)
	{
		if(mountModel != null){
			GameObject.Destroy (mountModel);
		}
		mountModel = GameObject.Instantiate(param.assetbundle.Load(mountModelName, typeof(GameObject)),this.gameObject.transform.localPosition, Quaternion.identity) as GameObject;
		mountModel.transform.parent = this.gameObject.transform;
		mountModel.transform.localScale = Vector3.one;
		mountModel.transform.localPosition = new Vector3(727,-326,-300);
		mountModel.transform.eulerAngles = new Vector3(0,-150,0);

		LoadManager.getInstance().removeResource(param.url);

		// These config values replace the default rotation set above, and scale is 0.8 of the
		// config value. Example: scaleX 1.5 gives 1.2.
		float angleX = JsonUtil.getFloat(MountEvolutionConfig.getConfig(), mountModelName + ".angleX");
		float angleY = JsonUtil.getFloat(MountEvolutionConfig.getConfig(), mountModelName + ".angleY");
		float angleZ = JsonUtil.getFloat(MountEvolutionConfig.getConfig(), mountModelName + ".angleZ");
		float scaleX = JsonUtil.getFloat(MountEvolutionConfig.getConfig(), mountModelName + ".scaleX");
		float scaleY = JsonUtil.getFloat(MountEvolutionConfig.getConfig(), mountModelName + ".scaleY");
		float scaleZ = JsonUtil.getFloat(MountEvolutionConfig.getConfig(), mountModelName + ".scaleZ");
		mountModel.transform.localEulerAngles = new Vector3(angleX, angleY, angleZ);
		mountModel.transform.localScale = new Vector3(scaleX * 0.8f, scaleY * 0.8f, scaleZ * 0.8f);
		
		// Same pattern as the pet effects: [attach point, effect name] entries, empty names
		// skipped, assets prefixed GUI_ZQ_ and handled by loadEffectComplete.
		List<object> pointlist = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), mountModelName + ".mountPoint") as List<object>;
		
		if(pointlist != null){
			int listlength = pointlist.Count;
			for (int i = 0; i<listlength; i++) {
				List<object> templist = pointlist[i] as List<object>;
				string effectname = templist[1].ToString();
				if (effectname != ""){
					Dictionary<string,string> tempmountparam = new Dictionary<string, string>();
					tempmountparam["effectName"] = "GUI_ZQ_" + effectname;
					tempmountparam["effectPoint"] = templist[0].ToString();
					string URL = UrlManager.ModelPath("GUI_ZQ_" + effectname, "mounts/effects");
					LoadManager.getInstance().LoadSceneUnity3d(URL, loadEffectComplete, tempmountparam,null, null, 2);
				}
			}
		}
	}

	/// <summary>
	/// Attaches one loaded mount effect. An empty point name means the model root, "rootLayer"
	/// means root_renwu, and anything else is a child of root_renwu. A point that isn't found is
	/// only logged.
	/// </summary>
	void loadEffectComplete(LoadParam param)
	{
		String pointname, effectname;
		Dictionary<string,string> tempparam=param.customParam as Dictionary<string, string>;
		
		pointname = tempparam["effectPoint"];
		effectname = tempparam["effectName"];

		Transform pointTs;
		if(pointname == "")
		{
			pointTs = mountModel.transform;
		}else if (pointname == "rootLayer"){
			pointTs=mountModel.transform.Find("root_renwu/");
		}else{
			pointTs=mountModel.transform.Find("root_renwu/" + pointname);
		}
		if (pointTs == null)
		{
			Debug.Log("找到不坐骑特效挂点：" + pointname);
		}
		else
		{
			GameObject effect = GameObject.Instantiate(param.assetbundle.Load(effectname, typeof(GameObject))) as GameObject;
			effect.name = effectname;
			effect.transform.parent = pointTs;
			effect.transform.localScale = Vector3.one;
			effect.transform.localPosition = Vector3.zero;
			effect.transform.localRotation = new Quaternion(0f,0f,0f,0f);
			EffectUitl.resetShader(effect.transform, false);
		}
	}
	
	/// <summary>
	/// Returns true whatever the state of iscreatedOver.
	/// </summary>
	public bool isCreated()
	{
		return true;
	}

	/// <summary>
	/// Tab title comes from the language table; getEnglishTitle returns a fixed identifier.
	/// </summary>
	public string getTitle()
	{
		return LanUtil.getValue(100904);
	}

	public string getEnglishTitle() {
		return "OtherCutePanel";
	}
}
