using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using UnityEngine;

/// <summary>An icon raised on the main screen: its type, whether a click removes it, and its data.</summary>
public class IconVo
{
	public int type;
	public bool isRemove;
	public object data;
}

/// <summary>
/// "sShowIcon": raises the icon on the main screen's top right; clicking the friend icon opens FriendAlert.
/// </summary>
public class IconPanel : Mediator
{
	public const int ICON_FRIEND = 1;

	public IconPanel () : base ("IconPanel")
	{
	}

	public override IList<string> ListNotificationInterests ()
	{
		return new List<string> { "sShowIcon" };
	}

	public override void HandleNotification (INotification notification)
	{
		IconVo vo = (IconVo)notification.Body;
		string name = "icon" + vo.type;
		if (MainPanel.topRight.transform.Find (name) != null)
			return;
		Button icon = UICreate.createButton (MainPanel.topRight, "", 0, 0, 60, 60);
		icon.name = name;
		icon.onClick = delegate(GameObject go) {
			if (vo.isRemove)
				Object.Destroy (go);
			if (vo.type == ICON_FRIEND)
				FriendAlert.getInstance ().showWindow ();
		};
	}
}

public static class FriendUtil
{
	public const int TYPE_GOODFRIEND = 1;

	public static void addTo (long id, int type)
	{
		Hashtable htp = new Hashtable ();
		htp.Add ("list", new List<long> { id });
		htp.Add ("type", type);
		AppFacade.getInstance ().SendNotification ("sAddFriendToList", htp);
	}
}

/// <summary>"sAddFriendToList" {list, type}: asks the server to add the roles to that friend list.</summary>
public class FriendCommand : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		Hashtable htp = (Hashtable)notification.Body;
		ConnectionManager.getConnection ("default").sendMsg (new Proto10100159 { list = (List<long>)htp ["list"], type = (int)htp ["type"] });
	}
}
