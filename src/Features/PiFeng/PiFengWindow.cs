using System.Collections.Generic;
using Proto;
using UnityEngine;

/// <summary>
/// The cloak window (module "PiFeng"): the level-up panel, the looks and the button to the carving window.
/// The info reply gives the cloak's look, level, progress and carvings; the upgrade reply its new level and progress.
/// </summary>
public class PiFengWindow : Window
{
	private static PiFengWindow instance;
	public static ProtoFairyAct currAct;
	/// <summary>The carvings in the holes, as the last info or carving reply gave them.</summary>
	public static List<ClothInsertInfo> clothInfo;
	public PiFengPanel pifengPanel;
	public PiFengModel pifengModel;
	/// <summary>True once the first info has been shown.</summary>
	public bool updateUI;
	private UIAtlasSimpleBg btnCarving;
	private UISprite tipsSprite;

	public static PiFengWindow GetInstance ()
	{
		return instance;
	}

	protected override void OnStart ()
	{
		instance = this;
		pifengPanel = UICreate.create<PiFengPanel> (content, 830, -25, 0);
		pifengModel = UICreate.create<PiFengModel> (content, 0, 0, 0);
		btnCarving = UICreate.createUIAtlasSimpleBg (content, UrlManager.ModuleAtlasPath ("pifeng", "carving", "uiatlas"), 84, -461);
		btnCarving.name = "btnCarving";
		btnCarving.depth = 1;
		btnCarving.gameObject.AddComponent<BoxCollider> ().size = new Vector3 (80, 80);
		UIEventListener.Get (btnCarving.gameObject).onClick = go => AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("PiFengCarving", 0, MenuCategory.CHILD_MENU));
		AppFacade.getInstance ().RegisterMediator (new PiFengMediator (this));
		setSize (974, 535);
		AppFacade.getInstance ().SendNotification ("sPiFengInfo");
	}

	internal void setData (object body)
	{
		Proto51401720 msg = body as Proto51401720;
		currAct = new ProtoFairyAct { id = msg.shape, lvl = msg.lvl, process = msg.degree };
		clothInfo = msg.insert;
		pifengPanel.setData (currAct);
		pifengModel.loadModel ();
		pifengModel.setText ();
		updateUI = true;
	}

	internal void rUpgrade (Proto51401721 msg)
	{
		currAct.lvl = msg.lvl;
		currAct.process = msg.degree;
		pifengPanel.setData (currAct, true);
		pifengModel.setText ();
	}

	internal void rWear (int shape)
	{
		currAct.id = pifengModel.wearId = PlayerData.getInstance ().data.clothId = shape;
		pifengModel.setText ();
	}

	internal void ShowCarvingTips ()
	{
		if (tipsSprite == null) {
			tipsSprite = UICreate.createUISprite (btnCarving.gameObject, "tipsIcon", 30, 30);
			tipsSprite.depth = 2;
			tipsSprite.SetDimensions (15, 15);
		}
	}

	internal void hideModel ()
	{
		pifengModel.hideModel ();
	}

	internal void showModel ()
	{
		pifengModel.showModel ();
	}

	public override void destroy ()
	{
		AppFacade.getInstance ().RemoveMediator (PiFengMediator.NAME);
		base.destroy ();
	}
}
