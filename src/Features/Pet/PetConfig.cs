using System.Collections.Generic;

/// <summary>The mount and pet tables: mount grades and shapes, pets, pet growth and souls, pet evolution tracks.</summary>
public static class MountEvolutionConfig
{
	private static Dictionary<string, object> table (string name)
	{
		return ConfigManager.getInstance ().getMiniJson (name) as Dictionary<string, object>;
	}

	/// <summary>By mount grade: its name and its eight stats (currentProperty); by mount shape: its name.</summary>
	public static Dictionary<string, object> getConfig () { return table ("mountEvolution"); }

	/// <summary>By pet sort: its name, head icon and model; by model: its phases (PetPhase) and their models.</summary>
	public static Dictionary<string, object> getPetConfig () { return table ("pet"); }

	/// <summary>The aptitude thresholds of the name colours, and by growth its stat bonuses.</summary>
	public static Dictionary<string, object> getGrowUpConfig () { return table ("petGrowUp"); }

	public static Dictionary<string, object> getSoulConfig () { return table ("petSoul"); }

	public static Dictionary<string, object> getEvolutionConfig () { return table ("petEvolution"); }
}

/// <summary>The skills by id: name, and multi 1 for a skill that hits a group.</summary>
public static class SkillConfig
{
	public static Dictionary<string, object> getConfig ()
	{
		return ConfigManager.getInstance ().getMiniJson ("skill") as Dictionary<string, object>;
	}
}

public static class SkillUtil
{
	public static bool isMulit (int skillId)
	{
		return JsonUtil.getInt (SkillConfig.getConfig (), skillId + ".multi") == 1;
	}
}
