using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// "menuOpen": opens the module of the ModuleParam (kept if already open); index -1 or category 2
/// closes it.
/// </summary>
public class MenuCommand : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		ModuleParam param = (ModuleParam)notification.Body;
		if (param.index == -1 || param.category == 2)
			ModuleConfig.getInstance ().close (param.name);
		else
			ModuleConfig.getInstance ().getModule (param.name, true);
	}
}
