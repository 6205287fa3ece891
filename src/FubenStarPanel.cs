/*
 * Shows a dungeon star timer: a circular fill that drains over two configured phases, and star
 * sprites that flip from star_1 to star_2 as each phase runs out. Start reads both phase lengths
 * from the fuben config for the scene group, loads the atlas, and registers onTimer and check with
 * TimeManager. usedTime lets outside code jump the countdown to an elapsed time, and setValue
 * drives the fill once the countdown has ended. The panel destroys itself when the player's scene
 * group changes, and OnDestroy unregisters both callbacks and shows the minimap again.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using Net;
using System;
using AssemblyCSharp;

public class FubenStarPanel : MonoBehaviour
{
    /// <summary>
    /// Set in the constructor and cleared in OnDestroy; onTimer and check test it before
    /// destroying.
    /// </summary>
    public static FubenStarPanel instance;
    private UISprite progress;
    private UISprite star1;
    private UISprite star2;
    private UISprite star3;
    private UILabel lblDesc;
    public UIAtlas atlas;
    private Dictionary<string, object> config;
    private int sceneId;
    /// <summary>
    /// Elapsed time last passed to usedTime; it is kept while the atlas loads and applied again at
    /// the end of initUI.
    /// </summary>
    private int used = 0;
    /// <summary>
    /// Count left in the current phase; each onTimer tick lowers it by one, and the fill shows p /
    /// total.
    /// </summary>
    private float p = 10f;
    /// <summary>
    /// Length of the current phase: first star_lvl.0, then star_lvl.1 once star1 flips.
    /// </summary>
    private float total = 0f;
    /// <summary>
    /// First phase length; unlike total, it is not replaced when the phase changes.
    /// </summary>
    private float total1 = 0f;
    private float total2 = 0f;
    private bool isRun = true;

    public FubenStarPanel(){ instance=this; }//构造方法
    //============================载入================================
    private void Start()
    {
        gameObject.AddComponent<UIPanel>().depth = 5;
        gameObject.name = "FubenStarPanel";
        sceneId = PlayerData.getInstance().data.sceneId;
        config = ConfigManager.getInstance().getMiniJson("fuben") as Dictionary<string, object>;
        // Config keys use the scene group: sceneId 50123 becomes 50100, so the first phase is read
        // from "50100.star_lvl.0".
        p = total = total1 = JsonUtil.getInt(config, (sceneId / 100 * 100)+ ".star_lvl.0");
        total2 = JsonUtil.getInt(config, (sceneId / 100 *100)+ ".star_lvl.1");
        // A zero first phase means no star timer: no UI is built and onTimer is not registered,
        // but check still runs.
        if (total != 0)
        {
            LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas").Replace("?", ""), initUI);
            TimeManager.add(onTimer);
        }
        TimeManager.add(check);
        MiniMapPanel.instance.gameObject.SetActive(false);
    }
    private void initUI(LoadParam param)
    {
        atlas = param.uiatlas;
        UICreate.createUISprite(gameObject, "fuben_star_bg", -3.6f, 0.5f, null, atlas, 0);
        UICreate.createUISprite(gameObject, "fuben_star_circle1", -74, 0, null, atlas, 0);
        progress = UICreate.createUISprite(gameObject, "fuben_star_circle2", -74, 0, null, atlas, 0);
        progress.name = "progress";
        // Filled sprite, so onTimer can shrink it through fillAmount.
        progress.type = UISprite.Type.Filled;
        progress.invert = true;
        
        star1 = UICreate.createUISprite(gameObject, "star_1", -74, 13, null, atlas, 0);
        star1.name = "star1";
        star1.SetDimensions(22, 22);
        star2 = UICreate.createUISprite(gameObject, "star_1", -86, -10, null, atlas, 0);
        star2.name = "star2";
        star2.SetDimensions(22, 22);
        star3 = UICreate.createUISprite(gameObject, "star_1", -61, -10, null, atlas, 0);
        star3.name = "star3";
        star3.SetDimensions(22, 22);

        lblDesc = UICreate.createLabel(gameObject, string.Format(LanUtil.getValue("102637"),total,3), -18, -5, 100, 30, 20);
        lblDesc.name = "lblDesc";
        lblDesc.spacingY = 5;
        lblDesc.color = new Color(1f, 1f, 0f);
        // Applies any usedTime call that came before the atlas finished loading.
        usedTime(used);
    }
    /// <summary>
    /// 使用时间
    /// </summary>
    /// <param name="t"></param>
    public  void usedTime(int t) {
        used = t;
        // Before initUI the star sprites don't exist, so only the value is stored.
        if (atlas == null) return;
        // Past the first phase: for example, total1 60, total2 30 and used 70 give p = 60 + 30 -
        // 70 = 20 left in the second phase.
        if (used > total1)
        {
            if (star1.spriteName == "star_1")
            {
                // If star1 hasn't flipped yet, forcing p to 0 and calling onTimer once flips it
                // and switches total to total2.
                p = 0;
                onTimer();
            }
            p = total1 + total2 - used;
        }
        else {
            p = total - used;
        }
    }
    public void start() {
         TimeManager.add(onTimer);
    }
    public void stop() {
        TimeManager.remove(onTimer);
    }
    /// <summary>
    /// 等级倒数控制
    /// </summary>
    private void onTimer()
    {
        // Pauses the countdown while FubenCountDownPanel2 is open.
        if (FubenCountDownPanel2.instance != null) return;
        if (progress != null) progress.fillAmount = p / total;
        if (p > 0)
        {
            p--;
        }
        else if (progress != null)
        {
            if (star1.spriteName == "star_1")
            {
                // First phase done: the second phase is loaded, and the extra decrement spends
                // this tick in it.
                star1.spriteName = "star_2";
                p = total = total2;
                p--;
                lblDesc.text = string.Format(LanUtil.getValue("102637"), total, 2);
            }
            else if (star2.spriteName == "star_1")
            {
                star2.spriteName = "star_2";                
                lblDesc.text = LanUtil.getValue("102638");
            }else{
                // Both phases are over; from here setValue may drive the fill.
                isRun = false;
                TimeManager.remove(onTimer);
            }
        }
        // Compares scene groups (sceneId / 100), not exact scene ids, so moving within one group
        // keeps the panel.
        if (sceneId / 100 != PlayerData.getInstance().data.sceneId / 100)
        {
            TimeManager.remove(onTimer);
            if (instance != null) Destroy(gameObject);
        }
    }
    public void setValue(float r) { 
        // Ignored while the countdown is still running, so the two don't fight over fillAmount.
        if(isRun)return;
        progress.fillAmount = r;
    }
    private void check()
    {
        if (sceneId / 100 != PlayerData.getInstance().data.sceneId / 100)
        {
            TimeManager.remove(check);
            if (instance != null&&gameObject!= null) Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
        instance = null;
        TimeManager.remove(check);
        TimeManager.remove(onTimer);
        if(!FuBenUtil.isFuben()) MiniMapPanel.instance.gameObject.SetActive(true);
    }
}
