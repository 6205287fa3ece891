/*
 * Shows the player's wing illusions. Once the module atlas loads, InitUI builds the panel, reads
 * the wing_illusion config and sends sGetWingIllusion. setData then fills the level, the exp bar,
 * the four-per-page list and the shown wing model. setWingModel loads a model whose load callback
 * setEffect releases tracked resources and starts loadEffect, which destroys older models and
 * attaches configured effects at named child points. Clicks turn pages, open the level or property
 * popups, or send select and relieve notifications, and Update lets a mouse or touch drag spin the
 * shown model. currShowId and currEquipId are static, so they outlast each window instance.
 */
using UnityEngine;
using System;
using System.Collections;
using AssemblyCSharp;
using System.Collections.Generic;
using Proto;

public class wingIllusionWindow : Window {
	/// <summary>
	/// Set in OnStart and set back to null in destroy, so it holds the open window or null.
	/// </summary>
	public static wingIllusionWindow instance;

	/// <summary>
	/// URLs of the model and effect resources loaded for the shown wing; cleanWingEffect releases
	/// each one and empties the list.
	/// </summary>
	private List<string> wingCleanList = new List<string>();
	/// <summary>
	/// Model objects created by setWingModel, in creation order; cleanWing destroys all but the
	/// last one, which is the newest.
	/// </summary>
	private List<GameObject> wingList = new List<GameObject>();
	private UIAtlas atlas;
	private UILabel lblWingName;
	private UILabel lblWingLvl;
	private UILabel btnIllusionText;
	private UISprite btnIllusion;
	private Button btnPageUp, btnPageDown;
	private UIEffect wing;
	private DragList dragList;

	/// <summary>
	/// Horizontal distance between pages in panel units; pageTurn moves the drag panel to -page *
	/// pageWidth, so page 2 gives x = -902.
	/// </summary>
	private int pageWidth = 451;
	/// <summary>
	/// Starts at 10, but setWingIllusionData replaces it with the real page count once data
	/// arrives.
	/// </summary>
	private int maxPage = 10;
	private int page = 0;
	
	private Proto51401904 data;
	private Dictionary<string, object> config;
	private ProgressBar bar;

	/// <summary>
	/// Ids read from illusion_wing_id. setData casts to long before Contains because a boxed int
	/// never equals a boxed long.
	/// </summary>
	private List<object> wingIllusionId;
	/// <summary>
	/// True while the press that began the current drag landed on the wing's collider; RayHit sets
	/// it and Update reads it.
	/// </summary>
	private bool isHitMounter = false;
	/// <summary>
	/// Id of the wing currently displayed; setWingModel sets it before the model finishes loading.
	/// </summary>
	public static int currShowId;
	/// <summary>
	/// Id of the equipped illusion, 0 when none; compared with currShowId to choose the illusion
	/// button text.
	/// </summary>
	public static int currEquipId;

	private GameObject showPop;
	private wingProPanel proPanel;
	/// <summary>
	/// Static property map handed unchanged to each wingProPanel opened by wingAttributeBtnClick.
	/// </summary>
	public static Dictionary<int, int> wingPro = new Dictionary<int, int>();

	/// <summary>
	/// Panels titleLabel, bgSprite and closeBtn are hidden, and the UI is only built once the module atlas has loaded,
	/// because InitUI needs that atlas.
	/// </summary>
	protected override void OnStart () {
		instance = this;
		setSize (974, 535);
		titleLabel.gameObject.SetActive (false);
		bgSprite.gameObject.SetActive (false);
		closeBtn.gameObject.SetActive (false);
		LoadManager.getInstance ().LoadModuleResource (UrlManager.ModuleAtlasPath ("wingIllusion", "", "uiatlas").Replace ("?", ""), InitUI);
		AppFacade.getInstance().RegisterMediator(new WingIllusionMediator(this));
	}

	/// <summary>
	/// titleSprite is hidden here rather than in OnStart, presumably after the base class has set it up.
	/// </summary>
	protected override void OnLaterStart ()
	{
		base.OnLaterStart ();
		titleSprite.gameObject.SetActive (false);
	}

