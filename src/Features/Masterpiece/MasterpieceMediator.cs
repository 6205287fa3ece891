/*
 * Links the masterpiece screen to the server through PureMVC. MasterpieceCommand turns each "s"
 * notification into a MasterpieceProxy request, and MasterpieceMediator passes the "r" replies it
 * subscribes to on to MasterpieceWindow. The notification names are the only link between the two,
 * so a renamed string must change on both the sending and the receiving side.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

/// <summary>Hands the masterpiece's replies to MasterpieceWindow.</summary>
public class MasterpieceMediator : Mediator
{
	public new const string NAME = "MasterpieceMediator";

	public MasterpieceMediator (object view) : base (NAME, view)
	{
	}

	private MasterpieceWindow view { get { return ViewComponent as MasterpieceWindow; } }

	public override IList<string> ListNotificationInterests ()
	{
		return new List<string> { "rMasterPieceInfo", "rUpgradeMasterpiece", "rWearMasterpiece", "rUseTalentDrug" };
	}

	public override void HandleNotification (INotification n)
	{
		switch (n.Name) {
		case "rMasterPieceInfo":
			view.setData (n.Body);
			break;
		case "rUpgradeMasterpiece":
			view.rUpgrade (n.Body as ProtoFairyAct);
			break;
		case "rWearMasterpiece":
			// The wear and talent-drug replies must carry a boxed int, because any other body
			// makes the unboxing cast throw.
			view.rWear ((int)n.Body);
			break;
		case "rUseTalentDrug":
			view.refreshTalentDrug ((int)n.Body);
			break;
		}
	}
}

/// <summary>Sends the masterpiece's requests through MasterpieceProxy.</summary>
public class MasterpieceCommand : SimpleCommand
{
	public override void Execute (INotification n)
	{
		// The proxy must already be registered under MasterpieceProxy.NAME. Otherwise this yields
		// null and every case throws.
		MasterpieceProxy proxy = Facade.RetrieveProxy (MasterpieceProxy.NAME) as MasterpieceProxy;
		switch (n.Name) {
		case "sMasterPieceInfo":
			proxy.sMasterpieceInfo ();
			break;
		case "sUpgradeMasterpiece":
			proxy.sUpgradeMasterpiece (n.Body);
			break;
		case "sWearMasterpiece":
			proxy.sWearMasterpiece (n.Body);
			break;
		case "sUseTalentDrug":
			proxy.useTalentDrug ();
			break;
		case "sMasterpieceSoul":
			proxy.sUpgradeMasterpieceSoul (n.Body);
			break;
		}
	}
}

// Imported by MasterpieceTalent, which uses nothing from it.
namespace UnitySceneUtils { }
