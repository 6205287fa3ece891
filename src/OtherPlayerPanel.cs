/*
 * Builds and fills a tabbed window that shows another player's details. Start names the object and
 * runs createChildren to build the frame, title, backgrounds and info panel. The scroll
 * container's onComplete callback, addDetail, then builds the level, stat and element labels
 * inside the scroll content. init requests the data through one "sGetOtherInfo" notification,
 * deferring the request if createChildren has not finished; setPlayerData later fills the labels
 * once from a Proto50100156 and places one SkillPreview tile per skill. destroy releases the info
 * panel, atlas images and skill tiles, then unloads two atlas resources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;


public class OtherPlayerPanel : MonoBehaviour,ITabbed
{
	
	/// <summary>
	/// Created in createChildren under content; setPlayerData hands it the whole reply, and destroy
	/// tears it down.
	/// </summary>
	public OtherPlayerInfoPanel infoPanel;
	
	private ScrollContainer scontainer;
	private UILabel lvlText;
	private UILabel liftText;
	private UILabel nameText;
	private UILabel attackText;
	private UILabel defenceText;
	private UILabel criticalText;
	private UILabel hitText;
	private UILabel toughnessText;
	private UILabel dodgeText;
	private UILabel factionNameText;
	private UILabel forceText;
	private UILabel luckyText;
	private UILabel hpText;
	/// <summary>
	/// Each list ends up with five labels, one per element in the order wind, fire, water, ray,
	/// ice. setPlayerData writes them by index, so addDetail must have filled the lists first.
	/// </summary>
	private List<UILabel> instrumentAttackList;
	private List<UILabel> instrumentDefenceList;
	private VIPSprite vipSprite;
	private bool iscreatedOver = false;		// setData 函数会先执行在AddChild 所以setdata在这里屏蔽掉
	private bool isWaiting = false;			// 创建完毕后如果有数据等着就开始发送数据

	private GameObject content;
	private GameObject imageContain;
	//技能条图集
	private UIAtlasSimpleBg skillIcon;
	private UILabel skillName;
	private UISprite skillNameBg;
	//界面效果
	private GameObject bgEffect;
	private UIAtlasSimpleBg nameBg;
	private UIAtlasSimpleBg attackBg;
	private UISprite rightBg;	
	private UIAtlasSimpleBg propertyBg;
	private UISprite textBg;
	private	UISprite skillBg;
	private Dictionary<string,object> skillData;
	private UILabel slaughter;
	private UILabel profession;
	
	// Use this for initialization
	void Start ()
	{
		skillData = SkillConfig.getConfig ();
		this.name = "OtherPlayerPanel";
		// Children are built here rather than at construction, so an init call that arrives
		// earlier only sets isWaiting.
		createChildren ();
		gameObject.transform.localPosition = new Vector3 (91, -35, 0);														  
	}
	//添加子对象 
	protected void createChildren()
	{
		// content gets its own UIPanel with a depth taken from PopupUtil at this call, so its
		// widgets are sorted as a separate panel at that depth.
		content = UICreate.createGameObject(gameObject, 0, 0, 0);
		content.AddComponent <UIPanel>();
		content.transform.localPosition=new Vector3(0,-40,0);
		content.GetComponent<UIPanel>().depth=PopupUtil.getNewDepth();

		//背景图片群 包含大部分背景图片
		imageContain = UICreate.createGameObject(gameObject,0,0,0);
		imageContain.name ="imgConteng";
		imageContain.transform.localPosition = new Vector3(0,0,0.1f);
		//属性群 包含部分背景图片，和页面临时显示内容
		GameObject groupObject=UICreate.createGameObject(gameObject, 0, 0, 0);
		groupObject.name="propertyGroup";
		groupObject.transform.localPosition = new Vector3(-85, 172);
		//标题
		UISprite title = NGUITools.AddWidget <UISprite>(imageContain);
		title.type=UISprite.Type.Tiled;
		title.name="titleSprite";
		title.depth=0;
		title.atlas=MyUISettings.atlas2;
		title.spriteName="window_title";
		title.transform.localScale=new Vector3(1,1,1);
		title.transform.localPosition=new Vector3(406,-8,0);
		title.SetDimensions(974,50);		
					
		UILabel titleText = UICreate.createBlackLabel(content, "label", 0, 0, 100, 30,20);
		titleText.fontSize =30;
		titleText.text = LanUtil.getValue(110331);
		titleText.fontStyle=FontStyle.Bold;
		titleText.effectStyle=UILabel.Effect.None;
		titleText.pivot=UIWidget.Pivot.Center;
		titleText.transform.localPosition = new Vector3(403, 30);

		//滚动条		
		UISprite scrollbar = UICreate.createUISprite(groupObject,"scroll",532,-368);
		scrollbar.SetDimensions(40,300);
		scrollbar.depth=3;
				
		//玩家属性框
		attackBg = UICreate.createUIAtlasSimpleBg(imageContain.gameObject,UrlManager.ModuleAtlasPath("pack","playerAttack","uiatlas"),170,-110,209,79);
		attackBg.name = "attackBg";
		attackBg.setDepth (1);
		//右边个人信息大背景
		rightBg = UICreate.createUISprite(imageContain.gameObject, "defaultBaseboard2", 648, -274);
		rightBg.SetDimensions(460,462);
		rightBg.name = "rightBg";
		rightBg.depth=0;
		//图表背景
		skillBg = UICreate.createUISprite(groupObject,"defaultBaseboard3",743,-366);
		skillBg.SetDimensions(422,284);
		skillBg.name="skillBg";
		skillBg.depth=1;
		
		
		//滚动容器
		scontainer = UICreate.createScrollContainer(groupObject);
		scontainer.dragable = true;
		scontainer.setLocation(0, 0, 0);
		scontainer.setSize(460, 272);
		// addDetail creates most of the labels that setPlayerData writes to, so this callback has
		// to fire before any data is applied.
		scontainer.onComplete = addDetail;
		scontainer.setDepth(PopupUtil.getNewDepth()+2);
		scontainer.showBar(false);
		
		instrumentAttackList = new List<UILabel>();
		instrumentDefenceList = new List<UILabel>();

		liftText = UICreate.createLabel(groupObject,"0", 656, -87,100,30);
		liftText.name = "liftText";
		liftText.pivot=UIWidget.Pivot.Left;
		liftText.transform.localPosition = new Vector3(670, -66);

		nameText=UICreate.createLabel(content,"",175,-28,100,30);
		nameText.name = "nameText";
		nameText.pivot=UIWidget.Pivot.Center;
		nameText.depth=3;
		nameText.effectStyle=UILabel.Effect.None;
		nameText.fontSize =24;
		forceText=UICreate.createLabel(content,"0",173,-52,100,30);
		forceText.name = "forceText";
		forceText.pivot=UIWidget.Pivot.Left;
		forceText.effectStyle=UILabel.Effect.None;
		forceText.fontStyle=FontStyle.Bold;
		forceText.fontSize =22;
		forceText.effectColor=new Color(1,0.5f,00);
		forceText.transform.localPosition = new Vector3(169, -51,0);
		
		
		// Built by hand instead of through UICreate, so it copies content's layer and sets its
		// parent itself; imageType is passed to OtherPlayerInfoPanel as given.
		GameObject infoPanelGO = new GameObject();
		infoPanel = infoPanelGO.AddComponent<OtherPlayerInfoPanel>();
		infoPanelGO.name = "otherPlayerInfoPanel";
		infoPanelGO.layer = content.layer;
		infoPanelGO.transform.parent =content.transform;
		infoPanel.gameObject.transform.localPosition = new Vector3 (-14, -66, 0);
		infoPanel.imageType = 7;
		
		// Starts with the local player's VIP type from PlayerData. setPlayerData replaces it with
		// the viewed player's vip_status.
		vipSprite = UICreate.CreateVIPSprite(content,PlayerData.getInstance().data.vipType,825,-35,44,60);
		vipSprite.name = "vipSprite";
		vipSprite.setDepth (3);
		
		// Raised only after every child above exists, so a waiting init request is sent from here
		// at most once.
		iscreatedOver = true;

		if (isWaiting)
		{
			isWaiting = false;
			sendMsg();
		}

	}
	//展示数据
	public void init()
	{
		// init either sends the request now or defers it to the end of createChildren. Repeated
		// calls still send only once, because sendMsg checks isHaveSend.
		if (iscreatedOver)
			sendMsg();
		else
			isWaiting = true;
	}
	
	/// <summary>
	/// Guards the request so the panel asks for the other player's info at most once; nothing in
	/// this class resets it.
	/// </summary>
	private bool isHaveSend = false;
	private void sendMsg()
	{
		if (isHaveSend)
			return;
		
		isHaveSend = true;
		
		// otherPlayerInfoCommand maps this notification name to OtherPlayerInforProxy.sOtherInfo.
		AppFacade.getInstance().SendNotification("sGetOtherInfo");
	}
	//设置详细数据
	int[,] btnPos=new int[,]{{422,-233},{606,-233},{422,-305},{606,-305},{422,-373}};
	List<SkillPreview> skillList=new List<SkillPreview>();
	bool setdataed =false;
	/// <summary>
	/// Fills the labels a single time; later calls return at once because setdataed is never
	/// cleared. The level, stat, faction and element labels written here exist only after addDetail
	/// has run.
	/// </summary>
	public void setPlayerData(Proto50100156 infoData)
	{
		if(setdataed) return;
		setdataed=true;
		nameText.text=FontConfig.makeColorStr(infoData.role_name,"FFFFFF");
		attackText.text=string.Format(LanUtil.getValue(110318),infoData.attack_lower,infoData.attack_upper);
		defenceText.text=string.Format(LanUtil.getValue(110319),infoData.defence_lower,infoData.defence_upper);
		hitText.text=string.Format(LanUtil.getValue(110320),infoData.hit);
		dodgeText.text=string.Format(LanUtil.getValue(110321),infoData.dodge);
		criticalText.text=string.Format(LanUtil.getValue(110322),infoData.crit);
		toughnessText.text=string.Format(LanUtil.getValue(110323),infoData.toughness);
		hpText.text=string.Format(LanUtil.getValue(110332),infoData.max_blood);

		// Levels of 1000 and above are split into two values for a different format: 2035 passes 2
		// and 35 to text 110324, while 999 goes to 110325 unchanged.
		if (infoData.level>=1000)
			lvlText.text = string.Format(LanUtil.getValue(110324),infoData.level/1000,infoData.level%1000);
		else
			lvlText.text = string.Format(LanUtil.getValue(110325),infoData.level);

		luckyText.text = string.Format (LanUtil.getValue (110326), infoData.lucky);
		slaughter.text=string.Format (LanUtil.getValue (110327), infoData.killing_value);
		// A career of 1 or 2 picks text 107026 or 107027; any other value, including 0, falls
		// through to 107028.
		profession.text= string.Format (LanUtil.getValue (110328), infoData.career==1?LanUtil.getValue(107026):(infoData.career==2?LanUtil.getValue(107027):LanUtil.getValue(107028)));
		// The four lists are parallel. Index 0 to 4 is wind, fire, water, ray, ice, and the lower
		// and upper values at the same index form one displayed range.
		List<double> instrumentA = new List<double>();
		instrumentA.Add(infoData.wind_attack_lower);
		instrumentA.Add(infoData.fire_attack_lower);
		instrumentA.Add(infoData.water_attack_lower);	
		instrumentA.Add(infoData.ray_attack_lower);		
		instrumentA.Add(infoData.ice_attack_lower);	
		
		List<double> instrumentA2 = new List<double>();
		instrumentA2.Add(infoData.wind_attack_upper);
		instrumentA2.Add(infoData.fire_attack_upper);
		instrumentA2.Add(infoData.water_attack_upper);	
		instrumentA2.Add(infoData.ray_attack_upper);		
		instrumentA2.Add(infoData.ice_attack_upper);	
		
		List<double> instrumentD = new List<double>();
		instrumentD.Add(infoData.wind_defence_lower);
		instrumentD.Add(infoData.fire_defence_lower);
		instrumentD.Add(infoData.water_defence_lower);	
		instrumentD.Add(infoData.ray_defence_lower);		
		instrumentD.Add(infoData.ice_defence_lower);	
		
		List<double> instrumentD2 = new List<double>();
		instrumentD2.Add(infoData.wind_defence_upper);
		instrumentD2.Add(infoData.fire_defence_upper);
		instrumentD2.Add(infoData.water_defence_upper);	
		instrumentD2.Add(infoData.ray_defence_upper);		
		instrumentD2.Add(infoData.ice_defence_upper);			
		
		for (int i = 0; i < instrumentA.Count; i++)
		{
			double value = instrumentA[i];			
			double value2 = instrumentA2[i];
			// getTypeStr takes a 1-based element number, so wind at index 0 passes 1. Each line is
			// type name, then a label text, then the range; a lower of 12 and an upper of 30
			// append "12-30".
			instrumentAttackList[i].text=InstrumentUtil.getTypeStr(i+1)+LanUtil.getValue(112024)+value+"-"+value2;
		}
		for (int i = 0; i < instrumentD.Count; i++)
		{			
			double value = instrumentD[i];			
			double value2 = instrumentD2[i];
			instrumentDefenceList[i].text=InstrumentUtil.getTypeStr(i+1)+LanUtil.getValue(112025)+value+"-"+value2;
		}
		
		vipSprite.SetType(infoData.vip_status,false);
		// A league_id of 0 means no faction and shows text 105310 instead of league_name.
		factionNameText.text=string.Format (LanUtil.getValue (110329), infoData.league_id == 0 ? LanUtil.getValue (105310) : infoData.league_name);
		forceText.text=infoData.fight_force+"";
		
		
		// Tiles go on one row at y -370, each 114 units right of the previous one starting at x
		// 478 (478, 592, 706, and so on). They are kept in skillList so destroy can release them.
		for(int i=0;i<infoData.skill_list.Count;i++)
		{
			SkillPreview skillPanel=new SkillPreview(content,infoData.skill_list[i].skill_id,infoData.skill_list[i].skill_level,478+i*114,-370);
			skillList.Add(skillPanel);
		}
		infoPanel.setUsData(infoData);
	}
	void addDetail(GameObject gameobject)
	{
		// The clip region is the container's size centred at 750,-368, so only that window of the
		// labels below shows while dragging.
		scontainer.content.baseClipRegion=new Vector4(750,-368,scontainer.w,scontainer.h);
		// The level label shows text 102800 formatted with 99 until setPlayerData overwrites it.
		lvlText = UICreate.createLabel(scontainer.content.gameObject,string.Format(LanUtil.getValue(102800),99), 491, -265,100,30);
		lvlText.name = "lvlText";
		lvlText.pivot=UIWidget.Pivot.Left;
		lvlText.transform.localPosition = new Vector3(563, -235,0f);
		lvlText.depth = 2;
		lvlText.effectStyle=UILabel.Effect.None;
		profession= UICreate.createLabel(scontainer.content.gameObject,"",757,-245,100,30);
		profession.name="profession";
		profession.pivot=UIWidget.Pivot.Left;
		profession.depth=2;
		profession.effectStyle=UILabel.Effect.None;
		
		
		factionNameText = UICreate.createLabel(scontainer.content.gameObject,LanUtil.getValue (110317), 563, -281,100,30);
		factionNameText.name = "factionNameText";
		factionNameText.pivot=UIWidget.Pivot.Left;
		factionNameText.depth = 2;
		factionNameText.effectStyle=UILabel.Effect.None;
		slaughter = UICreate.createLabel(scontainer.content.gameObject,"",757, -281,100,30);
		slaughter.name = "slaughter";
		slaughter.pivot=UIWidget.Pivot.Left;
		slaughter.depth = 2;
		slaughter.effectStyle=UILabel.Effect.None;

		UISprite cutoffRule1=UICreate.createUISprite(scontainer.content.gameObject,"cutoffRule",752,-305);
		cutoffRule1.SetDimensions(380,3);
		cutoffRule1.depth=2;
		
		attackText = UICreate.createLabel(scontainer.content.gameObject,"0", 563,-323,100,30);
		attackText.name = "attackText";
		attackText.pivot=UIWidget.Pivot.Left;
		attackText.depth = 2;
		attackText.effectStyle=UILabel.Effect.None;

		defenceText = UICreate.createLabel(scontainer.content.gameObject,"0", 757, -323,100,30);
		defenceText.name = "defenceText";
		defenceText.pivot=UIWidget.Pivot.Left;
		defenceText.depth = 2;
		defenceText.effectStyle=UILabel.Effect.None;
		hpText = UICreate.createLabel(scontainer.content.gameObject,"0", 563,-358,100,30);
		hpText.name = "hpText";
		hpText.pivot=UIWidget.Pivot.Left;
		hpText.effectStyle=UILabel.Effect.None;
		hpText.depth = 2;
		hitText = UICreate.createLabel(scontainer.content.gameObject,"0", 757,-358,100,30);
		hitText.name = "hitText";
		hitText.pivot=UIWidget.Pivot.Left;
		hitText.depth = 2;
		hitText.effectStyle=UILabel.Effect.None;

		dodgeText = UICreate.createLabel(scontainer.content.gameObject,"0", 563, -394,100,30);
		dodgeText.name = "avoidText";
		dodgeText.pivot=UIWidget.Pivot.Left;
		dodgeText.depth = 2;
		dodgeText.effectStyle=UILabel.Effect.None;
		criticalText = UICreate.createLabel(scontainer.content.gameObject,"0", 757, -395,100,30);
		criticalText.name = "criticalText";
		criticalText.pivot=UIWidget.Pivot.Left;
		criticalText.depth = 2;
		criticalText.effectStyle=UILabel.Effect.None;
		toughnessText = UICreate.createLabel(scontainer.content.gameObject,"0", 563, -429,100,30);
		toughnessText.name = "toughnessText";
		toughnessText.pivot=UIWidget.Pivot.Left;
		toughnessText.depth = 2;
		toughnessText.effectStyle=UILabel.Effect.None;
		luckyText = UICreate.createLabel(scontainer.content.gameObject,"", 757, -429,100,30);
		luckyText.name = "luckyText";
		luckyText.pivot=UIWidget.Pivot.Left;
		luckyText.depth = 2;
		luckyText.effectStyle=UILabel.Effect.None;

		UISprite cutoffRule2=UICreate.createUISprite(scontainer.content.gameObject,"cutoffRule",752,-458);
		cutoffRule2.SetDimensions(380,3);
		cutoffRule2.depth=2;
		// Attack rows stack 35 apart from y -475 down to -615; the defence rows below run from
		// -650 to -790.
		for (int i = 0; i < 5; i++)
		{
			UILabel label = UICreate.createLabel(scontainer.content.gameObject,"", 563, -475 - i * 35,100,30);
			label.name = "attackLabel" + i;
			label.pivot=UIWidget.Pivot.Left;
			label.depth = 2;
			label.effectStyle=UILabel.Effect.None;
			instrumentAttackList.Add(label);
		}
		for (int i = 0; i < 5; i++)
		{
			UILabel label = UICreate.createLabel(scontainer.content.gameObject,"", 563, -650 - i * 35,100,30);
			label.name = "defenceLabel" + i;
			label.pivot=UIWidget.Pivot.Left;
			label.depth = 2;
			label.effectStyle=UILabel.Effect.None;
			instrumentDefenceList.Add(label);
		}
	}
	/// <summary>
	/// Objects with Clean or destroy are released actively, and the other fields are only set to
	/// null. The skillIcon and pack atlases are unloaded through LoadManager after the tiles are
	/// gone.
	/// </summary>
	public void destroy()
	{
		//destroy others
		if(infoPanel!=null)
		{
			infoPanel.destroy();
			infoPanel=null;
		}

		//close others
		vipSprite=null;

		//背景
		if(bgEffect!=null)
			bgEffect=null;
		if(propertyBg!=null)
		{
			propertyBg.Clean();
			propertyBg=null;
		}
		if(skillBg!=null)
			skillBg=null;
		if(nameBg!=null)
		{
			nameBg.Clean();
			nameBg=null;
		}
		if(attackBg!=null)
		{
			attackBg.Clean();
			attackBg=null;
		}
		if(rightBg!=null)
		{
			rightBg=null;
		}
		if(textBg!=null)
			textBg=null;
		//图标
		if(skillIcon!=null)
		{
			skillIcon.Clean();
			skillIcon=null;
		}
		if(skillName!=null)
		{
			skillName.text="";
			skillName=null;
		}
		if(skillNameBg!=null)
		{
			skillNameBg=null;
		}
		//技能条
		for(int i=0;i<skillList.Count;i++)
		{
			skillList[i].destroy();
		}
		skillList.Clear ();
		
		LoadManager.getInstance().removeResource (UrlManager.ModelPath ("skillIcon", "uiatlas"));
		LoadManager.getInstance().removeResource (UrlManager.ModelPath ("pack", "uiatlas"));
	}

	public bool isCreated()
	{
		// Reports the panel as created whether or not createChildren has finished.
		return true;
	}

	public string getTitle()
	{
		return LanUtil.getValue(102806);
	}
	public string getEnglishTitle()
	{
		// A fixed English title that matches the object name set in Start.
		return "OtherPlayerPanel";
	}
	
	public void dispose()
	{
	}
}

/// <summary>
/// A skill tile built under a parent object at x,y. It holds a 74x74 icon inside an 88x88 frame, a
/// group or single marker chosen by SkillUtil.isMulit, a name read from SkillConfig, and a yellow
/// "Lv." label.
/// </summary>
public class SkillPreview
{
	UIAtlasSimpleBg skillIcon;
	UIAtlasSimpleBg skillFrame;
	UIAtlasSimpleBg skillType;
	UILabel skillName;
	UILabel skillLevel;
	UISprite skillNameBg;
	public SkillPreview(GameObject p,int skill_id,int skill_lvl,int x=0,int y=0)
	{
		GameObject skillPanel=UICreate.createGameObject(p,x,y,0);
		skillPanel.name="skill"+skill_id;
		// The atlas path is built from the skill id, so each skill loads its own icon atlas.
		skillIcon=UICreate.createUIAtlasSimpleBg(skillPanel,UrlManager.ModuleAtlasPath("skill",skill_id.ToString(),"uiatlas"),0,0,74,74);
		skillIcon.depth=2;
		skillFrame=UICreate.createUIAtlasSimpleBg(skillPanel,UrlManager.ModuleAtlasPath("skill","itemBg","uiatlas"),0,0,88,88);
		skillType=UICreate.createUIAtlasSimpleBg(skillPanel,UrlManager.ModuleAtlasPath("skill",SkillUtil.isMulit(skill_id)?"group":"single","uiatlas"),-27,27,1,1);
		skillType.depth=3;
		skillNameBg = UICreate.createUISprite(skillPanel,"defaultBaseboard6",-1,-58);
		skillNameBg.SetDimensions(90,28);
		// The name is looked up under the key "<skill_id>.name"; skill 1001 uses "1001.name".
		skillName=UICreate.createLabel(skillPanel,JsonUtil.getString(SkillConfig.getConfig(), skill_id + ".name"),0,0,100,30);
		skillName.pivot=UIWidget.Pivot.Center;
		skillName.transform.localPosition=new Vector3(-2,-59);
		skillLevel=UICreate.createLabel(skillPanel,"Lv."+skill_lvl,-17,-27,100,30);
		skillLevel.color=Color.yellow;
		skillLevel.fontSize=18;
		skillLevel.depth=5;
	}
	/// <summary>
	/// Cleans only the three atlas images and sets them to null, so a repeated call skips them; the
	/// name, level and name backdrop are not handled here.
	/// </summary>
	public void destroy()
	{

		if(skillIcon!=null)
		{
			skillIcon.Clean();
			skillIcon=null;
		}
		if(skillFrame!=null)
		{
			skillFrame.Clean();
			skillFrame=null;
		}
		if(skillType!=null)
		{
			skillType.Clean();
			skillType=null;
		}
	}
}