	/// <summary>
	/// Callback for the atlas load started in OnStart; every sprite here uses param.uiatlas, so it
	/// cannot run earlier. It sends sGetWingIllusion only after the page buttons exist, because
	/// setBtnGray reads them.
	/// </summary>
	private void InitUI (LoadParam param) {
		atlas = param.uiatlas;
		titleLabel.transform.localPosition = new Vector3 (480, -69, 0);
		config = ConfigManager.getInstance ().getMiniJson ("wing_illusion") as Dictionary<string, object>;

		//创建背景面板
		UISprite bg 	= UICreate.createUISprite (content, "bg", 512, -276, null, atlas);; 
		bg.SetDimensions (1064, 566);

		UISprite titleBG = UICreate.createUISprite (content, "title_di", 483, -19, null, atlas);
		UISprite title  = UICreate.createUISprite (content, "title", 483, -15, null, atlas);

		CustomInlayButton btnClose = UICreate.createCustomInlayButton(content, "btnClose", "btnClose", "btnClose2", "btnClose2", 996, -15, onClick, "wingIllusion");
		btnClose.setDepth (10);

		UISprite panel = UICreate.createUISprite(content,"bg3",788,-255,null,atlas);
		panel.SetDimensions (365,400);

		UISprite panelBg = UICreate.createUISprite (content, "patternBg", 326, -228, null, atlas);
		panelBg.SetDimensions (552, 345);
		panelBg.depth = 1;

		UISprite wingNameBg = UICreate.createUISprite(content,"TitleBG",325, -84, null, atlas);
		wingNameBg.SetDimensions(295,38);
		wingNameBg.depth = 1;

		lblWingName = UICreate.createLabel (content, "", 0, 0, 100, 30, 20);
		lblWingName.pivot = UIWidget.Pivot.Center;
		lblWingName.transform.localPosition = new Vector3(325,-85);
		lblWingName.effectStyle = UILabel.Effect.None;
		lblWingName.depth = 2;
		lblWingName.name = "lblWingName";
		
		lblWingLvl = UICreate.createLabel (content, "", 88, -470, 100, 30, 20);
		lblWingLvl.fontSize = 20;
		lblWingLvl.name = "lblWingLvl";
		lblWingLvl.effectStyle = UILabel.Effect.None;
		lblWingLvl.overflowMethod = UILabel.Overflow.ShrinkContent;
		lblWingLvl.pivot = UIWidget.Pivot.Right;
		lblWingLvl.SetDimensions (70,24);

		UILabel lblExpPlusTips = UICreate.createLabel(content, LanUtil.getValue (112106), 66, -505, 100, 30, 20);
		lblExpPlusTips.effectStyle = UILabel.Effect.None;
		lblExpPlusTips.name = "lblExpPlusTips";

		CustomInlayButton gradeAttributeBtn = UICreate.createCustomInlayButton (content, "btnAttribute", "btnAttribute2", "click_Mask", "", 215, -430, onBtnClick, "wingIllusion");
		gradeAttributeBtn.setText (LanUtil.getValue (112101), true);
		gradeAttributeBtn.setTextlabelColor (Color.white);
		gradeAttributeBtn.setSize (140, 40);
		gradeAttributeBtn.name = "gradeAttributeBtn";
		gradeAttributeBtn.setDepth (5);
		
		CustomInlayButton wingAttributeBtn = UICreate.createCustomInlayButton (content, "btnAttribute", "btnAttribute2", "click_Mask", "", 414, -430, onBtnClick, "wingIllusion");
		wingAttributeBtn.setText (LanUtil.getValue (112102), true);
		wingAttributeBtn.setTextlabelColor (Color.white);
		wingAttributeBtn.setSize (140, 40);
		wingAttributeBtn.name = "wingAttributeBtn";
		wingAttributeBtn.setDepth (5);

		// The illusion button is a bare sprite, so it gets its own BoxCollider matching its 152x58
		// size to receive clicks; its name routes the click in onBtnClick.
		btnIllusion = UICreate.createUISprite (content, "btn", 325, -362, null, atlas);
		btnIllusion.SetDimensions (152, 58);
		btnIllusion.depth = 5;
		btnIllusion.name = "btnIllusion";
		btnIllusionText = UICreate.createLabel(btnIllusion.gameObject, LanUtil.getValue (112105), 0, 0, 100, 30, 20);
		btnIllusionText.name = "btnIllusionText";
		btnIllusionText.fontSize = 24;
		btnIllusionText.depth = 6;
		btnIllusionText.pivot = UIWidget.Pivot.Center;
		btnIllusionText.transform.localPosition = new Vector3(0,0,0);
		btnIllusionText.effectStyle = UILabel.Effect.Outline;
		btnIllusionText.effectColor = new Color32 (189, 139, 34, 255);

		BoxCollider boxCollider = btnIllusion.gameObject.AddComponent <BoxCollider> () as BoxCollider;
		boxCollider.size = new Vector3 (152, 58);
		boxCollider.center = new Vector3 (0,0);

		UIEventListener.Get (btnIllusion.gameObject).onClick = onBtnClick;
		
		// Both page buttons are dispatched by name in onBtnClick, and setBtnGray disables them at
		// the first and last page.
		btnPageUp = UICreate.createButton (content, LanUtil.getValue(110759), 706, -490, 125, 60, 24);
		btnPageUp.setSize(120, 60);
		btnPageUp.name = "btnPageUp";
		btnPageUp.setDepth(5);
		btnPageUp.onClick = onBtnClick;
		btnPageDown = UICreate.createButton (content, LanUtil.getValue(110760), 878, -490, 125, 60, 24);
		btnPageDown.setSize(120, 60);
		btnPageDown.name = "btnPageDown";
		btnPageDown.setDepth(5);
		btnPageDown.onClick = onBtnClick;

		bar = UICreate.createProgressBar(content);
		bar.name = "bar";
		bar.setLocation (115, -470);
		bar.setSize (450, 25);
		bar.setDepth (2);
		bar.styleName = "wingIllusionBarExp";
		bar.setText ("");
		bar.showLeftRight = 1;

		// Each cell is one wingIllusionListPage holding one page of up to four illusions;
		// pageScrollCallBack lets pageAdjust snap the panel after a drag.
		dragList = new DragList (content, new Vector4 (-64, 23, 348, 382), DragList.Vertical, "dragList");
		dragList.setCell<wingIllusionListPage> (398, 450, 1, 1);
		dragList.setLocation (852, -280);
		dragList.setBarVisible (false);
		dragList.depth = getParentDepth () + 1;
		dragList.isNeedToLoadNextData = true;
		dragList.pageScrollCallBack = pageAdjust;

		UILabel lblReturnWing = UICreate.createLabel (content, LanUtil.getValue (112103), 480, -505, 100, 30, 20);
		lblReturnWing.name = "returnWing";
		lblReturnWing.effectStyle = UILabel.Effect.Outline;
		lblReturnWing.effectColor = new Color32 (66, 122, 132, 255);
		// The collider is offset 30 to the right of the label's origin. A click sends menuOpen for
		// wingWindow, then menuOpen for wingIllusion with -1.
		BoxCollider returnCollider = lblReturnWing.gameObject.AddComponent <BoxCollider> ();
		returnCollider.size = new Vector3 (100, 30);
		returnCollider.center = new Vector3 (30, 0);
		UIEventListener.Get (returnCollider.gameObject).onClick = delegate (GameObject btnObj) {
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("wingWindow", 0, 0, null));
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("wingIllusion", -1, 0, null));
		};

		// Must be read before setData runs its Contains check on it.
		wingIllusionId = JsonUtil.getMiniObject (config, "illusion_wing_id") as List<object>;
		setBtnGray ();
		AppFacade.getInstance().SendNotification("sGetWingIllusion");
	}

	/// <summary>
	/// Ignores pageNow and springs back to the stored page, so dragging never changes page; only
	/// the page buttons do.
	/// </summary>
	private void pageAdjust(int pageNow, bool isDiff = true){
		DebugManager.Log ("pageNow:" + pageNow);
		pageTurn (page);
	}

	void onClick(GameObject obj){
		destroy ();
	}

	/// <summary>
	/// An out-of-range request shows an alert but is still clamped, so the panel never scrolls past
	/// either end. The parameter shadows the field, hence the this.page assignment.
	/// </summary>
	private void pageTurn(int page){
		if(page < 0)
			OperateAlert.getInstance().show(LanUtil.getValue (110763));
		else if(page > maxPage - 1)
			OperateAlert.getInstance().show(LanUtil.getValue (110764));

		this.page = Mathf.Clamp(page, 0, maxPage - 1);
		// Springs the list panel to the page's x offset at strength 15; for example, page 1 gives
		// x = -451.
		SpringPanel.Begin(dragList.uiPanel.gameObject, new Vector3(- this.page * pageWidth, 0f, -1f), 15f);
	}

	private void onBtnClick(GameObject go){
		switch (go.name) {
		case "btnIllusion":
			// When the shown wing is the equipped one, the click un-equips it and resets
			// currEquipId at once. Otherwise it asks to equip the shown wing and leaves
			// currEquipId unchanged here.
			if(currEquipId == currShowId){
				AppFacade.getInstance().SendNotification("sRelieveWingIllusion");
				currEquipId = 0;
				btnIllusionText.text = LanUtil.getValue(112105); 
			}else{
				AppFacade.getInstance().SendNotification("sSelectWingIllusion", currShowId);
			}
			break;
		case "btnPageUp":
			// The field changes before pageTurn clamps it: from page 0, --page gives -1, which
			// shows the first-page alert and clamps back to 0.
			pageTurn(--page);
			break;
		case "btnPageDown":
			pageTurn(++page);
			break;
		case "gradeAttributeBtn":
			// Reads the level from the last setData, so data must have arrived before this button
			// is used.
			wingLevelWindow.getInstance().showWindow(data.curr_lvl);
			break;
		case "wingAttributeBtn":
			this.wingAttributeBtnClick();
			break;
		}
		// Runs after every click so the page buttons match the clamped page.
		setBtnGray ();
	}

	/// <summary>
	/// Each click creates a new wingProPanel under this window, placed in front at z -500.
	/// </summary>
	private void wingAttributeBtnClick(){
		GameObject obj = new GameObject ();
		proPanel = obj.AddComponent<wingProPanel> ();
		obj.name = "wingProPanel";
		obj.layer = this.gameObject.layer;
		obj.transform.parent = this.gameObject.transform;
		proPanel.gameObject.transform.localPosition = new Vector3(315,-311,-500);
		proPanel.setLabel (wingPro,LanUtil.getValue (112108));
	}
	
	
	/// <summary>
	/// With maxPage 3, page 0 enables only page down and page 2 enables only page up.
	/// </summary>
	private void setBtnGray(){
		btnPageUp.enable = page > 0;
		btnPageDown.enable = page < maxPage - 1;
	}
	
	/// <summary>
	/// The mediator is removed first. Then the wing models and effects, the new-illusion popup and
	/// the atlas are released before base.destroy.
	/// </summary>
	public override void destroy () {
		AppFacade.getInstance().RemoveMediator("WingIllusionMediator");

		cleanWingEffect ();
		if (wingIllusionNewGet.instance != null)
			wingIllusionNewGet.getInstance ().destroy ();
		LoadManager.getInstance ().removeResource (UrlManager.ModelPath ("wingIllusion", "uiatlas"));
		LoadManager.UnloadUnusedAssets ();
		instance = null;
		base.destroy ();
	}

	private void cleanWingEffect(){
		for (int i = 0; i < wingCleanList.Count; i++) {
			LoadManager.getInstance ().removeResource (wingCleanList [i]);
		}
		wingCleanList.Clear ();
	}

	/// <summary>
	/// Refreshes everything from a full illusion message. The shown wing is chosen in this order:
	/// first_id when non-zero, else the equipped id if it is in illusion_wing_id, else the first
	/// unlocked illusion, else the first in the list. A non-zero first_id also opens the
	/// new-illusion popup.
	/// </summary>
	internal void setData(Proto51401904 data){
		this.data = data;
		this.lblWingLvl.text = string.Format (LanUtil.getValue (112104), data.curr_lvl);
		currEquipId = data.id;

		List<object> exp = JsonUtil.getMiniObject (config, "illusionLevel") as List<object>;
		// The level indexes illusionLevel directly, so level 2 reads the third entry; the level
		// must fall inside the configured list.
		long max = Convert.ToInt64 (exp [data.curr_lvl]);
		this.bar.setMax (max);
		this.bar.setValue (data.curr_exp);
		this.bar.setText (data.curr_exp + "/" + max);
		setWingIllusionData ();
		int tempid = data.first_id;
		if(tempid == 0 && wingIllusionId.Contains((long)data.id)){
			tempid = currEquipId = data.id;
		}else if(tempid == 0){
			for (int i = 0; i < data.illusion_list.Count; i++) {
				if(data.illusion_list[i].unlock){
					tempid = data.illusion_list[i].id;
					break;
				}
			}
		}
		if(tempid == 0)
			tempid = data.illusion_list[0].id;
		setWingModel (tempid);
		if(data.first_id != 0)
			wingIllusionNewGet.getInstance().showWindow(data.first_id);
	}

	/// <summary>
	/// Splits illusion_list into pages of four; 9 entries give pages of 4, 4 and 1, so maxPage
	/// becomes 3.
	/// </summary>
	private void setWingIllusionData(){
		List<object> cells = new List<object>();
		List<ProtoAIllusion> cell = new List<ProtoAIllusion>();
		for (int i = 0; i < data.illusion_list.Count; i++) {
			cell.Add(data.illusion_list[i]);
			if((i + 1) % 4 == 0){
				cells.Add(cell);
				cell = new List<ProtoAIllusion>();
			}
		}
		// Keeps a trailing partial page.
		if(cell.Count > 0)
			cells.Add(cell);

		dragList.setListData(cells);
		maxPage = cells.Count;
	}

	/// <summary>
	/// Returns early when the current model's name already equals id, so the same wing is not
	/// reloaded. Position and rotation come from the id's posX to posZ and angleX to angleZ config
	/// keys.
	/// </summary>
	public void setWingModel(int id){
		if(wing != null && wing.name == id.ToString()) return;

		setLabel (id);

		string url;
		string srcId = JsonUtil.getString (config, id.ToString() + ".srcId");
		url = UrlManager.ModelPath (srcId, "roles");
		currShowId = id;

		// setEffect runs once this model has loaded and reads effects for currShowId, which was
		// set above.
		wing = UICreate.createEffect (content, url, 0, 0, 0, setEffect);
		wingList.Add(wing.gameObject);
		wingCleanList.Add (url);

		wing.transform.localPosition = new Vector3 (JsonUtil.getInt (config, id + ".posX"), JsonUtil.getInt (config, id + ".posY"), JsonUtil.getInt (config, id + ".posZ"));
		wing.transform.eulerAngles = new Vector3 (JsonUtil.getInt (config, id + ".angleX"), JsonUtil.getInt (config, id + ".angleY"), JsonUtil.getInt (config, id + ".angleZ"));
	}

	/// <summary>
	/// The button shows text 112109 when id is the equipped illusion and 112105 otherwise.
	/// </summary>
	private void setLabel(int id){
		this.lblWingName.text = JsonUtil.getString (config, id + ".name");
		if (currEquipId == id)
			btnIllusionText.text = LanUtil.getValue (112109); 
		else
			btnIllusionText.text = LanUtil.getValue (112105);
	}

	/// <summary>
	/// Releases every tracked resource, then loads the effects listed under the shown id's
	/// effectAndPoint key.
	/// </summary>
	void setEffect(){
		cleanWingEffect ();
		List<object> effectList = JsonUtil.getMiniObject (config, currShowId + ".effectAndPoint") as List<object>;
		StartCoroutine (loadEffect (effectList));
	}
	
	/// <summary>
	/// Destroys every model in wingList except the last, which is the newest from setWingModel.
	/// </summary>
	private void cleanWing(){
		while(wingList.Count > 1){
			Destroy(wingList[0]);
			wingList.RemoveAt(0);
		}
	}

	/// <summary>
	/// Each entry is a pair: an effect name, loaded as GUI_ plus that name from effects/wingEffect,
	/// and a child transform name to attach it to. Waits a frame before the first effect and after
	/// each one. Stops when the wing or its content is gone or a point is missing, so later effects
	/// are not loaded.
	/// </summary>
	IEnumerator loadEffect(List<object> effectList){
		yield return new WaitForEndOfFrame ();
		cleanWing ();

		for (int i = 0; i < effectList.Count; i ++) {
			List<object> effect = effectList[i] as List<object>;

			string pointName = effect[1].ToString();

			string url = UrlManager.ModelPath ("GUI_" + effect[0], "effects/wingEffect");
			
			if(wing == null || wing.content == null){
				yield break;
			}
			Transform root = wing.content.transform.Find (pointName);
			if(root == null){
				DebugManager.LogError(effect [1] + " effect point is not found");
				yield break;
			}
			UIEffect uiEffect = UICreate.createEffect(root.gameObject, url, 0, 0, 0);
			wingCleanList.Add(url);
			uiEffect.transform.localEulerAngles = Vector3.zero;

			yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// Records the equipped id, and switches the button to the equipped text only when it matches
	/// the shown wing.
	/// </summary>
	internal void setButton(int p){
		currEquipId = p;
		if(currEquipId == currShowId)
			btnIllusionText.text = LanUtil.getValue (112109);
	}

	/// <summary>
	/// Applies one illusion's update: copies last_sec, type and unlock onto the entry with a
	/// matching id, then refreshes the level and exp bar from the message the way setData does,
	/// then the label and pages.
	/// </summary>
	internal void refreshWingIllusionData(Proto80401306 msg){
		for (int i = 0; i < data.illusion_list.Count; i++) {
			if(data.illusion_list[i].id == msg.id){
				ProtoAIllusion ill = data.illusion_list[i];
				ill.last_sec = msg.last_sec;
				ill.type = msg.type;
				ill.unlock = msg.unlock;
				break;
			}
		}
		this.lblWingLvl.text = string.Format (LanUtil.getValue (112104), msg.curr_lvl);
		List<object> exp = JsonUtil.getMiniObject (config, "illusionLevel") as List<object>;
		long max = Convert.ToInt64 (exp [msg.curr_lvl]);
		this.bar.setMax (max);
		this.bar.setValue (msg.curr_exp);
		this.bar.setText (msg.curr_exp + "/" + max);
		setLabel (currShowId);
		setWingIllusionData ();
	}

	/// <summary>
	/// On first use, gives the wing a 200-unit collider centred 50 units up. It then casts a ray up
	/// to 100 units from the UI camera at the mouse position, and counts a hit only when the hit
	/// object's name equals the wing's.
	/// </summary>
	private void RayHit(){
		if (wing == null)
			return;
		if (wing.gameObject.GetComponent<BoxCollider>() == null) {
			wing.gameObject.AddComponent<BoxCollider> ().size = new Vector3 (200, 200, 200);
			wing.gameObject.transform.GetComponent<BoxCollider> ().center = new Vector3 (0, 50, 0);
		}
		RaycastHit hit;
		Ray ray = UICamera.mainCamera.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray, out hit, 100.0f) && hit.collider.gameObject.name == wing.name) {
			isHitMounter = true;
			rotationObj = hit.collider.gameObject;
		} else {
			isHitMounter = false;
		}
	}

	GameObject rotationObj;
	/// <summary>
	/// While a drag that began on the wing continues, each frame turns it a fixed 5 degrees about
	/// its local up axis, by the sign of the horizontal movement. A mouse move left gives +5, and a
	/// touch move left gives -5.
	/// </summary>
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			RayHit();
		}
		if (isHitMounter && Input.GetMouseButton (0)) {
			if(Input.GetAxis("Mouse X") < 0) {
				rotationObj.transform.Rotate(Vector3.up, 5, Space.Self);
			}
			if(Input.GetAxis("Mouse X") > 0) {
				rotationObj.transform.Rotate(Vector3.up, -5, Space.Self);
			}
		}
		if (Input.touchCount > 0) {
			tTouch = Input.GetTouch(0);
			if (tTouch.phase == TouchPhase.Began) { 
				RayHit();
			}
			else if (isHitMounter && tTouch.phase == TouchPhase.Moved) {
				newx = tTouch.deltaPosition.x;
				if (newx < 0) {
					rotationObj.transform.Rotate(Vector3.up, -5, Space.Self);
				}
				else if (newx > 0) {
					rotationObj.transform.Rotate(Vector3.up, 5, Space.Self);
				}
			}
		}
	}

	Touch tTouch;
	float newx;	//声明一个变量记录触摸X平移值

}
