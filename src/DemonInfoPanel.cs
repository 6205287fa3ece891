/*
 * Shows live progress for a wave dungeon: remaining time, current wave, eggs killed, the hatch
 * condition and the boss tier that can hatch next. Server messages can arrive before the atlas has
 * loaded. setData, updateMonster and updateBo each cache their message and return early while the
 * labels do not exist yet, and initUI replays the cached ones once the UI is built. setData
 * registers onFresh with TimeManager. onFresh then counts leftCount down, redraws the timer and
 * pushes the remaining fraction to FubenStarPanel. The static instance is set in the constructor
 * and cleared in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;
 
public class DemonInfoPanel : MonoBehaviour {
	public static DemonInfoPanel instance;
	private UILabel lblName;
	private UILabel lblLeftTime;
	private UILabel lblWave;//当前波数
	private UILabel lblKillNum;//杀死boss数量
	private UILabel lblNextBoss;//可孵化boss
	private UILabel lblNextBossName;
	private UILabel lblDetail;
	private UISprite bg;
	private UISprite bg1;
	private UISprite bg2;
	private UISprite bg3;
	private UISprite btnDesc;
	private UILabel lblKill;
	private UIAtlas atlas;
	private UISprite spriteBoss;
	private UISprite taskbg;
	private UISprite titleBg;
	private int leftCount = 0;
	private int total=1;
	
	private Proto50400903 data903;
	private Proto80400902 data902;
	private Proto80400904 data904;
	public bool isLastWave = false;
	public bool isLastOne = false;

	/// <summary>
	/// Runs when the component is created, before Start. It also takes the current scene out of
	/// HookControl's noAutoCollecting collection.
	/// </summary>
	public DemonInfoPanel(){
		instance = this;
		HookControl.Instance.noAutoCollecting.Remove(MapConfig.currSceneId);
	}


	void Start(){
		// The atlas loads asynchronously and initUI is the callback, so every label and sprite
		// stays null until it fires.
		LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas", "", "uiatlas").Replace("?", ""), initUI);
	}
	
	private void initBg(){
		this.gameObject.name = "DemonInfoPanel";
		bg = UICreate.createUISprite(gameObject,"fuben_titile_bg",-4,23,null,atlas);
		bg.SetDimensions(216f, 325f, 1f);
		bg.depth = -1;
		bg1 = UICreate.createUISprite(gameObject,"seporate",0,-8,null,atlas);
		bg1.enabled = false;
		spriteBoss = UICreate.createUISprite(gameObject,"508000009",-69,-84,null,atlas);
		spriteBoss.SetDimensions(60,60);
		spriteBoss.gameObject.SetActive(false);
		titleBg = UICreate.createUISprite(gameObject,"titleBg2",-1,158);
		titleBg.SetDimensions(216f, 31f, 1f);
		titleBg.type = UISprite.Type.Sliced;
	}

	private void initUI(LoadParam param){
		atlas = param.uiatlas;
		initBg();
		
		lblName = UICreate.createLabel(gameObject,"",0,0,100,30,20);
		lblName.pivot = UIWidget.Pivot.Center;
		lblName.transform.localPosition =  new Vector3(0,158,0);
		lblName.text =	JsonUtil.getString(ConfigManager.getInstance().getMiniJson("scene"), PlayerData.getInstance().data.sceneId + ".name");
		lblName.name = "lblName";

		lblLeftTime = UICreate.createLabel(gameObject,"",-96,74,100,30,20);
		lblLeftTime.name = "lblLeftTime";
		lblLeftTime.color = Color.red;
		
		lblWave = UICreate.createLabel(gameObject,"",-96,45,100,30,20);
		lblWave.color = new Color(255/255F,253/255F,74/255F);
		lblWave.name = "lblWave";
		lblWave.color = Color.green;
		
		lblKillNum = UICreate.createLabel(gameObject,"",-96,17,100,30,20);
		lblKillNum.color = new Color(255/255F,253/255F,74/255F);
		lblKillNum.name = "lblKillNum";
		lblKillNum.color = Color.green;

		lblNextBoss = UICreate.createLabel(gameObject,"",-81,-36,100,30,20);
		lblNextBoss.color = new Color(255/255F,253/255F,74/255F);
		lblNextBoss.name = "lblNextBoss";
		lblNextBoss.fontSize = 17;

		lblNextBoss.color = Color.green;
		
		lblNextBossName = UICreate.createLabel(gameObject,"",-32,-65,100,30,20);
		lblNextBossName.color = new Color(53/255F,230/255F,1);
		lblNextBossName.name = "lblNextBossName";
		lblNextBossName.fontSize = 17;

		lblDetail = UICreate.createLabel(gameObject,"",-32,-96,100,30,20);
		lblDetail.color = new Color(53/255F,230/255F,1);
		lblDetail.name = "lblDetail";
		lblDetail.overflowMethod = UILabel.Overflow.ResizeHeight;
		lblDetail.SetDimensions(130,100);
		lblDetail.fontSize = 17;
		// Replays cached messages in the order 903, 902, 904. Where they overlap (kill count,
		// hatch condition, boss sprite and name), the later 902 data overwrites the 903 data.
		if (data903 != null) setData(data903);
		if (data902 != null) updateMonster(data902);
		if (data904 != null) updateBo(data904);
	}

	public void setData(Proto50400903 data){
		data903 = data;
		// lblDetail is the last widget initUI creates, so a null here means the UI is not built
		// yet and only the cache is kept.
		if (lblDetail == null) return;
		lblDetail.text = string.Format("卵化条件:累计击杀{0}只以上虫卵", data.hatch_cond);
		leftCount = data.left_sec;
		total = data.total_sec;
		lblWave.text = string.Format("当前波数:{0}/{1}", data.current_wave, data.total_wave);
		lblKillNum.text = String.Format("累计击杀虫卵:{0}",data.killed_monster);
		
		lblNextBoss.text = "下阶段可孵化Boss";
		spriteBoss.spriteName = string.Format("{0}",GetBossSprite(data.hatch_sort));
		spriteBoss.gameObject.SetActive(true);
		lblNextBossName.text = GetBossName(data.hatch_sort);
		if(lblLeftTime != null){
				// Splits seconds into minutes and seconds for the localized format; for example,
				// 125 gives 2 and 5.
				lblLeftTime.text = string.Format(LanUtil.getValue("105302"), leftCount/60, leftCount%60);
		}

		// Removing before adding means a repeated setData call leaves one onFresh registration,
		// not an extra one. Delegates for the same method and target compare equal.
		AssemblyCSharp.TimeManager.remove(new TimeVo.TimeFunc(onFresh));
		AssemblyCSharp.TimeManager.add(new TimeVo.TimeFunc(onFresh));
	}


	public void updateMonster(Proto80400902 data){
		data902 = data;
		// spriteBoss is created in initBg, so a null means the atlas callback has not run yet.
		if(null == spriteBoss) return;
		spriteBoss.spriteName = string.Format("{0}",GetBossSprite(data.hatch_sort));
		spriteBoss.gameObject.SetActive(true);
		lblKillNum.text = String.Format("累计击杀虫卵:{0}",data.killed_monster);
		lblDetail.text = string.Format("卵化条件:累计击杀{0}只以上虫卵", data.hatch_cond);
		lblNextBossName.text =  GetBossName(data.hatch_sort);
		// isLastOne only becomes true if updateBo has already reported the final wave. A 902
		// message with one monster left that comes earlier is ignored.
		if(isLastWave && data.left_monster == 1)	isLastOne=true;
	}

	public void updateBo(Proto80400904 data){
		data904 = data;
		if(lblWave == null) return;
		lblWave.text = String.Format("当前波数:{0}/{1}",data.current_wave, data.total_wave);
		// Nothing in this class resets isLastWave once it is set.
		if(data.current_wave==data.total_wave)	isLastWave=true;
	}

	/// <summary>
	/// Tier by id: 508000085 to 508000088 is the first tier, anything else up to 508000092 is the
	/// second tier, and higher ids are the third. So 508000090 and any id below 508000085 both get
	/// the second-tier name.
	/// </summary>
	private string GetBossName(int id){
		if(id>=508000085&&id<=508000088)
			return "初级魔兽";
		return  id<=508000092?"中级魔兽":"高级魔兽";
	}

	
	/// <summary>
	/// Uses the same id ranges as GetBossName, mapping each tier to one of the three sprite names.
	/// </summary>
	private int GetBossSprite(int id){
		if(id>=508000085&&id<=508000088)
			return 508000009;
		return id<=508000092?508000010:508000011;
	}
	
	/// <summary>
	/// While FubenCountDownPanel2 exists the whole tick is skipped, so the timer does not advance
	/// during that countdown.
	/// </summary>
	private void onFresh(){
		if(FubenCountDownPanel2.instance != null)	return;
		// If bg1 has lost its atlas texture, it borrows FubenStarPanel's atlas.
		if(null != bg1 && (bg1.atlas == null || bg1.atlas.texture == null)){
			if(null != FubenStarPanel.instance && FubenStarPanel.instance.atlas != null){
				bg.atlas=bg1.atlas=FubenStarPanel.instance.atlas;
				this.transform.localScale=Vector3.one;
			}
		}
		// Each call takes one from leftCount; the display treats the value as seconds.
		leftCount --;
		if(lblLeftTime != null){
			// Pads single-digit seconds: 65 shows 1 and "05", while 75 falls to the else branch
			// and shows 1 and 15.
			if(leftCount%60 < 10)	lblLeftTime.text = string.Format(LanUtil.getValue("105302"), leftCount/60, "0"+leftCount%60);
			else	lblLeftTime.text = string.Format(LanUtil.getValue("105302"), leftCount/60, leftCount%60);
		}
		// The tick that reaches zero still draws the timer and sends the zero ratio before the
		// callback is gone.
		if(leftCount <= 0){
			AssemblyCSharp.TimeManager.remove(new TimeVo.TimeFunc(onFresh));
		}
		// The fraction of time left, for example 30 of 120 gives 0.25. total starts at 1 so the
		// division is defined before setData supplies total_sec.
		if(null != FubenStarPanel.instance)
			FubenStarPanel.instance.setValue((float)leftCount/(float)total);
	}

	void OnDestroy(){
		instance = null;
		// The atlas texture is unloaded and destroyed only when no fubenOver module is registered.
		// The resource entry is removed in either case.
		if(null != atlas && null == ModuleConfig.getInstance().getModule("fubenOver", false)){
			Resources.UnloadAsset(atlas.texture);
			Destroy(atlas.texture);
		}
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("fubenAtlas", "uiatlas"));
	}
}
