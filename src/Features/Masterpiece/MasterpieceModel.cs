using System.Collections;
using Proto;
using UnityEngine;

/// <summary>
/// The masterpiece's shapes, one a tier: the shape shown as a model with its name, arrows to step through
/// them, a button to wear the shown one (or take it off), and the name opening the preview on the player.
/// </summary>
public class MasterpieceModel : MonoBehaviour
{
	public GameObject masterpiece;
	public int showId = 1;
	public int wearId = 0;
	private CustomInlayButton btnLeft;
	private CustomInlayButton btnRight;
	private Button btnWear;
	private UILabel lblName;

	void Start ()
	{
		btnLeft = UICreate.createCustomInlayButton (gameObject, "leftArrow", "leftArrow", "leftArrow", "", 200, -249, onArrowClick, "commonEquip", true);
		btnRight = UICreate.createCustomInlayButton (gameObject, "rightArrow", "rightArrow", "rightArrow", "", 600, -249, onArrowClick, "commonEquip", true);
		btnWear = UICreate.createButton (gameObject, LanUtil.getValue ("108404"), 410, -469);
		btnWear.name = "btnWear";
		btnWear.onClick = wear;
		lblName = UICreate.createLabel (gameObject, "", 410, -81, 160, 30, 24);
		lblName.name = "lblShapeName";
		lblName.pivot = UIWidget.Pivot.Center;
		lblName.gameObject.AddComponent<BoxCollider> ().size = new Vector3 (160, 30);
		UIEventListener.Get (lblName.gameObject).onClick = go => {
			if (masterpiece != null)
				masterpiece.SetActive (false);
			MasterpiecePreview.getInstance ().showWindow (new ProtoPairObj { obj_value = showId });
		};
	}

	/// <summary>Type 0 shows the worn shape, or the current tier's when none is worn; another type is the tier
	/// just reached, whose shape is shown and worn.</summary>
	public void loadModel (int type)
	{
		int lvl = MasterpieceWindow.currAct.lvl;
		if (type != 0)
			wearId = showId = type;
		else {
			wearId = MasterpieceWindow.data.select_icon;
			showId = wearId != 0 ? wearId : lvl / 10 + (lvl == MasterpiecePanel.MAX_LVL ? 0 : 1);
		}
		load ();
	}

	private void load ()
	{
		string src = JsonUtil.getString (MasterpieceUtil.getConfig (), showId + ".srcId");
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (src, "roles"), onLoadComplete, src);
		setText ();
	}

	private void onLoadComplete (LoadParam param)
	{
		if (masterpiece != null)
			Destroy (masterpiece);
		masterpiece = Instantiate (param.assetbundle.Load (param.customParam.ToString (), typeof (GameObject))) as GameObject;
		masterpiece.transform.parent = transform;
		masterpiece.name = param.customParam.ToString ();
		masterpiece.transform.localPosition = new Vector3 (410, -300, -200);
	}

	private void onArrowClick (GameObject go)
	{
		if (go.name == "rightArrow" && showId < tiers)
			showId++;
		else if (go.name == "leftArrow" && showId > 1)
			showId--;
		load ();
	}

	private int tiers { get { return MasterpiecePanel.MAX_LVL / 10; } }

	/// <summary>The shown shape's name, arrows at the ends disabled, and the button wearing a shape of a tier reached.</summary>
	internal void setText ()
	{
		lblName.text = JsonUtil.getString (MasterpieceUtil.getConfig (), showId + ".cname");
		btnLeft.setEnable (showId > 1);
		btnRight.setEnable (showId < tiers);
		btnWear.enable = showId <= MasterpieceWindow.currAct.lvl / 10 + 1;
		btnWear.setText (LanUtil.getValue (showId == wearId ? "108405" : "108404"));
	}

	private void wear (GameObject go)
	{
		Hashtable ht = new Hashtable ();
		ht ["isWear"] = showId != wearId;
		ht ["id"] = MasterpieceWindow.currAct.id;
		ht ["shape"] = showId;
		AppFacade.getInstance ().SendNotification ("sWearMasterpiece", ht);
	}

	internal void showModel ()
	{
		if (masterpiece != null)
			masterpiece.SetActive (true);
	}
}
