/*
 * Drives the in-dungeon tracker with a countdown, five boss rows and one scene effect per wave.
 * Start registers the static instance and loads the fuben atlas asynchronously. setData and
 * updateBo can arrive before initUI runs, so their messages are kept in data903 and data904 and
 * replayed once the labels exist. setData applies a full snapshot by replaying updateBo for each
 * wave, while updateBo applies one wave change. onFresh, registered with TimeManager, counts
 * leftCount down and feeds the star panel's progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

	public class BuryGodInfoPanel:MonoBehaviour
	{
		public static BuryGodInfoPanel instance;
		
		private UILabel lblName;
		private UILabel lblLeftTime;
		private UISprite bg;
		private UISprite bg1;
		private UISprite bg2;
		private UISprite bg3;
		
		private UISprite btnDesc;
		
		private UIAtlas atlas;
		
		/// <summary>
		/// Starts at 1 so onFresh does not divide by zero before setData supplies total_sec.
		/// </summary>
		private int total = 1;
		private UISprite taskbg;
		private UISprite titleBg;
		private int leftCount;
		public bool isLastWave = false;
		public bool isLastOne = false;
		
		private List<BossItem> bossList;
		/// <summary>
		/// Move targets for go, indexed by current_wave - 2.
		/// </summary>
		private List<Vector2> hookPoint = new List<Vector2>{
			new Vector2(3600,4285),
            new Vector2(1048,4815),
            new Vector2(953,2980),
            new Vector2(2037,1450)
		};
		
		private Proto.Proto50400903 data903;
		private Proto.Proto80400902 data902;
		private Proto.Proto80400904 data904;
		/// <summary>
		/// Highest wave already applied. The value -1 means none, so the next setData replays every
		/// wave.
		/// </summary>
		private int lastBo = -1;

		void Start ()
		{
			instance = this;
			HookControl.Instance.noAutoCollecting.Remove(MapConfig.currSceneId);
			LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas","","uiatlas").Replace("?", ""),initUI,null,null);
		}

		private void initBg ()
		{
			gameObject.name = "BuryGodInfoPanel";
			bg = UICreate.createUISprite(gameObject,"fuben_titile_bg",-4,23,null,atlas);
			bg.SetDimensions(216,325,1);
			bg.depth = -1;
			bg1 = UICreate.createUISprite(gameObject,"seporate",0,-8,null,atlas);
			
			bg1.enabled = false;

			titleBg = UICreate.createUISprite(gameObject,"titleBg2",-1,158);
			titleBg.SetDimensions(216,31,1);
			titleBg.type = UISprite.Type.Sliced;
		}

		private void initUI (LoadParam param)
		{
			atlas = param.uiatlas;
			
			initBg();
			
			lblName = UICreate.createLabel(gameObject,"");
			lblName.pivot = UIWidget.Pivot.Center;
			lblName.transform.localPosition = new Vector3(0,158,0);
			lblName.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("scene"),PlayerData.getInstance().data.sceneId+".name");
			
			lblName.name = "lblName";
			lblLeftTime = UICreate.createLabel(gameObject,"",-70,78);
			lblLeftTime.name = "lblLeftTime";
			lblLeftTime.color = Color.red;
			// setData is replayed first so bossList exists before updateBo marks kills.
			if(data903 != null)setData(data903);
			if(data904 != null)updateBo(data904);
		}

		public void setData (Proto.Proto50400903 data)
		{
			data903 = data;
			// Only a wave beyond lastBo triggers the replay, so wave 3 calls updateBo with waves
			// 1, 2 and 3 and spawns each wave's effect. These built messages leave finish_wave at
			// 0, so updateBo does not touch bossList before it is created below.
			if(data.current_wave > lastBo && data.current_wave > 0)
			{
				FuBenUtil.getInstance().changeMpt(PlayerData.getInstance().data.sceneId,data.current_wave);
				for(int i=1;i <= data.current_wave;i++)
				{
					// lastBo is raised before each call, so updateBo skips its own changeMpt and
					// only the single call above runs.
					lastBo = i;
					Proto.Proto80400904 d = new Proto.Proto80400904();
					d.current_wave = i;
					updateBo(d);
				}
				// The bosses before the current wave are done, so the next one is current_wave-1.
				data904.finish_wave = data.current_wave - 1;
			}

			if(bossList == null)
			{
				bossList = new List<BossItem>();
				// Always builds five rows, so data.boss_name must hold at least five names.
				for(int i=0;i<5;i++)
				{
					BossItem item = new BossItem(gameObject,i,data.boss_name[i]);
					bossList.Add(item);
				}
			}
			// Rows before the current wave show as killed; for example, wave 3 marks rows 0 and 1.
			for(int i=0;i<(data.current_wave-1);i++)
			{
				bossList[i].killBoss();
			}
			leftCount = data.left_sec;
			total = data.total_sec;
			if(lblLeftTime != null)
			{
				lblLeftTime.text = String.Format(LanUtil.getValue("105302"),leftCount/60,leftCount%60);
			}
			// Removing first keeps onFresh registered only once when setData runs again.
			TimeManager.remove(onFresh);
			TimeManager.add(onFresh);
		}

		public void updateMonster (Proto.Proto80400902 data)
		{
			data902 = data;
			
			if(isLastWave)
			{
				if(data.left_monster == 1 )
				{
					isLastOne = true;
				}
			}
		}

		public void updateBo (Proto.Proto80400904 data)
		{
			data904 = data;
			
			// finish_wave is 1-based, so finishing wave 2 marks row 1.
			if(data.finish_wave > 0)
				bossList[data.finish_wave - 1].killBoss();
			if(data.current_wave == data.total_wave)
				isLastWave = true;
			if(data.current_wave > lastBo)
			{
				lastBo = data.current_wave;
				FuBenUtil.getInstance().changeMpt(PlayerData.getInstance().data.sceneId,data.current_wave);
			}
			List<object> effects = MapUtil.getEffects(PlayerData.getInstance().data.sceneId) as List<object>;
			index = data.current_wave - 2;
			// Waves past the configured effect list only remove the previous wave's effect, whose
			// id is 100 + current_wave - 2.
			if(data.current_wave > effects.Count)
			{
				ThingUtil.removeThing(100 + data.current_wave - 2);
				return;
			}
			// Wave n uses effect n-1 under role id 99 + n; for example, wave 3 shows effect 2 as
			// id 102.
			Dictionary<string, object> dic = effects[data.current_wave - 1] as Dictionary<string,object>;
			ScData vo = new ScData();
			vo.roleId = data.current_wave - 1 + 100;
			
			vo.kind = AnKind.EFFECT;
			vo.category = "sceneEffect";
			vo.srcCid = dic["src"].ToString();
			vo.px = int.Parse(dic["px"].ToString());
			vo.py = int.Parse(dic["py"].ToString());
			vo.scale = new Vector3(1,1,float.Parse(dic["scale"].ToString()));
			string[] rotation = dic["rotation"].ToString().Split(new char[]{','});
			vo.rotation = new Vector3(int.Parse(rotation[0]),int.Parse(rotation[1]),int.Parse(rotation[2]));
			
			ThingUtil.addEffect(vo);
			// The previous wave's effect, id 100 + lastBo - 2, is removed now and again after two
			// seconds.
			removeEffect();
			Invoke("removeEffect",2);
		}
		
		private void removeEffect ()
		{
			ThingPlayer player = ThingUtil.getThingById(100 + lastBo - 2);
			if(player != null)
				ThingUtil.removeThing(player.data.roleId);
		}
		
		private int index = 0;
		private void go ()
		{
			
			// index is set by updateBo. The guard ignores wave 1 (index -1) and any wave past the
			// four hook points.
			if(index < hookPoint.Count && index >= 0)
			GlobalVar.player.moveToObject(hookPoint[index],RolePlayer.SCENE);
		}

		public void stopTimer ()
		{
			TimeManager.remove(onFresh);
			
			// Resetting lastBo makes the next setData replay every wave from 1.
			lastBo = -1;
		}

		public void startTimer ()
		{
			if(leftCount > 0)
				TimeManager.add(onFresh);
		}
		

		private void onFresh ()
		{
			// While FubenCountDownPanel2 exists, the countdown pauses.
			if(FubenCountDownPanel2.instance != null)return;
			
			if(bg1 != null)
			{
				if(bg1.atlas == null || bg1.atlas.texture == null)
				{
					if(FubenStarPanel.instance != null && FubenStarPanel.instance.atlas != null)
					{
						// When bg1 has lost its atlas texture, bg and bg1 borrow the star panel's atlas.
						bg.atlas = bg1.atlas = FubenStarPanel.instance.atlas;
						
						transform.localScale = Vector3.one;
					}
				}
			}
			leftCount --;
			if(lblLeftTime != null)
			{
				// Seconds under 10 get a leading zero, so 65 shows as 1 and "05".
				if(leftCount%60 <10)
					lblLeftTime.text = String.Format(LanUtil.getValue("105302"),leftCount/60,"0"+leftCount%60);
				else
					lblLeftTime.text = String.Format(LanUtil.getValue("105302"),leftCount/60,leftCount%60);
			}
			// Unregisters at zero. startTimer re-adds onFresh only while time remains.
			if(leftCount <= 0)
				TimeManager.remove(onFresh);
			// The remaining fraction goes to the star panel; for example, 90 of 600 gives 0.15.
			if(FubenStarPanel.instance != null)FubenStarPanel.instance.setValue(leftCount/(float)total);
		}
		
		private void OnDestroy ()
		{
			instance = null;
			// The atlas texture is freed only when getModule finds no fubenOver module.
			if(atlas != null && ModuleConfig.getInstance().getModule("fubenOver",false) == null)
			{
				Resources.UnloadAsset(atlas.texture);
				Destroy(atlas.texture);
			}
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("fubenAtlas","uiatlas"));
		}

		public class BossItem
		{
			private int index;
			private UILabel lblattack;
			private UILabel lblName;
			private UILabel lblKill;
			
			private UnityEngine.Vector2[] bossPoints;
			public BossItem (GameObject p ,int index,string name)
			{
				bossPoints = new UnityEngine.Vector2[]{
            		new Vector2(2045,4620),
            		new Vector2(1095,5285),
            		new Vector2(2008,2845),
            		new Vector2(3660,2727),
            		new Vector2(2470,1475)
				};
				this.index = index;
				GameObject container = UICreate.createGameObject(p,-98,49 - 33*index,0);
				lblattack = UICreate.createLabel(container,"击杀");
				
				lblattack.color = UnityEngine.Color.green;
				
				lblKill = UICreate.createLabel(container,"0/1",160);
				
				lblKill.color = UnityEngine.Color.green;
				UILabel lbl = UICreate.createLabel(container,string.Format("[ff00ff][u]{0}[/u]",name),50);
				BoxCollider box = lbl.gameObject.AddComponent<BoxCollider>();
				box.size = new Vector3(118,31);
				box.center = new Vector3(50,0,0);
				UIEventListener lis = lbl.gameObject.AddComponent<UIEventListener>();
				lis.onClick = delegate(GameObject obj) {
					BuryGodInfoPanel info = BuryGodInfoPanel.instance;
					// The clickable row is the current target: data904.finish_wave, or
					// current_wave - 1 from the snapshot. After wave 2 is finished, clicking row 2
					// moves the player to bossPoints[2].
					int current = info.data904 == null ? info.data903.current_wave - 1 : info.data904.finish_wave;
					if(current == index)
						GlobalVar.player.moveToObject(bossPoints[index],RolePlayer.SCENE);
				};
			}
			
			public void killBoss ()
			{
				lblKill.text = "1/1";
			}
		}
	}
