/*
 * Binds a LoveGiftWindow to two notifications. The "rLoveGiftInfo" reply passes its Proto51401806
 * body to the window's setData, and "updateGold" makes the window refresh its own data.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Proto;

public class LoveGiftMediator : Mediator
{
	public new const string NAME = "LoveGiftMediator";
	public LoveGiftMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}
	
	public LoveGiftWindow view
	{
		// Null when the view component is not a LoveGiftWindow, so both notification handlers
		// depend on the right component being registered.
		get { return ViewComponent as LoveGiftWindow; }
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> notificationList = new List<string>();
		notificationList.Add("rLoveGiftInfo");
		notificationList.Add("updateGold");

		return notificationList;
	}
	
	public override void HandleNotification(INotification notification)
	{
		string type = notification.Name;
		object data = notification.Body;
		
		switch (type)
		{
		case "rLoveGiftInfo":
			view.setData(data as Proto51401806);
			break;
		case "updateGold":
			view.refreshData();
			break;
		}
	}
	
	
}
