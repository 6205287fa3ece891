using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using UnityEngine;

/// <summary>Pet evolution: the three tracks and the bound pets, evolving, resetting, and the pet chosen for a track.</summary>
public class PetsEvolutionProxy : Proxy
{
	public static new string NAME = "PetsEvolutionProxy";
	private IConnection con;

	public PetsEvolutionProxy () : base (NAME)
	{
		con = ConnectionManager.getConnection ("default");
		MsgUtil.addEventListener ("51400502", bc => MsgUtil.reply<Proto51400502> (bc, "rGetPetList"));
		MsgUtil.addEventListener ("51400528", bc => MsgUtil.reply<Proto51400528> (bc, "rPetsEvolution"));
		MsgUtil.addEventListener ("51400527", bc => MsgUtil.reply<Proto51400527> (bc, "rPetsReset"));
		MsgUtil.addEventListener ("51400529", bc => MsgUtil.reply<Proto51400529> (bc, "rChoosePets"));
	}

	public void send (string name, object body)
	{
		if (name == "sGetPetLIst")
			con.sendMsg (new BaseCmd (11400502));
		else if (name == "sEvolutionBtn")
			con.sendMsg ((Proto11400528)body);
		else
			con.sendMsg ((Proto11400527)body);
	}
}

public class PetsEvolutionCommand : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		((PetsEvolutionProxy)Facade.RetrieveProxy (PetsEvolutionProxy.NAME)).send (notification.Name, notification.Body);
	}
}

public class petsEvolutionMediator : Mediator
{
	public new const string NAME = "petsEvolutionMediator";

	public petsEvolutionMediator (petsEvolutionWindow view) : base (NAME, view)
	{
	}

	public override IList<string> ListNotificationInterests ()
	{
		return new List<string> { "rGetPetList", "rPetsEvolution", "rPetsReset", "rChoosePets" };
	}

	public override void HandleNotification (INotification notification)
	{
		petsEvolutionWindow view = (petsEvolutionWindow)ViewComponent;
		object body = notification.Body;
		switch (notification.Name) {
		case "rGetPetList":
			petsEvolutionWindow.setData ((Proto51400502)body);
			break;
		case "rPetsEvolution":
			view.rPetsEvolution ((Proto51400528)body);
			break;
		case "rPetsReset":
			view.rPetsReset ((Proto51400527)body);
			break;
		case "rChoosePets":
			view.rChoosePets ((Proto51400529)body);
			break;
		}
	}
}

/// <summary>
/// A track's map: its stage (level / 10) and the ten stars of the stage at the config's positions, lit up to
/// level % 10. Once drawn, the window's arrows work again.
/// </summary>
public class petsEvolutionMap : MonoBehaviour
{
	private UILabel lblStage;
	private List<UISprite> stars = new List<UISprite> ();

	void Awake ()
	{
		lblStage = UICreate.createLabel (gameObject, "", 330, -110, 200, 30);
		lblStage.name = "lblStage";
		for (int i = 0; i < 10; i++) {
			stars.Add (UICreate.createUISprite (gameObject, "star_off"));
			stars [i].name = "star" + i;
		}
	}

	public void setData (Proto51400502 msg)
	{
		setMap (msg.beast_evolve [0], 0);
	}

	public void setMap (ProtoBeastEvolve evolve, int phase)
	{
		lblStage.text = string.Format ("第{0}条 {1}阶", phase + 1, evolve.lvl / 10);
		for (int i = 0; i < 10; i++) {
			List<object> pos = JsonUtil.getMiniObject (MountEvolutionConfig.getEvolutionConfig (), (phase + 1) + ".position." + i) as List<object>;
			if (pos != null)
				stars [i].transform.localPosition = new Vector3 (System.Convert.ToSingle (pos [0]), System.Convert.ToSingle (pos [1]), 0);
			stars [i].spriteName = i < evolve.lvl % 10 ? "star_on" : "star_off";
		}
		petsEvolutionWindow.instance.b_ArrowBtn = false;
	}
}

/// <summary>The bound pet's look at a track's level: its portrait and its form; isNew: the caller gives the level before a new form.</summary>
public class petsAppearanceWindow : Window
{
	private static petsAppearanceWindow instance;
	private string headIconId;
	private int type, lvl;
	private bool isNew;

	protected override void OnStart ()
	{
		setSize (400, 300);
		UICreate.createUIAtlasSimpleBg (content, UrlManager.ModuleAtlasPath ("petIcon", headIconId, "uiatlas"), 200, -110, 76, 76).name = "headIcon";
		// The first form, and one more per PetPhase level reached; a new form is the one the next level reaches.
		List<object> phases = JsonUtil.getMiniObject (MountEvolutionConfig.getEvolutionConfig (), type + ".PetPhase") as List<object>;
		int form = 1;
		for (int i = 0; phases != null && i < phases.Count; i++)
			if (lvl + (isNew ? 1 : 0) >= JsonUtil.getInt (phases [i], "lvl.0"))
				form++;
		UICreate.createLabel (content, string.Format (isNew ? "获得新外观：第{0}形态" : "外观：第{0}形态", form), 100, -200, 200, 30).name = "lblForm";
	}

	public static petsAppearanceWindow getInstance ()
	{
		if (instance == null) {
			instance = new GameObject ().AddComponent<petsAppearanceWindow> ();
			instance.name = "petsAppearanceWindow";
		}
		return instance;
	}

	public void showWindow (string headIconId, int type, int lvl, bool isNew = false)
	{
		this.headIconId = headIconId;
		this.type = type;
		this.lvl = lvl;
		this.isNew = isNew;
		show ();
	}
}

/// <summary>A track's skills: each with the level that gives it (stage and star) and its text; those reached in green.</summary>
public class skillPreviewWindow : Window
{
	private static skillPreviewWindow instance;
	private int type, lvl;

	protected override void OnStart ()
	{
		setSize (450, 400);
		List<object> skills = JsonUtil.getMiniObject (MountEvolutionConfig.getEvolutionConfig (), type + ".skill_set") as List<object>;
		for (int i = 0; skills != null && i < skills.Count; i++) {
			int at = JsonUtil.getInt (skills [i], "skill_lvl.0");
			string text = string.Format ("{0}：{1}阶{2}级开启", JsonUtil.getString (skills [i], "skill_lvl.1"), at / 10, at % 10) + " " + JsonUtil.getString (skills [i], "reMark");
			UILabel l = UICreate.createLabel (content, at <= lvl ? FontConfig.makeColorStr (text, "00ff00") : text, 20, -30 - 40 * i, 410, 30);
			l.name = "lblSkill" + i;
		}
	}

	public static skillPreviewWindow getInstance ()
	{
		if (instance == null) {
			instance = new GameObject ().AddComponent<skillPreviewWindow> ();
			instance.name = "skillPreviewWindow";
		}
		return instance;
	}

	public void showWindow (int type, int lvl, int maxLvl)
	{
		this.type = type;
		this.lvl = lvl;
		show ();
	}
}
