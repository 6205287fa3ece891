/*
 * Shows the outcome of a faction match from FactionVSData.combatResultData, with the winning
 * faction moved to the first card and marked with a win flag. A tip line congratulates or consoles
 * the player based on whether their faction won and on the turn. The OK button counts down from 10
 * seconds and then closes the window. destroy releases the factionVS atlas before the base
 * teardown.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

public class FactionRaceResultWindow : Window
{
	/// <summary>
	/// Seconds left on the auto-close countdown.
	/// </summary>
	private int left = 10;
	private Cell cell1;
	private Cell cell2;
	private Cell cell3;
	private Button btnOK;
	private UILabel lblTips;

	protected override void OnStart()
	{
		initUI();
	}

	private void initUI()
	{
		setSize(644, 431);
		bgSprite.depth = -1;
		setBGStyle("defaultBaseboard7");
		UICreate.createUISprite(content, "defaultBaseboard2", 321, -160, null, null, 0).SetDimensions(619, 292);
		UICreate.createUISprite(content, "defaultBaseboard6", 321, -147, null, null, 0).SetDimensions(598, 249);
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("factionVS", "title_bg", "uiatlas"), 322, 14, 1, 1, 0f).SetDimensions(416, 33);
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("factionVS", "result_2", "uiatlas"), 321, 17, 1, 1, 0f).depth = 2;
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("factionVS", "PK", "uiatlas"), 321, -95, 1, 1, 0f).depth = 1;
		GameObject container = UICreate.createGameObject(content, 0, 0, 0);
		UIPanel panel = container.AddComponent<UIPanel>();
		panel.depth = getParentDepth() + 3;
		Proto80400324 combatData = FactionVSData.combatResultData;
		// Swapping the winner into index 0 puts the winning faction on cell1, the card marked as
		// winner, when it arrives in slot 1 or 2.
		if (combatData.league_list.Count > 1 && combatData.league_list[1].id == combatData.win) change(combatData.league_list, 0, 1);
		if (combatData.league_list.Count > 2 && combatData.league_list[2].id == combatData.win) change(combatData.league_list, 0, 2);

		// Only cell1 is marked as the winner, so the other cards show the lose flag. isWin is set
		// before Start runs, which lets the flag pick the right image.
		cell1 = UICreate.create<Cell>(container, 147, -84, 0);
		cell1.isWin = true;
		cell1.setData(combatData.league_list[0]);
		// The second and third cards are made only when the list has those entries.
		if (combatData.league_list.Count > 1) UICreate.create<Cell>(container, 497, -84, 0).setData(combatData.league_list[1]);
		if (combatData.league_list.Count > 2) UICreate.create<Cell>(container, 324, -215, 0).setData(combatData.league_list[2]);

		lblTips = UICreate.createNormalLabel(content, "", 0, 0, 500, 30, 24);
		lblTips.pivot = UIWidget.Pivot.Center;
		lblTips.transform.localPosition = new UnityEngine.Vector3(333, -290, 0);
		lblTips.color = UnityEngine.Color.green;
		// For a winner, turn 1 reads top 9, turn 2 top 3, turn 3 the final and turn 4 the
		// championship.
		if (combatData.self == combatData.win)
		{
			if (combatData.turn == 1) lblTips.text = string.Format("恭喜您,您的仙盟成功进入 {0} 强", 9);
			if (combatData.turn == 2) lblTips.text = string.Format("恭喜您,您的仙盟成功进入 {0} 强", 3);
			if (combatData.turn == 3) lblTips.text = "恭喜您,您的仙盟成功进入决赛";
			if (combatData.turn == 4) lblTips.text = "恭喜您,您的仙盟获得冠军";
		}
		else
		{
			// A loser before turn 4 is told it was eliminated, in red. At turn 4 the tip gives
			// place 2 if the player's faction is at index 1 after the swap, otherwise place 3.
			if (combatData.turn < 4)
			{
				lblTips.text = "很遗憾,您的仙盟已被淘汰";
				lblTips.color = UnityEngine.Color.red;
			}
			else
			{
				if (combatData.league_list[1].id == combatData.self) lblTips.text = string.Format("恭喜您,您的仙盟获得第{0}/3名", 2);
				else lblTips.text = string.Format("恭喜您,您的仙盟获得第{0}/3名", 3);
			}
		}
		btnOK = UICreate.createButton(content, "确 定", 326, -342, 110, 55, 24);
		btnOK.setDepth(1);
		btnOK.onClick = onClose;
		// countDown runs once a second, starting after one second.
		InvokeRepeating("countDown", 1f, 1f);
	}

	private void change(List<PTLeagueItem> list, int a, int b)
	{
		PTLeagueItem temp = list[a];
		list[a] = list[b];
		list[b] = temp;
	}

	private void countDown()
	{
		// While a loading screen is showing, the countdown pauses without decrementing.
		if (LoadingScreen.isShow) return;
		btnOK.setText(string.Format("确 定{0}s", left));
		// The button counts down from 10s to 0s; the tick that shows 0s also closes the window, 11
		// ticks after the first.
		if (left <= 0) destroy();
		left--;
	}

	public override void destroy()
	{
		LoadManager.getInstance().RemoveResourceNow(UrlManager.ModelPath("factionVS", "uiatlas"));
		base.destroy();
	}

	private class Cell : MonoBehaviour
	{
		public bool isWin = false;
		private UILabel lblName;
		private UILabel lblBattle;
		private UILabel lblNum;
		private UILabel lblLeftBlood;
		private UIAtlasSimpleBg flag;
		private PTLeagueItem data;

		private void Start()
		{
			// The labels are built here from data, so setData must be called right after creation,
			// before the first frame.
			gameObject.AddComponent<BoxCollider>().size = new UnityEngine.Vector3(220, 78, 1);
			UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("factionVS", "name_bg", "uiatlas"), 0f, 0f, 1, 1, 0f).SetDimensions(221, 98);
			flag = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("factionVS", isWin ? "win" : "lose", "uiatlas"), 75f, -15f, 1, 1, 0f);
			flag.depth = 1;
			lblName = UICreate.createNormalLabel(gameObject, "仙盟名称:" + data.name, -102, 41, 200, 30, 20);
			lblBattle = UICreate.createNormalLabel(gameObject, "总战力:" + data.force, -102, 17, 200, 30, 20);
			lblNum = UICreate.createNormalLabel(gameObject, "资源数量:" + data.resource, -102, -5, 200, 30, 20);
			lblLeftBlood = UICreate.createNormalLabel(gameObject, "神兽剩余血量:" + data.left + "%", -102, -27, 200, 30, 20);
		}

		public void setData(PTLeagueItem data)
		{
			this.data = data;
		}
	}
}
