using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using UnityEngine;
using AssemblyCSharp;

/// <summary>Asks for the attributes and for the pet and mount of the role OtherPlayerInfoWinodw shows.</summary>
public class OtherPlayerInforProxy : Proxy
{
	public static new string NAME = "OtherPlayerInforProxy";
	private IConnection con;

	public OtherPlayerInforProxy () : base (NAME)
	{
		con = ConnectionManager.getConnection ("default");
		MsgUtil.addEventListener ("50100156", bc => MsgUtil.reply<Proto50100156> (bc, "rOtherInfo"));
		MsgUtil.addEventListener ("50100031", bc => MsgUtil.reply<Proto50100031> (bc, "rOtherPetInfo"));
	}

	public void sOtherInfo ()
	{
		con.sendMsg (new Proto10100156 { role_id = OtherPlayerInfoWinodw.roleId });
	}

	/// <summary>data: the notification's body, which the pet tab sends empty.</summary>
	public void sOtherPetInfo (object data)
	{
		con.sendMsg (new Proto10100031 { role_id = OtherPlayerInfoWinodw.roleId });
	}
}

/// <summary>
/// Another player's info (roleId, set by whoever opens it): a tab of attributes and a tab of pet and mount,
/// each asking for its data when first shown.
/// </summary>
public class OtherPlayerInfoWinodw : Window
{
	public static long roleId;
	/// <summary>The window's panel depth, above which the tabs draw.</summary>
	public static int depth;
	public OtherPlayerPanel playerPanel;
	public OtherCutePanel cutePanel;
	private bool cuteShown;

	protected override void OnStart ()
	{
		setSize (974, 535);
		depth = getParentDepth ();
		playerPanel = UICreate.createGameObject (content).AddComponent<OtherPlayerPanel> ();
		cutePanel = UICreate.createGameObject (content).AddComponent<OtherCutePanel> ();
		tab (0, playerPanel.getTitle ());
		tab (1, cutePanel.getTitle ());
		AppFacade.getInstance ().RegisterMediator (new OtherPlayerInfoMediator (this));
		select (0);
	}

	private void tab (int i, string title)
	{
		Button b = UICreate.createButton (content, title, 120 + 150 * i, 20);
		b.name = "tab" + i;
		b.onClick = delegate {
			select (i);
		};
	}

	private void select (int i)
	{
		playerPanel.gameObject.SetActive (i == 0);
		cutePanel.gameObject.SetActive (i == 1);
		if (i == 0)
			playerPanel.init ();
		else {
			cuteShown = true;
			cutePanel.init ();
		}
	}

	public override void destroy ()
	{
		AppFacade.getInstance ().RemoveMediator (OtherPlayerInfoMediator.NAME);
		playerPanel.destroy ();
		if (cuteShown)
			cutePanel.destroy ();
		base.destroy ();
	}
}

public class OtherPlayerInfoMediator : Mediator
{
	public new const string NAME = "OtherPlayerInfoMediator";

	public OtherPlayerInfoMediator (OtherPlayerInfoWinodw view) : base (NAME, view)
	{
	}

	public override IList<string> ListNotificationInterests ()
	{
		return new List<string> { "rOtherInfo", "rOtherPetInfo" };
	}

	public override void HandleNotification (INotification notification)
	{
		OtherPlayerInfoWinodw view = (OtherPlayerInfoWinodw)ViewComponent;
		if (notification.Name == "rOtherInfo")
			view.playerPanel.setPlayerData ((Proto50100156)notification.Body);
		else
			view.cutePanel.setDataInfo ((Proto50100031)notification.Body);
	}
}

/// <summary>The other player's figure beside the attributes (imageType: its frame); nothing is drawn.</summary>
public class OtherPlayerInfoPanel : MonoBehaviour
{
	public int imageType;
	public RotationPlayer player;

	public void setUsData (Proto50100156 info)
	{
		UsData d = new UsData { career = info.career, nickname = info.role_name, lvl = info.level, kind = AnKind.USER, IsUI = true };
		player = new RotationPlayer (gameObject, "", d);
		player.changeBody ();
	}

	public void destroy ()
	{
		if (player != null)
			player.destroy ();
	}
}

/// <summary>The own pet window's skill cell is another part of the program.</summary>
public class PetSkillCell : DragListCell
{
}

/// <summary>A skill of another player's pet: {listdata: skill id, beastLvl, currentIndex}; its icon and name.</summary>
public class PetSkillCell2 : DragListCell
{
	protected override void setData (object data)
	{
		int id = (int)((Hashtable)data) ["listdata"];
		UICreate.createUIAtlasSimpleBg (gameObject, UrlManager.ModuleAtlasPath ("skill", id.ToString (), "uiatlas"), 0, 0, 74, 74).depth = 2;
		UILabel l = UICreate.createLabel (gameObject, JsonUtil.getString (SkillConfig.getConfig (), id + ".name"), 0, -50, 100, 30);
		l.pivot = UIWidget.Pivot.Center;
		l.name = "skillName";
	}
}
