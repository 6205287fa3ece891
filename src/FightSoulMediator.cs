/*
 * Connects FightSoulWindow to PureMVC. It subscribes to the three fight soul server responses and
 * to the selection and refresh notifications sent by ElementImage and FightSoulImage, then
 * forwards each one to the matching view method.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Proto;
using System.Collections.Generic;
using cmd;

public class FightSoulMediator : Mediator
{
	public new const string NAME = "FightSoulMediator";

	/// <summary>
	/// The view component is expected to be a FightSoulWindow; otherwise the view property returns
	/// null.
	/// </summary>
	public FightSoulMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public FightSoulWindow view
	{
		get { return ViewComponent as FightSoulWindow; }
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string> ();
		list.Add ("rFightSoulInfo");
		list.Add ("rFightSoulRefine");
		list.Add ("rFightSoulUpgrade");
		list.Add ("sSelectFightSoul");
		list.Add ("refreshFightSoulPanel");
		list.Add ("refreshFSSelectState");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		string name = notification.Name;
		object data = notification.Body;
		// Bodies are cast with "as", so a body of the wrong type reaches the view as null.
		switch(name){
		case "rFightSoulInfo":
			view.setData(data as Proto51403410);
			break;
		case "rFightSoulRefine":
			view.refine(data as Proto51403411);
			break;
		case "rFightSoulUpgrade":
			view.upgrade(data as Proto51403412);
			break;
		case "sSelectFightSoul":
			view.selectElement(data as ProtoFairyAct);
			break;
		case "refreshFightSoulPanel":
			view.refreshFightSoulPanel();
			break;	
		case "refreshFSSelectState":
			// Here the body is unboxed directly and must be a bool, as sent by FightSoulImage.
			view.allSelectOrNot((bool)data);
			break;
		default:
			break;
		}
	}
}
