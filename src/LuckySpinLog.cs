/*
 * Builds the right-hand panel of a spin window: the remaining spin count, a button that opens the
 * pay window, and a record label. SetData updates the count, and SetLog rebuilds the record text
 * from the server's list in reversed order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Proto;
using AssemblyCSharp;

public class LuckySpinLog : MonoBehaviour
{
    private UILabel lblSpinTime;
    private Button btnCharge;
    private UILabel lblRecord;

    void Start()
    {
        this.gameObject.name = "LuckySpinLog";

        UISprite but_up = UICreate.createUISprite(this.gameObject, "defaultBaseboard10", 820, -340, null, null, 0);
        but_up.SetDimensions(266, 352);
        but_up.depth = 0;

        UIAtlasSimpleBg sp = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("LuckySpin", "log", "uiatlas"), 827f, -188f);
        sp.depth = 4;

        lblSpinTime = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
        lblSpinTime.gameObject.name = "lblSpinTime";
        lblSpinTime.color = Color.white;
        lblSpinTime.effectStyle = UILabel.Effect.None;
        lblSpinTime.transform.localPosition = new Vector3(666, -550, 0);

        btnCharge = UICreate.createButton(this.gameObject, "充值", 902, -548, 112, 60, 24);
        btnCharge.onClick = ClickBtn;
        btnCharge.name = "btnCharge";
        btnCharge.styleName = "Button_yellow";

        lblRecord = UICreate.createLabel(this.gameObject, "", 710, -210, 100, 30, 20);
        lblRecord.name = "lblRecord";
        lblRecord.pivot = UIWidget.Pivot.TopLeft;
        lblRecord.transform.localPosition = new Vector3(710, -210, 0);
        lblRecord.overflowMethod = UILabel.Overflow.ClampContent;
        lblRecord.spacingY = 0;
        lblRecord.SetDimensions(231, 306);
        lblRecord.effectStyle = UILabel.Effect.None;
        lblRecord.depth = 5;
        lblRecord.fontSize = 18;

        // The label is pivoted top-left, so its collider is centered half a width right and half a
        // height down to cover the text. chatLinkEvent on the same object handles clicks on the
        // records.
        BoxCollider box = lblRecord.gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(lblRecord.width, lblRecord.height);
        box.center = new Vector3(lblRecord.width / 2f, -lblRecord.height / 2f);
        lblRecord.gameObject.AddComponent<chatLinkEvent>().parent = lblRecord.gameObject;
        lblRecord.gameObject.GetComponent<chatLinkEvent>().SetLuckyList();
    }

    public void SetData(int num)
    {
        lblSpinTime.text = string.Format("剩余转盘次数:{0}", num);
    }

    public void SetLog(List<ProtoDivineRecord> list)
    {
        lblRecord.text = "";
        string str = "";
        // Reverses the caller's list in place, so the proto's own record list is changed too.
        list.Reverse();
        for (int i = 0; i < list.Count; i++)
        {
            // Each record is formatted with its position after reversal and appended to the text
            // built so far.
            string info = TreasureUtil.recordSpin(list[i], i);
            str = LanUtil.StringProfile(str, info);
        }
        lblRecord.text = str;
    }

    public void ClickBtn(GameObject go)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow"));
    }
}
