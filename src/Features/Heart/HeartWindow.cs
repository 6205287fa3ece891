using System.Collections.Generic;
using UnityEngine;
using Proto;

/// <summary>
/// The heart method window: HeartPropertyPanel, and the four skills, each unlocked at the heart level
/// of heart.skill_activate.&lt;i&gt;, opening HeartSkillWindow.
/// </summary>
public class HeartWindow : Window
{
	private static readonly int[] skillIds = { 420000021, 420000022, 420000023, 420000024 };
	private HeartPropertyPanel panel;
	private List<UIAtlasSimpleBg> skills = new List<UIAtlasSimpleBg>();
	private Proto51403101 data;
	private int lastLvl = -1, skillIndex;

	protected override void OnStart()
	{
		setSize(974, 535);
		panel = UICreate.create<HeartPropertyPanel>(content, 830, -25);
		for (int i = 0; i < skillIds.Length; i++)
		{
			int n = i;
			GameObject icon = UICreate.createGameObject(content, 170 + i * 120, -448);
			icon.name = "skill" + i;
			icon.AddComponent<BoxCollider>().size = new Vector3(90, 90);
			UIEventListener.Get(icon).onClick = go => openSkill(n);
			skills.Add(UICreate.createUIAtlasSimpleBg(icon, UrlManager.ModuleAtlasPath("heart", "s" + (i + 1) + "g", "uiatlas"), 0, 0, 90, 90));
		}
		AppFacade.getInstance().RegisterMediator(new HeartMediator(this));
		// Asked after this frame, so the reply finds the panel started.
		Invoke("requestInfo", 0);
	}

	private void requestInfo()
	{
		AppFacade.getInstance().SendNotification("sHeartInfo");
	}

	private bool active(int i)
	{
		return data != null && data.level >= JsonUtil.getInt(HeartUtil.getConfig(), "skill_activate." + i);
	}

	private void openSkill(int i)
	{
		skillIndex = i;
		HeartSkillWindow.getInstance().showWindow(i, active(i));
	}

	/// <summary>A new level after the first info is an upgrade, which the panel animates.</summary>
	internal void setData(Proto51403101 msg)
	{
		data = msg;
		panel.setData(msg, lastLvl != -1 && lastLvl != msg.level);
		lastLvl = msg.level;
		for (int i = 0; i < skills.Count; i++)
			skills[i].Url = UrlManager.ModuleAtlasPath("heart", "s" + (i + 1) + (active(i) ? "" : "g"), "uiatlas");
	}

	/// <summary>After a skill upgrade the open skill window asks for its new level.</summary>
	internal void upgradeSkill()
	{
		panel.rUpgrade();
		AppFacade.getInstance().SendNotification("sHeartSkillInfo", skillIds[skillIndex]);
	}

	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(HeartMediator.NAME);
		base.destroy();
	}
}

/// <summary>Passes the heart replies to HeartWindow and HeartSkillWindow.</summary>
public class HeartMediator : PureMVC.Patterns.Mediator
{
	public new const string NAME = "HeartMediator";

	public HeartMediator(object view) : base(NAME, view)
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string> { "rHeartInfo", "rHeartSkillInfo", "rUpgradeHeartSkill" };
	}

	public override void HandleNotification(PureMVC.Interfaces.INotification n)
	{
		HeartWindow view = ViewComponent as HeartWindow;
		switch (n.Name)
		{
		case "rHeartInfo":
			view.setData(n.Body as Proto51403101);
			break;
		case "rHeartSkillInfo":
			HeartSkillWindow.getInstance().setData(n.Body as Proto51403102);
			break;
		case "rUpgradeHeartSkill":
			view.upgradeSkill();
			break;
		}
	}
}

/// <summary>Sends the heart requests to HeartProxy.</summary>
public class HeartCommand : PureMVC.Patterns.SimpleCommand
{
	public override void Execute(PureMVC.Interfaces.INotification n)
	{
		HeartProxy proxy = Facade.RetrieveProxy(HeartProxy.NAME) as HeartProxy;
		switch (n.Name)
		{
		case "sHeartInfo":
			proxy.sHeartInfo();
			break;
		case "sUpgradeHeart":
			proxy.sUpgradeHeart((bool)n.Body);
			break;
		case "sHeartSkillInfo":
			proxy.sHeartSkillInfo((int)n.Body);
			break;
		case "sUpgradeHeartSkill":
			proxy.sUpgradeHeartSkill((int)n.Body);
			break;
		}
	}
}
