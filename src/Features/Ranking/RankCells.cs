using System.Collections;
using Proto;
using UnityEngine;

/// <summary>A row of a rank board: rank, name and value; a click selects it and asks for its model.</summary>
public class RankingListCell : DragListCell
{
	public UILabel rankLabel, nameLabel, valueLabel;
	private UISprite light;

	protected override void createChildren ()
	{
		base.createChildren ();
		light = UICreate.createUISprite (gameObject, "selectedBg");
		light.SetDimensions (436, 54);
		light.gameObject.SetActive (false);
		rankLabel = label ("rankLabel", -170);
		nameLabel = label ("nameLabel", -40);
		valueLabel = label ("valueLabel", 130);
	}

	private UILabel label (string name, float x)
	{
		UILabel l = UICreate.createLabel (gameObject, "", x, 0, 130, 30);
		l.pivot = UIWidget.Pivot.Center;
		l.name = name;
		return l;
	}

	protected override void setData (object data)
	{
		ProtoRankRecord r = (ProtoRankRecord)data;
		show (r.rank + "", r.name, r.value);
		onClick = delegate {
			if (RankDataCenter.currentSelectedIndexCell != null)
				RankDataCenter.currentSelectedIndexCell.selected (false);
			selected (true);
			RankDataCenter.currentSelectedIndexCell = this;
			RankDataCenter.currentSelectedIndex = r.rank;
			AppFacade.getInstance ().SendNotification ("sGetRankModel", r.role_id);
		};
	}

	/// <summary>The player's own row; without a record the player is not on the board.</summary>
	public void mySelfSetData (ProtoRankRecord r, int rankType)
	{
		if (r == null)
			show (LanUtil.getValue (111408), PlayerData.getInstance ().data.nickname, "");
		else
			show (r.rank + "", r.name, r.value);
	}

	private void show (string rank, string name, object value)
	{
		rankLabel.text = rank;
		nameLabel.text = name;
		valueLabel.text = value + "";
	}

	public override void selected (bool s)
	{
		base.selected (s);
		light.gameObject.SetActive (s);
	}
}

/// <summary>A board's tab: its image (the config's name); a click asks for that board's first page.</summary>
public class RankImageCell : DragListCell
{
	private UISprite image;
	private int index;

	protected override void createChildren ()
	{
		base.createChildren ();
		image = UICreate.createUISprite (gameObject, "");
		image.name = "image";
	}

	protected override void setData (object data)
	{
		Hashtable ht = (Hashtable)data;
		index = (int)ht ["index"];
		image.spriteName = (string)ht ["name"];
		name = "tab" + index;
		selected (index == RankDataCenter.currentSelectedImage);
		onClick = delegate {
			if (index == RankDataCenter.currentSelectedImage)
				return;
			Hashtable send = new Hashtable ();
			send.Add ("rankType", index);
			send.Add ("isFirstTime", 0);
			AppFacade.getInstance ().SendNotification ("sGetRankList", send);
			selected (true);
		};
	}

	public override void selected (bool s)
	{
		base.selected (s);
		if (!s)
			return;
		if (RankDataCenter.currentSelectedImageCell != null && RankDataCenter.currentSelectedImageCell != this)
			RankDataCenter.currentSelectedImageCell.selected (false);
		RankDataCenter.currentSelectedImageCell = this;
	}
}

/// <summary>The selected entry's model: a role (its UsData) or a mount or pet ("mounts/ID"); nothing is drawn.</summary>
public class RankModelPanel : MonoBehaviour
{
	public static RankModelPanel instance;
	public RotationPlayer player;

	void Awake ()
	{
		instance = this;
		player = new RotationPlayer (gameObject);
		player.setLocation (273, -325, -50);
	}

	public void setPeopleModel (UsData data)
	{
		player.data = data;
		player.changeBody ();
	}

	/// <summary>An empty path clears the model.</summary>
	public void setMountOrPetModel (string path, string id)
	{
		player.data = path == "" ? null : path + "/" + id;
		player.changeBody ();
	}

	public void SetModelVisible (bool visible)
	{
		player.go.SetActive (visible);
	}

	public void disposeAll ()
	{
		player.destroy ();
		instance = null;
	}
}
