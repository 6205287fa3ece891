/*
 * Opens the trail window: the level-up panel, the model and the button that opens the skin window.
 * The static data holds the last trail reply and tells the first reply from an upgrade's. The
 * mediator routes the replies to setData, rWear and showSpoorEffect.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

/// <summary>The trail window: the level-up panel, the trail looks and the button to the skins.</summary>
public class SpoorWindow : Window
{
	public static Proto51403204 data;
	private SpoorPanel spoorPanel;
	private SpoorModel spoorModel;

	protected override void OnStart ()
	{
		// Reset on every opening, so the first reply of this opening counts as first even if an
		// earlier window left data set.
		data = null;
		spoorPanel = UICreate.create<SpoorPanel> (content, 830, -25, 0);
		spoorModel = UICreate.create<SpoorModel> (content, 0, 0, 0);
		Button skins = UICreate.createButton (content, "幻化", 84, -461);
		skins.name = "btnIllusion";
		skins.onClick = go => AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("SpoorIllusionWindow", 0, MenuCategory.CHILD_MENU));
		// Registered before the request below, so the reply already finds its mediator.
		AppFacade.getInstance ().RegisterMediator (new SpoorMediator (this));
		setSize (974, 535);
		AppFacade.getInstance ().SendNotification ("sSpoorInfo");
	}

	/// <summary>The first reply shows the worn trail (or the one of the level); a later one is an upgrade's.</summary>
	internal void setData (Proto51403204 msg)
	{
		bool first = data == null;
		data = msg;
		// The panel is told it is an upgrade on every reply but the first.
		spoorPanel.setData (msg, !first);
		if (first)
			spoorModel.loadModel (PlayerData.getInstance ().data.spoorId);
		spoorModel.setText ();
	}

	internal void rWear (int id)
	{
		// The player's data and the model both take the new worn id, so a later window loads the
		// right trail.
		PlayerData.getInstance ().data.spoorId = spoorModel.wearId = id;
		spoorModel.setText ();
	}

	internal void showSpoorEffect ()
	{
		spoorModel.showSpoorEffect ();
	}

	public override void destroy ()
	{
		AppFacade.getInstance ().RemoveMediator (SpoorMediator.NAME);
		base.destroy ();
	}
}

public class SpoorMediator : Mediator
{
	public new const string NAME = "SpoorMediator";

	public SpoorMediator (object view) : base (NAME, view)
	{
	}

	/// <summary>
	/// Casts on each use, so a view of another type gives null here.
	/// </summary>
	private SpoorWindow view { get { return ViewComponent as SpoorWindow; } }

	public override IList<string> ListNotificationInterests ()
	{
		return new List<string> { "rSpoorInfo", "rWearSpoor", "hideSpoorEffect" };
	}

	public override void HandleNotification (INotification n)
	{
		switch (n.Name) {
		case "rSpoorInfo":
			view.setData (n.Body as Proto51403204);
			break;
		case "rWearSpoor":
			view.rWear ((int)n.Body);
			break;
		case "hideSpoorEffect":
			view.showSpoorEffect ();
			break;
		}
	}
}
