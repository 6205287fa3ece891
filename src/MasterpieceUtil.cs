/*
 * Static helpers for the masterpiece screens: cached access to the masterpiece config, lookup of
 * an act in MasterpieceWindow.data, level-to-text formatting, per-career model positions, and
 * skill description text from the player_skill config.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class MasterpieceUtil
{
    private static Dictionary<string, object> config;
    private static Dictionary<string, object> skill_data;

    /// <summary>
    /// Loaded on the first call and cached, so every later caller shares one dictionary.
    /// </summary>
    public static Dictionary<string, object> getConfig()
    {
        if (config == null)
        {
            config = ConfigManager.getInstance().getMiniJson("masterpiece") as Dictionary<string, object>;
        }

        return config;
    }

    public static Proto.ProtoFairyAct getAct(int id)
    {
        foreach (Proto.ProtoFairyAct act in MasterpieceWindow.data.fairy_info)
            if (act.id == id)
                return act;
        // An id with no entry in fairy_info yields a new level-0 act that is not added to the
        // list.
        return new Proto.ProtoFairyAct() { id = id, lvl = 0, process = 0 };
    }

    public static string getLvlString(int lvl)
    {
        // The level splits into tier and star. For example, lvl 23 gives type 3 and star 3, so
        // template 108429 is filled with keys 108433 and 108433; star 0 uses key 110956 instead.
        // At or above MAX_LVL the tier is fixed at MAX_LVL/10 and the second key is 108440.
        int type = lvl / 10 + 1;
        int star = lvl % 10;
        if (lvl < MasterpiecePanel.MAX_LVL)
        {
            string str = star == 0 ? LanUtil.getValue(110956) : LanUtil.getValue(108430 + star);
            return string.Format(LanUtil.getValue("108429"), LanUtil.getValue(108430 + type), str);
        }
        else
            return string.Format(LanUtil.getValue("108429"), LanUtil.getValue(108430 + MasterpiecePanel.MAX_LVL / 10), LanUtil.getValue(108440));
    }

    public static List<int> godRingIdList = new List<int>();

    public static Vector3 getMasterpiecePoint(bool isFashion, int carrer)
    {
        string pointName = isFashion ? "animalFashionPoint" : "careerPoint";
        int pointX = JsonUtil.getInt(getConfig(), pointName + "." + carrer + ".0");
        int pointY = JsonUtil.getInt(getConfig(), pointName + "." + carrer + ".1");
        int pointZ = JsonUtil.getInt(getConfig(), pointName + "." + carrer + ".2");
        return new Vector3(pointX, pointY, pointZ);
    }

    public static Dictionary<string, object> getSkillData()
    {
        // Unlike getConfig, this reloads player_skill on every call, and getSkillDesc calls it
        // once per property plus once for the remark.
        skill_data = ConfigManager.getInstance().getMiniJson("player_skill") as Dictionary<string, object>;
        return skill_data;
    }

    internal static string getSkillDesc(Proto.ProtoFairyAct act,bool isCurr)
    {
        int id = act.id;
        string showColor = isCurr ? "[ffff00]{0}[-]" : "[00ff00]{0}[-]";
        List<string> plusList = new List<string>();
        List<object> path = JsonUtil.getMiniObject(getSkillData(), string.Format("{0}.propName", id)) as List<object>;
        foreach (object a in path)
        {
            // With isCurr the detail entry one below act.lvl is read, otherwise the entry at
            // act.lvl; for lvl 3 that is detail.2 versus detail.3. Properties named value or
            // percent get a percent sign.
            string tmpStr = JsonUtil.getString(getSkillData(), string.Format("{0}.detail.{1}.effect.0." + a, id, act.lvl - (isCurr ? 1 : 0)));
            bool showPercent = a as string == "value" || a as string == "percent";
            tmpStr = string.Format(showColor, tmpStr + (showPercent ? "%" : ""));
            plusList.Add(tmpStr);
        }
        string desc = JsonUtil.getString(getSkillData(), string.Format("{0}.reMark", id));
        // The remark is a format string whose {0}, {1}, ... placeholders take the colored values
        // in propName order.
        return string.Format(desc, plusList.ToArray());
    }
}
