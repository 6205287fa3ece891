/*
 * Popup that lists seven wing illusion properties at a given level, next to their values at the
 * next level, read from the wing_illusion config. getInstance lazily creates one shared window on
 * a new GameObject, and showWindow stores the level before calling show. OnStart builds the rows
 * and fills them from the stored level. destroy cleans the atlas backgrounds created for the rows.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;

public class wingLevelWindow : Window {
	private static wingLevelWindow instance;
	private UILabel lblNext;
	private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
	private List<UILabel> nowPropList = new List<UILabel>();
	private List<UILabel> nextPropList = new List<UILabel>();
	private int level;
	private int maxLevel = 8;
	/// <summary>
	/// Config property names in row order; its seven entries match the seven rows built in initUI,
	/// and setData indexes it by row.
	/// </summary>
	private List<string> propNameList = new List<string> { "blood", "attack", "defence", "crit", "hit", "avoid", "toughness" };

	/// <summary>
	/// setData must follow initUI because it writes into the label lists that initUI fills.
	/// </summary>
	protected override void OnStart ()
	{
		initUI ();
		setData ();
		z = -400;
		updateReaderQ(3410);
	}

	private void initUI(){
		setSize (422, 421);
		setBGStyle ("cellbg1");

		UISprite bg 	= UICreate.createUISprite (content, "defaultBaseboard2", 210, -170, null, null);
		bg.SetDimensions (395, 366);

		UILabel title = UICreate.createLabel (content,LanUtil.getValue (112107), 174, 26, 100, 30, 20);
		title.fontSize = 24;
		title.depth = 2;
		title.effectStyle = UILabel.Effect.Outline;
		title.name = "lblTitle";
		title.applyGradient = true;
		title.gradientTop = Color.white;
		title.gradientBottom = new Color32 (204,150,6,255);

		UISprite wingBg = UICreate.createUISprite(content,"defaultBaseboard6",210,-187,null,null);
		wingBg.SetDimensions (374, 314);
		wingBg.depth = 1;
		// Row i sits at y = -49 - 45i, so row 6 is at -319. Six separators are drawn, one between
		// each pair of rows. Each current-value label starts with text 110714 + i, and setData
		// appends the number to it.
		for (int i = 0; i < 7; i++) {
			UIAtlasSimpleBg progressbg = UICreate.createUIAtlasSimpleBg (content, UrlManager.ModuleAtlasPath ("sworn", "arrow", "uiatlas"), 226, -49 - 45 * i, 1, 1, 0.0f);
			progressbg.depth = 2;
			cleanList.Add(progressbg);
			UILabel lblNowProgress = UICreate.createLabel (content, LanUtil.getValue (110714 + i), i==7?35:67, -49 - 45 * i, 100, 30, 20);
			lblNowProgress.name = "lblNowProp" + i;
			lblNowProgress.effectStyle = UILabel.Effect.None;
			lblNowProgress.depth = 2;
			nowPropList.Add(lblNowProgress);
			UILabel lblNextProgress = UICreate.createLabel (content, "", 284, -49 - 45 * i, 100, 30, 20);
			lblNextProgress.name = "lblNextProp" + i;
			lblNextProgress.effectStyle = UILabel.Effect.None;
			lblNextProgress.depth = 2;
			lblNextProgress.color = Color.green;
			nextPropList.Add(lblNextProgress);
			if(i < 6)
			{
				UISprite line = UICreate.createUISprite(content, "cutoffRule2",209,-68 - 45.6f * i, null,null);
				line.depth = 2;
				line.SetDimensions(350,3);
			}
		}

		UISprite infoBg = UICreate.createUISprite(content,"titleBg2",210,-10,null,null);
		infoBg.SetDimensions (392, 33);
		infoBg.depth = 1;
		UILabel lblNow = UICreate.createLabel (content, LanUtil.getValue (110712), 96, -11, 100, 30, 20);
		lblNow.name = "lblNow";
		lblNow.effectStyle = UILabel.Effect.None;
		lblNow.depth = 2;
		lblNext = UICreate.createLabel (content, LanUtil.getValue (110713), 284, -11, 100, 30, 20);
		lblNext.name = "lblNext";
		lblNext.effectStyle = UILabel.Effect.None;
		lblNext.depth = 2;
		
	}

	/// <summary>
	/// Reads keys such as wing_illusion_prop.attack.3 for level 3 and wing_illusion_prop.attack.4
	/// for the next column. At level 15 or above, the next column repeats the current level's
	/// value.
	/// </summary>
	private void setData(){
		for (int i = 0; i < nowPropList.Count; i++) {
			int v = JsonUtil.getInt(ConfigManager.getInstance().getMiniJson ("wing_illusion")
			                  , "wing_illusion_prop." + propNameList[i] + "." + level);
			nowPropList[i].text += v.ToString();

			int nextLevel = level < 15 ? level + 1 : level;
			int v1 = JsonUtil.getInt(ConfigManager.getInstance().getMiniJson ("wing_illusion")
			                        , "wing_illusion_prop." + propNameList[i] + "." + nextLevel);
			nextPropList[i].text = v1.ToString();
		}
	}
	// Use this for destroy
	public override void destroy(){
		for (int i = 0; i < cleanList.Count; i++) {
			cleanList[i].Clean();
		}
		cleanList.Clear();
		base.destroy ();
	}

	/// <summary>
	/// Stores the level that setData reads.
	/// </summary>
	public void showWindow(int level){
		this.level = level;
		show ();
	}

	/// <summary>
	/// Creates the single instance on a new GameObject on the first call; the static field returns
	/// that same instance on later calls.
	/// </summary>
	public static wingLevelWindow getInstance(){
		if (instance == null) {
			GameObject obj = new GameObject ();
			instance = obj.AddComponent<wingLevelWindow> ();
			obj.name = "wingLevelWindow";
		}
		return instance;
	}
}
