/*
 * Static helpers over two config tables: "heart" is loaded on the first getConfig and cached, and
 * "player_skill" is fetched again on every getSkillData call. getSkillDesc builds a colored skill
 * description, and isCanActivate checks item and copper costs across a range of levels.
 */
using AssemblyCSharp;
using System;
using System.Collections.Generic;

public class HeartUtil
{
    private static Dictionary<string, System.Object> config;
    private static Dictionary<string, System.Object> skill_data;

    public static Dictionary<string, System.Object> getConfig()
    {
        if (config == null)
            config = ConfigManager.getInstance().getMiniJson("heart") as Dictionary<string, System.Object>;
        return config;
    }
    public static Dictionary<string, System.Object> getSkillData()
    {
        skill_data = ConfigManager.getInstance().getMiniJson("player_skill") as Dictionary<string, System.Object>;
        return skill_data;
    }

    internal static string getSkillDesc(int skillId, int level, bool isCurr)
    {
        string format;
        List<string> list ;
        format = isCurr ? "[ffff00]{0}[-]" : "[00ff00]{0}[-]";
        list = new List<string>();
        // Each name in "<id>.propName" picks a value from "<id>.detail.<level>.effect.0.<name>",
        // colored yellow for current or green otherwise. The values fill the {0}, {1}, … slots of
        // "<id>.reMark" in propName order.
        List<System.Object> propList = JsonUtil.getMiniObject(getSkillData(), String.Format("{0}.propName", skillId)) as List<System.Object>;
        foreach (string prop in propList)
        {
            string propValue = JsonUtil.getString(getSkillData(), String.Format("{0}.detail.{1}.effect.0.", skillId, level) + prop);
            propValue = String.Format(format, propValue);
            list.Add(propValue);
        }
        string p = JsonUtil.getString(getSkillData(), String.Format("{0}.reMark", skillId));
        return String.Format(p, list.ToArray());
    }

    internal static bool isCanActivate(Proto.Proto51403101 data, int level)
    {
        int needFruit = 0;
        int needCopper = 0;
        // Adds up costs from data.level through level inclusive; data.level 5 and level 7 sum the
        // rows for 5, 6 and 7. If level is below data.level, nothing is needed and the result is
        // true.
        for (int i = data.level; i <= level; i++)
        {
            needFruit += JsonUtil.getInt(getConfig(), "cost." + i + ".0");
            needCopper += JsonUtil.getInt(getConfig(), "cost." + i + ".1");
        }
        // Bound and unbound copper count together, matching the panel's shortfall check.
        long hasCopper = PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper;
        bool enoughFruit = PackListUtil.getInstance().getVoInBag("201300014").counts >= needFruit;
        bool enoughCopper = hasCopper >= needCopper;
        if( !enoughFruit )return false;
        if( !enoughCopper )return false;
        return true;
    }
}
