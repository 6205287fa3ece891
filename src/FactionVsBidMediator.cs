/*
 * Forwards the bid notifications it subscribes to onto the FactionBidWindow it was built with,
 * choosing the window method by notification name.
 */
using System.Collections.Generic;
using UnityEngine;
using LZ4;
using Proto;
using AssemblyCSharp;


public class FactionVsBidMediator : PureMVC.Patterns.Mediator
{
	public new const string NAME = "FactionVsBidMediator" ; 

	public FactionVsBidMediator( object viewComponent ) : base( NAME, viewComponent ) {}
		
	public FactionBidWindow view
	{
		get { return ViewComponent as FactionBidWindow ; }
	}
	
	
	public override IList<string> ListNotificationInterests()
	{ 
		List<string> l = new List<string>() ;
		l.Add ("rPeakTeamInfo");
		l.Add ("sPeakBidTurns");
		l.Add("rPeakBidList");
		return l ;
	}
	
	
	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		string notiName = notification.Name ;
		object notiBody = notification.Body ;
	
		switch(notiName){
			
		case "rPeakBidList":
			view.setBidList(notiBody as List<int>);
			break;
			
		case "rPeakTeamInfo":
			view.setData(notiBody as PTLeagueItem);
			break;
			
		case "sPeakBidTurns":
			// A Proto50401704 body goes whole to setBidInfo. Any other body is turned to text and
			// parsed as an int, so a body whose text is not a number throws here.
			if(notiBody is Proto50401704){
				view.setBidInfo(notiBody as Proto50401704);
			}
			else
				view.setBidIndex(int.Parse(notiBody.ToString()));
			break;
		}
	}
}
