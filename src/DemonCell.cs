/*
 * Shows one clickable 225 by 280 difficulty tile for the fuben config section 23000, with a mode
 * name, the required level and a background image, all chosen by type. When the image finishes
 * loading, loadOver grays the tile and turns the name gradient black if the player's level is
 * below the requirement read from this type's lvl entry.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class DemonCell:MonoBehaviour
	{
		private SimpleBg bg;
		private UILabel lblName;
		private UILabel lblLvl;
		public int type;
		private object config;
		/// <summary>
		/// type must be assigned before Start runs. A value outside 1 to 4 gives a white color and
		/// an empty name.
		/// </summary>
		void Start ()
		{
			name = "DemonCell";
			config = ConfigManager.getInstance().getMiniJson("fuben");
			config = JsonUtil.getMiniObject(config,"23000."+ (23000+(type - 1)*10));
			
			this.gameObject.AddComponent<UnityEngine.BoxCollider>().size = new Vector3(225,280,0);
			
			config = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("fuben"),"23000");
			lblName = UICreate.createLabel(gameObject,getTypeName(),-37,105,100,30);
			lblName.name = "lblName";
			lblName.fontSize = 22;
			lblName.applyGradient = true;
			lblName.gradientBottom = getColor();
			lblLvl = UICreate.createNormalLabel(gameObject,transLvl(JsonUtil.getInt(config,"lvl"+type)),0,0,100,30);
			lblLvl.name = "lblLvl";
			lblLvl.pivot = UIWidget.Pivot.Center;
			lblLvl.transform.localPosition = new Vector3(0,-93,0);
			lblLvl.color = getColor();
			bg = UICreate.createSimpleBg(gameObject,UrlManager.GetImagesPath("fubenList/Demon-"+ type +".png"));
			
			bg.loadOverFun = loadOver;
			
		}
		
		private void loadOver (string str)
		{
			if(PlayerData.getInstance().data.lvl < JsonUtil.getInt(config,"lvl"+type))
			{
				bg.setGray(true);
				lblName.gradientBottom = Color.black;
			}
		}
		
		private Color getColor ()
		{
			if(type == 1)
				return new Color32(0x3e,0xcd,0x22,0xff);
			else if(type == 2)
				return new Color32(0x20,0xdc,0xde,0xff);
			else if(type == 3)
				return new Color32(0xec,0x26,0xea,0xff);
			else if(type == 4)
				return new Color32(0xea,0x1a,0x1a,0xff);
			return Color.white;
		}
		
		private string getTypeName ()
		{
			if(type == 1)return "普通模式";
			else if(type == 2)return "困难模式";
			else if(type == 3)return "地狱模式";
			else if(type == 4)return "噩梦模式";
			return "";
		}
		
		private string transLvl (int lvl)
		{
			// Values above 1000 split into thousands and remainder, so 1030 gives 1 and 30.
			// Otherwise 80 shows as 80 followed by the suffix text.
			if(lvl > 1000)
				return String.Format(LanUtil.getValue("100362"),lvl/1000,lvl%1000);
			return (lvl%1000)+LanUtil.getValue("100363");
		}
	}
