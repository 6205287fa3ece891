/*
 * Lets the player bet copper on one of up to three league teams. OnStart builds the UI and then
 * registers a FactionVsBidMediator; the public setters supply the teams, the bet amounts, the bid
 * index and the round info. Clicking a team card or an amount button moves a highlight and records
 * the choice. The bid button checks copper plus bound copper before asking for confirmation, and
 * on confirm bid sends an "sFactionBid" notification.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

public class FactionBidWindow : Window
{
	private Button btnBid;
	private TeamCell cell1;
	private TeamCell cell2;
	private TeamCell cell3;
	private UISprite btn1;
	private UISprite btn2;
	private UISprite btn3;
	private UISprite select_bg;
	private UIAtlasSimpleBg select_bg2;
	private GameObject container;
	private FactionVsBidMediator mediator;

	private PTLeagueItem data1;
	private PTLeagueItem data2;
	private PTLeagueItem data3;

	/// <summary>
	/// Round info from setBidInfo; bid reads its turn and id, so it must be set before the player
	/// confirms.
	/// </summary>
	private Proto50401704 data;
	/// <summary>
	/// Id of the chosen team; it defaults to the first team passed to setData.
	/// </summary>
	private long selectTeam = 0;
	/// <summary>
	/// Bet amount, parsed from the name of the selected amount button.
	/// </summary>
	private int copper = 0;
	/// <summary>
	/// Zero-based index from setBidIndex; bid sends it plus one.
	/// </summary>
	private int bidIndex;

	protected override void OnStart()
	{
		initUI();
		// The mediator is created after initUI, so the cards and buttons already exist when it is
		// registered.
		mediator = new FactionVsBidMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);
	}

	private void initUI()
	{
		setSize(644, 431);
		bgSprite.depth = -1;
		setBGStyle("defaultBaseboard7");
		UICreate.createUISprite(content, "defaultBaseboard2", 321, -147, null, null, 0).SetDimensions(619, 254);
		UICreate.createUISprite(content, "defaultBaseboard6", 321, -147, null, null, 0).SetDimensions(598, 232);
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("factionVS", "title_bg", "uiatlas"), 322, 11, 1, 1, 0f).SetDimensions(416, 33);
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("factionVS", "guess", "uiatlas"), 321, 13, 1, 1, 0f).depth = 2;
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("factionVS", "PK", "uiatlas"), 321, -106, 1, 1, 0f).depth = 1;
		UICreate.createLabel(content, "下注金额:", 50, -293, 150, 30, 24);
		container = UICreate.createGameObject(content, 0, 0, 0);
		// The cards get their own panel, three depths above the window, so they draw over the
		// background sprites.
		UIPanel panel = container.AddComponent<UIPanel>();
		panel.depth = getParentDepth() + 3;
		cell1 = UICreate.create<TeamCell>(container, 147, -84, 0);
		cell2 = UICreate.create<TeamCell>(container, 497, -84, 0);
		cell3 = UICreate.create<TeamCell>(container, 324, -215, 0);
		// All three cards share onClick, which tells them apart by the game object name that
		// TeamCell.setData sets to the team id.
		UIEventListener.Get(cell1.gameObject).onClick = onClick;
		UIEventListener.Get(cell2.gameObject).onClick = onClick;
		UIEventListener.Get(cell3.gameObject).onClick = onClick;
		// select_bg starts over the first card at (147, -84), and select_bg2 starts over the first
		// amount button at (212, -300).
		select_bg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("factionVS", "select_bg", "uiatlas"), 147, -84, 1, 1, 0f);
		select_bg.depth = 1;
		select_bg.SetDimensions(232, 88);
		select_bg2 = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("factionVS", "select_bg", "uiatlas"), 212f, -300f, 1, 1, 0f);
		select_bg2.depth = 1;
		select_bg2.SetDimensions(106, 64);
		// The highlight is flattened to 0.58 of its height to fit the amount buttons.
		select_bg2.SetLocScale(1f, 0.58f, 1f);
		// The three amount buttons share onSelect; setBidList later names them after the amounts
		// so onSelect can parse the name.
		btn1 = UICreate.createUISprite(content, "chatInput", 212, -300, onSelect, null, 0);
		btn1.SetDimensions(100, 34);
		UICreate.createNormalLabel(btn1.gameObject, "", -31, 9, 100, 30, 21);
		btn2 = UICreate.createUISprite(content, "chatInput", 323, -300, onSelect, null, 0);
		btn2.SetDimensions(100, 34);
		UICreate.createNormalLabel(btn2.gameObject, "", -31, 9, 100, 30, 21);
		btn3 = UICreate.createUISprite(content, "chatInput", 432, -300, onSelect, null, 0);
		btn3.SetDimensions(100, 34);
		UICreate.createNormalLabel(btn3.gameObject, "", -31, 9, 100, 30, 21);
		btnBid = UICreate.createButton(content, "下 注", 323, -348, 100, 48, 24);
		btnBid.onClick = onBid;
	}

	public void setData(PTLeagueItem data)
	{
		// Teams fill the three slots in arrival order, and a fourth call overwrites the third
		// slot. Only the first team becomes the default selection.
		if (data1 == null)
		{
			data1 = data;
			selectTeam = data.id;
			cell1.setData(data);
		}
		else if (data2 == null)
		{
			data2 = data;
			cell2.setData(data);
		}
		else
		{
			data3 = data;
			cell3.setData(data);
		}
	}

	public void setBidList(List<int> list)
	{
		// Needs at least three amounts. Each button's name and caption become the amount text, so
		// 1000 gives the name "1000", and the first amount is then selected by default.
		btn1.name = list[0].ToString();
		btn1.transform.GetChild(0).GetComponent<UILabel>().text = btn1.name;
		btn2.name = list[1].ToString();
		btn2.transform.GetChild(0).GetComponent<UILabel>().text = btn2.name;
		btn3.name = list[2].ToString();
		btn3.transform.GetChild(0).GetComponent<UILabel>().text = btn3.name;
		onSelect(btn1.gameObject);
	}

	private void onClick(GameObject g)
	{
		select_bg.transform.localPosition = g.transform.localPosition;
		// The card's name is the team id set in TeamCell.setData.
		selectTeam = long.Parse(g.name);
	}

	private void onSelect(GameObject g)
	{
		select_bg2.transform.localPosition = g.transform.localPosition;
		copper = int.Parse(g.name);
	}

	private void onBid(GameObject g)
	{
		// The bet goes ahead when copper plus bound copper covers it; for example, 300 + 800
		// covers a bet of 1000.
		if (PlayerData.getInstance().data.moneyData.copper + PlayerData.getInstance().data.moneyData.bind_coppper < copper)
			OperateAlert.getInstance().show("铜钱不足");
		else
		{
			// The name shown is the first team's unless the selected id matches the second or
			// third team.
			string team = data1.name;
			if (selectTeam == data2.id) team = data2.name;
			if (selectTeam == data3.id) team = data3.name;
			// The bracketed codes colour the alert text, and bid runs only if the player confirms.
			MyAlert.getInstance().showWindow(string.Format("[1a251b]是否下注[00be00]{0}[-]战队[00be00]{1}[-]铜钱?[-]", team, copper), bid);
		}
	}

	private void bid()
	{
		System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
		hashtable["turn"] = data.turn;
		hashtable["areaId"] = data.id;
		hashtable["factionId"] = selectTeam;
		hashtable["num"] = copper;
		hashtable["bidIndex"] = bidIndex + 1;
		AppFacade.getInstance().SendNotification("sFactionBid", hashtable);
	}

	public void setBidIndex(int index)
	{
		bidIndex = index;
	}

	public void setBidInfo(Proto50401704 data)
	{
		this.data = data;
	}

	public override void destroy()
	{
		base.destroy();
		AppFacade.getInstance().RemoveMediator("FactionVsBidMediator");
	}

	private class TeamCell : MonoBehaviour
	{
		private UILabel lblName;
		private UILabel lblBattle;
		private UILabel lblServerName;

		private PTLeagueItem data;

		/// <summary>
		/// The card starts hidden and becomes visible only once setData gives it a nonzero id. The
		/// 220 by 78 box collider lets it receive clicks.
		/// </summary>
		private void Start()
		{
			gameObject.SetActive(false);
			gameObject.AddComponent<BoxCollider>().size = new UnityEngine.Vector3(220, 78, 1);
			UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("factionVS", "name_bg", "uiatlas"), 0f, 0f, 1, 1, 0f).SetDimensions(221, 76);
			lblName = UICreate.createNormalLabel(gameObject, "", -102, 29, 200, 30, 20);
			lblBattle = UICreate.createNormalLabel(gameObject, "", -102, 7, 200, 30, 20);
			lblServerName = UICreate.createNormalLabel(gameObject, "", -102, -15, 200, 30, 20);
		}

		public void setData(PTLeagueItem data)
		{
			this.data = data;
			// An id of 0 keeps the card hidden, so an empty slot shows nothing.
			gameObject.SetActive(data.id != 0);
			gameObject.name = data.id.ToString();
			lblName.text = "仙盟名称:" + data.name;
			lblBattle.text = "总战力:" + data.force;
			lblServerName.text = "服务器:" + data.prev;
		}
	}
}
