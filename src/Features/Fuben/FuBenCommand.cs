/*
 * Routes each dungeon notification by name to the matching FuBenProxy request, casting the body to
 * the type that request takes. Names not listed do nothing.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>Routes the dungeons' notifications to FuBenProxy.</summary>
public class FuBenCommand : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		FuBenProxy proxy = (FuBenProxy)Facade.RetrieveProxy (FuBenProxy.NAME);
		switch (notification.Name) {
		case "sExchallengeFuben":
			proxy.sExchallengeFuben ((List<int>)notification.Body);
			break;
		case "sFubenTeamStart":
			proxy.sFubenTeamStart ();
			break;
		case "sFubenInfo":
			proxy.sFubenInfo ();
			break;
		case "sFubenMopup":
			// This case and the other int cases unbox the body, so a missing or non-int body
			// throws.
			proxy.sFubenMopup ((int)notification.Body);
			break;
		case "sFubenResponseTeam":
			proxy.sFubenResponseTeam ((int)notification.Body);
			break;
		case "sEnterFieldFuben":
			proxy.sEnterFieldFuben ();
			break;
		case "sFubenExit":
			proxy.sFubenExit ();
			break;
		case "sFubenBuyStrength":
			proxy.sFubenBuyStrength ((int)notification.Body);
			break;
		case "sFiveSelectProperty":
			proxy.sFiveSelectProperty ((int)notification.Body);
			break;
		}
	}
}
