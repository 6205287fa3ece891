/*
 * Static helpers over the "fightSoul" JSON config and the player's pack. The config is loaded on
 * first access and cached. Element names, the level cap and per-level stats are read from it by
 * dotted paths built from a soul id and level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class FightSoulUtil {

    private static Dictionary<string, System.Object> _config;
    public static Dictionary<string, System.Object> config
    {
        get
        {
            // If the lookup does not yield a dictionary the field stays null and the next access
            // tries again.
            if (_config == null)
            {
                _config =ConfigManager.getInstance().getMiniJson("fightSoul") as Dictionary<string, System.Object>;
            }
            return _config;
        }
    }

    public static string getElementCName(int id)
    {
        return JsonUtil.getString(FightSoulUtil.config, "fightSoul." + id + ".cname");
    }

    public static string getElementName(int id)
    {
        return JsonUtil.getString(FightSoulUtil.config, "fightSoul." + id + ".element");
    }

    public static List<ToolVO> getRefineList()
    {
        List<ToolVO> fightSoulRefineList = new List<ToolVO>();
        System.Collections.Hashtable table=PackListUtil.getInstance().getDataProvides(0);
        // Reads the table by integer keys 0 to Count-1 and keeps the props flagged for soul
        // refining.
        for (int i = 0; i < table.Count;i++ )
        {
            if (table[i] is PropsVO &&(table[i] as PropsVO).isSoulRefine)
            {
                fightSoulRefineList.Add(table[i] as ToolVO);
            }
        }
        return fightSoulRefineList;
    }

    /// <summary>
    /// Item count set by each setRefinePack call.
    /// </summary>
    public static int currCount=0;
    
    /// <summary>
    /// Read from the config on every access, not cached.
    /// </summary>
    public static int maxLvl 
    {
        get 
        {
            return JsonUtil.getInt(config, "max_lvl");
        }
    }

    /// <summary>
    /// Stat names are the keys under "fightSoul.&lt;id&gt;.attr", and each value is read at
    /// "fightSoul.&lt;id&gt;.attr.&lt;stat&gt;.&lt;lvl&gt;", so id 3, level 2, attack reads
    /// "fightSoul.3.attr.attack.2".
    /// </summary>
    public static Dictionary<string, int> getPropDic(int id,int lvl)
    {
        Dictionary<string, int> result=new Dictionary<string,int>();
        Dictionary<string, System.Object> propDic=JsonUtil.getMiniObject(config, "fightSoul."+id+".attr") as Dictionary<string,System.Object>;
        int value;
        foreach(KeyValuePair<string,System.Object> kv in propDic)
        {
            value = JsonUtil.getInt(config,"fightSoul."+id+".attr."+kv.Key+"."+lvl);
            result.Add(kv.Key, value);
        }
        return result;
    }

}
