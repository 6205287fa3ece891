using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Proto;



/// <summary>
/// Sends two notifications to a MasterpieceSoulWindow: a skill selection id goes to selected, and
/// the soul upgrade result from the proxy goes to rUpgrade.
/// </summary>
public class MasterpieceSoulMediator : Mediator {
	public const string NAME = "MasterpieceSoulMediator";
	
	public MasterpieceSoulMediator(object viewComponent ):base( NAME, viewComponent ){

	}


	public MasterpieceSoulWindow view{
		get{
			return ViewComponent as MasterpieceSoulWindow;
		}
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> notis = new List<string>();
		notis.Add("selectMasterpieceSoulSkill");
		notis.Add("rMasterpieceSoul");

		
		return notis;
	}
	
	public override void HandleNotification( INotification notification )
	{
		string noti = notification.Name;
		object body = notification.Body;
		
		switch(noti)
		{
			case "selectMasterpieceSoulSkill":
				view.selected((int)body);
				break;
			case "rMasterpieceSoul":
				// A body that is not a ProtoFairyAct arrives as null.
				view.rUpgrade(body as ProtoFairyAct);
				break;
			
		}

	}
}
