/*
 * Shows one row of a faction round list built from a string-keyed dictionary. A row with a
 * "promot_turns" key is a stage header: the result texts are blanked, the round reads as the
 * champion match for 2 or as a "top N" label otherwise, and the state label shows fight_result.
 * Other rows show the game number from "turns" and opposite win and loss texts from leftResult.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class FactionRoundListCell : DragListCell
	{
		private UILabel lblRound;
		private UILabel lblResult1;
		private UILabel lblResult2;
		private UILabel lblState;

		protected override void createChildren()
		{
			base.createChildren();
			UISprite line = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("factionVS", "line", "uiatlas"), 0, -23, 1, 1);
			line.alpha = 0.5f;
			line.SetDimensions(615, 2);
			lblRound = UICreate.createNormalLabel(gameObject, "", -284, 8, 100, 30, 20);
			lblResult1 = UICreate.createNormalLabel(gameObject, "", -167, 8, 100, 30, 20);
			lblState = UICreate.createNormalLabel(gameObject, "比赛中...", -36, 8, 100, 30, 20);
			lblState.gameObject.SetActive(false);
			lblResult2 = UICreate.createNormalLabel(gameObject, "", 185, 8, 100, 30, 20);
		}

		private void onInfo(UnityEngine.GameObject g)
		{

		}

		protected override void setData(object obj)
		{
			Dictionary<string, object> data = obj as Dictionary<string, object>;
			if (data.ContainsKey("promot_turns"))
			{
				// Header rows clear the result texts but leave the result labels active; the state
				// label is hidden until this point from createChildren onward.
				lblState.gameObject.SetActive(true);
				lblResult1.text = lblResult2.text = "";
				// For example, promot_turns 4 gives "4强" through string.Format, while 2 gives the
				// champion label instead.
				if (Convert.ToInt32(data["promot_turns"]) == 2) lblRound.text = "冠军赛";
				else lblRound.text = string.Format("{0}强", data["promot_turns"]);
				// fight_result values outside 0 to 3 keep the state text from the row's previous
				// use.
				int state = Convert.ToInt32(data["fight_result"]);
				if (state == 0) lblState.text = "未开始";
				if (state == 1) lblState.text = "进行中";
				if (state == 2) lblState.text = "比赛结束";
				if (state == 3) lblState.text = "等待比赛结果";
				return;
			}
			lblRound.text = string.Format("第{0}局", data["turns"]);
			// These calls undo a header or in-progress state left behind on a recycled row.
			lblResult1.gameObject.SetActive(true);
			lblResult2.gameObject.SetActive(true);
			lblState.gameObject.SetActive(false);
			lblResult1.text = Convert.ToBoolean(data["leftResult"]) ? "胜" : "负";
			lblResult2.text = Convert.ToBoolean(data["leftResult"]) ? "负" : "胜";
			// The colour follows the text, green for a win and red for a loss, so the two sides
			// always show opposite colours.
			lblResult1.color = lblResult1.text == "胜" ? UnityEngine.Color.green : UnityEngine.Color.red;
			lblResult2.color = lblResult2.text == "胜" ? UnityEngine.Color.green : UnityEngine.Color.red;
			// A result of 0 hides both win/loss labels and shows "in progress" instead. Labels
			// hidden here are shown again above when the row is reused for another game.
			if (Convert.ToInt64(data["result"]) == 0)
			{
				lblResult1.gameObject.SetActive(false);
				lblResult2.gameObject.SetActive(false);
				lblState.gameObject.SetActive(true);
				lblState.text = "进行中";
			}
		}
	}
}
