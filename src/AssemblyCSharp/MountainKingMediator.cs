/*
 * Connects a MountainKingWindow to PureMVC: it subscribes only to "setMountainKingRankingData" and
 * passes that notification's body unchanged to the window's method of the same name.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp{
	public class MountainKingMediator : Mediator
	{
		public const string NAME = "MountainKingMediator";
		
		public MountainKingMediator( object viewComponent) : base(NAME, viewComponent)  
		{
		}
		
		public MountainKingWindow getView()
		{
			// The as cast yields null when the view component is not a MountainKingWindow.
			return this.ViewComponent as MountainKingWindow;
		}
		
		override public IList<string> ListNotificationInterests()
		{
			List<string> attentionlist = new List<string>();
			
			attentionlist.Add("setMountainKingRankingData");

			
			return attentionlist;
		}
		
		override public void HandleNotification(INotification notification)
		{
			
			string name = notification.Name;
			object body = notification.Body;
			switch (name)
			{
				case "setMountainKingRankingData":
					this.getView().setMountainKingRankingData (body);
					break;

			}
		}
	}
}
