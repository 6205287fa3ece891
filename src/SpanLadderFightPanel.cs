/*
 * Builds and drives a two-player fight header for the span ladder: each side gets a head image,
 * name, division label, and blood and magic bars with numeric labels, with a countdown in the
 * middle. Start lays out every widget under a scaled root. If SpanLadderUtil.fightInfoData is
 * already present and the dungeon check passes, Start also fills the widgets. setData seeds names,
 * divisions and full bars and starts the countdown four seconds later. updateData then refreshes
 * the bars from SpanLadderUtil.fightPlayersData and halts the countdown once either side's blood
 * reaches zero.
 */
using System;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class SpanLadderFightPanel : MonoBehaviour
{

    private GameObject content;
    private UIAtlasSimpleBg headImage;
    private UILabel nameLabel;
    private UILabel lvLabel;
    private UILabel lvLabel2;
    private UIAtlasUIFilledSprite manaBar;
    private UIAtlasUIFilledSprite hpBar;
    private UILabel hp1;
    private UILabel hp2;
    private UILabel mp1;
    private UILabel mp2;

    private UIAtlasSimpleBg headImage2;
    private UILabel nameLabel2;
    private UIAtlasUIFilledSprite manaBar1;
    private UIAtlasUIFilledSprite hpBar1;

    public int WIDTH = 960;

    /// <summary>
    /// Latest per-player blood and magic snapshot, read fresh from SpanLadderUtil on every
    /// updateData call.
    /// </summary>
    private Proto80102003 playersData;
    /// <summary>
    /// Fight setup taken in setData; startTick reads its total_tick four seconds later, so it must
    /// still be set when that delayed call fires.
    /// </summary>
    private Proto80102002 fightData;

    /// <summary>
    /// Last position given to setLocation; Start reapplies fightingY when it builds the root, so a
    /// vertical position set before Start is kept.
    /// </summary>
    public int fightingX = 0;
    public int fightingY = 0;
    /// <summary>
    /// Visibility requested through setVisible; Start uses it for the root's initial active state,
    /// so a call made before Start still takes effect.
    /// </summary>
    public bool _show = false;

    private UIAtlasSimpleBg bg;

    private UIAtlasSimpleBg topBg;
    //背景
    private UIAtlasSimpleBg titleBg;
    //倒计时
    private NumberImage countdown;
    private GameObject myContent;
    /// <summary>
    /// Seconds left on the countdown, lowered by one on each countDown tick.
    /// </summary>
    private int time;

    void Start()
    {
        GameObject mainGo = DataUtils.getMainPanelGo;
        content = new GameObject();
        content.name = "SpanLadderFightPanel";
        content.layer = mainGo.layer;
        content.transform.parent = mainGo.transform;

        // Scales the root by screen width over a 1136 reference; for example, a 1704-wide screen
        // gives 1.5 and a 1136-wide one gives 1.
        float scale = (float)GlobalVar.fullScreenWidth / 1136;
        content.transform.localScale = new Vector3(scale, scale, 1);
        content.transform.localPosition = new Vector3(0, fightingY, 0);

        content.gameObject.SetActive(_show);
        myContent = UICreate.createGameObject(content, 0, 0, 0);
        // Shifting the child root left by 480 lets widget x values run from 0 to 960 with 480 at
        // the centre, where the backgrounds and the countdown sit.
        myContent.transform.localPosition = new Vector3(-480, 0, 0);
        myContent.transform.localScale = new Vector3(1, 1, 1);
        myContent.transform.localEulerAngles = new Vector3(0, 0, 0);

        //背景
        if (titleBg == null)
        {
            // Depths stack the layers: this background at 0, heads, names, levels and bars at 1,
            // the top frame at 2, and the numeric blood and magic labels at 5 so they draw over
            // the frame.
            titleBg = UICreate.createUIAtlasSimpleBg(myContent, UrlManager.ModuleAtlasPath("factionfighting", "proBg", "uiatlas"), 397, -255, 1, 1, 0);
            titleBg.setLocation(480, -44, 0.2f);
            titleBg.setDepth(0);
            titleBg.SetDimensions(1110, 80);
        }


        //血量
        if (hp1 == null)
        {
            // Value labels sit over the bars: y -22 lines up with the blood bars and y -47 with
            // the magic bars, and x 156 is the left player while x 800 is the right.
            hp1 = UICreate.createLabel(myContent, "label", 0, 0, 100, 30, 20);
            hp1.depth = 5;
            hp1.name = "persent1";
            hp1.pivot = UIWidget.Pivot.Center;
            hp1.transform.localPosition = new Vector3(156, -22, 0);
            hp1.text = "";
            hp1.effectStyle = UILabel.Effect.None;
        }
        if (hp2 == null)
        {
            hp2 = UICreate.createLabel(myContent, "label", 0, 0, 100, 30, 20);
            hp2.depth = 5;
            hp2.name = "persent2";
            hp2.pivot = UIWidget.Pivot.Center;
            hp2.transform.localPosition = new Vector3(800, -22, 0);
            hp2.text = "";
            hp2.effectStyle = UILabel.Effect.None;
        }
        mp1 = UICreate.createLabel(myContent, "label", 0, 0, 100, 30, 20);
        mp1.depth = 5;
        mp1.name = "persent2";
        mp1.pivot = UIWidget.Pivot.Center;
        mp1.transform.localPosition = new Vector3(156, -47, 0);
        mp1.text = "";
        mp1.effectStyle = UILabel.Effect.None;
        mp2 = UICreate.createLabel(myContent, "label", 0, 0, 100, 30, 20);
        mp2.depth = 5;
        mp2.name = "persent2";
        mp2.pivot = UIWidget.Pivot.Center;
        mp2.transform.localPosition = new Vector3(800, -47, 0);
        mp2.text = "";
        mp2.effectStyle = UILabel.Effect.None;

        //p1头像
        if (headImage == null)
        {
            headImage = UICreate.createUIAtlasSimpleBg(myContent, "", -33, -38, 72, 70, 0);
            headImage.setLocation(-35, -45, 0f);
            headImage.name = "P1HeadImage";
            headImage.setDepth(1);
        }
        //p1名字
        if (nameLabel == null)
        {
            nameLabel = UICreate.createLabel(myContent, "label", 0, 0, 100, 30, 20);
            nameLabel.depth = 1;
            nameLabel.name = "P1nameLabel";
            // A Left pivot makes the left player's text grow rightward from its anchor; the right
            // player's labels use a Right pivot so their text grows leftward toward the centre.
            nameLabel.pivot = UIWidget.Pivot.Left;
            nameLabel.transform.localPosition = new Vector3(29, -68, 0);
            nameLabel.text = "";
            nameLabel.effectStyle = UILabel.Effect.None;
        }
        //p1等级
        if (lvLabel == null)
        {
            lvLabel = UICreate.createLabel(myContent, "label", 0, 0, 100, 30, 20);
            lvLabel.depth = 1;
            lvLabel.name = "lvLabel1";
            lvLabel.pivot = UIWidget.Pivot.Left;
            lvLabel.transform.localPosition = new Vector3(156, -68, 0);
            lvLabel.text = "";
            lvLabel.effectStyle = UILabel.Effect.None;
        }
        //p1 蓝
        if (manaBar == null)
        {
            // Each bar fills horizontally by a fraction from 0 to 1, set to full in setData and
            // updated in updateData.
            manaBar = UICreate.createUIAtlasUIFilledSprite(myContent, UrlManager.ModuleAtlasPath("factionfighting", "leftHp", "uiatlas"), 88, -251, 275, 10, 0);
            manaBar.name = "P1hpBar";
            manaBar.setLocation(148, -43.5f, 0f);
            manaBar.setFillDirection(UIBasicSprite.FillDirection.Horizontal);
            manaBar.setDepth(1);
        }
        //p1红
        if (hpBar == null)
        {
            hpBar = UICreate.createUIAtlasUIFilledSprite(myContent, UrlManager.ModuleAtlasPath("factionfighting", "leftBlood", "uiatlas"), 88, -251, 316, 17, 0);
            hpBar.name = "P1mpBar";
            hpBar.setLocation(175.5f, -22, 0f);
            hpBar.setFillDirection(UIBasicSprite.FillDirection.Horizontal);
            hpBar.setDepth(1);
        }
        //点数
        if (countdown == null)
        {
            countdown = UICreate.create<NumberImage>(myContent, 471, -35, 0f);
            countdown.prefix = "c";
            countdown.setNum(0, "");
            countdown.numWidth = 40;
            countdown.gameObject.transform.localPosition = new Vector3(460, -35);
        }

        //p2的头像
        if (headImage2 == null)
        {
            headImage2 = UICreate.createUIAtlasSimpleBg(myContent, "", 995, -38, 70, 72, 0);
            headImage2.setLocation(995, -44, 0f);
            headImage2.name = "P2HeadImage";
            headImage2.setDepth(1);

        }
        //p2名字
        if (nameLabel2 == null)
        {
            nameLabel2 = UICreate.createLabel(myContent, "label", 0, 0, 100, 30, 20);
            nameLabel2.depth = 1;
            nameLabel2.name = "P2nameLabel";
            nameLabel2.pivot = UIWidget.Pivot.Right;
            nameLabel2.transform.localPosition = new Vector3(808, -68, 0);
            nameLabel2.text = "";
            nameLabel2.effectStyle = UILabel.Effect.None;
        }
        //p2等级
        if (lvLabel2 == null)
        {
            lvLabel2 = UICreate.createLabel(myContent, "label", 0, 0, 100, 30, 20);
            lvLabel2.depth = 1;
            lvLabel2.name = "lvLabel2";
            lvLabel2.pivot = UIWidget.Pivot.Right;
            lvLabel2.transform.localPosition = new Vector3(925, -68, 0);
            lvLabel2.text = "";
            lvLabel2.effectStyle = UILabel.Effect.None;
        }
        //p2 蓝
        if (manaBar1 == null)
        {
            manaBar1 = UICreate.createUIAtlasUIFilledSprite(myContent, UrlManager.ModuleAtlasPath("factionfighting", "rightHp", "uiatlas"), 88, -251, 275, 10, 0);
            manaBar1.name = "P2hpBar";
            manaBar1.setLocation(814, -43.5f, 0f);
            // Inverted fill makes the right player's bars drain from the opposite end, mirroring
            // the left side.
            manaBar1.setInvertFill(true);
            manaBar1.setFillDirection(UIBasicSprite.FillDirection.Horizontal);
            manaBar1.setDepth(1);
        }
        //p2红
        if (hpBar1 == null)
        {
            hpBar1 = UICreate.createUIAtlasUIFilledSprite(myContent, UrlManager.ModuleAtlasPath("factionfighting", "rightBlood", "uiatlas"), 88, -251, 316, 17, 0);
            hpBar1.name = "P2mpBar";
            hpBar1.setLocation(786.5f, -22, 0f);
            hpBar1.setInvertFill(true);
            hpBar1.setFillDirection(UIBasicSprite.FillDirection.Horizontal);
            hpBar1.setDepth(1);
        }
        //背景
        if (topBg == null)
        {
            topBg = UICreate.createUIAtlasSimpleBg(myContent, UrlManager.ModuleAtlasPath("factionfighting", "proBgTop", "uiatlas"), 397, -255, 960, 80, 0);
            topBg.setLocation(480, -44, 0);
            topBg.setDepth(2);
            // The Sliced type lets the frame stretch to 1110 by 80 without distorting its borders.
            topBg.type = UISprite.Type.Sliced;
            topBg.SetDimensions(1110, 80);
        }

        //显示战斗信息
        if (SpanLadderUtil.fightInfoData != null)
        {
            // Fight data can arrive before the panel exists; this fills the widgets at once if it
            // has, otherwise setData must be called after Start.
            if (FuBenUtil.isSpanLadderFuBen(0))
                setData();

        }

    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <param name="sec"></param>
    public void setCountDown(int sec)
    {
        // Shows sec at once and starts a once-per-second tick after a one-second delay. A repeat
        // call while ticking only resets time, so no second timer is stacked. A value of 0 or less
        // is stored but neither shown nor ticked.
        time = sec;
        if (time > 0) setText(time);
        if (time > 0 && !IsInvoking("countDown"))
        {
            InvokeRepeating("countDown", 1, 1);
        }
    }

    /// <summary>
    /// 倒计时器
    /// </summary>
    private void countDown()
    {
        // Each tick lowers the count by one and shows it, so from 3 the display reads 2, 1, 0; the
        // tick after reaching 0 cancels the repeat and shows 0 again.
        if (time > 0)
        {
            time--;
        }
        else
        {
            stopCountDown();
        }
        setText(time);
    }

    /// <summary>
    /// 停止倒计时
    /// </summary>
    private void stopCountDown()
    {
        // Cancels by method name, which stops the repeat started in setCountDown; the shown number
        // stays as it was last set.
        CancelInvoke("countDown");
    }

    /// <summary>
    /// 倒计时翻滚
    /// </summary>
    public void setText(int num)
    {
        // Does nothing before Start has created the number image.
        if (countdown != null)
            countdown.setNum(num, "");
    }

    /// <summary>
    /// 设置信息
    /// </summary>
    public void setData()
    {
        // The countdown start is scheduled before the widget check, so it still fires even if
        // Start has not yet built the labels.
        fightData = SpanLadderUtil.fightInfoData;
        if (fightData == null) return;
        Invoke("startTick", 4);

        if (nameLabel == null) return;
        // Needs at least two role entries: index 0 fills the left side and index 1 the right.
        ProtoladderRole p1Info = fightData.role_info[0];
        ProtoladderRole p2Info = fightData.role_info[1];

        nameLabel.text = p1Info.role_name;
        nameLabel2.text = p2Info.role_name;

        // Both sides show full blood and magic until updateData supplies real fractions.
        manaBar.setFillAmount(1);
        manaBar1.setFillAmount(1);
        hpBar.setFillAmount(1);
        hpBar1.setFillAmount(1);
        lvLabel.text = SpanLadderUtil.getDivision(p1Info.lvl, p1Info.sub_lvl);
        lvLabel2.text = SpanLadderUtil.getDivision(p2Info.lvl, p2Info.sub_lvl);

        // The head image is chosen by career; for example, career 2 loads left_2 on the left and
        // right_2 on the right.
        headImage.Url = UrlManager.ModuleAtlasPath("factionfighting", string.Format("left_{0}", p1Info.carrer), "uiatlas");
        headImage2.Url = UrlManager.ModuleAtlasPath("factionfighting", string.Format("right_{0}", p2Info.carrer), "uiatlas");
    }

    /// <summary>
    /// Runs four seconds after setData and starts the countdown from the fight's total_tick.
    /// </summary>
    private void startTick()
    {
        setCountDown(fightData.total_tick);
    }

    public string ChangeLevel(int lvl)
    {
        // Splits a packed level into thousands and remainder: 15 gives "LV:15", while 2015 passes
        // 2 and 15 into the format string that LanUtil returns for 110300.
        int consleLvl = lvl / 1000;
        int effectLvl = lvl % 1000;
        if (consleLvl == 0) return string.Format("LV:{0}", effectLvl.ToString());
        else return string.Format(LanUtil.getValue(110300), consleLvl, effectLvl);
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    public void updateData()
    {
        playersData = SpanLadderUtil.fightPlayersData;
        if (playersData == null) return;

        // A total blood of zero or less is treated as 1 so the fraction never divides by zero; for
        // example, 450 of 900 fills the bar to 0.5.
        int p1HpMax = playersData.first_total_blood <= 0 ? 1 : playersData.first_total_blood;
        int p2HpMax = playersData.second_total_blood <= 0 ? 1 : playersData.second_total_blood;

        // Returns before touching the labels if the bars are not built yet or have already been
        // disposed.
        if (hpBar == null || hpBar1 == null) return;
        hpBar.setFillAmount(((float)playersData.first_blood) / ((float)p1HpMax));
        hpBar1.setFillAmount(((float)playersData.second_blood) / ((float)p2HpMax));
        if (manaBar == null || manaBar1 == null) return;
        manaBar.setFillAmount(((float)playersData.first_magic) / ((float)playersData.first_total_magic));
        manaBar1.setFillAmount(((float)playersData.second_magic) / ((float)playersData.second_total_magic));

        // Labels show raw current/total values such as 450/900, not percentages.
        hp1.text = "" + playersData.first_blood + "/" + playersData.first_total_blood;
        hp2.text = "" + playersData.second_blood + "/" + playersData.second_total_blood;
        mp1.text = "" + playersData.first_magic + "/" + playersData.first_total_magic;
        mp2.text = "" + playersData.second_magic + "/" + playersData.second_total_magic;

        // Stopping here freezes the countdown at the seconds left instead of running it down to 0.
        if (playersData.first_blood == 0 || playersData.second_blood == 0)
            stopCountDown();
    }
    /// <summary>
    /// 显示百分比
    /// </summary>
    /// <param name="hp"></param>
    /// <param name="maxHp"></param>
    /// <returns></returns>
    public string ShowPersent(float hp, float maxHp)
    {
        // Truncates to a whole percent and clamps it to 1..100, so any non-zero value shows at
        // least 1%. For example, 3 of 1000 gives 0, which is raised to 1%; 1200 of 1000 gives
        // 100%; and exactly 0 gives 0%.
        int persent = (int)((float)hp / (float)maxHp * 100);
        persent = persent < 1 ? 1 : persent;
        persent = persent > 100 ? 100 : persent;
        return (hp == 0 ? "0" : persent.ToString()) + "%";
    }

    /// <summary>
    /// 改变位置
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    public void setLocation(int x, int y, int z = 0)
    {
        // The position is stored even when the root does not exist yet, so Start can use it later.
        if (content != null) content.gameObject.transform.localPosition = new Vector3(x, y, z);
        fightingX = x;
        fightingY = y;
    }

    /// <summary>
    /// 是否显示
    /// </summary>
    /// <param name="isVisible"></param>
    public void setVisible(bool isVisible)
    {
        if (content != null)
        {
            content.gameObject.SetActive(isVisible);
        }
        _show = isVisible;

        // Any show or hide call stops the countdown and resets its display to 0, so setCountDown
        // must be called again afterward.
        CancelInvoke("countDown");
        setText(0);

    }

    /// <summary>
    /// 释放
    /// </summary>
    public void dispose()
    {
        // Releases the images and bars through Clean, drops the factionfighting and spanLadder
        // atlases, then destroys the root, which takes the labels and countdown with it.
        if (headImage != null)
        {
            headImage.Clean();
            headImage = null;
        }
        if (headImage2 != null)
        {
            headImage2.Clean();
            headImage2 = null;
        }

        if (bg != null)
        {
            bg.Clean();
            bg = null;
        }

        if (titleBg != null)
        {
            titleBg.Clean();
            titleBg = null;
        }
        if (manaBar != null)
        {
            manaBar.Clean();
            manaBar = null;
        }
        if (hpBar != null)
        {
            hpBar.Clean();
            hpBar = null;
        }
        if (manaBar1 != null)
        {
            manaBar1.Clean();
            manaBar1 = null;
        }
        if (hpBar1 != null)
        {
            hpBar1.Clean();
            hpBar1 = null;
        }
        if (topBg != null)
        {
            topBg.Clean();
            topBg = null;
        }
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("factionfighting", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("spanLadder", "uiatlas"));

        Destroy(content);
    }

}
