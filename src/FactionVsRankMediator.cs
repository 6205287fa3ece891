/*
 * Passes each rFactionWorthRank reply to FactionVsRankWindow.setData as a Proto50401708, where it
 * becomes the next page of the worth ranking. A body of another type arrives as null.
 */
using System.Collections.Generic;
using UnityEngine;
using LZ4;
using Proto;
using AssemblyCSharp;


public class FactionVsRankMediator : PureMVC.Patterns.Mediator
{
	public new const string NAME = "FactionVsRankMediator" ; 

	public FactionVsRankMediator( object viewComponent ) : base( NAME, viewComponent ) {}
		
	public FactionVsRankWindow view
	{
		get { return ViewComponent as FactionVsRankWindow ; }
	}
	
	
	public override IList<string> ListNotificationInterests()
	{ 
		List<string> l = new List<string>() ;
		l.Add("rFactionWorthRank");
		return l ;
	}
	
	
	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		string notiName = notification.Name ;
		object notiBody = notification.Body ;
	
		switch(notiName){
		case "rFactionWorthRank":
			view.setData(notiBody as Proto50401708);

			break;
		}
	}
	
	
}
