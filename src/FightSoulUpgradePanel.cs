/*
 * Shows one soul's current level and stats beside its next level's, with the upgrade cost, and
 * sends an upgrade request for that soul. Start creates the labels and fills propOrderDic. setData
 * writes to those labels and upgrade reads the stored soul, so both need Start to have run and
 * setData to have been called. At the configured maximum level the right column repeats the
 * current level and stats.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class FightSoulUpgradePanel : MonoBehaviour {

    UILabel lblName1;
    UILabel lblName2;

    UILabel lblProp1;
    UILabel lblProp2;

    UILabel lblCost;

    UILabel lblLv1;
    UILabel lblLv2;

    Button btnUpgrade;

    UISprite rightArrow;

    /// <summary>
    /// The soul last passed to setData; upgrade sends its id.
    /// </summary>
    Proto.ProtoFairyAct data;

    private void Start()
    {
        lblName1 = UICreate.createLabel(gameObject, "", -261, 88, 100, 30, 20);
        lblName1.effectStyle = UILabel.Effect.None;
        lblName1.depth = 2;
        lblName1.fontSize = 24;
        lblName1.name = "lblName1";
        lblName1.color = Color.yellow;

        lblLv1 = UICreate.createLabel(lblName1.gameObject, "Lv1", 136, -2, 100, 30, 20);
        lblLv1.effectStyle = UILabel.Effect.None;
        lblLv1.depth = 2;
        lblLv1.fontSize = 24;
        lblLv1.name = "lblLv1";
        lblLv1.color = Color.green;

        lblName2 = UICreate.createLabel(gameObject, "", 90, 88, 100, 30, 20);
        lblName2.effectStyle = UILabel.Effect.None;
        lblName2.depth = 2;
        lblName2.fontSize = 24;
        lblName2.name = "lblName2";
        lblName2.color = Color.yellow;

        lblLv2 = UICreate.createLabel(lblName2.gameObject, "Lv2", 136, -2, 100, 30, 20);
        lblLv2.effectStyle = UILabel.Effect.None;
        lblLv2.depth = 2;
        lblLv2.fontSize = 24;
        lblLv2.name = "lblLv2";
        lblLv2.color = Color.green;

        lblProp1 = UICreate.createLabel(gameObject, "", -230, 35, 100, 30, 20);
        lblProp1.effectStyle = UILabel.Effect.None;
        lblProp1.name = "lblProp1";
        lblProp1.depth = 2;
        lblProp1.fontSize = 20;
        lblProp1.spacingY = 3;

        lblProp2 = UICreate.createLabel(gameObject, "", 120, 35, 100, 30, 20);
        lblProp2.effectStyle = UILabel.Effect.None;
        lblProp2.depth = 2;
        lblProp2.fontSize = 20;
        lblProp2.name = "lblProp2";
        lblProp2.color = Color.green;
        lblProp2.spacingY = 3;

        lblCost = UICreate.createLabel(gameObject, "", -114, -40, 100, 30, 20);
        lblCost.effectStyle = UILabel.Effect.None;
        lblCost.depth = 2;
        lblCost.name = "lblCost";

        rightArrow = UICreate.createUISprite(gameObject, "rightArrow", 4, 65, null, null, 0);
        rightArrow.depth = 2;
        rightArrow.SetDimensions(70, 50);

        btnUpgrade = UICreate.createButton(gameObject, "升级", 0, 0, 125, 60, 24);
        btnUpgrade.setSize(120, 55);
        btnUpgrade.setDepth(2);
        btnUpgrade.onClick=upgrade;
        // Maps each stat to its language index, health 2 through dodge 8, in propStringList order.
        for (int i = 0; i < propStringList.Count; i++)
        {
            propOrderDic.Add(propStringList[i], i + 2);
        }
    }

    private void upgrade(GameObject go)
    {
        AppFacade.getInstance().SendNotification("sFightSoulUpgrade", data.id);
    }

    public void setData(Proto.ProtoFairyAct data)
    {
        this.data = data;
        lblName1.text = lblName2.text = FightSoulUtil.getElementCName(data.id);
        lblLv1.text = "Lv" + data.lvl.ToString();
        if (data.lvl < FightSoulUtil.maxLvl)
            lblLv2.text = "Lv" + (data.lvl + 1).ToString();
        else
            lblLv2.text = "Lv" + data.lvl.ToString();
        // The cost is looked up by the current level, so level 3 reads "upgrade.3".
        int value = JsonUtil.getInt(FightSoulUtil.config, "upgrade." + data.lvl);
        lblCost.text = string.Format("[cccccc]升级消耗：[-][d94ed9]{0}源力值[-]", value);
      
        lblProp1.text = getPropText(FightSoulUtil.getPropDic(data.id, data.lvl));
        if (data.lvl < FightSoulUtil.maxLvl)
            lblProp2.text = getPropText(FightSoulUtil.getPropDic(data.id, data.lvl + 1));
        else lblProp2.text = getPropText(FightSoulUtil.getPropDic(data.id, data.lvl));
    }

    List<string> propStringList = new List<string>()
    {
        "health","attack","defence","crit","toughness","hit","dodge"
    };
    /// <summary>
    /// Filled in Start; getPropText indexes it for every stat it shows.
    /// </summary>
    Dictionary<string, int> propOrderDic=new Dictionary<string,int>();
    /// <summary>
    /// Walks the fixed stat order, skips stats the soul lacks and puts a newline before every entry
    /// but the first, so a soul with only health and crit gives two lines in that order. With need
    /// false the text starts with a green colour tag.
    /// </summary>
    private string getPropText(Dictionary<string,int> propList,bool need=true)
    {
        bool flag = false;
        string result=need?"":"[00ff00]";
        for (int i = 0; i < propStringList.Count; i++)
        {
            if (propList.ContainsKey(propStringList[i]))
            {
                result = LanUtil.StringProfile(result, flag? "\n":"", propText(propOrderDic[propStringList[i]], need), propList[propStringList[i]].ToString());
                flag = true;
            }
        }
        return result;
    }

    /// <summary>
    /// need does not change the result; the method returns the language entry plus a plus sign.
    /// </summary>
    private string propText(int index,bool need)
    {
        return LanUtil.getValue("10490" + index) + "+";
    }
}
