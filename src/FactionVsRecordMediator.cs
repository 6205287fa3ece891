/*
 * Passes each rFactionMyRecord reply to FactionVsRecordWindow.setData as a Proto50401709.
 * FactionVsRecordMediator2 subscribes to the same notification for the same window type, so if
 * both are registered, each reply is delivered twice.
 */
using System.Collections.Generic;
using UnityEngine;
using LZ4;
using Proto;
using AssemblyCSharp;


public class FactionVsRecordMediator : PureMVC.Patterns.Mediator
{
	public new const string NAME = "FactionVsRecordMediator" ; 

	public FactionVsRecordMediator( object viewComponent ) : base( NAME, viewComponent ) {}
		
	public FactionVsRecordWindow view
	{
		get { return ViewComponent as FactionVsRecordWindow ; }
	}
	
	
	public override IList<string> ListNotificationInterests()
	{ 
		List<string> l = new List<string>() ;
		l.Add("rFactionMyRecord");
		return l ;
	}
	
	
	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		string notiName = notification.Name ;
		object notiBody = notification.Body ;
	
		switch(notiName){
		case "rFactionMyRecord":
			view.setData(notiBody as Proto50401709);
			break;
		}
	}
	
	
}
