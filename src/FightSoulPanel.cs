/*
 * Builds the refine side of the fight-soul window. It has a scrolling grid of refinable pack
 * items, four to a row, and a label showing the soul value and experience the current selection
 * would yield. It also has stat-total labels with a computed force number, plus refine and
 * select-all buttons. Start creates every widget and then fills the grid through setRefinePack,
 * while setData later fills the stat labels from a server info message. The static refineList
 * holds the pack keys of selected items: setRefinePack clears it, refreshLabel sums over it, and
 * refine sends it as the body of the sFightSoulRefine notification.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class FightSoulPanel : MonoBehaviour {

    /// <summary>
    /// Atlas backgrounds created in Start; OnDestroy calls Clean on each of them.
    /// </summary>
    List<UIAtlasSimpleBg> cleanList=new List<UIAtlasSimpleBg>(); 
    
    Dictionary<string,System.Object> config;

    public static int MAX_LVL;

    /// <summary>
    /// Pack keys of the items chosen for refining, read by refreshLabel through PackListUtil and
    /// sent as-is by refine; being static, it outlives any one panel.
    /// </summary>
    public static List<int> refineList=new List<int>();

	private void Start () {
        UIAtlasSimpleBg filterBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("fightSoul","prop","uiatlas"), -11f, -42, 1, 1, 0f);
        filterBg.depth = 3;
        cleanList.Add(filterBg);

        UISprite icon2 = UICreate.createUISprite(filterBg.gameObject, "titleBg2", 0, 0, null, null, 0);
        icon2.SetDimensions(250, 34);
        icon2.depth = 2;
       
        UIAtlasSimpleBg filterBg2 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("fightSoul", "tips", "uiatlas"), -3f, -182, 1, 1, 0f);
        filterBg2.depth = 3;
        cleanList.Add(filterBg2);

        icon2 = UICreate.createUISprite(filterBg2.gameObject, "titleBg2", 0, 0, null, null, 0);
        icon2.SetDimensions(250, 34);
        icon2.depth = 2;
        
        lblProp = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        lblProp.effectStyle = UILabel.Effect.None;
        lblProp.alignment = NGUIText.Alignment.Left;
        lblProp.depth = 2;
        lblProp.name = "lblProp";
        lblProp.fontSize = 18;
        lblProp.pivot = UIWidget.Pivot.Right;
        lblProp.transform.localPosition=new Vector3(-3,-112);
        lblProp.spacingY = 5;

        lblProp2 = UICreate.createLabel(gameObject, "", 7, -101, 100, 30, 20);
        lblProp2.effectStyle = UILabel.Effect.None;
        lblProp2.name="lblProp2";
        lblProp2.fontSize = 18;
        lblProp2.spacingY = 5;
        lblProp2.depth = 2;

        lblTips = UICreate.createLabel(gameObject, "可获得源力值:0\n可获得经验值:0", -153, -390, 100, 30, 20);
        lblTips.effectStyle = UILabel.Effect.None;
        lblTips.alignment = NGUIText.Alignment.Left;
        lblTips.depth = 2;
        lblTips.name = "lblTips";

        lblForce = UICreate.createLabel(gameObject, "", -701, -44, 100, 30, 20);
        lblForce.fontSize = 27;
        lblForce.applyGradient = true;
        lblForce.gradientTop = new Color32(240, 232, 85, 255);
        lblForce.gradientBottom = new Color32(218, 141, 30, 255);
        lblForce.name = "lblForce";
        lblForce.depth = 2;

        btnRefine = UICreate.createButton(gameObject, "炼化", -94, -445, 125, 60, 24);
        btnRefine.name = "btnRefine";
        btnRefine.setDepth(2);
        btnRefine.onClick = refine;
        btnRefine.isCanContinueClick = true;

        btnAllSelect = UICreate.createButton(gameObject, "全选", 65, -445, 125, 60, 24);
        btnAllSelect.name = "AllSelect";
        btnAllSelect.setDepth(2);
        btnAllSelect.onClick = allSelect;
        btnAllSelect.isCanContinueClick = true;

        // The clipped, vertically draggable panel that parents the item grid; disableDragIfFits
        // stops dragging when all rows fit inside the clip region.
        uip = UICreate.create<UIPanel>(gameObject, -121, -235, 0);
        uip.depth=PopupUtil.getNewDepth();
        uip.clipping = UIDrawCall.Clipping.SoftClip;
        uip.baseClipRegion =new Vector4(105, -49, 294, 168); ;
        uip.name = "pack";
        UIDraggablePanel packListDP = uip.gameObject.AddComponent<UIDraggablePanel>();
        packListDP.scale = Vector3.up;
        packListDP.disableDragIfFits = true;

        // Called last because it parents new slots under uip and writes lblTips, both created
        // above.
        setRefinePack();
    }
    
    /// <summary>
    /// Grid slots, reused between calls to setRefinePack; slot i always sits at grid cell i.
    /// </summary>
    private List<FightSoulImage> imageList=new List<FightSoulImage>();
    UIPanel uip;
    /// <summary>
    /// Rebuilds the grid from the current refinable items, clears the selection and resets the
    /// yield label. The grid keeps at least 12 slots, and slots past the item count show null data.
    /// </summary>
    public void setRefinePack()
    {
        refineList.Clear();
        List<ToolVO> l=FightSoulUtil.getRefineList();
        int prev = imageList.Count;
        int curr = l.Count;
        int total = 12;
        FightSoulUtil.currCount = curr;
        // Walking down from the end, slots at or beyond both the item count and 12 are destroyed,
        // so with 20 old slots and 14 items, slots 19 down to 14 go.
        for (int i = prev-1; i > 0;i-- )
        {
            if (i >= curr&&i>=total)
            {
                Destroy(imageList[i].gameObject);
                imageList.RemoveAt(i);
            }
        }
        // Runs up to the larger of 12 and the item count, adding slots as needed; each new cell
        // sits at column i%4 (71 apart) and row i/4 (68 apart), so i=5 lands at (71,-68).
        for (int i = 0; i < total||i<curr; i++)
        {
            if (i >= imageList.Count)
            {
                FightSoulImage fsi = UICreate.create<FightSoulImage>(uip.gameObject, 0, 0, 0);
                fsi.transform.localPosition=new Vector3(i % 4*71,-(i / 4*68));
                imageList.Add(fsi);
            }
            
            if (i < curr)imageList[i].setData(l[i]);
            else imageList[i].setData(null);
            // Every slot is deselected to match the cleared refineList.
            imageList[i].Select(false);
        }

        refreshLabel();
    }
    /// <summary>
    /// Value applied to every slot by allSelect; only delaySelect changes it, and delaySelect also
    /// sets the button text from it.
    /// </summary>
    bool selectAll=true;
    bool _selectAll = false;
    /// <summary>
    /// Does nothing when no items are refinable; otherwise selects or deselects every slot, empty
    /// ones included, then recounts the yield.
    /// </summary>
    private void allSelect(GameObject go)
    {
        List<ToolVO> l = FightSoulUtil.getRefineList();
        if (l.Count == 0) return;
        
        for (int j = 0; j < imageList.Count; j++)
        {
            imageList[j].Select(selectAll);
        }
        refreshLabel();
    }

    /// <summary>
    /// Stores the requested state and applies it 0.1 seconds later through Invoke, which finds
    /// delaySelect by its name, so renaming that method breaks the call.
    /// </summary>
    public void allSelectOrNot(bool selectAll)
    {
        _selectAll = selectAll;
        Invoke("delaySelect", 0.1f);
    }
    void delaySelect()
    {
        selectAll = _selectAll;
        btnAllSelect.setText(selectAll ? "全选" : "取消全选");
    }
    
    private void refine(GameObject go)
    {
        // The notification body is the shared static refineList itself.
        AppFacade.getInstance().SendNotification("sFightSoulRefine", refineList);
    }

    private void OnDestroy()
    {
        foreach (var item in cleanList)
        {
            item.Clean();
        }
        cleanList.Clear();
    }
    
   
    /// <summary>
    /// Sums each selected item's fightSoulValue and fightSoulExp times its count, with the products
    /// taken as long; an item with value 30, exp 5 and count 4 adds 120 and 20.
    /// </summary>
    internal void refreshLabel()
    {
        long total = 0;
        long exp = 0;
        for (int i = 0; i < refineList.Count;i++ )
        {
            ToolVO v=PackListUtil.getInstance().getData(refineList[i]);
            total += (long)v.fightSoulValue * v.counts;
            exp += (long)v.fightSoulExp * v.counts;        
        }
        lblTips.text = string.Format("可获得源力值:{0}\n可获得经验值:{1}", total, exp);
    }

    #region
    
    UILabel lblProp;
    UILabel lblProp2;
    UILabel lblTips;
    UILabel lblForce;

    Button btnRefine;
    Button btnAllSelect;
    BoxCollider bc;
    UIEffect starEffect;

    /// <summary>
    /// Both stat labels and the force number come from one dictionary summed over all souls in the
    /// message.
    /// </summary>
    public void setData(Proto.Proto51403410 data)
    {
        Dictionary<string, int> propDic = getSumPropDic(data);
        lblProp.text = getPropText(propDic, true);
        lblProp2.text = getPropText(propDic,false);
        lblForce.text = getForce(propDic).ToString();
    }

    
    /// <summary>
    /// Adds each soul's per-level stats key by key, so two souls with attack 10 and 15 give attack
    /// 25; a key found in only one soul is kept as is, and an empty soul list yields an empty
    /// dictionary.
    /// </summary>
    private Dictionary<string, int> getSumPropDic(Proto.Proto51403410 data)
    {
        Dictionary<string,int> sum = new Dictionary<string,int>();
        List<Dictionary<string, int>> temp=new List<Dictionary<string,int>>();
        for (int i = 0; i < data.soul_info.Count; i++) 
        {
            temp.Add(FightSoulUtil.getPropDic(data.soul_info[i].id, data.soul_info[i].lvl));
        }
        for (int i = 0; i < temp.Count; i++)
        {
            foreach (KeyValuePair<string, int> kv in temp[i])
            {
                if (sum.ContainsKey(kv.Key)) sum[kv.Key] += kv.Value;
                else sum.Add(kv.Key, kv.Value);
            }
        }
        return sum;
    }

    /// <summary>
    /// All seven stat keys must be present, or the indexer throws. The result is twice (base plus
    /// bonus), truncated: base counts hit and dodge double and health at one fiftieth, and bonus
    /// scales attack by the player's damage and defence by twice the reduction. With attack 100,
    /// defence 50, health 1000, hit 10, dodge 10, crit 5, toughness 5, damage 0.1 and reduction
    /// 0.2, base is 220, bonus 30 and force 500.
    /// </summary>
    private int getForce(Dictionary<string, int> proDic)
    {
        double sum = 0;
        sum += proDic["attack"]+proDic["defence"]+proDic["health"]/50f+proDic["hit"]*2+proDic["dodge"]*2+proDic["crit"]+proDic["toughness"];
        sum += proDic["attack"]*PlayerData.getInstance().data.damage+proDic["defence"]*2*PlayerData.getInstance().data.reduction;
        sum *= 2;
        return (int)sum;
    }

    private Dictionary<string,int> getPropDic(int lvl,int id)
    {
        Dictionary<string, int> dic = new Dictionary<string, int>();
        int value;

        foreach (string str in propStringList)
        {
            value = JsonUtil.getInt(FightSoulUtil.config, "fightSoul."+id+"."+str+"."+lvl);
            dic.Add(str, value);
        }
        return dic;
    }

    List<string> propStringList = new List<string>()
    {
        "health","attack","defence","crit","toughness","hit","dodge"
    };

    /// <summary>
    /// The left column shows attack, hit, crit and health; the right shows defence, dodge and
    /// toughness, one per line; every named key must be present.
    /// </summary>
    private string getPropText(Dictionary<string, int> propList,bool left)
    {
        if (left)
        {
            string result = LanUtil.StringProfile(
                             propText(3), propList["attack"].ToString(), "\n",
                             propText(7), propList["hit"].ToString(), "\n",
                             propText(5), propList["crit"].ToString(), "\n",
                             propText(2), propList["health"].ToString());
           return result;
                    
        }
        else {
            string result=LanUtil.StringProfile(
                propText(4), propList["defence"].ToString(), "\n",
                propText(8), propList["dodge"].ToString(), "\n",
                propText(6), propList["toughness"].ToString());
            return result;
                     
        }
    }

    /// <summary>
    /// The index picks the language entry keyed "10490" plus the index, so 3 reads "104903"; the
    /// indices used here run from health 2 to dodge 8 in propStringList order.
    /// </summary>
    private string propText(int index)
    {
        return LanUtil.getValue("10490" + index)+"+";
    }
    #endregion   
}
