/*
 * Passes server replies republished by PropSaleProxy to the PropSaleWindow it wraps. rOpenPropSale
 * goes to rOpenWindow, rSelectPage to rSelectPage, and rBuyThings to RefreshData. Each body is
 * cast with as, so a body of another type arrives as null.
 */
using Proto;
using System.Collections.Generic;

public class PropSaleMediator : PureMVC.Patterns.Mediator
{	
	public new const string NAME = "PropSaleMediator";

	public PropSaleMediator(object viewComponent):base(PropSaleMediator.NAME,viewComponent)
	{
	}

	public PropSaleWindow view
	{
		get{ return (ViewComponent as PropSaleWindow);}
	}
	
	public override IList<string>ListNotificationInterests()
	{
			List<string> list = new List<string>();
			
			list.Add("rOpenPropSale");
			list.Add("rBuyThings");
			list.Add("rSelectPage");
			
			return list;		
	}
	
	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		string name = notification.Name;
		object msg = notification.Body;
		
		switch( name )
		{
		case "rOpenPropSale":
			view.rOpenWindow(msg as Proto51403701);
			break;
		case "rSelectPage":
			view.rSelectPage(msg as Proto51403702);
			break;
		case "rBuyThings":
			view.RefreshData(msg as Proto51403703);
			break;
		}
	}
}
