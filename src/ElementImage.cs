/*
 * Displays one element slot as layered atlas sprites: a grid, the element icon and a level label,
 * plus a click collider. Clicking moves one shared "progress" highlight onto the clicked slot and
 * sends "sSelectFightSoul" with the slot's ProtoFairyAct. Sprites added to cleanList are cleaned
 * when the object is destroyed.
 */
using UnityEngine;
using Proto;
using System.Collections.Generic;
using AssemblyCSharp;

public class ElementImage : MonoBehaviour {
	private ProtoFairyAct data;
	private UIAtlasSimpleBg grid;
	/// <summary>
	/// Static, so every ElementImage shares one progress sprite. It is created by the first
	/// instance whose Start runs.
	/// </summary>
	private static UIAtlasSimpleBg progress;
	private UIAtlasSimpleBg element;
	private GameObject effect;
	private UILabel lblLvl;

	void Start() {
		grid = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath ("fightSoul", "element_grid", "uiatlas"), 0, 0, 1, 1, 0);
		grid.depth = 2;
		cleanList.Add (grid);

		// Later instances skip this and reuse the existing sprite, so only the creating instance
		// adds it to its cleanList.
		if (progress == null) {
			progress = UICreate.createUIAtlasSimpleBg (gameObject, UrlManager.ModuleAtlasPath ("fightSoul", "progress", "uiatlas"), 0, 0, 1, 1, 0);
			progress.depth = 4;
			cleanList.Add (progress);
		}

		BoxCollider collider = gameObject.AddComponent<BoxCollider> ();
		collider.size = new Vector3 (80, 80);
		collider.center = Vector3.zero;

		UIEventListener.Get (gameObject).onClick = showThis;

		lblLvl = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
		lblLvl.name = "lblLvl";
		lblLvl.depth = 4;
		lblLvl.pivot = UIWidget.Pivot.Center;
		lblLvl.transform.localPosition = new Vector3(0, -25);
		lblLvl.fontSize = 18;
	}

	/// <summary>
	/// Reparenting the shared sprite to the clicked object moves the single highlight there and
	/// removes it from the previously selected slot.
	/// </summary>
	void showThis(GameObject go) {
		progress.transform.parent = go.transform;
		progress.transform.localPosition = Vector3.zero;

		AppFacade.getInstance().SendNotification("sSelectFightSoul", data);
	}

	/// <summary>
	/// Requires Start to have run, because lblLvl is created there.
	/// </summary>
	public void setData(ProtoFairyAct data) {
		this.data = data;
		lblLvl.text = data.lvl + "级";
		setElement (data.id);
	}

	public void setLvl(int lvl) {
		lblLvl.text = lvl + "级";
	}

	/// <summary>
	/// Each call creates a new element sprite at depth 3, between the grid (2) and progress (4),
	/// and registers it for cleanup.
	/// </summary>
	void setElement(int id) {
		string name = FightSoulUtil.getElementName (id);
		element = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("fightSoul", name, "uiatlas"), 0, 0, 1, 1, 0);
		element.depth = 3;
		cleanList.Add (element);
	}
	void setProgress(int p) {
		progress.fillAmount = 0;
	}

	List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();

	void OnDestroy () {
		for (int i = 0; i < cleanList.Count; i++) {
			cleanList [i].Clean ();
		}
		cleanList.Clear ();
	}
}
