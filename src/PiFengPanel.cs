/*
 * Builds the cloak upgrade panel and fills it from a ProtoFairyAct: next-level material and copper
 * cost, a progress bar on a fixed scale of 1000, ten stars for the level within the current ten,
 * current and next-level stats, and a force figure. Stats come from config keys
 * attr.<stat>.<level> and costs from cost.<level>, so each level shown needs config entries. Start
 * creates the widgets and reads MAX_LVL, so it must run before setData. setData must run before
 * upgrade, which reads the stored act.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using AssemblyCSharp;
using Proto;

public class PiFengPanel : MonoBehaviour {
	
	private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
	private Dictionary<string, object> config;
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
	private BoxCollider bc;
    /// <summary>
    /// Stat keys in the order getPropDic and getUpgradeProp fill them. getPropText and getForce
    /// look stats up by these names, so every name they use must stay in the list.
    /// </summary>
    private List<string> propStringList = new List<string>()
    {
        {"attack"},
        {"health"},
        {"defence"},
        {"crit"},
        {"hit"},
	    {"dodge"},
        {"toughness"},
    };
	private UIEffect starEffect;
	/// <summary>
	/// Read from config key max_lvl in Start and also used by PiFengModel.loadModel, so it stays 0
	/// until a panel has started.
	/// </summary>
	public static int MAX_LVL;

	
	void Start ()
	{
		UIAtlasSimpleBg iconForce = UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("artifact","force","uiatlas"),-53,-44,1,1,0);
		iconForce.depth = 2;
		cleanList.Add(iconForce);

		UIAtlasSimpleBg xt_di = UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("pifeng","xt_di","uiatlas"),-1,-85,1,1,0);
		xt_di.SetDimensions(176,34);
		xt_di.depth = 1;
		UIAtlasSimpleBg prop = UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("artifact","prop","uiatlas"),2,-82,1,1,0);
		prop.depth = 2;
		cleanList.Add(prop);

		lblContinuousClick = UICreate.createLabel(gameObject,LanUtil.getValue(110957),-114,-468,100,30,20);
		lblContinuousClick.effectStyle = UILabel.Effect.None;
		lblContinuousClick.depth = 2;
		lblCost = UICreate.createLabel(gameObject,"",-90,-325,100,30,20);
		lblCost.effectStyle = UILabel.Effect.None;
		lblCost.depth = 2;
		
		// A collider on the cost label makes it clickable to open the item detail. Its size and
		// center are set in setData once the text exists.
		bc = lblCost.gameObject.AddComponent<BoxCollider>();
		UIEventListener.Get(bc.gameObject).onClick = ClickDetail;
		moneyLabel = UICreate.createMoneyLabel(gameObject,0,-75,-349);
		moneyLabel.setDepth(2);
		moneyLabel2 = UICreate.createMoneyLabel(gameObject,3,-62,-468);
		moneyLabel2.setDepth(2);
		// Hidden until auto-buy is ticked; onBoxChange swaps it with the continuous-click hint.
		moneyLabel2.gameObject.SetActive(false);

		lblForce = UICreate.createLabel(gameObject,"",-17,-46,100,30,20);
		lblForce.fontSize = 28;
		lblForce.spacingX = 2;
		lblForce.applyGradient = true;
		lblForce.gradientTop = new Color32(240,232,85,255);
		lblForce.gradientBottom = new Color32(218,141,30,255);
		lblForce.name = "lblForce";
		lblForce.depth = 2;

			lblProp = UICreate.createLabel(gameObject,"",0,0,100,30,20);
			lblProp.effectStyle = UILabel.Effect.None;
			lblProp.alignment = NGUIText.Alignment.Left;
			lblProp.pivot = UIWidget.Pivot.Right;
			lblProp.depth = 2;
			lblProp.name = "lblProp";
			lblNextProp = UICreate.createLabel(gameObject,"",45,-197,100,30,20);
			lblNextProp.effectStyle = UILabel.Effect.None;
			lblNextProp.depth = 2;
			lblNextProp.name = "lblNextProp";

		

		bar = UICreate.createProgressBar(gameObject);
		bar.setDepth(2);
		bar.setSize(233,25);
		bar.setLocation(-117,-264);
		bar.styleName = "ProgressBarGreen";
		bar.showLeftRight = 0;
		bar.setText("");

		btnUpgrade = UICreate.createButton(gameObject,LanUtil.getValue("108406"),5,-393,125,60,24);
		btnUpgrade.name = "btnUpgrade";
		btnUpgrade.setDepth(2);
		btnUpgrade.onClick = upgrade;
		btnUpgrade.isCanContinueClick = true;

		autoUseBox = UICreate.createCheckBox(gameObject,LanUtil.getValue("100575"),-100,-441);
		autoUseBox.name = "autoUseBox";
		autoUseBox.onStateChange = onBoxChange;
		// Ten stars, 27 units apart from x -123, so the last one sits at -123 + 9 × 27 = 120.
		for (int i = 0; i < 10; i++) {
			UISprite star = UICreate.createUISprite(gameObject,"petSoulStar0",0,0);
			star.transform.localPosition = new Vector3(-123 + i * 27,-297,0);
			star.SetDimensions(28,28);
			star.depth = 3;
			star.name = "star" + i;
			
			starList.Add(star);
		}
		// One arrow per stat row, 20.33 units apart, for the seven lines of lblNextProp.
		// setArrowsVisible shows them only below MAX_LVL.
		for (int i = 0; i < 7; i++) {
			UISprite upArrow = UICreate.createUISprite(gameObject,"up_arrow",22,-115 - i * 20.33f);
			upArrow.depth = 3;
			upArrow.gameObject.SetActive(false);
			upArrow.SetDimensions(18,18);
			upArrowList.Add(upArrow);
		}
		MAX_LVL = JsonUtil.getInt(PiFengUtil.getConfig(),"max_lvl");
		starEffect = UICreate.createEffect(gameObject,UrlManager.ModelPath("GUI_starMove","effects/talismanEffect"),0,0,0,null);
		starEffect.gameObject.SetActive(false);
	}

	void onBoxChange(bool state){
		moneyLabel2.gameObject.SetActive(state);
		lblContinuousClick.gameObject.SetActive(!state);
	}
	
	/// <summary>
	/// When gold would be needed and auto-buy is off, a prompt is shown unless "pifeng" was
	/// muted, and confirming it (or having muted it) turns auto-buy on and sends the request.
	/// </summary>
	void upgrade(GameObject go){
		if(act.lvl >= MAX_LVL) return;
		if(getLackByGold() > 0 && !autoUseBox.Selected){
			bool noMoreShow = false;
			if(!NoMoreTipsWindow.tipsDic2.TryGetValue("pifeng",out noMoreShow) || !noMoreShow){
				NoMoreTipsWindow.boxShow = true;
				NoMoreTipsWindow.showPopup("pifeng",string.Format(LanUtil.getValue(110958),getLackByGold()),autoAndUpgrade,null,LanUtil.getValue(107426),LanUtil.getValue(107427));
				return;
			}
			autoAndUpgrade();
			return;
		}
		Upgrade();
	}

	/// <summary>
	/// Ticks auto-buy first, so Upgrade sends auto_buy as true.
	/// </summary>
	void autoAndUpgrade(){
		autoUseBox.Selected = true;
		Upgrade();
	}

	void Upgrade(){
		Hashtable ht = new Hashtable();
		// The payload key auto_buy is what PifengProxy.sUpgradePiFeng reads and turns into 1 or 0.
		ht.Add("auto_buy",autoUseBox.Selected);
		AppFacade.getInstance().SendNotification("sUpgradePiFeng",ht);
	}
	
	public void ClickDetail(GameObject go){
		ToolVO vo = new ToolVO();
		vo = MoreUtil.PackVo("201300027");
		vo.packType = 4;
		ItemDetailUtil.openDetail(12, vo);
	}

	void OnDestroy(){
		foreach (var i in cleanList) {
			i.Clean();
		}
		cleanList.Clear();
	}

	/// <summary>
	/// Gold needed to cover both shortfalls: missing items times the item's goldPrice, plus missing
	/// copper (bound and unbound counted together) at one per started 1000. Needing 5 items with 2
	/// held and 2500 copper with 1200 held gives 3 × goldPrice + ceil(1300 / 1000) = 3 × goldPrice
	/// + 2.
	/// </summary>
	long getLackByGold(){
		int cost = JsonUtil.getInt(PiFengUtil.getConfig(),"cost." + act.lvl + ".201300027");
		int hadCost = PackListUtil.getInstance().getVoInBag("201300027").counts;
		int lackCost = cost > hadCost ? cost - hadCost : 0;
		int cost2 = JsonUtil.getInt(PiFengUtil.getConfig(),"cost." + act.lvl + ".money.3");
		long hadCost2 = PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper; 
		long lackCost2 = cost2 > hadCost2 ? cost2 - hadCost2 : 0;
		return lackCost * MoreUtil.PackVo("201300027").goldPrice + Mathf.CeilToInt(lackCost2 / 1000f);
	}

	/// <summary>
	/// isUpgrade marks a call made after an upgrade. The star effect plays only then, and only if
	/// the level rose since the previous call.
	/// </summary>
	internal void setData(ProtoFairyAct act,bool isUpgrade = false){
		this.act = act;
		// cost
		if(act.lvl < MAX_LVL){
			int cost = JsonUtil.getInt(PiFengUtil.getConfig(),"cost." + act.lvl + "." + "201300027");
			lblCost.text = LanUtil.StringProfile(LanUtil.getValue(110391),ToolUtil.makeMaterialString("201300027",cost,lblCost,2,true));
			bc.size = new Vector3(80,30);
			bc.center = new Vector3(80,0);
			int cost2 = JsonUtil.getInt(PiFengUtil.getConfig(),"cost." + act.lvl + ".money.3");
			moneyLabel.setText(MoneyConfig.makeMoneyString(cost2,4,true));
			moneyLabel2.setText(MoneyConfig.makeLongMoneyString(getLackByGold(),3,true));
			
			bar.setMax(1000);
			bar.setValue(act.process);
			bar.setText(act.process.ToString() + "/" + 1000);
		}
		else{
			// At MAX_LVL the cost widgets, upgrade button and checkbox are hidden, the hint label
			// shows a final text in a larger font, and the bar is shown full.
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
			bar.setText(1000.ToString() + "/" + 1000);
		}
		
		// star
		int i = act.lvl % 10;
		// Below MAX_LVL the first lvl % 10 stars are lit, so level 23 lights 3. At MAX_LVL all ten
		// are lit.
		for (int j = 0; j < starList.Count; j++) {
			if(act.lvl < MAX_LVL){
				if(j < i) starList[j].spriteName = "petSoulStar3";
				else starList[j].spriteName = "petSoulStar0";
			}
			else{
				starList[j].spriteName = "petSoulStar3";
			}
		}
		// star effect
		if(isUpgrade && act.lvl > lastLvl){
			// A remainder of 0 means the tenth star was just filled, so the effect starts there:
			// reaching level 30 gives i = 10 and starList[9].
			if(act.lvl == MAX_LVL || i == 0) i = 10;
			starEffect.transform.localPosition = starList[i - 1].transform.localPosition;
			starEffect.gameObject.SetActive(true);
			iTween.MoveTo(starEffect.gameObject,iTween.Hash("position",new Vector3(-675,-255,0),"time",0.4f,"islocal",true));
			// Invoked by name, so renaming disableStar breaks it. The 0.5 s delay outlasts the 0.4
			// s move.
			Invoke("disableStar",0.5f);
		}


		// Stored after the effect check, so the next call compares against this level. Before the
		// first call it is 0.
		lastLvl = act.lvl;
		if(act.lvl < MAX_LVL){
			lblProp.text = getPropText(getCurrPropDic(act.lvl) );
			lblProp.transform.localPosition = new Vector3(6,-176);
			// The next-level line shows only the increase for each stat, in green, with + in place
			// of the stat names.
			lblNextProp.text = getPropText(getUpgradeProp(),false);
			lblNextProp.transform.localPosition = new Vector3(33,-176);
		}
		else{
			lblProp.text = getPropText(getCurrPropDic(act.lvl));
			lblProp.transform.localPosition = new Vector3(44,-176);
			lblNextProp.text = "";
		}
		setArrowsVisible(act.lvl < MAX_LVL);
		lblForce.text = getForce(getPropDic(act.lvl)).ToString();
	}
	Dictionary<string, int> getCurrPropDic(int lvl)
	{
		var result = getPropDic(lvl);
		return result;
	}

	/// <summary>
	/// Recomputes the stat text and force for the stored act without touching costs or stars. Force
	/// also depends on the player's current damage and reduction.
	/// </summary>
	internal void refreshProp(){
		lblProp.text = getPropText(getCurrPropDic(act.lvl));
		lblForce.text = getForce(getCurrPropDic(act.lvl)).ToString();
	}

	private int lastLvl;

	void disableStar(){
		starEffect.gameObject.SetActive(false);
	}

	void setArrowsVisible(bool visible){
		foreach (var i in upArrowList) {
			i.gameObject.SetActive(visible);
		}
	}

	public string getForce(int lvl){
		return getForce(getCurrPropDic(PiFengWindow.currAct.lvl)).ToString();
	} 

	/// <summary>
	/// Sums weighted stats, then adds attack scaled by the player's damage and twice the defence
	/// scaled by reduction, doubles the total and truncates it. With attack 100, defence 50, health
	/// 1000, other stats 0 and both player factors 0: (100 + 50 + 20) × 2 = 340.
	/// </summary>
	int getForce(Dictionary<string,int> proDic){
		double force = 0;
		force += proDic["attack"] + proDic["defence"] + proDic["health"] / 50f+ proDic["hit"] *2+ proDic["dodge"] *2 + proDic["crit"]
			+ proDic["toughness"] + proDic["attack"] * PlayerData.getInstance().data.damage + proDic["defence"] * 2 * PlayerData.getInstance().data.reduction;
		force *= 2;
		return (int)force;
	}

	/// <summary>
	/// Each entry is the config value at lvl + 1 minus the one at lvl, so it needs config for the
	/// next level. It is called only below MAX_LVL.
	/// </summary>
	Dictionary<string,int> getUpgradeProp(){
		Dictionary<string, int> d = new Dictionary<string, int>();
		foreach (var i in propStringList) {
			d.Add(i,getPropDic(act.lvl+1)[i] - getPropDic(act.lvl)[i]);
		}
		return d;
	}

	Dictionary<string,int> getPropDic(int lvl){
		Dictionary<string,int> retAttrs = new Dictionary<string,int>();
		foreach (string prop in propStringList) {
			int final = JsonUtil.getInt(PiFengUtil.getConfig(),"attr." + prop + "." + lvl);
			retAttrs.Add(prop,final);
		}
		return retAttrs;
	}

	/// <summary>
	/// Lines run health, attack, defence, crit, toughness, hit, dodge, each a label then a value.
	/// With need false the block is wrapped in the NGUI colour tags [00ff00] and [-], and each
	/// label is just +.
	/// </summary>
	string getPropText(Dictionary<string,int> propList,bool need = true){
		return LanUtil.StringProfile(
			need ? "" : "[00ff00]",
			propText(2,need),propList["health"].ToString(),"\n",
			propText(3,need),propList["attack"].ToString(),"\n",
			propText(4,need),propList["defence"].ToString(),"\n",
			propText(5,need),propList["crit"].ToString(),"\n",
			propText(6,need),propList["toughness"].ToString(),"\n",
			propText(7,need),propList["hit"].ToString(),"\n",
			propText(8,need),propList["dodge"].ToString(),
			"[-]");
	}

	string propText (int index,bool need) {
		// Labels come from language keys 104902 to 104908, formed by appending the index 2 to 8 to
		// 10490.
		return need ? LanUtil.getValue("10490" + index) : "+";
	}

}
