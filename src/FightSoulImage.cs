/*
 * Shows one item icon with a checkbox used to pick items for refining. Ticking or unticking adds
 * or removes the item's index in the shared FightSoulPanel.refineList. When the list reaches
 * FightSoulUtil.currCount or becomes empty, it sends "refreshFSSelectState". Each checkbox click
 * also sends "refreshFightSoulPanel".
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class FightSoulImage : MonoBehaviour {

	private ToolImage image;
	private ToolVO Value;
	private UIAtlasSimpleBg grid;
	private UIAtlasSimpleBg box;
	private bool _selected = false;
	/// <summary>
	/// Setting has no effect while Value is null. When box exists, it also swaps the checkbox
	/// sprite between the selected and default images.
	/// </summary>
	private bool selected {
		set {
			if(Value == null) return;
			_selected = value;
			if(box != null)
				box.Url = UrlManager.ModuleAtlasPath("otherToolIcon", value? "CheckBox_selectedImage" : "CheckBox_defaultImage", "uiatlas");
		}
		get {
			return _selected;
		}
	}
	
	void Start() {
		image = gameObject.AddComponent<ToolImage>();
		gameObject.name = "image";
		image.setSize(55, 55);
		image.setPackImageDepth(3);
		image.cellType = CellType.XINGZUO_MENGAO_EQUIP;
		image.ShowSingleGrid = false;
		image.gameObject.AddComponent<UIDragPanelContents> ();
		image.Value = Value;
		image.isBgImageShow = false;
		image.setBoxColliderPro (Vector3.zero, new Vector3 (72, 72));

		box = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("otherToolIcon", "CheckBox_defaultImage", "uiatlas"), -13, -14, 28, 28, 0);
		box.depth = 5;
		BoxCollider collider = box.gameObject.AddComponent<BoxCollider> ();
		collider.gameObject.AddComponent<UIDragPanelContents> ();
		collider.size = new Vector3 (35, 35);
		UIEventListener.Get (collider.gameObject).onClick = onCheckBoxClick;
		// The checkbox is hidden for empty cells.
		box.gameObject.SetActive (Value != null);

		grid = UICreate.createUIAtlasSimpleBg(image.gameObject, UrlManager.ModuleAtlasPath("otherToolIcon", "single_grid", "uiatlas"), 0, 0, 66, 66, 0);
		grid.depth = 2;
	}

	/// <summary>
	/// Toggles the state, updates refineList to match, then asks the panel to refresh.
	/// </summary>
	void onCheckBoxClick(GameObject go) {
		selected = !selected;
		click ();
		AppFacade.getInstance ().SendNotification ("refreshFightSoulPanel");
	}

	/// <summary>
	/// Keeps the shared refineList in step with selected and avoids duplicate indices. The "false"
	/// notification fires only when an add makes the count equal currCount. The "true" notification
	/// fires only when a removal leaves the list empty.
	/// </summary>
	void click() {
		if (Value == null) return;
		if(selected) {
			if(!FightSoulPanel.refineList.Contains(Value.index)) {
				FightSoulPanel.refineList.Add(Value.index);
				if(FightSoulPanel.refineList.Count == FightSoulUtil.currCount)
					AppFacade.getInstance().SendNotification("refreshFSSelectState", false);
			}
		}
		else {
			FightSoulPanel.refineList.Remove(Value.index);
			if(FightSoulPanel.refineList.Count == 0) {
				AppFacade.getInstance().SendNotification("refreshFSSelectState", true);
			}
		}
	}

	/// <summary>
	/// Acts only when the requested state differs, so repeated calls do not add, remove or notify
	/// again.
	/// </summary>
	public void Select(bool select) {
		if (select != selected) {
			selected = select;
			click();
		}
	}

	/// <summary>
	/// Can be called before Start: Value is stored, and Start later passes it to the image and sets
	/// the checkbox visibility.
	/// </summary>
	public void setData (System.Object data){
		Value = data as ToolVO;
		if(image != null)
			image.Value = Value;

		if(box != null)
			box.gameObject.SetActive(Value != null);
	}
	void OnDestroy () {
		if (image != null) {
			image.Clean ();
			image = null;
		}
		
		if (grid != null) {
			grid.Clean();
			grid = null;
		}
	}
}
