/*
 * One difficulty card in the fuben 22000 group. The type field, set before Start, selects the
 * name, colour, level requirement, stamina cost and background image. Start reads the tier's own
 * scene entry to overlay a passed-state image when is_pass is 1. It then replaces config with the
 * group node for the lvl and strength lookups. loadOver runs after the background image loads and
 * greys the card if the player is below the tier's level.
 */
using UnityEngine;
 
using AssemblyCSharp;
 
public class DragonDenCell : MonoBehaviour {
	private SimpleBg bg;
	private UILabel lblName;
	private UILabel lblLvl;
	public int type;
	
	private object config;
	
	// Use this for initialization
	void Start () {
		gameObject.name = "DragonDenCell";
		
		config = ConfigManager.getInstance().getMiniJson("fuben");
		// Scene id per tier: type 1 gives 22000 and type 3 gives 22020.
		config = JsonUtil.getMiniObject(config, "22000."+(22000+(type-1)*10));
		
		gameObject.AddComponent<BoxCollider>().size = new Vector3(225, 280, 0);
		
		if (config is Proto.ProtoScriptInfo && (config as Proto.ProtoScriptInfo).is_pass == 1)
			UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("fubenAtlas", "state2", "uiatlas"), 0, -21, 1, 1).depth = 2;
		
		//名称
		config = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("fuben"), "22000");
		
		lblName = UICreate.createLabel(gameObject, getTypeName(), -37, 104);
		lblName.name = "lblName";
		lblName.fontSize = 22;
		lblName.applyGradient = true;
		lblName.gradientBottom = getColor();
		//等级
		lblLvl = UICreate.createNormalLabel(gameObject, transLvl(JsonUtil.getInt(config, "lvl"+type)), 0, 0);
		lblLvl.name = "lblLvl";
		lblLvl.pivot = UIWidget.Pivot.Center;
		lblLvl.transform.localPosition = new Vector3(0, -84);
		lblLvl.color = getColor();
		//体力
		UICreate.createNormalLabel(gameObject, "进入消耗体力:" + JsonUtil.getString(config, "strength."+(type-1)), -76,-102, 180);
		//图片字体
		bg = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("fubenList/DragonDen-"+ type +".jpg"), 0, 0);
		bg.loadOverFun = loadOver;
	}
	
	private void loadOver(string str){
		if(PlayerData.getInstance().data.lvl < JsonUtil.getInt(config, "lvl"+type)){
			bg.setGray(true);
			lblName.gradientBottom = Color.black;
		}
	}
	
	/// <summary>
	/// Types outside 1 to 4 get white here and an empty name from getTypeName.
	/// </summary>
	private Color getColor(){
		if(type==1)	return new Color32(0x3e,0xcd,0x22,0xff);
		if(type==2)	return new Color32(0x20,0xdc,0xde,0xff);
		if(type==3)	return new Color32(0xec,0x26,0xea,0xff);
		if(type==4)	return new Color32(0xea,0x1a,0x1a,0xff);
		return Color.white;
	}
	
	private string getTypeName(){
		if(type==1)	return "普通模式";
		if(type==2)	return "困难模式";
		if(type==3)	return "地狱模式";
		if(type==4)	return "噩梦模式";
		return "";
	}
	
	/// <summary>
	/// Levels above 1000 are split into lvl / 1000 and lvl % 1000 for the two-part format, so 1050
	/// gives 1 and 50. Exactly 1000 takes the else branch and shows 0 with the suffix.
	/// </summary>
	private string transLvl(int lvl){
		if(lvl > 1000)
			return string.Format(LanUtil.getValue("100362"), lvl/1000, lvl % 1000);
		else
			return (lvl % 1000) + LanUtil.getValue("100363");
	}
}
