using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

/// <summary>
/// Sends the soul weapon requests and turns their replies into notifications. The server answers a
/// skill upgrade (11403403) with the skill's new info (51403404).
/// </summary>
public class SoulWeaponProxy : Proxy
{
	public new const string NAME = "SoulWeaponProxy";
	private IConnection con;

	public SoulWeaponProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51403401", bc => MsgUtil.reply<Proto51403401>(bc, "rSoulWeaponInfo"));
		MsgUtil.addEventListener("51403404", bc => MsgUtil.reply<Proto51403404>(bc, "rSoulWeaponSkillInfo"));
	}

	internal void sSoulWeaponInfo()
	{
		con.sendMsg(new BaseCmd(11403401));
	}

	internal void sSoulWeaponSkillInfo(int skillId)
	{
		con.sendMsg(new Proto11403404 { skill_id = skillId });
	}

	internal void sSoulWeaponSkillUpgrade(int skillId)
	{
		con.sendMsg(new Proto11403403 { skill_id = skillId });
	}
}

public class SoulWeaponCommand : SimpleCommand
{
	public override void Execute(INotification n)
	{
		SoulWeaponProxy proxy = Facade.RetrieveProxy(SoulWeaponProxy.NAME) as SoulWeaponProxy;
		switch (n.Name)
		{
		case "sSoulWeaponInfo":
			proxy.sSoulWeaponInfo();
			break;
		case "sSoulWeaponSkillInfo":
			proxy.sSoulWeaponSkillInfo((int)n.Body);
			break;
		case "sSoulWeaponSkillUpgrade":
			proxy.sSoulWeaponSkillUpgrade((int)n.Body);
			break;
		}
	}
}

/// <summary>Passes the soul weapon replies, the crit push and the model's show/hide to SoulWeaponWindow.</summary>
public class SoulWeaponMediator : Mediator
{
	public new const string NAME = "SoulWeaponMediator";

	public SoulWeaponMediator(object view) : base(NAME, view)
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string> { "rSoulWeaponInfo", "rSoulWeaponSkillInfo", "aShowCastingMoreTips", "sSoulWeaponShowModel" };
	}

	public override void HandleNotification(INotification n)
	{
		SoulWeaponWindow view = ViewComponent as SoulWeaponWindow;
		switch (n.Name)
		{
		case "rSoulWeaponInfo":
			view.setData(n.Body as Proto51403401);
			break;
		case "rSoulWeaponSkillInfo":
			view.setSkillData(n.Body as Proto51403404);
			break;
		case "aShowCastingMoreTips":
			view.showCritTips(n.Body as Proto81400110);
			break;
		case "sSoulWeaponShowModel":
			view.setSoulWeaponModelActive((bool)n.Body);
			break;
		}
	}
}

/// <summary>The soul weapon's stats at its level (soulweapon.attr.&lt;level&gt;) and their power.</summary>
public class SoulWeaponPropertyPanel : MonoBehaviour
{
	private static readonly string[] props = { "health", "attack", "defence", "crit", "toughness", "hit", "dodge" };
	private UILabel lblForce, lblProp;

	void Awake()
	{
		lblForce = UICreate.createLabel(gameObject, "", -17, -46, 100, 30, 28);
		lblForce.name = "lblForce";
		lblProp = UICreate.createLabel(gameObject, "", -100, -100, 200, 180, 20);
		lblProp.name = "lblProp";
	}

	internal void setData(Proto51403401 data, bool isUpgrade)
	{
		string text = "";
		List<object> pro = new List<object>();
		for (int i = 0; i < props.Length; i++)
		{
			int v = JsonUtil.getInt(SoulWeaponSkillUtil.getConfig(), "attr." + data.level + "." + props[i]);
			text += (i > 0 ? "\n" : "") + LanUtil.getValue(104902 + i) + v;
			pro.Add(new List<object> { props[i], v });
		}
		lblProp.text = text;
		lblForce.text = (int)InstrumentUtil.GetInstance().GetSumForce(new ToolVO { proList = pro }) + "";
	}

	/// <summary>A skill upgrade changes none of the stats shown here.</summary>
	internal void rUpgrade()
	{
	}
}

/// <summary>The soul weapon's model (soulweapon.model), its name and its level text.</summary>
public class SoulWeaponModel : MonoBehaviour
{
	public UILabel lvLabel;
	public UIEffect souleweapon;
	private UILabel nameLabel;

	void Awake()
	{
		nameLabel = UICreate.createLabel(gameObject, "", 380, -60, 200, 30, 24);
		nameLabel.name = "nameLabel";
		lvLabel = UICreate.createLabel(gameObject, "", 380, -95, 200, 30, 20);
		lvLabel.name = "lvLabel";
	}

	/// <summary>The model needs nothing of its window in this build.</summary>
	public void SetWindowInstance(SoulWeaponWindow window)
	{
	}

	/// <summary>Loads the model once; again after the window destroyed it to show the skill window.</summary>
	public void loadModel(int index)
	{
		if (souleweapon == null)
			souleweapon = UICreate.createEffect(gameObject, UrlManager.ModelPath(JsonUtil.getString(SoulWeaponSkillUtil.getConfig(), "model." + index), "effects/soulweapon"), 440, -300);
	}

	public void setText()
	{
		nameLabel.text = JsonUtil.getString(SoulWeaponSkillUtil.getConfig(), "name");
	}
}
