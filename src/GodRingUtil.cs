/*
 * Static helpers over the godRing config, cached on the first getConfig call, and the player_skill
 * config, which is reloaded on every getSkillData call. A ring's type is the 1-based index of the
 * ring_list group containing its id, or 0 when none does. Attribute and skill paths in the config
 * start with this type. getSkillDesc builds a coloured skill description, and carrerGodRing checks
 * an id against the list for the player's career.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class GodRingUtil
{
    public static List<int> godRingIdList = new List<int>();
    static Dictionary<string, object> config;
    static Dictionary<string, object> skill_data;

    public static Dictionary<string, object> getConfig()
    {
        if (config == null)
        {
            config = ConfigManager.getInstance().getMiniJson("godRing") as Dictionary<string, object>;
        }
        return config;
    }

    public static Dictionary<string, object> getSkillData()
    {
        skill_data = ConfigManager.getInstance().getMiniJson("player_skill") as Dictionary<string, object>;
        return skill_data;
    }

    /// <summary>
    /// Example: with ring_list [[11,12],[21,22]], id 21 returns 2 and id 30 returns 0.
    /// </summary>
    public static int getGodRingType(int id)
    {
        List<object> godRingList = JsonUtil.getMiniObject(getConfig(), "ring_list") as List<object>;
        for (int i = 0; i < godRingList.Count; i++)
        {
            List<object> list = godRingList[i] as List<object>;
            for (int j = 0; j < list.Count; j++)
            {
                if (Convert.ToInt32(list[j]) == id) return i + 1;
            }
        }
        return 0;
    }

    internal static string getSkillDesc(GodRingData data, bool isCurr)
    {
        int skillId = JsonUtil.getInt(getConfig(), getGodRingType(data.id) + ".skill_id");
        string cl = isCurr ? "[ffff00]{0}[-]" : "[00ff00]{0}[-]";
        List<string> effectList = new List<string>();
        List<object> propNameList = JsonUtil.getMiniObject(getSkillData(), string.Format("{0}.propName", skillId)) as List<object>;
        foreach (object attr in propNameList)
        {
            // The detail level is data.id % 10, minus 1 for the current ring; id 23 reads detail 2
            // for current and 3 for next.
            string effect = JsonUtil.getString(getSkillData(), string.Format("{0}.detail.{1}.effect.0." + attr, skillId, data.id % 10 - (isCurr ? 1 : 0)));
            // Values for use_rate and percent are shown with a percent sign.
            bool percent = attr as string == "use_rate" || attr as string == "percent";
            effect = string.Format(cl, effect + (percent ? "%" : ""));
            effectList.Add(effect);
        }
        string remark = JsonUtil.getString(getSkillData(), string.Format("{0}.reMark", skillId));
        // The remark is a format string whose placeholders take effects in propName order.
        return string.Format(remark, effectList.ToArray());
    }

    public static bool carrerGodRing(int id)
    {
        // Career 1 reads the list at carrer.0.
        List<object> list = JsonUtil.getMiniObject(getConfig(), "carrer." + (PlayerData.getInstance().data.career - 1)) as List<object>;
        foreach (object attr in list)
        {
            if (Convert.ToInt32(attr) == id) return true;
        }
        return false;
    }
}

public class GodRingData
{
    public int id;

    public int level;

    public int process;

    public int select;

    public int isFull;
}
