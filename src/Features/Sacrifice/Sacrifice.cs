using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

/// <summary>The five orbs, in the order of the orb panel.</summary>
public enum SacrificeBallType
{
	GOLD, WOOD, WATER, FIRE, EARTH
}

public delegate int SacrificeBallPanelCurrentIndexEventHandler();

/// <summary>An offering: the orb and the kind (0 normal, 1 advanced).</summary>
public class SacrificeSendVO
{
	public int index, type;
}

/// <summary>The selected orb's offering state, as the last reply gave it, and the orbs' names and art.</summary>
public static class SacrificeUtil
{
	private static readonly string[] names = { "金灵珠", "木灵珠", "水灵珠", "火灵珠", "土灵珠" };
	private static readonly string[] colors = { "ffcc00", "00ff00", "00b4ff", "ff3000", "c87800" };
	private static readonly string[] sprites = { "firespirit", "icespirit", "watersoul", "andrew", "thundersoul" };
	public static int normal_consume, senior_consume, normal_left_times, senior_left_times, money_amount;
	/// <summary>The reward item; null when the reward is money.</summary>
	public static ToolVO toolVO;
	/// <summary>The kind of the last offering sent.</summary>
	public static int sacrificeType;

	public static string GetColorBallNameWithType(SacrificeBallType type)
	{
		return FontConfig.makeColorStr(names[(int)type], colors[(int)type]);
	}

	public static string GetEffectKeyStringWithType(SacrificeBallType type)
	{
		return "Jisi_" + sprites[(int)type];
	}

	public static string GetSpriteNameWithType(SacrificeBallType type)
	{
		return sprites[(int)type];
	}

	public static int GetIndexWithSpriteName(string name)
	{
		return Array.IndexOf(sprites, name);
	}

	/// <summary>The window opens on the first orb.</summary>
	public static int GetIndexWithOpenType()
	{
		return 0;
	}
}

/// <summary>Asks for an orb's state and offers at it; both replies (51403601) fill SacrificeUtil.</summary>
public class SacrificePorxy : Proxy
{
	public new const string NAME = "SacrificePorxy";
	private IConnection con;

	public SacrificePorxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51403601", rBallInfo);
	}

	internal void sBallInfo(int index)
	{
		con.sendMsg(new Proto11403601 { index = index });
	}

	internal void sBallSacrifice(SacrificeSendVO vo)
	{
		con.sendMsg(new Proto11403602 { index = vo.index, type = vo.type });
	}

	private void rBallInfo(object o)
	{
		ByteCode bc = (ByteCode)o;
		if (bc.getErrorCode() != 0)
			return;
		Proto51403601 msg = MsgUtil.unSerialize(bc.getBody(), typeof(Proto51403601)) as Proto51403601;
		SacrificeUtil.normal_consume = msg.normal_consume;
		SacrificeUtil.senior_consume = msg.senior_consume;
		SacrificeUtil.normal_left_times = msg.normal_left_times;
		SacrificeUtil.senior_left_times = msg.senior_left_times;
		SacrificeUtil.money_amount = msg.money_amount;
		SacrificeUtil.toolVO = msg.item_id == 0 ? null : MoreUtil.PackVo(msg.item_id + "");
		SendNotification("rSacrificeBallInfo");
	}
}

/// <summary>The sacrifice window: the orbs, the selected orb's offering panel and its flying-orb effect.</summary>
public class SacrificeWindow : Window
{
	private SacrificeBallPanel ballPanel;
	private SacrificeInfoPanel infoPanel;
	private UIEffect effect;

	protected override void OnStart()
	{
		setSize(974, 535);
		infoPanel = UICreate.create<SacrificeInfoPanel>(content);
		ballPanel = UICreate.create<SacrificeBallPanel>(content);
		infoPanel.GetCurrentIndexDelegate = () => ballPanel.currentIndex;
		infoPanel.CreateSubviews();
		AppFacade.getInstance().RegisterMediator(new SacrificeMediator(this));
		// Selects the first orb, which asks for its state.
		ballPanel.CreateSubviews();
	}

	internal void updateInfo()
	{
		infoPanel.UpdateInfoPanel();
	}

	internal void showEffect(string key)
	{
		string url = UrlManager.ModelPath(key, "effects/Sacrifice");
		if (effect == null)
			effect = UICreate.createEffect(content, url, 410, -133);
		else
			effect.url = url;
		effect.name = key;
	}

	public override void destroy()
	{
		ballPanel.DestroySubviews();
		infoPanel.DestroySubviews();
		AppFacade.getInstance().RemoveMediator(SacrificeMediator.NAME);
		base.destroy();
	}
}

public class SacrificeMediator : Mediator
{
	public new const string NAME = "SacrificeMediator";

	public SacrificeMediator(object view) : base(NAME, view)
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string> { "rSacrificeBallInfo", "lSacrificeShowUIEffect" };
	}

	public override void HandleNotification(INotification n)
	{
		SacrificeWindow view = ViewComponent as SacrificeWindow;
		if (n.Name == "rSacrificeBallInfo")
			view.updateInfo();
		else
			view.showEffect(n.Body as string);
	}
}

/// <summary>The rules of the offering: a title and a text.</summary>
public class SacrificeIntroPanel : Window
{
	private static SacrificeIntroPanel instance;
	private string title, text;

	public static SacrificeIntroPanel GetInstance()
	{
		if (instance == null)
			instance = new GameObject("SacrificeIntroPanel").AddComponent<SacrificeIntroPanel>();
		return instance;
	}

	/// <summary>The only caller passes no callback.</summary>
	public void ShowWindow(string title, string text, Action callback)
	{
		this.title = title;
		this.text = text;
		show();
	}

	protected override void OnStart()
	{
		setSize(500, 360);
		UICreate.createLabel(content, title, 200, 20, 200, 30, 24).name = "introTitle";
		UICreate.createLabel(content, text, 20, -20, 460, 300, 20).name = "introText";
	}

	public override void destroy()
	{
		instance = null;
		base.destroy();
	}
}
