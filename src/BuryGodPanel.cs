/*
 * Builds the difficulty selection screen for dungeon 24110, with four BuryGodCell tiles, a
 * selection frame, an award row, an entry count and a team button. Start preselects the highest
 * tier the player's level reaches. onChange moves the frame and rebuilds the awards whenever a
 * tile is clicked. onTeam checks level and bag space, then passes the selection to FuBenTeamWindow
 * through static fields. onMopup gates a sweep behind VIP level and gold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

	public class BuryGodPanel:MonoBehaviour
	{
		private int index = 0;
		private Button btnTeam;
		private Button btnMopup;
		private UISprite btnPlus;
		private UISprite bg_gift;
		private UILabel lblMoney;
		private UILabel lblScore;

		private UISprite selectBg;
		private GameObject container;
		private GameObject menu;
		private object config;
		private List<BuryGodCell> list;
		private UILabel lblTime;
		
		private void Start ()
		{
			name = "BuryGodPanel";
			config = ConfigManager.getInstance().getMiniJson("fuben");
			config = JsonUtil.getMiniObject(config,"24110");
			UICreate.createUISprite(gameObject,"defaultBaseboard2",0,-10).SetDimensions(940,420);
			bg_gift = UICreate.createUISprite(gameObject,"defaultBaseboard8",0,-134f);
			bg_gift.name = "bg_gift";
			bg_gift.SetDimensions(700,120);
			bg_gift.depth = 1;
			UILabel tips = UICreate.createHyLabel(gameObject,"规则说明",-420,-274,onTips);
			tips.effectStyle = UILabel.Effect.None;
			tips.alignment = NGUIText.Alignment.Left;
			
			lblTime = UICreate.createNormalLabel(gameObject,"",111,-270);
			lblTime.name = "lblTime";
			lblTime.depth = bg_gift.depth + 1;
			lblTime.transform.localPosition = new Vector3(-114,-166);
			lblTime.overflowMethod = UILabel.Overflow.ResizeHeight;
			lblTime.SetDimensions(300,10);
			
			btnTeam = UICreate.createButton(gameObject,"开始组队",-5,-257,125,60);
			btnTeam.FontSize = 22;
			btnTeam.effectStyle(UILabel.Effect.None,Color.white);
			btnTeam.onClick = onTeam;
			
			selectBg = UICreate.createUISprite(gameObject,"cellSelect",-351,53);
			selectBg.depth = 2;
			selectBg.SetDimensions(238,264);
			
			// index ends at the highest tier whose level requirement the player meets, or at 0 if
			// none is met. For example, level 55 against 30, 50, 70 and 90 gives 1.
			for(int i = 0;i < 4;i ++)
			{
				if(PlayerData.getInstance().data.lvl >= JsonUtil.getInt(config,"lvl"+(i+1)))
					index = i;
			}
			list = new List<BuryGodCell>();
			GameObject all = UICreate.createGameObject(gameObject,0,0,0);
			all.name = "BuryGodAll";
			for(int i = 0;i < 4;i ++)
			{
				BuryGodCell cell = UICreate.create<BuryGodCell>(all,-351+i*234,64,0);
				cell.type = i+1;
				cell.name = "burygodcell" + i;
				list.Add(cell);
				UIEventListener.Get(cell.gameObject).onClick = onChange;
				if(i == index)
					onChange(cell.gameObject);
			}
			int k = 0;
			// Places the cells at j*115 for j = -3, -1, 1 and 3, giving x positions -345, -115,
			// 115 and 345.
			for(int j = -3;j <= 3;j += 2)
			{
				list[k].gameObject.transform.localPosition = new Vector3(j*230/2,64);
				k ++;
			}
		}

		private void onChange (GameObject g)
		{
			selectBg.transform.parent = g.transform;
			selectBg.transform.localPosition = Vector3.zero;
			index = g.GetComponent<BuryGodCell>().type - 1;

			// Award keys are zero-based (award.0 to award.3), while cell types run from 1 to 4.
			List<object> awards = JsonUtil.getMiniObject(config,"award."+index) as List<object>;
			// The previous award row is destroyed so icons from the old tier do not stack.
			if(container != null)
				Destroy(container);
			container = UICreate.createGameObject(gameObject,0,-172,0);
			for (int i = 0; i < awards.Count; i++)
			{
				ToolVO vo = new ToolVO();
				vo = MoreUtil.PackVo(JsonUtil.getString(awards[i],"id"));
				vo.bind = JsonUtil.getInt(awards[i],"bind");
				ToolImage tool = UICreate.create<ToolImage>(container,i * 93,0,0);
				tool.Value = vo;
				tool.showItemCount = false;
				tool.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
				tool.setPackImageDepth(1);
				tool.cellType = 12;
			}
			container.transform.localPosition = new Vector3(GetPos(awards.Count,93), -123, 0);
			container.name = "gift_container";
			
			int key = 24110 + index*10;
			Dictionary<string,object> data = config as Dictionary<string,object>;
			// The config entry 24110 + index*10 must hold a ProtoScriptInfo object carrying
			// left_times, and canJoin supplies the maximum.
			Proto.ProtoScriptInfo info = data[key.ToString()] as Proto.ProtoScriptInfo;
			lblTime.text = string.Format("[-][001a2c]今日可以进入次数：{0}/{1}[-]",info.left_times,data["canJoin"].ToString());

		}
		private float GetPos(int number, int space)
		{
			// Centers the row on 0. Four items 93 apart start at -139.5, and three items start at
			// -93.
			if(number % 2 == 0)
				return -(number / 2 -1 + 0.5f) * space;
			else
				return -(number / 2) * space;

		}
		private void onTeam (GameObject g)
		{
			if(PlayerData.getInstance().data.lvl < JsonUtil.getInt(config,"lvl"+(index+1)))
			{
				OperateAlert.getInstance().show(LanUtil.getValue("110512"));
				return;
			}
			// Stops when the free slots, packCounts minus currCounts, reach zero.
			if(PackListUtil.getInstance().packCounts-PackListUtil.getInstance().currCounts==0) //背包满了
            {
                OperateAlert.getInstance().show("请预留1格背包空间后挑战");
                return;
            }
			// The static fields are set before the menuOpen notification so they hold this
			// selection when it is sent.
			FuBenTeamWindow.selectedId = 24110;
			FuBenTeamWindow.grade = index;
			FuBenTeamWindow.myData = config as Dictionary<string,object>;
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenTeam",0,0));
			
			
		}

		private void onMopup (GameObject g)
		{
			// Passes when vipType + 1 - 100 is at least 5, for example with vipType 104.
			if(PlayerData.getInstance().data.vipType + 1 - 100 < 5)
			{
				OperateAlert.getInstance().show("vip等级不足");
				return;
			}
			// Gold and bound gold count together against the threshold of 10. Below it, the alert
			// offers onRecharge.
			if(PlayerData.getInstance().data.moneyData.gold + PlayerData.getInstance().data.moneyData.bind_gold < 10)
			{
				MyAlert.getInstance().showWindow(LanUtil.getValue(101305),onRecharge,LanUtil.getValue(100614));
				return;
			}
			string grade = "";
			if(index == 0)grade = LanUtil.getValue("110543");
			if(index == 1)grade = LanUtil.getValue("110544");
			if(index == 2)grade = LanUtil.getValue("110545");
			if(index == 3)grade = LanUtil.getValue("110546");
			MyAlert.cancelEnable = true;
                    MyAlert.OK_STR = LanUtil.getValue("102391");
                    MyAlert.CANCEL_STR = LanUtil.getValue("102392");
			// Confirming the alert calls mopup for the chosen tier.
			MyAlert.getInstance().showWindow(LanUtil.getValue("102395")+"天琊迷宫" + grade + "？",mopup);
		}
		private void mopup ()
		{
			// The sweep id follows the pattern 24110 + index*10, so tier 2 gives 24130.
			FuBenMopupWindow.selectedId = 24110 + index*10;
			AppFacade.getInstance().SendNotification("sFubenMopup",FuBenMopupWindow.selectedId);
			
		}

		/// <summary>
		/// 充值前往
		/// </summary>
		private void onRecharge ()
		{
			// PayWindow opens only when charging is enabled; otherwise a message is shown.
			if(MainWinUtil.isOpenCharge)
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow",0,0));
			else
				OperateAlert.getInstance().show(LanUtil.getValue(102219));
		}
		
		private void onTips (GameObject g)
		{
			IntroduceWindow.getInstance(LanUtil.getValue("112100")).show();
		}
	}
