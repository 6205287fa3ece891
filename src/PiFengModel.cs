/*
 * Shows one cloak form, numbered 1 to 7 by showId, as a 3D model with arrows to browse forms and a
 * button to wear the shown one. loadModel picks the form and starts an asynchronous load.
 * onLoadComplete swaps in the model, places it from config, updates the name sprite and arrows,
 * then loads an effect that InitEffectComplete attaches under the model's bone. Start must run
 * before any load completes, since the callbacks use the widgets it creates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using AssemblyCSharp;

public class PiFengModel : MonoBehaviour {

	public GameObject pifeng;
	public int showId = 1;
	public int wearId = 0;

	private CustomInlayButton btnLeft;
	private CustomInlayButton btnRight;
	private Button btnWear;
	private UIAtlasSimpleBg name;
	private UIAtlasSimpleBg lblStatus;
	private string xt_name;
	private GameObject pifengEff;
	private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();

	void Start(){
		btnLeft = UICreate.createCustomInlayButton(gameObject,"leftArrow","leftArrow","leftArrow","",200,-249,OnArrowClick,"commonEquip",true);
		btnLeft.setDepth(2);
		btnRight = UICreate.createCustomInlayButton(gameObject,"rightArrow","rightArrow","rightArrow","",600,-249,OnArrowClick,"commonEquip",true);
		btnRight.setDepth(2);

		btnWear = UICreate.createButton(gameObject,showId.Equals(wearId) ? LanUtil.getValue("108405") : LanUtil.getValue("108404"),410,-469,125,60,24);
		btnWear.setSize(125,60);
		btnWear.setDepth(1);
		btnWear.onClick = wear;

		name = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("pifeng","yzpf","uiatlas"), 93, -187, 1,1,0);
		name.depth = 2;
		cleanList.Add(name);
	}
	/// <summary>
	/// Needs PiFengWindow.currAct to be set. A nonzero argument sets both the shown and the worn
	/// form. Otherwise the worn form is shown, and with none worn the form follows the level.
	/// </summary>
	public void loadModel(int _showId = 0){
		if(PlayerData.getInstance().data.clothId != 0) wearId = PiFengWindow.currAct.id;
		if(_showId != 0) wearId = showId = _showId;
		else if(wearId != 0) showId = wearId;
		else showId = PiFengWindow.currAct.lvl / 10 + (PiFengWindow.currAct.lvl == PiFengPanel.MAX_LVL ? 0 : 1);
		string key = JsonUtil.getString(PiFengUtil.getConfig(),showId + ".srcId");
		LoadManager.getInstance().LoadSceneUnity3d((UrlManager.ModelPath(key,"roles")), onLoadComplete,key);
	}

	private void onLoadComplete(LoadParam param){
		// The previous model is destroyed before the new one is created, so only the most recently
		// completed load stays a child of this object.
		if(pifeng != null){
			Destroy(pifeng);
		}
		pifeng = Instantiate(param.assetbundle.Load(param.customParam.ToString(),typeof(GameObject))) as GameObject;
		pifeng.transform.parent = transform;
		pifeng.name = param.customParam.ToString();
		pifeng.transform.localScale = 2f * Vector3.one;
		List<object> list = JsonUtil.getMiniObject(PiFengUtil.getConfig(),showId + ".position") as List<object>;
		// The first two config entries are whole numbers boxed as long, so they are unboxed to
		// long before the float cast. The z value is fixed at -200.
		pifeng.transform.localPosition = new Vector3((float)(long)list[0],(float)(long)list[1],-200f);
		EffectUitl.resetShader(pifeng.transform);
		name.spriteName = JsonUtil.getString(PiFengUtil.getConfig(), showId + ".name");
		setArrowEnable();
		// The effect asset name is built from the form number, so showId 3 gives
		// GUI_piFeng03_EF_B.
		string srcId = "GUI_piFeng0" + showId + "_EF_B";
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(srcId,"effects/pifengEffect"),InitEffectComplete,srcId);
		name.Url = UrlManager.ModuleAtlasPath("pifeng",JsonUtil.getString(PiFengUtil.getConfig(), showId + ".name"),"uiatlas");
	}

	private void InitEffectComplete(LoadParam param){
		string path = "pifeng/Bone001";
		// Returns early if an effect of that name is already under the bone, so a repeated
		// completion does not attach a second copy.
		if(pifeng.transform.FindChild(path + "/" + param.customParam.ToString()) != null)
			return ;
		pifengEff = Instantiate(param.assetbundle.Load(param.customParam.ToString(), typeof(GameObject))) as GameObject;
		pifengEff.transform.parent = pifeng.transform.FindChild(path);
		pifengEff.name = param.customParam.ToString();
		pifengEff.transform.localScale = Vector3.one;
		pifengEff.transform.localEulerAngles = Vector3.zero;
		pifengEff.transform.localPosition = Vector3.zero;
		EffectUitl.resetShader(pifengEff.transform);
	}

	private void wear(GameObject go){
		Hashtable ht = new Hashtable();
		// Sends shape 0 when the shown form is already the worn one, otherwise the shown form's
		// number.
		ht.Add("shape",showId == wearId ? 0 : showId);
		AppFacade.getInstance().SendNotification("sWearPiFeng",ht);
	}

	void OnArrowClick(GameObject go)
	{
		if(go != null)
		{
			switch(go.name)
			{
			case "rightArrow":
				// Stays within 1 to 7, the same range setArrowEnable uses. The arrows themselves
				// are refreshed only when the load completes.
				if(showId < 7) showId++;
				break;
			case "leftArrow":
				if(showId > 1) showId--;
				break;
			}
			string srcId = JsonUtil.getString(PiFengUtil.getConfig(),showId + ".srcId");
			LoadManager.getInstance().LoadSceneUnity3d((UrlManager.ModelPath(srcId,"roles")), onLoadComplete,srcId);
			setText();
		}
	}

	void OnDestroy(){
		foreach (var i in cleanList) {
			i.Clean();
		}
		cleanList.Clear();
	}

	void setArrowEnable(){
		btnRight.setEnable(showId < 7);
		btnLeft.setEnable(showId > 1);
	}

	internal void setText(){
		// The wear button is enabled for forms up to lvl/10 + 1: at level 15 that is 2, so forms 1
		// and 2 enable it.
		bool enable = showId <= PiFengWindow.currAct.lvl/10 + 1;
		switch(showId){
		case 1:
			xt_name = "xt1";
			break;
		case 2:
			xt_name = "xt2";
			break;
		case 3:
			xt_name = "xt3";
			break;
		case 4:
			xt_name = "xt4";
			break;
		case 5:
			xt_name = "xt5";
			break;
		case 6:
			xt_name = "xt6";
			break;
		case 7:
			xt_name = "xt7";
			break;
		default:
			break;
		}
		if(lblStatus != null){
			Destroy(lblStatus);
		}
		lblStatus = UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("pifeng",xt_name,"uiatlas"), 410, -81, 1, 1, 0); 
		lblStatus.depth = 1;
		btnWear.enable = enable;
		btnWear.setText(showId.Equals(wearId) ? LanUtil.getValue("108405") : LanUtil.getValue("108404"));
	}

	internal void showModel(){
		if(pifeng != null) pifeng.gameObject.SetActive(true);
	}

	internal void hideModel(){
		if(pifeng != null) pifeng.gameObject.SetActive(false);
	}

}
