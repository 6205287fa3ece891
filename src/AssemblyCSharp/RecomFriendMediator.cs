/*
 * Ties a RecomFriendWindow view to the facade. When "rPushFrienInfo" is sent, its body is passed
 * as a RecomFriendVO to the window's SetInfo.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace AssemblyCSharp
{
	public class RecomFriendMediator:Mediator
	{
		public new const string NAME = "RecomFriendMediator";
		public RecomFriendMediator(object viewComponent):base(NAME,viewComponent)
		{

		}
		public RecomFriendWindow getView()
		{
			return this.ViewComponent as RecomFriendWindow;
		}
		
		public override IList<string> ListNotificationInterests ()
		{
			List<string> list=new List<string>();
			list.Add("rPushFrienInfo");
			return list;
		}

		public override void HandleNotification (INotification notification)
		{
			string nowName=notification.Name;
			object nowbody = notification.Body;
			switch(nowName)
			{
			case "rPushFrienInfo":
				// A body that is not a RecomFriendVO reaches SetInfo as null.
				getView().SetInfo(nowbody as RecomFriendVO);
				break;
			}
		}
		
		
	}
}
