/*
 * Plays a short ready/go popup: after two seconds a backdrop and a ready image appear, at three
 * seconds ready swaps for go, and one second later the popup destroys itself. One instance is kept
 * through getInstance and cleared in destroy, so the next call builds a new one.
 */
using UnityEngine;

public class SpanLadderReadyGo : Popup
{
    private static SpanLadderReadyGo instance;

    private SimpleBg myBg;
    private SimpleBg ready;
    private SimpleBg go;
    
    public SpanLadderReadyGo()
    {
    }
	
    void Start()
    {
        // The size is set before OnLaterStart, which centres the popup using w and h.
        w = 251;
        h = 219;
        initUI();
        OnLaterStart();
    }
	
	private void initUI()
    {

        //名称
        gameObject.name = "SpanLadderReadyGo";

        //缩放
        gameObject.transform.localScale = Vector3.one;

        // All three images start hidden; only the timers started in updateUI reveal them.
        myBg = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("area/readyGoBg.png"), 397, -255, 394, 343, 0);
        myBg.setLocation(102, -105, 0);
        myBg.depth = 1;
        myBg.gameObject.SetActive(false);

        ready = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("area/ready.png"), 397, -255, 359, 182, 0);
        ready.setLocation(63, -114, 0);
        ready.depth = 2;
        ready.gameObject.SetActive(false);

        go = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("area/go.png"), 397, -255, 294, 207, 0);
        go.setLocation(83, -114, 0);
        go.depth = 2;
        go.gameObject.SetActive(false);

        updateUI();
    }
	
    protected override void OnLaterStart()
    {
        base.OnLaterStart();

        gameObject.transform.localPosition = new Vector3(-w / 2, h / 2, 0);
    }
	
    public void showWindow()
    {
        show();
    }
	
    private void updateUI()
    {
        // Delays count from Start, so ready shows at 2 s, go at 3 s, and cleanup follows at 4 s.
        Invoke("Ready", 2f);
        Invoke("goNext", 3f);
    }
	
    private void Ready()
    {
        myBg.gameObject.SetActive(true);
        ready.gameObject.SetActive(true);
	}

    private void goNext()
    {
        go.gameObject.SetActive(true);
        ready.gameObject.SetActive(false);

        Invoke("clean", 1f);
    }

    private void clean()
    {
        destroy();
    }

    public override void destroy()
    {
        // Cancels the go step and the self-clean so neither fires after the images are released.
        CancelInvoke("goNext");
        CancelInvoke("clean");

        if (myBg != null)
        {
            myBg.Unload();
            myBg = null;
        }
        if (ready != null)
        {
            ready.Unload();
            ready = null;
        }
        if (go != null)
        {
            go.Unload();
            go = null;
        }
        // Clearing the static reference lets getInstance create a fresh popup the next time it is
        // called.
        instance = null;
        base.destroy();
    }

    public static SpanLadderReadyGo getInstance()
    {
        if (instance == null)
        {
            // The component is added to a new GameObject; its Start, which lays out the UI and
            // starts the timers, runs later under Unity.
            GameObject go = new GameObject();
            instance = go.AddComponent<SpanLadderReadyGo>();

            //名称
            go.name = "SpanLadderReadyGo";

            //缩放
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
        }
        return instance;
    }
}
