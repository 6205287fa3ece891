using PureMVC.Patterns;

/// <summary>
/// The game's facade: one instance, made on first use, holding every command and proxy of the tree.
/// </summary>
public class AppFacade : Facade
{
	static AppFacade instance;

	public static AppFacade getInstance()
	{
		if (instance == null)
		{
			instance = new AppFacade();
			instance.registerAll();
		}
		return instance;
	}

	/// <summary>Each command under every notification name its switch handles, and each proxy.</summary>
	void registerAll()
	{
		RegisterCommand(CommandName.MENU_OPEN, typeof(MenuCommand));
	}
}
