/*
 * Shows the master icon slot (a phoenix sprite over a grid). It opens FightSoulMasterWindow for
 * the stored type when clicked. setEffect swaps the selection effect by type.
 */
using UnityEngine;

public class FightSoulMaster : MonoBehaviour {

	private UIAtlasSimpleBg phoenix;
	private UIAtlasSimpleBg grid;
	private UIEffect effect;
	private int type;

	void Start() {
		phoenix = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("fightSoul", "phoenix", "uiatlas"), 0, 0, 1, 1, 0);
		phoenix.depth = 3;

		grid = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("fightSoul", "grid2", "uiatlas"), 0, 0, 1, 1, 0);
		grid.depth = 2;

		BoxCollider collider = gameObject.AddComponent<BoxCollider> ();
		collider.size = new Vector3 (70, 70);
		UIEventListener.Get (gameObject).onClick = showInfo;
		
	}

	void showInfo(GameObject go) {
		FightSoulMasterWindow.getInstance ().showWindow (type);
	}

	/// <summary>
	/// Types of 0 or below are ignored and keep the previous type and effect. Otherwise the old
	/// effect is destroyed before a new one is loaded, whose name ends in "select0" plus the type;
	/// for example, type 2 gives "select02".
	/// </summary>
	public void setEffect(int type) {
		if (type <= 0) return;
		this.type = type;
		if (effect != null) Destroy (effect.gameObject);
		effect = UICreate.createEffect (gameObject, UrlManager.ModelPath ("GUI_wuHun_select0" + type, "effects/fightSoul"), 0, 0, 0, null);
	}

	void OnDestroy () {

		if (phoenix != null) {
			phoenix.Clean ();
			phoenix = null;
		}
		
		if (grid != null) {
			grid.Clean ();
			grid = null;
		}
	}

}
