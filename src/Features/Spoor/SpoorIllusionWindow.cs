/*
 * Builds the skin window and asks the server for the skin list when it starts. Each reply rebuilds
 * SpoorUtil.owned, pages every skin of the config and shows one skin. currShowId is the skin on
 * display and currEquipId the worn one; both are static, and destroy resets only currShowId, so
 * the next opening starts on the worn skin.
 */
using System.Collections.Generic;
using Proto;
using UnityEngine;

/// <summary>The trail skins: every skin of the config, six a page, the owned ones as the server lists them;
/// the skin shown with its name and a button to wear or take it off.</summary>
public class SpoorIllusionWindow : Window
{
	public static int currShowId, currEquipId;
	private DragList dragList;
	private UILabel lblName;
	private Button btnSet;
	private UIEffect spoor;

	protected override void OnStart ()
	{
		setSize (974, 535);
		lblName = UICreate.createLabel (content, "", 325, -85);
		lblName.name = "lblName";
		lblName.pivot = UIWidget.Pivot.Center;
		btnSet = UICreate.createButton (content, LanUtil.getValue ("108404"), 325, -440);
		btnSet.name = "btnSet";
		// Sends the shown skin's id to wear it, or 0 when the shown skin is already worn: with 5
		// shown and 5 worn, it sends 0.
		btnSet.onClick = go => AppFacade.getInstance ().SendNotification ("sSetSpoorIllusion", currShowId == currEquipId ? 0 : currShowId);
		dragList = new DragList (content, new Vector4 (0, 0, 451, 410), DragList.Horizontal, "dragList");
		dragList.setCell<SpoorIllusionListPage> (410, 451);
		dragList.setLocation (775, -260);
		AppFacade.getInstance ().RegisterMediator (new SpoorIllusionMediator (this));
		AppFacade.getInstance ().SendNotification ("sSpoorIllusionInfo");
	}

	internal void spoorIllusionInfo (Proto51403205 msg)
	{
		// Cleared first, so a skin missing from this list no longer counts as owned for unlock and
		// setButton.
		SpoorUtil.owned.Clear ();
		foreach (SpoorIllusionInfo info in msg.illusion_list)
			SpoorUtil.owned [info.illusion_id] = info;
		currEquipId = msg.id;
		List<object> pages = new List<object> ();
		List<SpoorIllusionInfo> page = null;
		foreach (string key in (JsonUtil.getMiniObject (SpoorUtil.getConfig (), "spoorIllusion") as Dictionary<string, object>).Keys) {
			int id = int.Parse (key);
			// Starts a new page when there is none yet or the current one holds six, so 14 skins
			// give pages of 6, 6 and 2.
			if (page == null || page.Count == 6)
				pages.Add (page = new List<SpoorIllusionInfo> ());
			// Owned skins keep the server's info; the others get an info holding only their id.
			page.Add (SpoorUtil.unlock (id) ? SpoorUtil.owned [id] : new SpoorIllusionInfo { illusion_id = id });
		}
		// Only the first reply after opening picks a skin: the worn one, or else the config's
		// first.
		if (currShowId == 0)
			currShowId = currEquipId != 0 ? currEquipId : ((List<SpoorIllusionInfo>)pages [0]) [0].illusion_id;
		dragList.setListData (pages);
		setSpoorModel (currShowId);
		// A nonzero first_id opens the new-skin popup for that skin.
		if (msg.first_id != 0)
			SpoorIllusionNewGet.getInstance ().showWindow (msg.first_id);
	}

	internal void setSpoorModel (int id)
	{
		currShowId = id;
		lblName.text = JsonUtil.getString (SpoorUtil.getConfig (), "spoorIllusion." + id + ".cname");
		string effect = "GUI_" + JsonUtil.getString (SpoorUtil.getConfig (), "spoorIllusion." + id + ".effectName");
		// The old effect is destroyed first, so only one skin model stays in the window.
		if (spoor != null)
			Destroy (spoor.gameObject);
		spoor = UICreate.createEffect (content, UrlManager.ModelPath (effect, "effects/spoor"), 325, -260, -200);
		spoor.name = effect;
		setButton ();
	}

	internal void setSpoorIllusion (int id)
	{
		currEquipId = id;
		setButton ();
	}

	private void setButton ()
	{
		btnSet.setText (LanUtil.getValue (currShowId == currEquipId ? "108405" : "108404"));
		// The button works only for owned skins.
		btnSet.enable = SpoorUtil.unlock (currShowId);
	}

	public override void destroy ()
	{
		AppFacade.getInstance ().RemoveMediator (SpoorIllusionMediator.NAME);
		currShowId = 0;
		base.destroy ();
	}
}
