/*
 * Draggable list cell for one instrument card. createChildren builds the base frame, a collider,
 * the name image, the quality, property and inactive labels, and the smelt and seal buttons with
 * their tip badges. setData fills all of these from a Hashtable with keys info, active,
 * showSmeltTip, showSealTip and index. The instrument effect is created on the first setData, and
 * later calls replace its url only when the type changes. A button click on an active card stores
 * the cell's index in InstrumentUtil.SelectIndex before opening the smelt or seal module, so that
 * window reads the selection from there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Proto;

public class InstrumentCell : DragListCell
{
	public ProtoMagicAppliancesInfo info;
	
	private UIEffect instrument;//装备主体
	
	private UISprite itemBg;//装备底框
	
	private UIAtlasSimpleBg name;
	
	private UIAtlasSimpleBg smeltTip;
	
	private UIAtlasSimpleBg sealTip;
	
	private BoxCollider boxCollider;
	
	private UILabel lblProperty;
	
	private UILabel lblQuality;
	
	private UILabel lblInactive;
	
	private Button btnSmelt;
	
	private Button btnSeal;
	
	private bool active;
	
	private bool showSmeltTip;//显示"可锻造"提示框
	
	private bool showSealTip;//显示"可镶嵌"提示框
	
	private int index;
	
	private int type;
	
	
	public override void clean ()
	{
		base.clean();
	}
	
	protected override void createChildren()
	{
		//装备底
		itemBg = UICreate.createUISprite (this.gameObject, "defaultBaseboard11", 0, 0, null, null);
		itemBg.SetDimensions (303, 448);
		
		// The collider covers the card (300x475, centred) so that clicks and drags land anywhere
		// on it.
		boxCollider = NGUITools.AddWidgetCollider(this.gameObject);
		boxCollider.center = Vector3.zero;
		boxCollider.size = new Vector3(300, 475);
		
		// Get attaches an event listener, and UIDragPanelContents lets a drag on the card scroll
		// the parent panel.
		UIEventListener.Get (gameObject);
		gameObject.AddComponent<UIDragPanelContents>();
		
		// The name image starts with a fixed sprite; setData replaces its url for the actual type.
		name = UICreate.createUIAtlasSimpleBg (this.gameObject, UrlManager.ModuleAtlasPath(ModuleName.instrument,"xlh_name","uiatlas"), 0, 170+12, 1, 1);
		name.depth = itemBg.depth+1;
		
		//装备品质
		lblQuality = UICreate.createLabel (gameObject, LanUtil.getValue(112000), 85, 170+6, 100, 30, 20);
		lblQuality.fontSize = 18;
		lblQuality.effectStyle = UILabel.Effect.None;
		// Labels sit at depth +5, above the tip badges at +3.
		lblQuality.depth = itemBg.depth+5;
		
		//装备属性
		lblProperty = UICreate.createLabel (gameObject, "", 0, 0, 100, 30, 20);
		lblProperty.effectStyle = UILabel.Effect.None;
		lblProperty.depth = itemBg.depth+5;
		// With a bottom-left pivot, extra lines of property text grow upward from (-90, -150).
		lblProperty.pivot = UIWidget.Pivot.BottomLeft;
		lblProperty.color = new Color32 (30, 255, 0, 255);
		lblProperty.transform.localPosition = new Vector3 (-90,-120-30,-150);
		
		lblInactive = UICreate.createLabel (gameObject, "", 0, -130, 150, 30, 20);
		lblInactive.pivot = UIWidget.Pivot.Bottom;
		lblInactive.color = new Color32 (250, 59, 21, 255);
		lblInactive.effectColor = new Color32 (98, 52, 16, 255);
		lblInactive.effectStyle = UILabel.Effect.Outline;
		lblInactive.depth = itemBg.depth+5;
		lblInactive.transform.localPosition = new Vector3 (0, -130,150);
		
		//锻造按钮
		btnSmelt = UICreate.createButton (gameObject, LanUtil.getValue(112006), -70, -172, 125, 60, 24);
		btnSmelt.effectStyle (UILabel.Effect.None, Color.white);
		btnSmelt.setDepth (2);
		btnSmelt.onClick = onSmeltClick;
		
		//镶嵌按钮
		btnSeal = UICreate.createButton (gameObject, LanUtil.getValue(112007), 70, -172, 125, 60, 24);
		btnSeal.effectStyle (UILabel.Effect.None, Color.white);
		btnSeal.setDepth (2);
		btnSeal.onClick = onSealClick;
		
		//可锻造提示
		smeltTip = UICreate.createUIAtlasSimpleBg (btnSmelt.gameObject, UrlManager.ModuleAtlasPath(ModuleName.instrument,"tip","uiatlas"), 58, 24, 1, 1);
		smeltTip.depth = itemBg.depth+3;
		
		//可镶嵌提示
		sealTip = UICreate.createUIAtlasSimpleBg (btnSeal.gameObject, UrlManager.ModuleAtlasPath(ModuleName.instrument,"tip","uiatlas"), 58, 24, 1, 1);
		sealTip.depth = itemBg.depth+3;
	}
	
	protected override void setData (object obj)
	{
		Hashtable table = obj as Hashtable;
		info = table ["info"] as ProtoMagicAppliancesInfo;
		
		// Config is looked up by "<type>.name"; for example, type 3 reads "3.name", and the sprite
		// url becomes that value plus "_name".
		string aName = JsonUtil.getString (InstrumentUtil.getConfig(), info.type + ".name");
		name.Url = UrlManager.ModuleAtlasPath(ModuleName.instrument,aName+"_name","uiatlas");
		name.MakePixelPerfect();
		
		string id = JsonUtil.getString (InstrumentUtil.getConfig(), info.type + ".srcId");
		// Reused cells keep their effect, which is only reloaded when the incoming type differs
		// from the previous one.
		if (instrument == null)
		{
			instrument = UICreate.createEffect(gameObject, UrlManager.ModelPath (id, "effects/instrument"), 0, 0, 0);
		}
		else if(type != info.type)
		{
			instrument.url = UrlManager.ModelPath (id, "effects/instrument");
		}
		
		// Stored after the comparison so that the next setData compares against this type.
		type = info.type;
		
		// Types 2 and 5 shift 20 left; type 2 is also placed at z -200 instead of -50.
		if(info.type==2)
			instrument.transform.localPosition = new Vector3 (-20, 0, -200);
		else if(info.type==5)
			instrument.transform.localPosition = new Vector3 (-20, 0, -50);
		else
			instrument.transform.localPosition = new Vector3 (0, 0, -50);
		lblProperty.text = getPropertyStr (info.additionals);
		// The stored quality is passed plus one, so quality 0 is shown as level 1.
		lblQuality.text = InstrumentUtil.getQualityStr (info.quality + 1, 0);

		active = Convert.ToBoolean (table ["active"]);
		lblInactive.gameObject.SetActive (!active);
		// A result of -1 shows one fixed message. A positive lv formats the type name from key
		// "11203"+type (type 4 reads "112034") together with the level. A result of 0 leaves the
		// previous text in place.
		int lv = InstrumentUtil.getSmeltingActivate (type);
		if (lv == -1) 
		{
			lblInactive.text = LanUtil.getValue(112005);
		}
		else if (lv > 0)
		{
			lblInactive.text = string.Format (LanUtil.getValue(112023), LanUtil.getValue("11203" + type), lv);
		}
		showSmeltTip = Convert.ToBoolean (table ["showSmeltTip"]);
		showSealTip = Convert.ToBoolean (table ["showSealTip"]);
		smeltTip.gameObject.SetActive (showSmeltTip);
		sealTip.gameObject.SetActive (showSealTip);
		
		index = Convert.ToInt32 (table ["index"]);
		
		// Buttons are disabled on inactive cards, and the click handlers also check active.
		btnSmelt.enable = active;
		btnSeal.enable = active;
	}
	
	//返回文字的额外加成属性 
	private string getPropertyStr (List<int> additionals)
	{
		//攻击/ 防御
		//属性
		string addStr = "";
		string color = "";
		// Each nonzero entry appends one fragment: a positive entry uses template 112013, and a
		// negative one uses 112014 with its absolute value, so -15 prints 15. Zeros are skipped,
		// and an empty list gives "". The type text always comes from info.type.
		for (int i = 0; i < additionals.Count; i ++)
		{
			int property = additionals[i];
			if (property > 0)
			{
				addStr += string.Format(LanUtil.getValue(112013), InstrumentUtil.getTypeStr(info.type), property);
			}
			else if (property < 0)
			{
				addStr += string.Format(LanUtil.getValue(112014), InstrumentUtil.getTypeStr(info.type), Mathf.Abs(property));
			}
		}
		return addStr;
	}
	
	private void onSmeltClick (GameObject obj)
	{
		//点击锻造UI
		if (active)
		{
			// The index is set before the notification so that the opened window can read it.
			InstrumentUtil.SelectIndex = index;
			AppFacade.getInstance().SendNotification(CommandName.MENU_OPEN,  new ModuleParam(ModuleName.InstrumentSmelt));
		}
	}
	
	private void onSealClick (GameObject obj)
	{
		//点击镶嵌UI
		if (active)
		{
			InstrumentUtil.SelectIndex = index;
			AppFacade.getInstance().SendNotification(CommandName.MENU_OPEN,  new ModuleParam(ModuleName.InstrumentSeal));
		}
	}
	
	public override void showEffect(bool Show)
	{
		// The effect exists only after the first setData, hence the null check.
		if(instrument!=null)
			instrument.gameObject.SetActive(Show);
	}
}
