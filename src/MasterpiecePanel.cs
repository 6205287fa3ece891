/*
 * Builds and drives the upgrade panel for a single item, whose level and progress come from a
 * ProtoFairyAct. Start creates every widget and reads MAX_LVL from config. setData must run before
 * any upgrade click or refreshProp, because it stores the act that the cost and attribute lookups
 * read. It refills costs, the progress bar, stars and attribute text, and switches the panel to a
 * finished layout once the level reaches MAX_LVL. An upgrade click checks the gold shortfall, may
 * ask to enable auto-buy, then posts "sUpgradeMasterpiece" with that flag.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Proto;
using System.Linq;
using AssemblyCSharp;


public class MasterpiecePanel:MonoBehaviour
{
	private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
	private Dictionary<string,object> config;
	
	private UILabel lblForce;
	private UILabel lblProp;
	private UILabel lblNextProp;
	private UILabel lblCost;
	private UILabel lblContinuousClick;
	
	private MoneyLabel moneyLabel;
	private MoneyLabel moneyLabel2;
	private Button btnUpgrade;
	private ProgressBar bar;
	private List<UISprite> starList = new List<UISprite>();
	private List<UISprite> upArrowList = new List<UISprite>();
	private CheckBox autoUseBox;
	
	private ProtoFairyAct act;
	
	private BoxCollider bc;//神兵石消耗详情按钮碰撞
	private List<string> propStringList = new List<string>(){"attack","health","defence","crit","hit","dodge","toughness"};
	
	private UIEffect starEffect;
	
	/// <summary>
	/// Stays 0 until Start loads "max_lvl", so a setData call before Start would treat any
	/// non-negative level as maxed.
	/// </summary>
	public static int MAX_LVL = 0;
	/// <summary>
	/// Level from the previous setData call; the star effect plays only when a new level is higher
	/// than this.
	/// </summary>
	private int lastLvl = 0;
	


	void Start ()
	{
		UIAtlasSimpleBg forceBg = UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath(ModuleName.artifact.ToString(),"force","uiatlas"),-53,-44,1,1,0);
		forceBg.depth = 2;
		cleanList.Add(forceBg);
		
		UISprite titleBg = UICreate.createUISprite(gameObject,"titleBg2",-1,-85,null,null,0);
		titleBg.SetDimensions(176,34);
		titleBg.depth = 1;
		
		
		UIAtlasSimpleBg propBg = UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath(ModuleName.artifact.ToString(),"prop","uiatlas"),2,-84,1,1,0);
		propBg.depth = 2;
		cleanList.Add(propBg);
		
		
		
		lblContinuousClick = UICreate.createLabel(gameObject,LanUtil.getValue(110957),-114,-468,100,30,20);
		lblContinuousClick.effectStyle = UILabel.Effect.None;
		lblContinuousClick.depth = 2;
		
		lblCost = UICreate.createLabel(gameObject,"",-90,-325,100,30,20);
		lblCost.effectStyle = UILabel.Effect.None;
		lblCost.depth = 2;
		
		// The collider makes the cost label clickable so it opens the material's detail view;
		// setData sizes it only below max level.
		bc = lblCost.gameObject.AddComponent<BoxCollider>();
		
		UIEventListener.Get(bc.gameObject).onClick = ClickDetail;
		
		moneyLabel = UICreate.createMoneyLabel(gameObject,0,-75,-349);
		moneyLabel.setDepth(2);
		moneyLabel2 = UICreate.createMoneyLabel(gameObject,(int)MoneyType.gold,-62,-468);
		moneyLabel2.setDepth(2);
		moneyLabel2.gameObject.SetActive(false);
		
		
		lblForce = UICreate.createLabel(this.gameObject,"",-17, -46, 100, 30, 20);
		lblForce.fontSize = 28;
		lblForce.spacingX = 2;
		lblForce.applyGradient = true;
		lblForce.gradientTop = new Color32(240,232,85,255);
		lblForce.gradientBottom = new Color32(218,141,30,255);
		lblForce.name = "lblForce";
		lblForce.depth = 2;
		
		lblProp = UICreate.createLabel(this.gameObject,"",0, 0, 100, 30, 20);
		lblProp.effectStyle = UILabel.Effect.None;
		lblProp.alignment = NGUIText.Alignment.Left;
		lblProp.pivot = UIWidget.Pivot.Right;
		lblProp.depth = 2;
		lblProp.name = "lblProp";
		
		lblNextProp = UICreate.createLabel(this.gameObject,"",45, -197, 100, 30, 20);
		lblNextProp.effectStyle = UILabel.Effect.None;
		lblNextProp.depth = 2;
		lblNextProp.name = "lblNextProp";
		
		
		
		bar = UICreate.createProgressBar(this.gameObject);
		bar.setDepth(2);
		bar.setSize(233,25);
		bar.setLocation(-117,-264);
		bar.styleName = "ProgressBarGreen";
		bar.showLeftRight = 0;
		bar.setText("");
		
		btnUpgrade = UICreate.createButton(this.gameObject,LanUtil.getValue("108406"),5, -393,125,60,24);
		btnUpgrade.name = "btnUpgrade";
		btnUpgrade.setDepth(2);
		btnUpgrade.onClick = upgrade;
		btnUpgrade.isCanContinueClick = true;
		
		autoUseBox = UICreate.createCheckBox(gameObject,LanUtil.getValue("100575"),-100,-441);
		autoUseBox.name = "autoUseBox";
		autoUseBox.onStateChange = onBoxChange;
		
		// Ten stars, one for each level within a tier of ten, placed at x = -123 + i*27, so star 0
		// is at -123 and star 9 at 120.
		for(int i = 0;i < 10;i++){
			UISprite star = UICreate.createUISprite(gameObject,"petSoulStar0",0, 0,null,null,0);
			star.transform.localPosition = new Vector3(-123 + i*27,-297,0);
			star.SetDimensions(28,28);
			star.depth = 3;
			star.name = "star" + i;
			starList.Add(star);
		}
		
		
		// Seven arrows, one per attribute row, stepping 20.33 down from y = -115; they stay hidden
		// until setData shows them below max level.
		for(int i =0;i < 7;i++){
			UISprite arrow = UICreate.createUISprite(gameObject,"up_arrow",22, -115- i*20.33f,null,null,0);
			arrow.depth = 3;
			arrow.gameObject.SetActive(false);
			arrow.SetDimensions(18,18);
			upArrowList.Add(arrow);
		}
		
		MAX_LVL = JsonUtil.getInt(MasterpieceUtil.getConfig(),"max_lvl");
		
		starEffect = UICreate.createEffect(gameObject,UrlManager.ModelPath("GUI_starMove","effects/talismanEffect"),0,0,0);
		starEffect.gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// A checked auto-buy box shows the gold cost label in place of the continuous-click hint.
	/// </summary>
	private void onBoxChange(bool state)
	{
		moneyLabel2.gameObject.SetActive(state);
		lblContinuousClick.gameObject.SetActive(!state);
	}
	
	private void upgrade(GameObject go)
	{
		// When gold would be needed and auto-buy is off, the popup offers to enable auto-buy, and
		// confirming it sends the request; with the popup muted, auto-buy is enabled at once.
		if(getLackByGold() > 0 && !autoUseBox.Selected)
		{
			bool noMoreShow = false;
			// The popup shows when "masterpiece" has no entry in the don't-show-again table or its
			// entry is false.
			if(!NoMoreTipsWindow.tipsDic2.TryGetValue("masterpiece",out noMoreShow) || (noMoreShow == false))
			{
				NoMoreTipsWindow.boxShow = true;
				NoMoreTipsWindow.showPopup("masterpiece",string.Format(LanUtil.getValue(110958),getLackByGold()),autoAndUpgrade,null,LanUtil.getValue(107426),LanUtil.getValue(107427));
				return;
			}
			autoAndUpgrade();
			return;
		}
		
		Upgrade();
	}
	
	private void autoAndUpgrade()
	{
		autoUseBox.Selected = true;
		Upgrade();
	}
	
	private void Upgrade()
	{
		// "id" is always 1; the proxy turns this table into pre_act_id, and autoBuy into auto_buy
		// as 1 or 0.
		Hashtable ht = new Hashtable();
		ht["id"] = 1;
		ht["autoBuy"] = autoUseBox.Selected;
		AppFacade.getInstance().SendNotification("sUpgradeMasterpiece",ht);
	}
	
	
	public void ClickDetail(GameObject go)
	{
		ToolVO vo = new ToolVO();
		vo = MoreUtil.PackVo("201300013");
		vo.packType = (int)PackType.bag;
		
		ItemDetailUtil.openDetail((int)ItemSource.Masterpiece,vo);
	}


	/// <summary>
	/// Releases the atlas backgrounds that Start added to cleanList.
	/// </summary>
	void OnDestroy ()
	{
		foreach(UIAtlasSimpleBg bg in cleanList)
		{
			bg.Clean();
		}
		cleanList.Clear();
	}
	
	
	/// <summary>
	/// Returns the gold needed to cover missing material and silver for the next level, and needs
	/// act set. Example: cost 5, 2 owned, gold price 10 gives 3*10 = 30; silver cost 2500 against
	/// 1000 held (bound plus unbound) leaves 1500, so 1.5 rounds up to 2, for a total of 32.
	/// </summary>
	private int getLackByGold()
	{
		int count = JsonUtil.getInt(MasterpieceUtil.getConfig(),"cost." + act.lvl + ".201300013");
		
		int current = PackListUtil.getInstance().getVoInBag("201300013").counts;
		
		int lack = (count > current) ? count - (int)(current) : 0;
		
		int silver = JsonUtil.getInt(MasterpieceUtil.getConfig(),"cost." + act.lvl + "." + "money.3");
		
		long playerSilver = PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper;
		
		long silverLack = (silver > playerSilver) ? (silver - playerSilver) : 0;
		
		// The silver shortfall is turned into gold at 1000 silver per gold, rounded up.
		return (lack * MoreUtil.PackVo("201300013").goldPrice) + Mathf.CeilToInt((silverLack/1000f));
	}


	/// <summary>
	/// Call after each server update; isUpgrade is true only for upgrade responses, so only those
	/// can play the star animation.
	/// </summary>
	internal void setData (ProtoFairyAct act,bool isUpgrade = false)
	{
		this.act = act;
		
		if(act.lvl < MAX_LVL)
		{
			int count = JsonUtil.getInt(MasterpieceUtil.getConfig(),"cost." + act.lvl + ".201300013");
			lblCost.text = LanUtil.StringProfile(LanUtil.getValue(110391),ToolUtil.makeMaterialString("201300013",count,lblCost,2));
			bc.size = new Vector3(80,30,0);
			bc.center = new Vector3(80,0);
			
			int silver = JsonUtil.getInt(MasterpieceUtil.getConfig(),"cost." + act.lvl + "." + "money.3");
			moneyLabel.setText(MoneyConfig.makeMoneyString(silver,(int)MoneyType.bindCopper));
			moneyLabel2.setText(MoneyConfig.makeMoneyString(getLackByGold(),(int)MoneyType.gold));
			
			// Progress toward the next level is always out of a fixed 1000.
			bar.setMax(1000);
			bar.setValue(act.process);
			bar.setText(act.process + "/" + 1000);
			
		}
		else
		{
			// Clearing the handler and stopping continuous click keeps a held button from sending
			// more requests once max level is reached.
			btnUpgrade.onClick = null;
			btnUpgrade.StopContinueClick();
			
			moneyLabel.gameObject.SetActive(false);
			moneyLabel2.gameObject.SetActive(false);
			lblCost.gameObject.SetActive(false);
			lblContinuousClick.text = LanUtil.getValue(110959);
			lblContinuousClick.fontSize = 30;
			lblContinuousClick.gameObject.SetActive(true);
			lblContinuousClick.transform.localPosition = new Vector3(-70,-398);
			btnUpgrade.gameObject.SetActive(false);
			autoUseBox.gameObject.SetActive(false);
			
		
			
			bar.setMax(1000);
			bar.setValue(1000);
			bar.setText(1000 + "/" + 1000);
		}
		
		
		
		// Lit stars within the current tier: level 23 lights 3, and level 20 lights none.
		int numStar = act.lvl%10;
		
		for(int i = 0;i < starList.Count;i++)
		{
			if(act.lvl < MAX_LVL)
			{
				if(i < numStar)
					starList[i].spriteName = "petSoulStar3";
				else
					starList[i].spriteName = "petSoulStar0";
			}
			else
			{
				starList[i].spriteName = "petSoulStar3";
			}
		}
		
		// The effect starts at the newest lit star, and a level that is a multiple of ten or the
		// maximum uses star 9. Example: level 20 gives numStar 0, which becomes 10, so it starts
		// at star 9. It moves to (-675,-255) in 0.4 s and is hidden after 0.5 s.
		if(isUpgrade && (act.lvl > lastLvl))
		{
			if(act.lvl == MAX_LVL || numStar == 0)
				numStar = 10;
			
			starEffect.transform.localPosition = starList[numStar - 1].transform.localPosition;
			starEffect.gameObject.SetActive(true);
			iTween.MoveTo(starEffect.gameObject,iTween.Hash("position",new Vector3(-675f,-255f,0),"time",0.4f,"islocal",true));
			Invoke("disableStar",0.5f);
		}
		
		lastLvl = act.lvl;
		
		
		
		
		
		// Below max the current and next-level columns sit side by side; at max only the current
		// column shows, moved right.
		if(act.lvl < MAX_LVL)
		{
			lblProp.text = getPropText(getCurrPropDic());
			lblProp.transform.localPosition = new Vector3(6,-176);
			
			lblNextProp.text = getPropText(getUpgradeProp(),false);
			lblNextProp.transform.localPosition = new Vector3(33,-176);
		}
		else
		{
			lblProp.text = getPropText(getCurrPropDic());
			lblProp.transform.localPosition = new Vector3(44,-176);
			
			lblNextProp.text = "";
		}
		
		
		setArrowsVisible(act.lvl < MAX_LVL);
		
		lblForce.text = getForce(getCurrPropDic()) + "";
	}
	
	/// <summary>
	/// Base attributes for the level plus drug_used times each "drug_attr" value. Every drug_attr
	/// key must be one of the seven attribute names, because += on a missing key throws.
	/// </summary>
	private Dictionary<string,int> getCurrPropDic()
	{
		Dictionary<string,int> propDic = getPropDic(act.lvl);
		
		Dictionary<string,object> config = JsonUtil.getMiniObject(MasterpieceUtil.getConfig(),"drug_attr") as Dictionary<string,object>;
		
		string[] keys = config.Keys.ToArray();
		foreach (var key in keys)
		{
			propDic[key] += MasterpieceWindow.data.drug_used * Convert.ToInt32(config[key]);
		}
		
		return propDic;
	}
	
	internal void refreshProp()
	{
		lblProp.text = getPropText(getCurrPropDic());
		// Power includes the drug bonuses, as in setData.
		lblForce.text = getForce(getCurrPropDic()) + "";
	}
	
	private void disableStar()
	{
		starEffect.gameObject.SetActive(false);
	}
	
	
	private void setArrowsVisible(bool visible)
	{
		foreach(UISprite arrow in upArrowList)
		{
			arrow.gameObject.SetActive(visible);
		}
	}
	
	

	
	
	/// <summary>
	/// Power = attack + defence + health/50 + 2*hit + 2*dodge + crit + toughness + attack*damage +
	/// 2*defence*reduction, then doubled and cut toward zero. Example: attack 100, defence 50,
	/// health 1000, all else 0 gives (100+50+20)*2 = 340.
	/// </summary>
	private int getForce(Dictionary<string,int> proDic)
	{
		double force = 0;
		force = proDic["attack"] + proDic["defence"] + proDic["health"]/50f + proDic["hit"]*2 + proDic["dodge"]*2 + proDic["crit"] + proDic["toughness"] + proDic["attack"]*PlayerData.getInstance().data.damage + proDic["defence"]*2*PlayerData.getInstance().data.reduction;
		force*=2;
		return (int)force;
	}
	
	/// <summary>
	/// Gain for each attribute from this level to the next; it reads level lvl+1, so it is called
	/// only below max.
	/// </summary>
	private Dictionary<string,int> getUpgradeProp()
	{
		Dictionary<string,int> dic = new Dictionary<string, int>();
		foreach(string attr in propStringList)
		{
			dic.Add(attr,getPropDic(act.lvl+1)[attr] - getPropDic( act.lvl)[attr]);
		}
		return dic;
	}
	
	
	/// <summary>
	/// Reads each attribute from config key "attr.&lt;name&gt;.&lt;lvl&gt;".
	/// </summary>
	private Dictionary<string,int> getPropDic(int lvl)
	{
		Dictionary<string,int> dic = new Dictionary<string, int>();
		
		foreach(string attr in propStringList)
		{
			int currValue = JsonUtil.getInt(MasterpieceUtil.getConfig(),"attr." + attr + "." + lvl);
			dic.Add(attr,currValue);
		}
		
		return dic;
	}
	
	/// <summary>
	/// Rows run health, attack, defence, crit, toughness, hit, dodge, unlike propStringList.
	/// need=true labels them with texts 104902–104908; need=false prefixes "+" and wraps the column
	/// in NGUI green "[00ff00]" … "[-]".
	/// </summary>
	private string getPropText(Dictionary<string,int> propList, bool need = true)
	{
		return LanUtil.StringProfile(need?"":"[00ff00]",propText(2,need),propList["health"] + "","\n",propText(3,need),propList["attack"] + "","\n",propText(4,need),propList["defence"] + "","\n",propText(5,need),propList["crit"] + "","\n",propText(6,need),propList["toughness"] + "","\n",propText(7,need),propList["hit"] + "","\n",propText(8,need),propList["dodge"] + "[-]");
	}
	
	private string propText(int index,bool need)
	{
		return need ? LanUtil.getValue("10490"+index) : "+";
	}
}
