/*
 * Reads fuben config entry 28100 and answers the magic tower window's questions about it. GetInfo
 * records the selected grade and packs its power, level requirement and awards into a TowerVO.
 * FubenTeam then checks the player's level against the grade from the latest GetInfo call (0
 * before any call) and fills FuBenTeamWindow's static fields. The config is loaded once per
 * instance, and Clean drops the instance so the next access reloads it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AssemblyCSharp;

public class MagicInfoControl
{
    private static MagicInfoControl instance;

    Dictionary<string, object> config;
    int select;
    public static MagicInfoControl Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MagicInfoControl();
            }
            return instance;
        }
    }
    int configId = 28100;
    public MagicInfoControl()
    {
        GetConfig();
    }
    /// <summary>
    /// Returns false and shows an alert when the player's level is below the grade's requirement.
    /// On success, selectedId is taken from the grade list at the selected position.
    /// </summary>
    public bool FubenTeam()
    {
        if (PlayerData.getInstance().data.lvl >= GetLevel(select))
        {
            FuBenTeamWindow.grade = select;
            FuBenTeamWindow.myData =
                JsonUtil.getMiniObject(config, configId.ToString()) as Dictionary<string, object>;
            List<System.Object> list = GetFubenGrade();
            FuBenTeamWindow.selectedId = System.Convert.ToInt32(list[select].ToString());
            return true;
        }
        else
        {
            OperateAlert.getInstance().show("等级不足");
            return false;
        }
    }
    /// <summary>
    /// Also stores _select, which FubenTeam then uses.
    /// </summary>
    public TowerVO GetInfo(int _select)
    {
        this.select = _select;
        return new TowerVO
        {
            select = this.select,
            power = this.GetPower(select),
            needLevel = ChangeTxtLvl(GetLevel(this.select)),
            awardList = GetAward(this.select)
        };
    }
    void GetConfig()
    {
       config = ConfigManager.getInstance().getMiniJson("fuben") as Dictionary<string, object>;
    }
    List<System.Object> GetFubenGrade()
    { 
        List<System.Object> fubenList =
            JsonUtil.getMiniObject(config, string.Format("{0}.grade", configId)) as List<System.Object>;
        return fubenList;
    }
    /// <summary>
    /// Reads the first element of the power list for this grade.
    /// </summary>
    int GetPower(int level)
    {
        return JsonUtil.getInt(config,string.Format("{0}.power.{1}.0",configId,level));
    }
    List<System.Object> GetAward(int level)
    {
        return JsonUtil.getMiniObject(config,string.Format("{0}.awardUI.{1}",configId,level)) as List<System.Object>;
    }
    int GetLevel(int level)
    {
        return JsonUtil.getInt(config, string.Format("{0}.level.{1}.0", configId, level));
    }
    /// <summary>
    /// Splits a coded level into two parts by thousands. For example, 1050 gives "1转50级" and 80
    /// gives "80级".
    /// </summary>
    string ChangeTxtLvl(int lvl)
    {
        int a = lvl / 1000;
        int b = lvl % 1000;
        if (a == 0)
            return string.Format("{0}级", b);
        else
            return string.Format("{0}转{1}级",a,b);
    }
    public void Clean()
    {
        instance = null;
    }

}
public class TowerVO
{
    public int select;
    public int power;
    public string needLevel;
    public List<System.Object> awardList;
}

public class ItemVO
{
    public string ID;
}
