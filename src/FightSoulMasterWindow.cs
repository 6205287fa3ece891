/*
 * A singleton popup that describes the master level for a given type. showWindow stores the type
 * and shows the window. OnStart builds the UI, and setUI fills the title and effect text from
 * LanUtil and FightSoulUtil.config according to that type. Clicking the parent object closes it.
 */
using UnityEngine;
using AssemblyCSharp;

public class FightSoulMasterWindow : Window
{
	// UI
	public static FightSoulMasterWindow instance;

	private UISprite bgSprite;
	private UISprite bgImage;
	private UILabel desLabel;
	private UILabel itemNameText;
	private UILabel lblDisable;
	private FightSoulMaster masterImage;

	private int type;

	/// <summary>
	/// The parent panel gets a new popup depth, and the content panel sits 3 above it, so the
	/// window draws over earlier popups.
	/// </summary>
	protected override void OnStart()
	{
		setBGStyle("defaultBaseboard7");

		initUI();
		z = -700;

		updateReaderQ(3420);
		
		closeBtn.gameObject.SetActive(false);
		getParent().GetComponent<UIPanel>().depth = PopupUtil.getNewDepth();
		content.name = "itemDetail";
		UIPanel panel = content.AddComponent<UIPanel>();
		panel.depth = getParentDepth() + 3;
		if (gameObject.transform.parent != null) {
			UIEventListener listener = UIEventListener.Get(gameObject.transform.parent.gameObject);
			// The handler clears itself before destroying, so one click closes the window once.
			listener.onClick = delegate(GameObject go) {
				listener.onClick = null;
				this.destroy();
			};
		}
	}
	
	private void initUI()
	{
		setSize(342, 301);
		// The master icon is created without calling setEffect, so it gets no effect.
		this.masterImage = UICreate.create<FightSoulMaster>(content, 65, -7, 0);
		masterImage.name = "masterImage";
		//背景1

		this.bgSprite = UICreate.createUISprite(this.content, "defaultBaseboard2", 170, -103, null, null, 0);
		this.bgSprite.name = "bgSprite";
		this.bgSprite.depth = 0;
		this.bgSprite.SetDimensions(310, 274);
		
		this.itemNameText = UICreate.createLabel(this.content, "[ffd000]圣纹等级·一阶[-]", 102, 6, 100, 30, 20);
		this.itemNameText.name = "itemNameText";
		this.itemNameText.depth = 1;

		lblDisable = UICreate.createLabel(content, "[ff0000]未激活[-]", 102, -23, 100, 30, 20);
		lblDisable.name = "lblDisable";
		lblDisable.depth = 1;
		lblDisable.gameObject.SetActive (false);

		// This text only fills the label until setUI runs at the end of initUI and replaces it.
		this.desLabel = UICreate.createLabel(this.content, "[ff8000]进阶效果:[-]\n[00ff00]当前所有圣纹+5%[-]\n[ff8000]下一级效果:[-]\n[00ff00]当前所有圣纹+10%[-]\n[ff0000]所有圣纹等级等于10级时激活[-]", 40, -68, 100, 30, 20);
		this.desLabel.pivot = UIWidget.Pivot.TopLeft;
		this.desLabel.overflowMethod= UILabel.Overflow.ResizeHeight;
		this.desLabel.SetDimensions(275, 20);
		this.desLabel.name = "desLabel";
		this.desLabel.depth = 1;
		this.desLabel.spacingY = 10;
		desLabel.transform.localPosition=new Vector3(40, -65);

		this.bgImage = UICreate.createUISprite(this.content, "defaultBaseboard6", 170, -137, null, null, 0);
		this.bgImage.name = "bgImage";
		this.bgImage.depth = 1;
		this.bgImage.SetDimensions(290, 182);
		
		setUI();
	}
	 
	public void showWindow(int type) {
		this.type = type;
		show ();
	}
	
	/// <summary>
	/// Reads type, so showWindow must set it before the UI is built.
	/// </summary>
	private void setUI()
	{
		// Type 0 uses the same name key as type 1; for example, type 0 gives 108431 and type 3
		// gives 108433.
		int cid = 108430 + (type == 0 ? 1 : type);
		itemNameText.text = string.Format ("[ffd000]圣纹精通·{0}阶[-]", LanUtil.getValue (cid));
		lblDisable.gameObject.SetActive (type == 0);
		// The current effect reads the config row at type - 1, or row 0 when type is 0. The ".2"
		// column is a rate shown multiplied by 100, so a stored 0.05 prints as 5.
		float v = JsonUtil.getFloat (FightSoulUtil.config, "upgrade_add_rate." + (type == 0 ? type : type - 1) + ".2");
		string str = string.Format ("[ff8000]精通效果:[-]\n[00ff00]当前所有圣纹+{0}%[-]", v * 100);
		// The next-level line appears only for types 1 to 4, and it reads the row at type.
		if (type > 0 && type < 5) {
			v = JsonUtil.getFloat (FightSoulUtil.config, "upgrade_add_rate." + type + ".2");
			str += string.Format ("\n[ff8000]下一级效果:[-]\n[00ff00]当前所有圣纹+{0}%[-]", v * 100);
		}
		// The activation requirement reads column ".0" of row type, and it is omitted for type 5
		// and above.
		if (type < 5)
			str += string.Format ("\n[ff0000]所有圣纹等阶等于{0}级时激活[-]", JsonUtil.getInt (FightSoulUtil.config, "upgrade_add_rate." + type + ".0"));
		desLabel.text = str;
	}

	/// <summary>
	/// Lazily creates the window on a new GameObject and reuses it while the static instance is
	/// set.
	/// </summary>
	public static FightSoulMasterWindow getInstance()
	{
		if(FightSoulMasterWindow.instance == null)
		{
			GameObject obj = new GameObject();
			FightSoulMasterWindow.instance = obj.AddComponent<FightSoulMasterWindow>();
			obj.name = "FightSoulMasterWindow";
		}
		return FightSoulMasterWindow.instance;
	}
}
