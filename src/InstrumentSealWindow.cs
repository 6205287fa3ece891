/*
 * Shows and upgrades an instrument's seal level, and holds the smelt list cell and smelt mediator
 * that work alongside it. InstrumentSealWindow builds its widgets, registers
 * InstrumentSealMediator, and 0.1 seconds later sends "InstrumentSealInfo" for the selected slot.
 * It then redraws from each Hashtable passed to setData: the model, the property rows, the
 * progress bar, the costs and the max-level state. Clicking the upgrade button sends
 * "sInstrumentSeal". InstrumentSmeltListCell posts "InstrumentSmeltPutIn" when clicked, and
 * InstrumentSmeltMediator routes four smelt notifications to an InstrumentSmeltWindow.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using PureMVC.Patterns;
using Proto;

/// <summary>
/// Holds the selected slot's type, quality and level between setData calls, so that clicks, popups
/// and server replies all act on the same instrument.
/// </summary>
public class InstrumentSealWindow : Window {
	private SimpleBg bgSprite;
	private DragList dragList;
	private UILabel tipLabel;
	private UIAtlasSimpleBg force;
	private UILabel lblForce;
	private UILabel viewLb;
	private BoxCollider bc;
	private UIEventListener listener;
	private UIAtlasSimpleBg bg;
	private UISprite proTitleBg;
	private UILabel proTitleLabel;
	private UILabel lblSealLv;
	private UILabel currProLb;
	private UILabel nextProLb;
	private List<UISprite> arrowList;
	private ProgressBar expBar;
	private UILabel materialLabel;
	private MoneyLabel moneyLabel;
	private UILabel topLvlLabel;
	private UILabel maxLvLabel;
	private Button handleBtn;
	private CheckBox autoUseBox;
	private MoneyLabel goldLabel;
	private Dictionary<string,object> config;
	/// <summary>
	/// Gold needed to make up missing items and copper. UpdateMaterial recomputes it on every
	/// refresh, and a nonzero value makes OnHandleClick ask before sending.
	/// </summary>
	private int costGold;
	private int expValue;
	/// <summary>
	/// Set by OnHandleClick before sendHandleMsg runs. When true, the request carries auto_buy 1
	/// even if the checkbox is off.
	/// </summary>
	private bool isClickNoMore = false;
	/// <summary>
	/// Zero until the first setData call. Afterwards it holds the type from before the latest call,
	/// so the model reloads only when the type changes.
	/// </summary>
	private int preType = 0;
	private UILabel lblTip;
	private GameObject instrument;
	private int type = 1;
	private int sealLv = 0;
	/// <summary>
	/// Slot taken from InstrumentUtil.SelectIndex in setData. setSeal uses it to fetch fresh data
	/// for the same slot.
	/// </summary>
	private int index = 0;
	/// <summary>
	/// Zero-based quality, taken as the incoming "quality" minus one. It indexes
	/// InstrumentUtil.QuasInt and maxSealLv.
	/// </summary>
	private int qualityIndex = 0;
	private bool maxLv;
	List<object> dataList = new List<object> ();
	
	/// <summary>
	/// InitUI runs first, so every widget that setData touches exists before the mediator can route
	/// data here.
	/// </summary>
	protected override void OnStart() {
		InitUI ();
		setSize (974, 535);
		AppFacade.getInstance ().RegisterMediator (new InstrumentSealMediator (this));
	}

	private void InitUI() {
		bgSprite = UICreate.createSimpleBg (gameObject, UrlManager.GetImagesPath ("instrument/instrumentBg.png"), 500, -328, 0, 0, 0);
		bgSprite.name = "bgSprite";
		bgSprite.depth = 0;

		// Filled in setData with five entries, one per slot index, drawn as InstrumentSealItem
		// cells.
		dragList = new DragList (gameObject, new Vector4(32,-181,330,456), DragList.Horizontal, "dragList");
		dragList.setCell<InstrumentSealItem> (90, 250, 1, 1, 0, 0);
		dragList.setLocation (150, -150, - 1);
		dragList.isHorizontalPage=false;
		dragList.setBarVisible(false);
		dragList.depth = PopupUtil.getNewDepth ();

		viewLb = UICreate.createLabel (gameObject, "", 510, -115, 100, 30, 20);
		viewLb.pivot = UIWidget.Pivot.Center;
		viewLb.name = "viewLb";
		viewLb.fontSize = 24;
		viewLb.depth = 2;

		tipLabel = UICreate.createLabel (gameObject, "", 353, -125, 100, 30, 20);
		tipLabel.pivot = UIWidget.Pivot.Center;
		tipLabel.transform.localPosition = new Vector3 (504, -125);
		tipLabel.name = "tipLabel";
		tipLabel.color = Color.red;
		tipLabel.depth = 5;

		bg = UICreate.createUIAtlasSimpleBg (gameObject, UrlManager.ModuleAtlasPath ("talisman", "promoteBg", "uiatlas"), 798, -328, 340, 466, 0);
		bg.depth = 1;
		force = UICreate.createUIAtlasSimpleBg (gameObject, UrlManager.ModuleAtlasPath ("artifact", "force", "uiatlas"), 762, -128, 1, 1, 0);
		force.depth = 2;

		lblForce = UICreate.createLabel (gameObject, "", 798, -130, 100, 30, 20);
		lblForce.fontSize = 28;
		lblForce.spacingX = 2;
		lblForce.applyGradient = true;
		lblForce.gradientTop = new Color32((byte)240, (byte)232, (byte)85, (byte)255);
		lblForce.gradientBottom = new Color32((byte)218, (byte)141, (byte)30, (byte)255);
		lblForce.name = "lblForce";
		lblForce.depth = 5;

		proTitleBg = UICreate.createUISprite (gameObject, "titleBg2");
		proTitleBg.transform.localPosition = new Vector3 (798, -175, 0);
		proTitleBg.SetDimensions (340, 35);
		proTitleBg.depth = 2;
		proTitleBg.name = "proTitleBg";
		proTitleLabel = UICreate.createColorLabel (gameObject, LanUtil.getValue (112020));
		proTitleLabel.pivot = UIWidget.Pivot.Center;
		proTitleLabel.name = "proTitleLabel";
		proTitleLabel.fontSize = 22;
		proTitleLabel.effectStyle = UILabel.Effect.Outline;
		proTitleLabel.transform.localPosition = new Vector3 (798, -175);
		proTitleLabel.depth = 5;

		lblSealLv = UICreate.createLabel (gameObject, LanUtil.getValue (112021), 736, -213, 100, 30, 20);
		lblSealLv.name = "sealLv";
		lblSealLv.effectStyle = UILabel.Effect.None;
		lblSealLv.depth = 5;

		currProLb = UICreate.createLabel (gameObject, "", 0, 0, 100, 30, 20);
		currProLb.effectStyle = UILabel.Effect.None;
		currProLb.name = "currProLb";
		currProLb.spacingY = 5;
		currProLb.pivot = UIWidget.Pivot.TopLeft;
		currProLb.transform.localPosition = new Vector3 (630, -228);
		currProLb.depth = 5;

		nextProLb = UICreate.createLabel (gameObject, "", 0, 0, 100, 30, 20);
		nextProLb.color = Color.green;
		nextProLb.effectStyle = UILabel.Effect.None;
		nextProLb.name = "nextProLb";
		nextProLb.spacingY = 5;
		nextProLb.pivot = UIWidget.Pivot.TopLeft;
		nextProLb.transform.localPosition = new Vector3 (850, -228);
		nextProLb.depth = 5;
		lblTip = UICreate.createLabel (gameObject, LanUtil.getValue (112022), 710, -535, 100, 30, 20);
		lblTip.depth = 5;

		arrowList = new List<UISprite> ();
		// Builds five hidden arrows stacked 25 units apart, so arrow_3 sits at y = -236 - 2*25 =
		// -286. getNextPropertyStr shows one per property row that has a next-level gain.
		for (int i = 0; i < 5; i++) {
			UISprite arrow = UICreate.createUISprite (gameObject, "up_arrow");
			arrow.transform.localPosition = new Vector3 (840, -236 - i * 25f * 1);
			arrow.SetDimensions (20, 22);
			arrow.depth = 3;
			arrow.name = "arrow_" + (i + 1);
			arrow.gameObject.SetActive(false);
			arrowList.Add (arrow);
		}

		expBar = UICreate.createProgressBar (gameObject);
		expBar.name = "expBar";
		expBar.setSize (300, 28);
		expBar.setLocation (648, -345);
		expBar.styleName = "ProgressBarGreen";
		expBar.setDepth (2);
		materialLabel = UICreate.createLabel (gameObject, "label", 0, 0, 100, 30, 20);
		materialLabel.name = "materialText";
		materialLabel.transform.localPosition = new Vector3 (674, -385, 0);
		materialLabel.depth = 5;

		moneyLabel = UICreate.createMoneyLabel (gameObject, 0, 736, -410, -0.01f);
		moneyLabel.setDepth (5);

		handleBtn = UICreate.createButton (gameObject, LanUtil.getValue("112007"), 798, -460, 125, 60, 24);
		handleBtn.name = "handleBtn";
		handleBtn.setDepth (2);
		// Holding the button repeats clicks. OnHandleClick stops the repeat when nothing was sent
		// or the top level is reached.
		handleBtn.isCanContinueClick = true;
		handleBtn.onClick = OnHandleClick;

		topLvlLabel = UICreate.createLabel (gameObject, LanUtil.getValue("108415"), -60, -400, 100, 30, 20);
		topLvlLabel.name = "topLvlLabel";
		topLvlLabel.depth = 5;
		topLvlLabel.fontSize=22;
		topLvlLabel.color=Color.red;
		topLvlLabel.gameObject.SetActive (false);

		maxLvLabel = UICreate.createLabel (gameObject, LanUtil.getValue("110959"), 725, -478, 100, 30, 20);
		maxLvLabel.name = "maxLvLabel";
		maxLvLabel.depth = 5;
		maxLvLabel.fontSize=30;
		maxLvLabel.gameObject.SetActive (false);
		
		autoUseBox = UICreate.createCheckBox (gameObject, LanUtil.getValue ("100575"), 690, -508);
		autoUseBox.name = "autoUseBox";
		autoUseBox.onStateChange = onBoxChange;

		// Shows costGold. onBoxChange makes it visible only while the auto-use box is checked.
		goldLabel = UICreate.createMoneyLabel (gameObject, 3, 725, -535, -0.01f);
		goldLabel.name = "goldLabel";
		goldLabel.gameObject.SetActive (false);
		goldLabel.setDepth (5);

		// Delays the info request by 0.1 seconds. sealInfo cancels the invoke after sending.
		Invoke ("sealInfo", 0.1f);
	}

	/// <summary>
	/// Callback for loadModel. customParam carries the srcId, used both as the asset name and as
	/// the object name. Any earlier model is destroyed, so only one stays under the window. Types 2
	/// and 5 get their own offsets and every other type shares one.
	/// </summary>
	void LoadMasterpieceComplete(LoadParam param)
	{
		if (instrument != null)
			Destroy (instrument);
		instrument = GameObject.Instantiate (param.assetbundle.Load(param.customParam.ToString (), typeof(GameObject))) as GameObject;
		instrument.transform.parent = gameObject.transform;
		instrument.name=param.customParam.ToString();
		instrument.transform.localScale = Vector3.one; 
		if(type==2)
			instrument.transform.localPosition = new Vector3 (480f,-350f,-350);
		else if(type==5)
			instrument.transform.localPosition = new Vector3 (480f,-350f,-200);
		else
			instrument.transform.localPosition = new Vector3 (500f,-350f,-200);
		EffectUitl.resetShader (instrument.transform, false);
	}
	/// <summary>
	/// Reads Selected instead of the state argument. It stores the choice under "InstrumentSeal",
	/// the key OnHandleClick checks to skip the confirmation, and shows either the gold cost or the
	/// tip, never both.
	/// </summary>
	private void onBoxChange(bool state){
		NoMoreTipsWindow.tipsDic2 ["InstrumentSeal"] = autoUseBox.Selected;
		goldLabel.gameObject.SetActive (autoUseBox.Selected);
		lblTip.gameObject.SetActive (!autoUseBox.Selected);
	}

	/// <summary>
	/// Expects a Hashtable with "type", "quality" (one-based), "sealLv", "sealPro" and "smeltLv".
	/// On the first call the model always loads. After that, preType takes the old type before the
	/// new one is read, so loadModel runs only on a change.
	/// </summary>
	public void setData(object obj) {
		Hashtable a = obj as Hashtable;
		if (preType == 0) {
			preType = type = (int)a ["type"];
			loadModel(type);
		} else {
			preType = type;
			type = (int)a ["type"];
			if (preType != type) {
				loadModel(type);
			} 
		}
		index = InstrumentUtil.SelectIndex;
		qualityIndex = (int)a ["quality"] - 1;
		sealLv = (int)a ["sealLv"];
		// Wraps "Lv.N" in the colour tag for this quality, so sealLv 3 becomes "[<QuasInt
		// entry>]Lv.3[-]".
		string quality = string.Format ("[{0}]Lv." + sealLv.ToString () + "[-]", InstrumentUtil.QuasInt [qualityIndex]);
		lblSealLv.text = LanUtil.getValue (112021) + quality;
		Hashtable sealConfig = InstrumentUtil.getSealConfig (type, sealLv, qualityIndex);

		// For an inactive slot the tip is shown. A result of -1 picks one message, and a positive
		// count fills a format with the type-specific name and the count. Any other value leaves
		// the previous text in place.
		if(!InstrumentUtil.getActive(index)){
			tipLabel.gameObject.SetActive(true);
			int num = InstrumentUtil.getSmeltingActivate(type);
			if(num==-1){
				tipLabel.text=LanUtil.getValue(112030);
			}else if(num>0){
				tipLabel.text=string.Format(LanUtil.getValue(112023),LanUtil.getValue("11203"+type),num);
			}
		}else{
			tipLabel.gameObject.SetActive(false);
		}
		int smeltLv=(int)a["smeltLv"];
		// Combat value from type, level, the slot's additionals and quality, formatted without
		// decimals.
		lblForce.text = InstrumentUtil.GetSealForce(type,sealLv,InstrumentUtil.getAdditionals(index),qualityIndex).ToString("0");

		// Clears every arrow first, because getNextPropertyStr only switches on the rows it fills.
		for (int i = 0; i < arrowList.Count; i++) {
			arrowList [i].gameObject.SetActive (false);
		}

		Dictionary<string,int> currPropertyDic = InstrumentUtil.getSealPropDic(type,sealLv, qualityIndex);
		currProLb.text = getPropertyStr (currPropertyDic);
		// The next-level dictionary comes from sealLv + 1. getNextPropertyStr also moves currProLb
		// depending on whether this quality's cap is reached.
		nextProLb.text = getNextPropertyStr (currPropertyDic, InstrumentUtil.getSealPropDic (type, sealLv+1, qualityIndex));

		expBar.setMax (Convert.ToInt32 (sealConfig["totalProcess"]));

		// At this quality's cap the bar shows totalProcess/totalProcess, full, instead of the
		// stored progress.
		if (sealLv >= Convert.ToInt32(InstrumentUtil.maxSealLv[qualityIndex])) {
			expBar.setValue (Convert.ToInt64 (sealConfig["totalProcess"]));
			expBar.setText (sealConfig["totalProcess"] + "/" + sealConfig["totalProcess"]);
		} else {
			expBar.setValue (Convert.ToInt64 (a["sealPro"]));
			expBar.setText (a["sealPro"] + "/" + sealConfig["totalProcess"]);
		}

		string itemId = sealConfig ["itemId"].ToString ();
		int itemCost = Convert.ToInt32 (sealConfig ["itemCost"]);
		int moneyCost = Convert.ToInt32 (sealConfig ["moneyCost"]);
		UpdateMaterial (itemId, itemCost, moneyCost);
		// This flag compares against maxSealLv[3] whatever the current quality is. When true, all
		// upgrade controls are hidden and maxLvLabel is shown.
		maxLv = (sealLv >= Convert.ToInt32 (InstrumentUtil.maxSealLv [3]));
		maxLvLabel.gameObject.SetActive (maxLv);
		expBar.gameObject.SetActive (!maxLv);	
		autoUseBox.gameObject.SetActive (!maxLv);
		moneyLabel.gameObject.SetActive (!maxLv);
		materialLabel.gameObject.SetActive (!maxLv);
		handleBtn.gameObject.SetActive (!maxLv);
		// The tip appears only when an upgrade is still possible and auto-use is off, matching
		// onBoxChange.
		lblTip.gameObject.SetActive (!maxLv && !autoUseBox.Selected);
		// Rebuilt on every call. Each entry pairs the type from getType(i) with its index i.
		List<object> dragListData = new List<object> ();
		for (int i = 0; i < 5; i++) {
			Hashtable hash = new Hashtable ();
			hash ["type"] = InstrumentUtil.getType (i);
			hash ["index"] = i;
			dragListData.Add (hash);
		}
		dragList.setListData (dragListData);
	}

	/// <summary>
	/// Reads srcId from "&lt;type&gt;.srcId" in the config and loads the model asynchronously,
	/// passing the srcId as the custom parameter that LoadMasterpieceComplete reads.
	/// </summary>
	public void loadModel(int type){
		string srcId = JsonUtil.getString (InstrumentUtil.getConfig (), type + ".srcId");
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (srcId,"effects/instrument"),
		                                             LoadMasterpieceComplete, srcId,null,null,2);
	}

	/// <summary>
	/// Walks propStringList in order. Indexes below 7 are single values labelled by key 104902 + i.
	/// From index 7 on, entries i and i+1 form a "min-max" pair on one line, and i++ skips the
	/// partner. The percent label depends on i &gt; 16. If a pair's partner is missing, nothing is
	/// written and the loop moves on. The trailing newline is trimmed, and an empty dictionary
	/// gives "".
	/// </summary>
	public string getPropertyStr (Dictionary<string,int> dic)
	{
		if(dic.Count==0)
			return "";
		string str = "";
		for (int i = 0; i < InstrumentUtil.propStringList.Count; i++) {
			int value=0;
			if(dic.TryGetValue( InstrumentUtil.propStringList[i],out value)){
				if(i<7){
					str = str + LanUtil.getValue (104902 + i) + value +"\n";
				}else{
					int value2=0;
					if (dic.TryGetValue (InstrumentUtil.propStringList [i + 1], out value2)) {
						string percent=i>16?LanUtil.getValue (112025):LanUtil.getValue (112024);
						str = str +LanUtil.getValue (112008 + (type - 1)) + percent+ value + "-" + value2 + "\n";
						i++;
					}
				}
			}
		}
		if (str != "") {
			str=str.Substring(0,str.Length-1);
		}
		return str;
	}

	/// <summary>
	/// At the quality cap, it moves currProLb to x 736 and returns "" so the next column stays
	/// empty. Otherwise each property present in both dictionaries gives "+diff", for example
	/// current 10 and next 15 give "+5". A pair gives "+(d1-d2)". The local index counts written
	/// rows and turns on the arrow beside each one.
	/// </summary>
	public string getNextPropertyStr (Dictionary<string, int> currDic, Dictionary<string,int> nextDic)
	{
		if(sealLv>=Convert.ToInt32(InstrumentUtil.maxSealLv[qualityIndex])){
			currProLb.transform.localPosition=new Vector3(736,-228);
			return "";
		}else{
			currProLb.transform.localPosition=new Vector3(630,-228);
		}
		string str = "";
		int index = 0;
		for (int i = 0; i < InstrumentUtil.propStringList.Count; i++) {
			int value1=0,value2=0;
			if(currDic.TryGetValue( InstrumentUtil.propStringList[i],out value1) && nextDic.TryGetValue( InstrumentUtil.propStringList[i],out value2)){
				if(i<7){
					str=str+"+"+(value2-value1)+"\n";
					arrowList[index].gameObject.SetActive(true);
				}else{
					int value3=0,value4=0;
					if (currDic.TryGetValue (InstrumentUtil.propStringList [i + 1], out value3) && nextDic.TryGetValue (InstrumentUtil.propStringList [i + 1], out value4)) {
						str = str + "+(" + (value2 - value1) + "-" + (value4 - value3) + ")\n";
						arrowList[index].gameObject.SetActive(true);
						i++;
					}
				}
				index++;
			}
		}
		if (str != "") {
			str=str.Substring(0,str.Length-1);
		}
		return str;
	}

	/// <summary>
	/// With auto-use off and gold needed, the popup appears unless "InstrumentSeal" is stored as
	/// true. Confirming the popup calls sendHandleMsg, and a stored true sends at once. Both paths
	/// set isClickNoMore, so the request buys automatically. With auto-use on, or no gold needed,
	/// it sends directly and auto_buy follows the checkbox.
	/// </summary>
	private void OnHandleClick(GameObject go){
		bool isSend = false;
		if(!autoUseBox.Selected && costGold>0){
			bool noMoreShow=true;
			if(!NoMoreTipsWindow.tipsDic2.TryGetValue("InstrumentSeal",out noMoreShow) || !noMoreShow){
				isClickNoMore=true;
				NoMoreTipsWindow.boxShow=false;
				NoMoreTipsWindow.showPopup("InstrumentSeal", string.Format(LanUtil.getValue("100521"),costGold,MoneyConfig.MONEY_TYPE_ARR[3]),
				                           sendHandleMsg,null, LanUtil.getValue("100522"), LanUtil.getValue(105494));
			}else{
				isClickNoMore=true;
				sendHandleMsg();
				isSend=true;
			}
		}else{
			isClickNoMore=false;
			sendHandleMsg();
			isSend=true;
		}
		// Stops held-button repeats while the popup waits, and once the top level is reached.
		if(!isSend || maxLv)
			handleBtn.StopContinueClick ();
	}

	/// <summary>
	/// Does nothing at the top level, which also covers a popup confirmed after the level changed.
	/// </summary>
	private void sendHandleMsg(){
		if (maxLv)
						return;
		Hashtable hash = new Hashtable ();
		hash ["type"] = type;

		if(autoUseBox.Selected || isClickNoMore) {
			hash ["auto_buy"]=1;
		} else {
			hash ["auto_buy"]=0;
		}

		AppFacade.getInstance ().SendNotification ("sInstrumentSeal", hash);
	}
	
	/// <summary>
	/// Updates the material.
	/// </summary>
	public void UpdateMaterial (string itemId, int itemCost, int moneyCost){
		// Reset on every call so costs don't pile up across refreshes. For example, itemCost 5
		// with 2 in the bag and goldPrice 10 gives lackNum 3 and 30 gold, plus the gold for any
		// missing copper.
		costGold = 0;
		if(!ToolUtil.isEnoughMaterial(itemId, itemCost)){
			int lackNum = itemCost-PackListUtil.getInstance().getVoInBag(itemId).counts;
			costGold += PackListUtil.getInstance().getVoInBag(itemId).goldPrice*lackNum;
		}
		// The label's name is set to the item id, and it is also passed into makeMaterialString.
		materialLabel.name = itemId;
		materialLabel.text = LanUtil.getValue (110391) + ToolUtil.makeMaterialString(itemId, itemCost, materialLabel, 2, true);

		costGold += PackListUtil.GetLackCopperGold (moneyCost);
		moneyLabel.setText(MoneyConfig.makeMoneyString(moneyCost, 4, true));
		goldLabel.setText(MoneyConfig.makeMoneyString(costGold, 3, true));
	}
	/// <summary>
	/// Sets the seal.
	/// </summary>
	public void setSeal(Proto51403803 msg){
		// Writes the reply into InstrumentUtil first, then redraws from getSealHash(index), so the
		// window and the shared store agree.
		InstrumentUtil.setSeal (msg.type, msg.lvl, msg.process);
		setData (InstrumentUtil.getSealHash (index));
	}

	/// <summary>
	/// Requests data for the currently selected slot through the mediator.
	/// </summary>
	private void sealInfo() {
		AppFacade.getInstance ().SendNotification ("InstrumentSealInfo", InstrumentUtil.getSealHash (InstrumentUtil.SelectIndex));
		CancelInvoke ("sealInfo");
	}

	/// <summary>
	/// Sends "sInstrumentInfo" only when InstrumentUtil.jump is 0. The mediator is removed by name
	/// after base cleanup, so no later notification reaches this window.
	/// </summary>
	public override void destroy () {
		if(InstrumentUtil.jump==0)
			AppFacade.getInstance ().SendNotification ("sInstrumentInfo");
		base.destroy ();
		if (bg != null) {
			bg.Clean ();
			bg = null;
		}
		AppFacade.getInstance ().RemoveMediator ("InstrumentSealMediator");
	}
}

/// <summary>
/// Shows an InstrumentVO's icon and coloured name. A click posts "InstrumentSmeltPutIn" with that
/// data, which InstrumentSmeltMediator hands to setPutInItem.
/// </summary>
public class InstrumentSmeltListCell : DragListCell {
	UISprite cellBg;
	private ToolImage toolImage;
	private UILabel nameLabel;
	private UILabel tipLabel;
	private InstrumentVO listData;
	protected override void createChildren() {
		onClick = onAllClick;
		base.createChildren ();
		cellBg=UICreate.createUISprite(this.gameObject,"defaultBaseboard6",82.5f,0);
		cellBg.SetDimensions(278,98);
		cellBg.name = "cellBg";
		cellBg.depth = 0;
		GameObject toolgo = new GameObject ();
		this.toolImage = toolgo.AddComponent<ToolImage>();
		toolgo.name = "toolImage";
		toolgo.transform.parent = this.transform;
		toolImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		toolImage.setLocation (-5f, 0, 0);	
		toolImage.setPackImageDepth(3);
		toolImage.isCountLabelShow = false;

		nameLabel=UICreate.createLabel(this.gameObject,"",0,0,100,30,20);
		nameLabel.depth=2;
		nameLabel.pivot=UIWidget.Pivot.Center;
		nameLabel.name="nameLabel";
		nameLabel.transform.localPosition= new Vector3(120,10);
		tipLabel=UICreate.createLabel(this.gameObject,LanUtil.getValue(100583),78,-22,100,30,20);
		tipLabel.depth=2;
		tipLabel.name="tipLabel";
	}

	private void onAllClick(GameObject go){
		AppFacade.getInstance ().SendNotification ("InstrumentSmeltPutIn", listData);
	}

	/// <summary>
	/// Data that is null or not an InstrumentVO returns after the base call and leaves the old icon
	/// and name.
	/// </summary>
	protected override void setData(object data) {
		base.setData (data);
		listData = data as InstrumentVO;
		if (listData == null)
			return;
		toolImage.cellType = 12;
		toolImage.Value = listData;
		nameLabel.text = ToolUtil.getItemNameWithColor (listData);
	}

	/// <summary>
	/// The Unity bool check skips the sprite swap when cellBg is absent or destroyed.
	/// </summary>
	public override void selected(bool s) {
		base.selected (s);
		if(cellBg) cellBg.spriteName = s ? "cellSelect" : "defaultBaseboard3";
	}
	
	/// <summary>
	/// Releases the tool image and clears the reference, so a second clean does nothing more.
	/// </summary>
	public override void clean() {
		base.clean ();
		if (toolImage != null) {
			toolImage.Clean ();
			toolImage = null;
		}
	}
}

/// <summary>
/// Routes the four smelt notifications it lists to the matching InstrumentSmeltWindow methods.
/// </summary>
public class InstrumentSmeltMediator : Mediator {
	public new const string NAME = "InstrumentSmeltMediator";
	/// <summary>
	/// Returns null if the view component is not an InstrumentSmeltWindow.
	/// </summary>
	public InstrumentSmeltWindow getView() {
		return ViewComponent as InstrumentSmeltWindow;
	}
	
	public InstrumentSmeltMediator (System.Object viewComponent):base(NAME, viewComponent) {}
	
	public override IList<string> ListNotificationInterests() {
		IList<string> list = new List<string>();
		
		//接收消息
		list.Add ("InstrumentSmeltInfo");
		list.Add ("rInstrumentSmelt");
		list.Add ("InstrumentSmeltPutIn");
		list.Add ("InstrumentSmeltPutOut");
		return list;
	}
	
	/// <summary>
	/// Bodies are cast with "as", so a body of the wrong type reaches setSmelt, setPutInItem or
	/// setPutOutMaterial as null.
	/// </summary>
	public override void HandleNotification(PureMVC.Interfaces.INotification notification) {
		string name = notification.Name;
		
		System.Object data = notification.Body;
		switch (name) {
		case "InstrumentSmeltInfo":
			getView ().setData (data);
			break;
		case "rInstrumentSmelt":
			getView ().setSmelt (data as Proto51403802);
			break;
		case "InstrumentSmeltPutIn":
			getView ().setPutInItem (data as InstrumentVO);
			break;
		case "InstrumentSmeltPutOut":
			getView ().setPutOutMaterial (data as InstrumentVO);
			break;
		}
	}
}
