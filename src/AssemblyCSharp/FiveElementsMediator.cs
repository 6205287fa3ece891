/*
 * Forwards one PureMVC notification to the five-elements window. The mediator registers interest
 * only in "rFiveSelectPropeety". When that notification arrives, it casts the body to
 * Proto80400929 and hands it to the view's setData.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Proto;
namespace AssemblyCSharp{ 
	public class FiveElementsMediator : PureMVC.Patterns.Mediator{ 
		public new const string NAME = "FiveElementsMediator"; 
		public FiveElementsMediator (string mediatorName=null,Component viewComponent = null):base(mediatorName,viewComponent){

		}
		/// <summary>
		/// The as-cast yields null when the view component is not a FiveElementsWindow.
		/// </summary>
		public FiveElementsWindow view{ 
			get{	return (ViewComponent as FiveElementsWindow); 
			}	
		} 

		public override IList<string> ListNotificationInterests(){ 
			List<string> list = new List<string>();
			list.Add("rFiveSelectPropeety");
			return list; 
		}

		public override void HandleNotification(INotification notification){ 
			string name = notification.Name; 
			object data = notification.Body;
			switch (name) {
			case "rFiveSelectPropeety":
				view.setData((Proto80400929)data);
				break;
			}
		}
	} 
}
