/*
 * Shows a modal team-dungeon prompt with an accept button and a decline button that counts down
 * from 30. Either button, or the count reaching zero, stores the choice in choose, sends
 * sFubenResponseTeam with 1 for accept or 0 for decline, stops the timer and destroys the window.
 * getInstance creates the window on demand, and destroy clears instance so the next call builds a
 * fresh one.
 */
using Net;
using Proto;
using UnityEngine;
using AssemblyCSharp;

public class FubenTeamConfirm : Window
{
    public static  FubenTeamConfirm instance;
    /// <summary>
    /// Last answer: 1 accepted, 0 declined or timed out.
    /// </summary>
    public static int choose = 0;
    private string desStr = LanUtil.getValue("102356");
    private UILabel desLabel;
    private int leftCount=0;
    private UISprite loadBg;
    private Button btnExit;
    private Button btnSubmit;
    //============Override Method=================
    protected override void OnStart()
    {
        initUI();
        isDispose = true;
        setBGStyle("cellbg1");
        closeBtn.gameObject.SetActive(false);
    }
    private void initUI()
    {
        setSize(300, 200);
        desLabel = UICreate.createLabel(content, desStr, 46, -30, 100, 30, 20);
        
        desLabel.name = "desLabel";
        desLabel.pivot = UIWidget.Pivot.Left; 
        desLabel.SetDimensions(300, 30);

        btnSubmit = UICreate.createButton(content, "button", 0, 0, 125, 60, 16);
        btnSubmit.setText(LanUtil.getValue("102357"));
        btnSubmit.setLocation(80, -105, -10);
        btnSubmit.setSize(100, 40);
        btnSubmit.onClick = onSubmit;
        btnSubmit.isClickSound = false;
        btnSubmit.setDepth(2);

        btnExit = UICreate.createButton(content, "button", 0, 0, 125, 60, 16);
        // Starts at 30 to match the leftCount that show sets.
        btnExit.setText(string.Format(LanUtil.getValue("102358"),30));
        btnExit.setLocation(215, -105, -10);
        btnExit.setSize(120, 40);
        btnExit.onClick = onExit;
        btnExit.isClickSound = false;
        btnExit.setDepth(2);
        

        /**锁定界面**/
        BoxCollider bx = NGUITools.AddWidgetCollider(content);
        // A 1500 by 1000 collider over the content takes clicks meant for anything behind the
        // window.
        bx.center = new Vector3(0, 0, transform.localPosition.z + 1);
        bx.size = new Vector3(1500, 1000, 0);
    }
    public override void show()
    {
        base.show();
        leftCount = 30;
        // Calls onFresh each interval; onFresh ends the prompt itself when leftCount reaches 0.
        FrameTimerManager.getTimer().add(1, leftCount, onFresh);
    }
    private void onExit(GameObject g)
    {
        choose = 0;
        AppFacade.getInstance().SendNotification("sFubenResponseTeam", 0);
        FrameTimerManager.getTimer().remove(onFresh);
        destroy();
    }
    private void onSubmit(GameObject g)
    {
        choose = 1;
        AppFacade.getInstance().SendNotification("sFubenResponseTeam", 1);
        FrameTimerManager.getTimer().remove(onFresh);
        destroy();
    }
    public override void destroy()
    {
        base.destroy();
        instance = null;
    }
    private void onFresh()
    {
        leftCount--;
        if(btnExit!=null)btnExit.setText(string.Format(LanUtil.getValue("102358"), leftCount));
        if (leftCount <= 0)
        {
            // Timing out counts as declining; onExit does not read its argument, so null is fine.
            onExit(null);
        }
    }
    public static FubenTeamConfirm getInstance()
    {
        if (instance == null)
        {
            GameObject ag = new GameObject();
            instance = ag.AddComponent<FubenTeamConfirm>();
            ag.name = "FubenTeamConfirm";
        }
        return instance;
    }
}
