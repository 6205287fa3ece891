/*
 * Passes the bid records in each rFactionMyBidInfo notification to FactionVsMyBidWindow.setData. A
 * body that is not a List<ProtoTravelPeakBet> arrives as null.
 */
using System.Collections.Generic;
using UnityEngine;
using LZ4;
using Proto;
using AssemblyCSharp;


public class FactionVsMyBidMediator : PureMVC.Patterns.Mediator
{
	public new const string NAME = "FactionVsMyBidMediator" ; 

	public FactionVsMyBidMediator( object viewComponent ) : base( NAME, viewComponent ) {}
		
	public FactionVsMyBidWindow view
	{
		get { return ViewComponent as FactionVsMyBidWindow ; }
	}
	
	
	public override IList<string> ListNotificationInterests()
	{ 
		List<string> l = new List<string>() ;
		l.Add ("rFactionMyBidInfo");
	
		return l ;
	}
	
	
	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		string notiName = notification.Name ;
		object notiBody = notification.Body ;
	
		switch(notiName){
		case "rFactionMyBidInfo":
			// This is the only subscribed notification, so this case handles every call.
			view.setData(notiBody as List<ProtoTravelPeakBet>);
			break;
		}
	}
	
	
}
