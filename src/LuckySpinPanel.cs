/*
 * Drives a lucky-draw wheel of eight item cells with a needle that spins to each draw result.
 * InitUI builds the buttons, checkbox, labels and cells once. SetData fills the cells, the rule
 * text and the button costs. A button click clears LuckySpinConfig.canClick and sends an
 * "sLottery" request. The result arrives through SetLotteryData, which spins the needle with
 * iTween or, when the checkbox is ticked, highlights the results at once. Either way canClick is
 * set back to true, so only one draw is in flight at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

public class LuckySpinPanel : MonoBehaviour
{
    private GameObject objectMiddle;
    private UIAtlasSimpleBg spriteNeedle;
    private GameObject content;
    private GameObject eachContent;
    private List<LuckSpinPanelItem> itemList;
    private Button luckyOneBtn;
    private Button luckyTenBtn;
    private Button luckyFiveTenBtn;
    private CheckBox buySomething;
    private UILabel lblDetail;
	private UILabel lblRule;
    private string str_rule;

    private List<Button> buttonList;



    /// <summary>
    /// Slot the needle points at now. It starts at 2 because objectMiddle begins rotated 90
    /// degrees, and slot i sits at i * 45 degrees.
    /// </summary>
    private int startIndex = 2;
    private float angle;
    private bool isEnableAnimation = true;


    private int eachAngle = 45;
    private int each = 8;

    /// <summary>
    /// Chooses both the proto's type1 and the wording of the rule text in SetData.
    /// </summary>
    public int windowIndex = 0; //0 是支付 1 是 累计

    void Start()
    {
        gameObject.name = "LuckySpinPanel";
        InitUI();
    }
    void InitUI()
    {
        buttonList = new List<Button>();
        // When ticked, this checkbox turns off the spin animation through OnStateChange.
        buySomething = UICreate.createCheckBox(gameObject, "checkbox");
        buySomething.setLabelEffect(UILabel.Effect.None);
        buySomething.name = "autoUseBox";
        buySomething.setLocation(549, -496);
        buySomething.setText("");
        buySomething.onStateChange = OnStateChange;

        lblDetail = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        lblDetail.name = "lblDetail";
        lblDetail.name = "lblDetail";
        lblDetail.depth = 6;
        lblDetail.effectStyle = UILabel.Effect.None;
        lblDetail.transform.localPosition = new Vector3(65, -507);
        lblDetail.fontSize = 15;

        lblRule = UICreate.createLabel(gameObject, LanUtil.getValue(107512), 0, 0, 100, 30, 20);
        lblRule.name = "lblRule";
        lblRule.depth = 6;
        lblRule.effectStyle = UILabel.Effect.None;
        lblRule.pivot = UIWidget.Pivot.Center;
        lblRule.transform.localPosition = new Vector3(92, -192);
        BoxCollider bx = lblRule.gameObject.AddComponent<BoxCollider>();
        bx.size = new Vector3(80, 20, 0);
        bx.center = Vector3.zero;
        // The BoxCollider added above gives the label an area that receives this click.
        UIEventListener.Get(lblRule.gameObject).onClick = OnRule;


        luckyOneBtn = UICreate.createButton(gameObject, "抽1次", 136, -548);
        luckyOneBtn.onClick = ClickBtn;
        luckyOneBtn.name = "luckyOneBtn";
        luckyOneBtn.styleName = "Button_yellow";
        luckyOneBtn.FontSize = 20;

        luckyTenBtn = UICreate.createButton(gameObject, "抽10次", 356, -548);
        luckyTenBtn.name = "luckyTenBtn";
        luckyTenBtn.onClick = ClickBtn;
        luckyTenBtn.name = "luckyTenBtn";
        luckyTenBtn.styleName = "Button_yellow";
        luckyTenBtn.FontSize = 20;

        luckyFiveTenBtn = UICreate.createButton(gameObject, "抽50次", 575, -548);
        luckyFiveTenBtn.onClick = ClickBtn;
        luckyFiveTenBtn.name = "luckyFiveTenBtn";
        luckyFiveTenBtn.styleName = "Button_yellow";
        luckyFiveTenBtn.FontSize = 20;


        // Order matters: SetBtn pairs cost list index i with buttonList[i], and ClickBtn sends 0,
        // 1 or 2 for these three buttons.
        buttonList.Add(luckyOneBtn);
        buttonList.Add(luckyTenBtn);
        buttonList.Add(luckyFiveTenBtn);

        var jump = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("LuckySpin", "jumpAnimation", "uiatlas"), 609, -500);
        jump.depth = 3;

        var spin = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("LuckSpin/spin.png"), 356, -340);
        spin.depth = 0;

        itemList = new List<LuckSpinPanelItem>();

        content = UICreate.createGameObject(gameObject, 390, -327);
        content.name = "content";
        // objectMiddle is the node iTween rotates; spriteNeedle is its child, so turning
        // objectMiddle turns the needle.
        objectMiddle = UICreate.createGameObject(content, -2, -8);
        objectMiddle.name = "objectMiddle";
        spriteNeedle = UICreate.createUIAtlasSimpleBg(objectMiddle, UrlManager.ModuleAtlasPath("LuckySpin", "spin", "uiatlas"), 14);
        spriteNeedle.depth = 1;
        spriteNeedle.transform.localEulerAngles = new Vector3(0, 0, -90);
        objectMiddle.transform.localEulerAngles = new Vector3(0, 0, 90);




        eachContent = UICreate.createGameObject(content, 0, -11);
        eachContent.name = "eachContent";

        // Lays the eight cells on a circle of radius 136, cell i at i * 45 degrees. For example,
        // cell 2 starts at (0, 136).
        for (int i = 0; i < 8; i++)
        {
            GameObject go = UICreate.createGameObject(eachContent, 0, 0);
            go.name = string.Format("tool{0}", i);
            float angle = Mathf.Deg2Rad * (i * 45);
            go.transform.localPosition = new Vector3(136 * Mathf.Cos(angle), 136 * Mathf.Sin(angle));

            // The four cells on the axes (0, 2, 4, 6) are pulled 15 units toward the centre; the
            // diagonal cells stay on the circle.
            switch (i)
            {
                case 0:
                    go.transform.localPosition += new Vector3(-15, 0, 0);
                    break;
                case 2:
                    go.transform.localPosition += new Vector3(0, -15, 0);
                    break;
                case 4:
                    go.transform.localPosition += new Vector3(15, 0, 0);
                    break;
                case 6:
                    go.transform.localPosition += new Vector3(0, 15, 0);
                    break;
                default:
                    break;
            }
            LuckSpinPanelItem cell = go.AddComponent<LuckSpinPanelItem>();

            itemList.Add(cell);

        }
    }
    private void OnStateChange(bool isEnable)
    {
        // Ticked means skip the animation.
        isEnableAnimation = !isEnable;
    }
    private void ClickBtn(GameObject go)
    {
        // Ignores the click while an earlier draw has not finished; SpinObject or
        // AnimationComplete clears the block.
        if (!LuckySpinConfig.canClick)
            return;
        LuckySpinConfig.canClick = false;
        int type = 0;
        switch (go.name)
        {
            case "luckyOneBtn":
                type = 0;
                break;
            case "luckyTenBtn":
                type = 1;
                break;
            case "luckyFiveTenBtn":
                type = 2;
                break;
        }
        Proto10101802 proto = new Proto10101802();
        proto.type1 = windowIndex;
        proto.type2 = type;
        AppFacade.getInstance().SendNotification("sLottery", proto);
    }
    /// <summary>
    /// list must hold at least eight items, one per cell. cost is matched to the buttons by index.
    /// line is the amount shown in the rule text.
    /// </summary>
    public void SetData(List<ProtoItem> list, List<int> cost, int line)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetTool(list[i]);
        }
        if (windowIndex == 0)
            lblDetail.text = string.Format("活动期间角色累计消费[00ff00][u]{0}元宝[/u][-]，获得一次抽奖次数", line);
        else
            lblDetail.text = string.Format("活动期间角色累计充值[00ff00][u]{0}元宝[/u][-]，获得一次抽奖次数", line);

        SetBtn(cost);
        // Removes highlights left from an earlier draw.
        CleanSelect();
    }
    private void SetBtn(List<int> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // A zero cost leaves that button's text and icon as they were.
            if (list[i] == 0)
                continue;
            // Puts the cost after the button's base text, replacing any cost set by an earlier call.
            buttonList[i].setText(buttonList[i].getText().Split(' ')[0] + " " + list[i]);
            buttonList[i].FontSize = 20;
            buttonList[i].label.transform.localPosition = new Vector3(-12, 0, 0);
            // One coroutine per priced button adds or moves its currency icon.
            StartCoroutine(CreateIcon(buttonList[i]));
        }
    }
	private void OnRule(GameObject go)
	{
		// Rebuilt on every click so it shows the current rule text.
		str_rule = lblDetail.text + "\n本次活动期间内累计的抽奖次数不会累计到下次活动";
		TipsPanel.getInstance().ShowWindow (str_rule,"",300,150,18,0,0,true);
	}
    private IEnumerator CreateIcon(Button btn)
    {
        // Waits one frame before the label width is read below.
        yield return 1;

        Transform existing = btn.label.transform.Find("money_3");
        // Moves the icon made by an earlier SetBtn call instead of adding a second one.
        if (existing != null)
        {
            existing.localPosition = new Vector3(btn.label.width / 2, 0, 0);
            yield break;
        }

        var bindCurrency = UICreate.createUISprite(btn.label.gameObject, "money_3", 47, 0, null);
        bindCurrency.depth = 5;
        bindCurrency.SetDimensions(30, 23);
        bindCurrency.name = "money_3";
        bindCurrency.pivot = UIWidget.Pivot.Left;
        bindCurrency.transform.localPosition = new Vector3(btn.label.width / 2, 0, 0);

    }

    /// <summary>
    /// Expects a non-empty list of slot indices; the needle stops on the last one.
    /// </summary>
    public void SetLotteryData(List<int> list)
    {
        SpinObject(list[list.Count - 1], list);
    }
    public void SpinObject(int lastIndex, List<int> list)
    {
        // With the animation off, the results are highlighted at once and clicks are unblocked
        // here, because AnimationComplete will not run.
        if (!isEnableAnimation)
        {
            ShowSelect(list);
            LuckySpinConfig.canClick = true;
            return;
        }
        if (lastIndex >= 7)
            lastIndex = 7;
        // Both GetNeedAngle and iTween.RotateAdd treat this angle as an amount to add, not a
        // target heading.
        angle = GetNeedAngle(lastIndex);

        Hashtable ht = new Hashtable();
        ht.Add("speed", 500f);
        ht.Add("easeType", iTween.EaseType.easeOutCubic);
        ht.Add("z", angle);
        ht.Add("onupdate", "AnimationUpdate");
        ht.Add("onupdateparams", "z");
        ht.Add("onupdatetarget", gameObject);
        ht.Add("oncomplete", "AnimationComplete");
        ht.Add("oncompletetarget", gameObject);
        // iTween calls AnimationComplete(list) on this gameObject when the rotation ends, and
        // AnimationUpdate on each frame.
        ht.Add("oncompleteparams", list);
        iTween.RotateAdd(objectMiddle, ht);
    }

    /// <summary>
    /// Called by iTween at the end of the spin; it highlights every index in the draw result.
    /// </summary>
    private void AnimationComplete(List<int> list)
    {
        ShowSelect(list);
        LuckySpinConfig.canClick = true;
    }
    /// <summary>
    /// Lights the cell under the needle on each animation frame. Slot i covers [i*45-22.5,
    /// i*45+22.5). For example, z = 100 gives slot 2. Angles of 337.5 or more, and 0 (which becomes
    /// 360), match no slot and keep the default 0.
    /// </summary>
    private void AnimationUpdate()
    {
        float z = objectMiddle.transform.localEulerAngles.z;
        if (z <= 0)
            z = z + 360;
        int index = 0;
        for (int i = 0; i < 8; i++)
        {
            if (z >= (i * 45 - 22.5f) && z < ((i + 1) * 45 - 22.5f))
            {
                index = i;
            }
        }
        for (int k = 0; k < 8; k++)
        {
            if (k == index)
                itemList[k].SetEnable(true);
            else
                itemList[k].SetEnable(false);
        }
    }
    private void CleanSelect()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetEnable(false);
        }
    }
    /// <summary>
    /// Clears all cells, then lights each drawn index. Every index must be below itemList.Count.
    /// </summary>
    private void ShowSelect(List<int> indexList)
    {
        int i = 0;
        for (; i < itemList.Count; i++)
        {
            itemList[i].SetEnable(false);
        }

        for (i = 0; i < indexList.Count; i++)
        {
            int j = indexList[i];
            itemList[j].SetEnable(true);
        }
    }
    public void SetWindow(string name)
    {
        // Any name other than PurchaseSpin selects the cumulative window (1).
        if (name == LuckySpinConfig.PurchaseSpin)
            windowIndex = 0;
        else
            windowIndex = 1;
    }
    /// <summary>
    /// Counts slots forward from the current slot to the target, then adds 5 to 9 full turns of 8
    /// slots. For example, going from slot 5 to slot 1 is 1 + 7 - 5 + 1 = 4 slots; with 6 turns
    /// that is 52 slots, or 2340 degrees.
    /// </summary>
    private int GetNeedAngle(int _endIndex)
    {
        int need = 0;
        if (startIndex > _endIndex)
        {
            need = _endIndex + 7 - startIndex + 1 + 8 * UnityEngine.Random.Range(5, 10);
        }
        else
        {
            need = _endIndex - startIndex + 8 * UnityEngine.Random.Range(5, 10);
        }

        // Saved so the next spin is counted from where this one stops.
        startIndex = _endIndex;
        return need * 45;
    }


    void OnDestroy()
    {

    }


}
