using UnityEngine;

/// <summary>Asked on leaving while tomorrow's login gifts wait: OK leaves through the platform, cancel stays.</summary>
public class ExitTipsPopup : Window
{
	public static ExitTipsPopup instance;

	public static ExitTipsPopup getInstance()
	{
		if (instance == null) instance = new GameObject("ExitTipsPopup").AddComponent<ExitTipsPopup>();
		return instance;
	}

	protected override void OnStart()
	{
		setSize(400, 250);
		UICreate.createLabel(content, "明天登录还有礼包可以领取，确定要退出游戏吗？", 30, -40, 340, 100, 20).name = "exitTipsText";
		Button ok = UICreate.createButton(content, MyAlert.OK_STR, 100, -185);
		ok.name = "okBtn";
		ok.onClick = go => SDKInterface.Exit();
		Button cancel = UICreate.createButton(content, MyAlert.CANCEL_STR, 300, -185);
		cancel.name = "cancelBtn";
		cancel.onClick = go => destroy();
	}
}

/// <summary>The NPC's talk box; Click is a tap on it (the platform's TALK key), which closes it.</summary>
public class NpcTalkPopup : Popup
{
	public static NpcTalkPopup instance;

	public override void show()
	{
		base.show();
		instance = this;
	}

	public void Click()
	{
		destroy();
	}
}
