/*
 * Draws one illusion slot: its name, an icon greyed while locked, an overdue mark for expired
 * timed unlocks, and a remaining-time line. setData must run before Start, because Start builds
 * the widgets from data and timeStr. Later setData calls update the overdue mark and the time
 * label directly once those widgets exist. All slots share one static selection frame that moves
 * to whichever slot is clicked, and a click after the frame exists sends loockSpoorIllusionInfo
 * with the slot's id.
 */
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class SpoorIllusionItem : MonoBehaviour
{
    private UILabel lblSpoorName;
    private UILabel lblLeftTime;

    private UIAtlasSimpleBg headIcon;
    private UIAtlasSimpleBg overdue;

    string timeStr = "";

    private SpoorIllusionInfo data;

    /// <summary>
    /// Static, so one frame is shared by every slot; it is reparented rather than recreated.
    /// </summary>
    static UISprite selectFrame;
    bool isFirstSetData = true;
    void Start()
    {
        lblSpoorName = UICreate.createLabel(gameObject, JsonUtil.getString(
            SpoorUtil.getConfig(), "spoorIllusion." + data.illusion_id + ".cname"), 0, 0, 100, 30, 20);
        lblSpoorName.effectStyle = UILabel.Effect.None;
        lblSpoorName.depth = 2;
        lblSpoorName.name = "lblSpoorName";
        lblSpoorName.pivot = UIWidget.Pivot.Center;
        lblSpoorName.transform.localPosition = new Vector3(2, 72f);
        lblLeftTime = UICreate.createLabel(gameObject, timeStr, 0, 0, 100, 30, 20);
        lblLeftTime.effectStyle = UILabel.Effect.None;
        lblLeftTime.pivot = UIWidget.Pivot.Center;
        lblLeftTime.overflowMethod = UILabel.Overflow.ClampContent;
        lblLeftTime.SetDimensions(118, 48);
        lblLeftTime.transform.localPosition = new Vector3(2, -61f);
        lblLeftTime.depth = 2;
        lblLeftTime.name = "lblLeftTime";

        // 背景
        UISprite nouiseboadr = UICreate.createUISprite(gameObject, "defaultBaseboard3", 0, 0);
        nouiseboadr.SetDimensions(140, 190);
        nouiseboadr.depth = 1;
        UISprite select = UICreate.createUISprite(gameObject, "single_grid", 0, 13);
        select.depth = 2;

        // Only the last digit of the id picks the icon: id 2003 gives "201400003".
        string iconName = UrlManager.ModuleAtlasPath("toolIcon", "20140000" + data.illusion_id % 10, "uiatlas");
        headIcon = UICreate.createUIAtlasSimpleBg(select.gameObject, iconName, 0, 0);
        headIcon.depth = 3;
        headIcon.setGray(!SpoorUtil.unlock(data.illusion_id));

        overdue = UICreate.createUIAtlasSimpleBg(select.gameObject, UrlManager.ModuleAtlasPath("mountIllusion", "overdue", "uiatlas"), 0, 0);
        overdue.depth = 4;

        // A slot counts as overdue when it is unlocked, not permanent and has no seconds left.
        overdue.gameObject.SetActive(SpoorUtil.unlock(data.illusion_id) && data.left_sec == 0 && !data.forever);

        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(146, 195);
        
        UIEventListener.Get(gameObject).onClick = onAllClick;
    }

    private void onAllClick(GameObject go)
    {
        // The call that first creates the frame sends no notification; later clicks do.
        if(selectFrame != null)
            AppFacade.getInstance().SendNotification("loockSpoorIllusionInfo", data.illusion_id);
        if (selectFrame == null)
        {
            selectFrame = UICreate.createUISprite(gameObject, "cellSelect", 0, 0);
            selectFrame.SetDimensions(150, 200);
            selectFrame.depth = 3;
        }
        selectFrame.transform.parent = transform;
        selectFrame.transform.localPosition = Vector3.zero;
    }

    public void setData(SpoorIllusionInfo data)
    {
        this.data = data;
        if (data.left_sec != 0 && !data.forever && SpoorUtil.unlock(data.illusion_id))
        {
            // Example: 93784 seconds gives 1 day, 2 hours and 3 minutes; leftover seconds are
            // dropped.
            long day = data.left_sec / 3600 / 24;
            long hour = data.left_sec / 3600 % 24;
            long minitue = data.left_sec / 60 % 60;
            timeStr = string.Format(LanUtil.getValue(110752), day, hour, minitue);
            timeStr = "[00ff00]" + timeStr + "[-]";
        }
        else if (data.forever && SpoorUtil.unlock(data.illusion_id))
        {
            timeStr = "[ff8844]" + LanUtil.getValue(101006) + "[-]";
        }
        else if(!SpoorUtil.unlock(data.illusion_id))
        {
            timeStr = LanUtil.getValue(110766);
        }
        else if (data.left_sec == 0)
            timeStr = "";
        // overdue is null until Start has run; before then, Start reads timeStr itself.
        if (overdue != null)
        {
            overdue.gameObject.SetActive(SpoorUtil.unlock(data.illusion_id) && data.left_sec == 0 && !data.forever);
            lblLeftTime.text = timeStr;
        }
        // && binds tighter than ||, so the slot selects itself once if it holds the id being
        // shown, or if nothing is equipped and no slot holds the frame yet.
        if(isFirstSetData &&(data.illusion_id == SpoorIllusionWindow.currShowId || SpoorIllusionWindow.currEquipId == 0 && selectFrame == null))
        {
            onAllClick(null);
            isFirstSetData = false;
        }
    }

    private void OnDestroy()
    {
        if (headIcon != null)
        {
            headIcon.Clean();
            headIcon = null;
        }
        if (overdue != null)
        {
            overdue.Clean();
            overdue = null;
        }
    }
}
