/*
 * Handles wing skins. WingIllusionCommand passes requests to WingIllusionProxy.send, and the proxy
 * turns replies and pushes into notifications. WingIllusionMediator routes those to the window or
 * to the new-skin popup. The proxy keeps the ids unlocked in the last full list so it can tell a
 * push that unlocks a skin for the first time. A click on a skin cell sends lookWingIllusion back
 * through the mediator.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using UnityEngine;

/// <summary>Wing skins: the list, wearing one, taking it off, and the push of one changed skin.</summary>
public class WingIllusionProxy : Proxy
{
	public static new string NAME = "WingIllusionProxy";
	private IConnection con;
	// The skins unlocked so far: a push unlocking another one is a new skin.
	private readonly HashSet<int> unlocked = new HashSet<int> ();

	public WingIllusionProxy () : base (NAME)
	{
		con = ConnectionManager.getConnection ("default");
		MsgUtil.addEventListener ("51401904", rGetWingIllusion);
		MsgUtil.addEventListener ("51401905", rSelectWingIllusion);
		MsgUtil.addEventListener ("80401306", aWingIllusion);
	}

	public void send (string name, object body)
	{
		// Any name other than the two checked sends the bodyless 11401906 request.
		if (name == "sGetWingIllusion")
			con.sendMsg (new BaseCmd (11401904));
		else if (name == "sSelectWingIllusion")
			con.sendMsg (new Proto11401905 { id = (int)body });
		else
			con.sendMsg (new BaseCmd (11401906));
	}

	private void rGetWingIllusion (object evt)
	{
		Proto51401904 msg = MsgUtil.read<Proto51401904> (evt);
		if (msg == null)
			return;
		// Cleared first so the set holds exactly the unlocked entries of the newest list.
		unlocked.Clear ();
		foreach (ProtoAIllusion a in msg.illusion_list)
			if (a.unlock)
				unlocked.Add (a.id);
		SendNotification ("rGetWingIllusion", msg);
	}

	private void rSelectWingIllusion (object evt)
	{
		Proto51401905 msg = MsgUtil.read<Proto51401905> (evt);
		if (msg != null)
			SendNotification ("rSelectWingIllusion", msg.id);
	}

	private void aWingIllusion (object evt)
	{
		Proto80401306 msg = MsgUtil.read<Proto80401306> (evt);
		if (msg == null)
			return;
		// Every push is announced. Only a push with unlock set whose id was not yet in the set
		// also raises aWingIllusionNew. With {3} held, a push unlocking 5 is new and adds 5; a
		// later push for 5 or for 3 is not new. Before any list arrives the set is empty, so the
		// first unlocking push of each id counts as new.
		SendNotification ("aWingIllusion", msg);
		if (msg.unlock && unlocked.Add (msg.id))
			SendNotification ("aWingIllusionNew", msg.id);
	}
}

public class WingIllusionCommand : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		((WingIllusionProxy)Facade.RetrieveProxy (WingIllusionProxy.NAME)).send (notification.Name, notification.Body);
	}
}

public class WingIllusionMediator : Mediator
{
	public new const string NAME = "WingIllusionMediator";

	public WingIllusionMediator (wingIllusionWindow view) : base (NAME, view)
	{
	}

	public override IList<string> ListNotificationInterests ()
	{
		return new List<string> { "rGetWingIllusion", "rSelectWingIllusion", "aWingIllusion", "aWingIllusionNew", "lookWingIllusion" };
	}

	public override void HandleNotification (INotification notification)
	{
		wingIllusionWindow view = (wingIllusionWindow)ViewComponent;
		switch (notification.Name) {
		case "rGetWingIllusion":
			view.setData ((Proto51401904)notification.Body);
			break;
		case "rSelectWingIllusion":
			// This reply carries only the selected skin's id.
			view.setButton ((int)notification.Body);
			break;
		case "aWingIllusion":
			view.refreshWingIllusionData ((Proto80401306)notification.Body);
			break;
		case "aWingIllusionNew":
			wingIllusionNewGet.getInstance ().showWindow ((int)notification.Body);
			break;
		case "lookWingIllusion":
			// Comes from a click on a wingIllusionListPage cell, carrying that skin's id.
			view.setWingModel ((int)notification.Body);
			break;
		}
	}
}

/// <summary>A page of up to four skins (2 x 2): name and whether it is locked; a click shows that skin's model.</summary>
public class wingIllusionListPage : DragListCell
{
	protected override void createChildren ()
	{
	}

	protected override void setData (object obj)
	{
		List<ProtoAIllusion> list = (List<ProtoAIllusion>)obj;
		// Places two cells per row: x is -110 for even i and 110 for odd i, and y drops 190 per
		// pair. For example, i = 3 gives (110, -95).
		for (int i = 0; i < list.Count; i++) {
			// A fresh local on each pass, so each click delegate sends its own skin's id.
			int id = list [i].id;
			GameObject item = UICreate.createGameObject (gameObject, -110 + i % 2 * 220, 95 - i / 2 * 190);
			item.name = "wingItem" + id;
			UICreate.createUISprite (item, "defaultBaseboard3").SetDimensions (200, 180);
			UILabel l = UICreate.createLabel (item, JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("wing_illusion"), id + ".name"), 0, 70, 180, 30);
			l.pivot = UIWidget.Pivot.Center;
			l.name = "lblName";
			// An unlocked skin gets an empty state label; a locked one shows text 110766.
			UILabel state = UICreate.createLabel (item, list [i].unlock ? "" : LanUtil.getValue (110766), 0, -70, 180, 30);
			state.pivot = UIWidget.Pivot.Center;
			state.name = "lblState";
			item.AddComponent<BoxCollider> ().size = new Vector3 (200, 180, 0);
			UIEventListener.Get (item).onClick = delegate {
				AppFacade.getInstance ().SendNotification ("lookWingIllusion", id);
			};
		}
	}
}

/// <summary>The popup announcing a newly gained wing skin; one shared instance.</summary>
public class wingIllusionNewGet : Popup
{
	public static wingIllusionNewGet instance;
	private int id;

	void Start ()
	{
		// Runs once, in Start, using id as showWindow set it. The name is read from the
		// wing_illusion config under "<id>.name".
		UILabel l = UICreate.createLabel (gameObject, LanUtil.getValue (110768) + "[00ff00]" + JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("wing_illusion"), id + ".name") + "[-]", -76, -136, 300, 30);
		l.name = "lblGet";
		Button ok = UICreate.createButton (gameObject, LanUtil.getValue (105702), -5, -180);
		ok.name = "btnOk";
		ok.onClick = delegate {
			destroy ();
		};
	}

	public static wingIllusionNewGet getInstance ()
	{
		// A GameObject carrying the popup is created only when no instance exists.
		if (instance == null) {
			instance = new GameObject ().AddComponent<wingIllusionNewGet> ();
			instance.name = "wingIllusionNewGet";
		}
		return instance;
	}

	public void showWindow (int id)
	{
		this.id = id;
		show ();
	}

	public override void destroy ()
	{
		// Cleared so the next getInstance builds a fresh popup.
		instance = null;
		base.destroy ();
	}
}

/// <summary>The wing attribute panel: a title and one row per stat (its index in the stat texts 110714.. and value); a click closes it.</summary>
public class wingProPanel : MonoBehaviour
{
	public void setLabel (Dictionary<int, int> pro, string title)
	{
		// The backdrop grows 30 in height per stat, so three stats give 150.
		UICreate.createUISprite (gameObject, "defaultBaseboard6").SetDimensions (300, 60 + 30 * pro.Count);
		UICreate.createLabel (gameObject, title, -130, 0, 260, 30).name = "lblTitle";
		int row = 1;
		foreach (KeyValuePair<int, int> p in pro)
			UICreate.createLabel (gameObject, LanUtil.getValue (110714 + p.Key) + p.Value, -130, -30 * row++, 260, 30).name = "lblPro" + p.Key;
		// The 1280 by 1000 collider makes a click anywhere in that area close the panel.
		gameObject.AddComponent<BoxCollider> ().size = new Vector3 (1280, 1000, 0);
		UIEventListener.Get (gameObject).onClick = delegate {
			Destroy (gameObject);
		};
	}
}
