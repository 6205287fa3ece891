using AssemblyCSharp;

/// <summary>The quartet quest's state the tracker shares with the quartet window (another part of the program).</summary>
public static class TaskUtil
{
	public static TaskVO quartetTask;
	// The quartet window's page (1 rescue, 2 dig, 3 chase) and the chase token's quality.
	public static int quartUIType, quartUIQuality;
	// The routes to the fairy and to the treasure map's dig point, once known.
	public static AutoRouteVO QuartetXianNvRouteVo, QuartetDigRouteVo;

	/// <summary>Digs with the treasure map when standing on its dig point (the dig bar runs); false elsewhere.</summary>
	public static bool digQuartetMap (this RolePlayer player, UnityEngine.Vector2 point)
	{
		if (QuartetDigRouteVo == null || point != QuartetDigRouteVo.absolute)
			return false;
		SkillPrepare.getInstance ().show (player, 3);
		return true;
	}
}
