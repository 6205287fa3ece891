/*
 * Draws one tier tile. Start reads the "24000" config entry and labels the tile with a type-based
 * name, colour and level requirement. It then loads the background image, and once loading
 * finishes loadOver grays the tile if the player's level is below lvlN.
 */
using UnityEngine;
using AssemblyCSharp;

public class FiveElementsCell : MonoBehaviour{
	private SimpleBg bg;
	private UILabel lblName;
	private UILabel lblLvl;
	/// <summary>
	/// Set by the creating panel right after creation; Unity runs Start later, so the value is in
	/// place when the tile is built. Types 1 to 4 have names and colours; any other type gets an
	/// empty name and white.
	/// </summary>
	public int type;
	private object config;
	void Start(){
		gameObject.name = "FiveElementsCell";
		config = ConfigManager.getInstance().getMiniJson("fuben");
		config= JsonUtil.getMiniObject(config,"24000."+(24000+(type-1)*10));
		gameObject.AddComponent<BoxCollider> ().size = new Vector3 (225,280,0);
		config = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("fuben"),"24000");
		lblName=UICreate.createLabel(gameObject,getTypeName(),-37,104,100,30,20);
		lblName.name="lblName";
		lblName.fontSize=22;
		lblName.applyGradient=true;
		lblName.gradientBottom=getColor();

		lblLvl=UICreate.createNormalLabel(gameObject,PlayerInfoUtil.ChangeLvl(JsonUtil.getInt(config,"lvl"+type)),0,0,100,30,20,1);
		lblLvl.name="lblLvl";
		lblLvl.pivot=UIWidget.Pivot.Center;
		lblLvl.transform.localPosition = new Vector3(0,-93);
		lblLvl.color=getColor();

		bg = UICreate.createSimpleBg(gameObject,UrlManager.GetImagesPath("fubenList/FiveElement-"+type+".png"));
		bg.loadOverFun=loadOver;

	}

	private void loadOver(string str){
		if(PlayerData.getInstance().data.lvl < JsonUtil.getInt(config,"lvl"+type)){
			bg.setGray(true);
			lblName.gradientBottom=Color.black;
		}
	}


	private Color getColor(){
		if(type==1) return new Color32(62,205,34,255);
		if(type==2) return new Color32(32,220,222,255);
		if(type==3) return new Color32(236,38,234,255);
		if(type==4) return new Color32(234,26,26,255);
		return Color.white;
	}

	private string getTypeName(){
		if(type==1) return LanUtil.getValue(102375);
		if(type==2) return LanUtil.getValue(102376);
		if(type==3) return LanUtil.getValue(102377);
		if(type==4) return LanUtil.getValue(110528);
		return "";
	}
}
