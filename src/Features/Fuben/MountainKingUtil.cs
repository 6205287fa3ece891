using Proto;

namespace AssemblyCSharp
{
	/// <summary>The Mountain King battle: the last state push not yet shown, and the scenes' config with the routes.</summary>
	public class MountainKingUtil
	{
		public static Proto80401601 infoMsg;
		public static object sceneConfig { get { return ConfigManager.getInstance ().getMiniJson ("scene"); } }
	}
}
