/*
 * Shows the rewards of one ladder honor entry in a popup and lets the player claim them.
 * getInstance builds the popup once under the window root with its own UIPanel. The caller then
 * passes the ProtoLadderAward, its index and a draw state to showWindow. Start builds the widgets
 * and one item image per award in a clipped strip. Because createImage reads data.awards,
 * showWindow has to run before Start does.
 */
using UnityEngine;
using System.Collections;
using System;
using Proto;
using System.Collections.Generic;

public class SLAwardPreview : BasePanel {
	
	public static SLAwardPreview instance;
	private UILabel lblTitle;
	private UISprite bg;
	private UISprite titleBg;
	private UISprite fillBg;
	private bool honorEnough;
	private Button btnGetAward;
	private Button btnClose;
	private ProtoLadderAward data;
	private UIPanel uip;
	private List<ToolImage> imageList=new List<ToolImage>();
	public int index;
	/// <summary>
	/// drawState 1 leaves the claim button active; any other value grays it, and 2 also swaps its
	/// caption.
	/// </summary>
	private int drawState;
	// Use this for initialization
	void Start () {
		initUI();
	}
	
	private void initUI() {
		name="SLAwardPreview";
		
		bg=UICreate.createUISprite(gameObject,"cellbg1",0,0);
		bg.depth=-1;
		bg.name="Background";
		bg.pivot=UIWidget.Pivot.Bottom;
		bg.transform.localPosition=new Vector3(0,100);
		bg.SetDimensions(431,258);
		
		lblTitle=UICreate.createLabel(gameObject,"",-54,60,100,30,20);
		lblTitle.name="lblTitle";
		lblTitle.effectStyle=UILabel.Effect.None;
		lblTitle.depth=2;
		
		titleBg=UICreate.createUISprite(gameObject,"titleBg2",0,60);
		titleBg.SetDimensions(300,33);
		titleBg.depth=1;
		
		fillBg=UICreate.createUISprite(gameObject,"defaultBaseboard2",0,0);
		fillBg.SetDimensions(406,169);
	   
		btnGetAward=UICreate.createButton(gameObject,LanUtil.getValue(102501),-7,-116,125,60,24);
		btnGetAward.setSize(105,50);
		btnGetAward.onClick=getAward;
		// A 3840 by 2160 collider on the root, so presses anywhere over that area land on this
		// popup.
		BoxCollider bcd=gameObject.AddComponent<BoxCollider>();
		bcd.size=new Vector3(3840,2160,0);
		
		btnClose=UICreate.createButton(gameObject,"",205,65,125,60,24);
		btnClose.name="closeButton";
		btnClose.setSize(84,128);
		btnClose.isClickSound=false;
		btnClose.styleName="closeButton";
		btnClose.setDepth(2);
		btnClose.onClick=(GameObject go)=>{
			dispose();
		}; 
		
		uip=UICreate.create<UIPanel>(gameObject,-150,-18);

        PopupUtil.getNewDepth();
        uip.depth=PopupUtil.getNewDepth();
		uip.clipping=UIDrawCall.Clipping.SoftClip;
		uip.baseClipRegion=new Vector4(149,-2,402,86);
		
        uip.name="pack";

		UIDraggablePanel drag=uip.gameObject.AddComponent<UIDraggablePanel>();
		// Vector3.right limits dragging to the x axis, and disableDragIfFits turns dragging off
		// when every image fits inside the clip region.
		drag.scale=Vector3.right;
		
		drag.disableDragIfFits=true;

		updateLabel();
		createImage();
	}

	private void createImage() {
		foreach(ToolImage img in imageList) {
			Destroy(img.gameObject);				
		}
		imageList.Clear();
		for(int i=0;i<data.awards.Count;i++) {
			ToolVO vo;
			// Ids whose decimal text starts with "1" go through PackUtil.transToEquipVO; every
			// other id is looked up by its string and given the award's amount and bind flag.
			if(data.awards[i].id.ToString().StartsWith("1")) vo=PackUtil.transToEquipVO(data.awards[i],4);
			else {
				vo=MoreUtil.getVoById(data.awards[i].id.ToString());
				vo.counts=data.awards[i].amount;
				vo.bind=data.awards[i].bind;
			}
			ToolImage toolimage=UICreate.create<ToolImage>(uip.gameObject,0,0);
			toolimage.name="image"+i;
			toolimage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
			// Images sit 100 apart starting at x -5, so the third award (i=2) lands at 195.
			toolimage.setLocation(-5+i*100,-2);
	        toolimage.setPackImageDepth(3);
			toolimage.cellType=12;
			toolimage.Value=vo;
			toolimage.gameObject.AddComponent<UIDragPanelContents>();
			imageList.Add(toolimage);
		}
	}
	
	private void getAward(GameObject go) {
		// Only an entry with status 1 sends the claim, and the request carries just the index set
		// by showWindow.
		if(data.status!=1) return;
		Hashtable ht=new Hashtable();
		AppFacade.getInstance().SendNotification("sSpanLadderDrawAward",index);
	}
	
	public void showWindow(ProtoLadderAward data,int index,int drawState) { // 展示物品
		this.data=data;
		this.index=index;
		this.drawState=drawState;
		updateLabel();
	}
	
	private void updateLabel() {
		if(lblTitle!=null&&data!=null) {
			lblTitle.text=data.honor+LanUtil.getValue(112337);
			if(drawState!=1) btnGetAward.SetBtnGray(true);
			if(drawState==2) btnGetAward.setText(LanUtil.getValue(112352));
		}
	}

	public override void dispose() {
		if(this!=null) Destroy(gameObject);
		foreach(ToolImage img in imageList) {
			Destroy(img.gameObject);				
		}
		imageList.Clear();
		base.dispose();
	}
	
	public static SLAwardPreview getInstance() {
		// instance stays set until the popup's GameObject is destroyed; after that Unity's
		// overloaded == treats it as null and a fresh popup is built.
		if(instance==null) {
			instance=UICreate.create<SLAwardPreview>(DataUtils.getWindowUIGo,0,0);
			instance.name="SLAwardPreview";
			instance.transform.localPosition=new Vector3(46,-2);
			UIPanel panle=instance.gameObject.AddComponent<UIPanel>();
	        panle.depth=PopupUtil.getNewDepth()+5;
		}
		return instance;
	}
}
