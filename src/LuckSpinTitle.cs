/*
 * Draws the spin event's title bar with the event period and a remaining-time countdown. SetData
 * fills both labels and registers CountDown on the default frame timer. CountDown lowers the
 * stored seconds and redraws the label on each call until the count reaches zero. OnDestroy
 * unregisters it so the timer stops calling into a destroyed object.
 */
using UnityEngine;

public class LuckSpinTitle : MonoBehaviour
{
    /// <summary>
    /// Seconds still to show; SetData sets it from the server value and CountDown lowers it.
    /// </summary>
    private int leftTime = 0;

    private UILabel lblTimeActivity;
    private UILabel lblTimeSurplus;

    void Start()
    {
        gameObject.name = "LuckSpinTitle";
        SimpleBg bg = UICreate.createSimpleBg(this.gameObject, UrlManager.GetImagesPath("LuckSpin/title.png"), 492, -104, 0, 0);
        bg.depth = 1;
        bg.setSize(942, 106);

        lblTimeActivity = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        lblTimeActivity.gameObject.name = "lblTimeActivity";
        lblTimeActivity.depth = 6;
        lblTimeActivity.effectStyle = UILabel.Effect.None;
        lblTimeActivity.transform.localPosition = new Vector3(36, -67, 0);
        lblTimeActivity.fontSize = 15;

        lblTimeSurplus = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        lblTimeSurplus.gameObject.name = "lblTimeSurplus";
        lblTimeSurplus.depth = 6;
        lblTimeSurplus.effectStyle = UILabel.Effect.None;
        lblTimeSurplus.transform.localPosition = new Vector3(36, -88, 0);
        lblTimeSurplus.fontSize = 15;
    }

    public void SetData(long start, long end, long left)
    {
        leftTime = (int)left;
        lblTimeActivity.text = string.Format("活动时间:{0}~{1}", TimeTransform.getInstance().transSeconds8(start), TimeTransform.getInstance().transSeconds8(end));
        lblTimeSurplus.text = string.Format("剩余时间:{0}", TimeTransform.getInstance().transSeconds11((int)left));

        FrameTimerManager.getTimer("default").add(1, 0, CountDown);
    }

    private void CountDown()
    {
        leftTime -= 1;
        // Unregisters at zero or below but still redraws once, so the label ends on the final
        // value.
        if (leftTime <= 0)
            FrameTimerManager.getTimer("default").remove(CountDown);
        lblTimeSurplus.text = string.Format("剩余时间:{0}", TimeTransform.getInstance().transSeconds11(leftTime));
    }

    public void SetWindow(string name)
    {
        UIAtlasSimpleBg sp;
        // Any name other than PurchaseSpin, including an empty one, gets the recharge art.
        if (name == LuckySpinConfig.PurchaseSpin)
            sp = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("LuckySpin", "purchase", "uiatlas"), 0f, -10f);
        else
            sp = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("LuckySpin", "recharge", "uiatlas"), 0f, -10f);
        sp.transform.localPosition = new Vector3(300, -114, 0);
        sp.depth = 4;
    }

    /// <summary>
    /// Needed because the timer keeps CountDown registered until the count reaches zero, which may
    /// be after the window closes.
    /// </summary>
    private void OnDestroy()
    {
        FrameTimerManager.getTimer("default").remove(CountDown);
    }
}
