/*
 * Maps mount notification names to the matching MountProxy request. The proxy is looked up through
 * the facade once and kept in a field. Each case casts the body to the type its call needs: int
 * for choose, evolution and illusion selection, and Proto11400152 for the panel money request.
 * Names not listed do nothing.
 */
using UnityEngine;
using Proto;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class MountCommand : SimpleCommand
{
	private MountProxy proxy;
	
	public override void Execute(INotification notification)
	{
		object body = notification.Body;
		string nname = notification.Name;
		
		if(proxy == null)
		{
			proxy = Facade.RetrieveProxy(MountProxy.NAME) as MountProxy;
		}
		
		switch(nname)
		{
			case "sGetMountInfo":
				proxy.sMountInfo();
				break;
			case "sSitonMount":
				proxy.sSitonMount();
				break;
			case "sGetOffMount":
				proxy.sGetoffMount();
				break;
			case "sChooseMount":
				proxy.sChooseMount((int)body);
				break;
			case "sMountEvolution":
				proxy.sMountEvolution((int)body);
				break;
			case "S_PANEL_MONEY":
				proxy.sPanelMoney((Proto11400152)body);
				break;
			case "sGetMounIllusion":
				proxy.sGetMountIllusionInfo();
				break;
			case "sSelectMountIllusion":
				proxy.sSelectMountIllusion((int)body);
				break;
			case "sRelieveMountIllusion":
				proxy.sRelieveMountIllusion();
				break;	
		}
	}
}
