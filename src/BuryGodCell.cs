/*
 * Shows one clickable difficulty tile with a colored mode name, the required level and a
 * background image, all chosen by type. Start reads the level requirement from the fuben config
 * section 24110. When the image finishes loading, loadOver grays the tile and darkens the name if
 * the player's level is below that requirement.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class BuryGodCell:MonoBehaviour
	{
		private SimpleBg bg;
		private UILabel lblName;
		private UILabel lblLvl;
		public int type;
		private object config;
		/// <summary>
		/// Start runs after BuryGodPanel has assigned type, which picks the level key, colors, name
		/// and image path.
		/// </summary>
		void Start ()
		{
			
			config = ConfigManager.getInstance().getMiniJson("fuben");
			config = JsonUtil.getMiniObject(config,"24110."+ (24110+(type - 1)*10));
			
			// The collider lets the tile receive clicks, and BuryGodPanel attaches its onClick
			// handler to this object.
			this.gameObject.AddComponent<UnityEngine.BoxCollider>().size = new Vector3(225,280,0);
			
			config = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("fuben"),"24110");
			lblName = UICreate.createLabel(gameObject,getTypeName(),-37,104,100,30);
			lblName.fontSize = 22;
			lblName.applyGradient = true;
			lblName.gradientBottom = getColor();
			lblLvl = UICreate.createNormalLabel(gameObject,transLvl(JsonUtil.getInt(config,"lvl"+type)),0,0,100,30);
			lblLvl.pivot = UIWidget.Pivot.Center;
			lblLvl.transform.localPosition = new Vector3(0,-93,0);
			lblLvl.color = getColor();
			bg = UICreate.createSimpleBg(gameObject,UrlManager.GetImagesPath("fubenList/BuryGod-"+ type +".png"));
			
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
			// Example: 2050 is formatted as 2 and 50, while 60 gives 60 followed by the suffix
			// text.
			if(lvl > 1000)
				return String.Format(LanUtil.getValue("100362"),lvl/1000,lvl%1000);
			return (lvl%1000)+LanUtil.getValue("100363");
		}
	}
