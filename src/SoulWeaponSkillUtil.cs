/*
 * Reads the "soulweapon" and "player_skill" config tables and turns them into what the soul-weapon
 * screens show and check. The soulweapon table and the four skill ids derived from it are cached
 * after first use. player_skill is fetched again on every getSkillData call. getSkillDesc fills a
 * remark template with colour-tagged effect values, and isCanActivate totals level costs against
 * bag and coin.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class SoulWeaponSkillUtil {
    #region 剑魂图谱数据 
    private static Dictionary<string, object> config;
    static Dictionary<string, object> skill_data;
    #endregion
    #region 四个技能的ID
    static List<int> skillList;
    #endregion
    #region 获取剑魂图谱数据
    public static Dictionary<string, object> getConfig() {
        if (config == null)
            config = ConfigManager.getInstance().getMiniJson("soulweapon") as Dictionary<string, object>;
        return config;
    }
    #endregion
    #region 获取技能数据
    public static Dictionary<string, object> getSkillData() {
        skill_data = ConfigManager.getInstance().getMiniJson("player_skill") as Dictionary<string, object>;
        return skill_data;
    }
    #endregion
    #region 获取技能描述信息
    /// <summary>
    /// Each property name selects one value of effect 0 at the given level; "value" and "percent"
    /// gain a percent sign. Example: propName ["value"], detail.2.effect.0.value "5" and isCurr
    /// true give "[ffff00]5%[-]", which is substituted into reMark's {0}.
    /// </summary>
    internal static string getSkillDesc(int skillId, int level, bool isCurr) {
        string red = "[00ff00]{0}[-]";
        if (isCurr)
            red = "[ffff00]{0}[-]";

        List<string> values = new List<string>();
        List<object> propNameList = JsonUtil.getMiniObject(getSkillData(), skillId + ".propName") as List<object>;
        foreach (object obj in propNameList) {
            {
                var value = JsonUtil.getString(getSkillData(), skillId + ".detail." + level + ".effect.0." + (obj as string));
                var b = (obj as string == "value" || obj as string == "percent");
                value = string.Format(red, value + (b ? "%" : ""));
                values.Add(value);
            }
        }

        string val = JsonUtil.getString(getSkillData(), skillId + ".reMark");

        return string.Format(val, values.ToArray());
    }
    #endregion
    #region 获取等级描述信息
    /// <summary>
    /// Example: lvl 23 gives dan 3 and xx 3, so entries 108433 and 108433; lvl 20 gives dan 3 and
    /// xx 0, so 108433 and 110956; lvl 70 or more always uses 108437 and 108440.
    /// </summary>
    public static string getLvlString(int lvl) {
        int dan = lvl / 10 + 1;
        int xx = lvl % 10;
        if (lvl < 70) { //小于化神9阶不拆分
            string xx1 = (xx == 0) ? LanUtil.getValue(110956) : LanUtil.getValue(108430 + xx);
            return string.Format(LanUtil.getValue("108429"), LanUtil.getValue(108430 + dan), xx1);

        }
        else {
            return string.Format(LanUtil.getValue("108429"), LanUtil.getValue(108437), LanUtil.getValue(108440));
        }
    }
    #endregion 

    #region 获取技能名称
    internal static string getSkillName(int skillId) {
        string name = JsonUtil.getString(getSkillData(), skillId + ".name");
        return name;
    }
    #endregion

    public static List<int> SkillIDList {
        get {
            if (skillList == null) {
                skillList = new List<int>();
                for (int i = 0; i < 4; i++) {
                    int value = JsonUtil.getInt(getConfig(), string.Format("skill_activate.{0}.1", i));
                    skillList.Add(value);
                }
            }
            return skillList;
        }
    }

    /// <summary>
    /// Sums costs for every level from data.level through level inclusive, e.g. 2 to 4 adds cost.2,
    /// cost.3 and cost.4; if level is below data.level, both totals stay 0. Bound and unbound
    /// copper count together as coin.
    /// </summary>
    internal static bool isCanActivate(Proto51403101 data, int level) {
        int costProps = 0;
        int costCoin = 0;
        for (int i = data.level; i <= level; i++) {
            costProps += JsonUtil.getInt(getConfig(), "cost." + i + ".0");
            costCoin += JsonUtil.getInt(getConfig(), "cost." + i + ".1");
        }

        long copper = PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper;
        bool sufficientProps = PackListUtil.getInstance().getVoInBag("201300014").counts >= costProps;
        bool sufficientCoin = copper >= costCoin;

        if (!sufficientProps || !sufficientCoin)
            return false;
        else
            return true;

    }
}
