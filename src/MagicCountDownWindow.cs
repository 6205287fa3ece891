/*
 * Shows a run summary with a countdown, then closes itself, and in some fuben first asks for the
 * next stage. The caller gets Instance, which creates the window under the main UI, then SetData,
 * then InitUI. InitUI displays the stored values and starts a one-second frame timer. While the
 * window is open the map click collider stays disabled, and Clean turns it back on.
 */
using UnityEngine;
using AssemblyCSharp;

public class MagicCountDownWindow : MonoBehaviour
{
    private UISprite spriteBg;
    private UILabel lblTitle;
    private UILabel lblContent;

    int timeNum = 10;
    int sumTime = 0;
    int sumScore = 0;

    private static MagicCountDownWindow instance;
    /// <summary>
    /// Creates the window on first access. Clean sets the field back to null, so the next access
    /// builds a fresh window.
    /// </summary>
    public static MagicCountDownWindow Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject c = UICreate.createGameObject(DataUtils.getMainUIGo, 0, 0);
                instance = c.AddComponent<MagicCountDownWindow>();
            }
            return instance;
        }
    }


    void Start()
    {
        gameObject.name = "MagicCountDownWindow";
    }
    void Clean()
    {
        // Resets the singleton and turns map clicks back on before the object is destroyed.
        instance = null;
        GlobalVar.mapClickCollider.enabled = true;
        Destroy(gameObject);
    }

    /// <summary>
    /// Call SetData first: SetLabel reads sumTime, sumScore and timeNum.
    /// </summary>
    public void InitUI()
    {
        GlobalVar.mapClickCollider.enabled = false;
        spriteBg = UICreate.createUISprite(gameObject, "cellbg1", 0, 0, null);
        spriteBg.SetDimensions(355, 219);
        if (lblTitle == null)
        {
            lblTitle = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
            lblTitle.pivot = UIWidget.Pivot.Center;
            lblTitle.effectStyle = UILabel.Effect.None;
            lblTitle.transform.localPosition = new Vector3(0, 39, 0);
        }
        if (lblContent == null)
        {
            lblContent = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
            lblContent.pivot = UIWidget.Pivot.Center;
            lblContent.effectStyle = UILabel.Effect.None;
            lblContent.transform.localPosition = new Vector3(0, -38, 0);
        }
        SetLabel();
        FrameTimerManager.getTimer("default").add(1, 11, CountDown);
    }
    /// <summary>
    /// Shows timeNum and lowers it by one on each tick. For example, with timeNum 3 it shows 3, 2
    /// and 1, and on the fourth tick it stops the timer and leaves.
    /// </summary>
    void CountDown()
    {
        if (timeNum >= 1)
        {
            lblContent.text = string.Format(LanUtil.getValue("110491"), timeNum);
            timeNum--;
        }
        else
        {
            FrameTimerManager.getTimer("default").remove(CountDown);
            // Only in a ZhenMo fuben that is not the last one is the next stage requested, with
            // body [nextSceneId, 0, 0].
            if (FuBenUtil.isZhenMoFuben() && !FuBenUtil.isZhenMoLastFuben())
            {
                int sceneId = PlayerData.getInstance().data.sceneId;
                sceneId = GetNextSceneId(sceneId);
                AppFacade.getInstance().SendNotification("sExchallengeFuben", new System.Collections.Generic.List<int>
                                                    {
                                                        System.Convert.ToInt32(sceneId),
                                                        0,0
                                                    });
            }
            // Clean runs half a second later, so the window closes on every path.
            Invoke("Clean", 0.5f);
        }
    }
    /// <summary>
    /// The next stage's scene id is the current one plus 100.
    /// </summary>
    int GetNextSceneId(int sceneId)
    {
        sceneId += 100;
        return sceneId;
    }
    public void SetData(int _sumTime, int _sumScore, int _timeNum)
    {
        sumScore = _sumScore;
        sumTime = _sumTime;
        timeNum = _timeNum;
    }
    void SetLabel()
    {
        lblTitle.text = string.Format(LanUtil.getValue("110492"), sumTime, sumScore);
        lblContent.text = string.Format(LanUtil.getValue("110493"), timeNum);
    }
}
