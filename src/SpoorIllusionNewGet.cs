/*
 * Pops up a notice for a newly gained illusion, showing its name and a looping preview of its
 * effect. Callers get the single instance through getInstance and call showWindow, which stores
 * the id before show. Start then builds the widgets and loads the effect for that id, so the id
 * has to be set before the first frame. The loaded asset is instantiated under the popup and
 * replayed every 1.5 seconds, and destroy releases the loaded resources.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class SpoorIllusionNewGet : Popup
{
    List<string> spoorCleanList = new List<string>();
    /// <summary>
    /// Created on demand by getInstance.
    /// </summary>
    public static SpoorIllusionNewGet instance;

    private UIAtlasSimpleBg bg;
    private UIAtlasSimpleBg name;
    private UILabel lblName;
    private GameObject spoor;
    private UILabel lblGet;
    private Camera camera;

    private int id;

    void Start()
    {
        initUI();
        setdata();
        z = -500;
    }

    private void initUI()
    {
        transform.localScale = Vector3.one;
        bg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("mountIllusion", "show_bg", "uiatlas"), 0, 0);
        lblGet = UICreate.createLabel(gameObject, LanUtil.getValue(110768), -76, -136, 100, 30, 20);
        lblGet.effectStyle = UILabel.Effect.None;
        lblGet.name = "lblGet";
        lblGet.depth = 1;
        lblGet.fontSize = 24;

        Button ok = UICreate.createButton(gameObject, LanUtil.getValue(105702), 0, 0, 125, 60, 24);
        ok.setSize(122, 58);
        ok.setDepth(1);
        ok.setLocation(-5, -180, -10);
        // The collider is far larger than the button, so clicks across that whole area close the
        // popup.
        ok.setColliderSize(10000, 1000);
        ok.onClick = (go) => {
            destroy();
        };
        
        camera = UICreate.create<Camera>(gameObject, 0, 0, -1000);
        camera.clearFlags = CameraClearFlags.Depth;
        // A mask of 1 renders layer 0 only; clearing just depth draws over what other cameras have
        // already drawn.
        camera.cullingMask = 1;
        camera.orthographic = true;
        camera.depth = 1;
        camera.orthographicSize = 1;

        transform.localPosition = new Vector3(-1912f, 76f);
        
        lblName = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        lblName.effectStyle = UILabel.Effect.None;
        lblName.depth = 2;
        lblName.name = "lblSpoorName";
        lblName.pivot = UIWidget.Pivot.Center;
        lblName.transform.localPosition = new Vector3(2, 181f);
        lblName.fontSize = 24;
    }

    private void setdata()
    {
        // Appends to the text set in initUI, so the label reads that text followed by the name in
        // green.
        lblGet.text += "[00ff00]" + JsonUtil.getString(SpoorUtil.getConfig(), "spoorIllusion." + id + ".cname") + "[-]";

        lblName.text = JsonUtil.getString(SpoorUtil.getConfig(), "spoorIllusion." + id + ".cname");

        setSpoorModel();
    }

    /// <summary>
    /// 预览光翼
    /// </summary>
    public void setSpoorModel()
    {
        GameObject showSpoor = UICreate.createGameObject(gameObject, -282, 269);

        string effectName = "GUI_" + JsonUtil.getString(SpoorUtil.getConfig(), "spoorIllusion." + id + ".effectName");
        // The effect name is also passed as customParam, which LoadSpoorComplete uses as the asset
        // name to load and as the object's name.
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(effectName, "effects/spoor"),
                                                   LoadSpoorComplete, effectName, null, null, LoadSceneType.NONE);
        // Recorded for cleanup; destroy releases it.
        spoorCleanList.Add(UrlManager.ModelPath(effectName, "effects/spoor"));
    }

    private void LoadSpoorComplete(LoadParam param)
    {
        // The previous instance is destroyed so that repeated loads leave a single preview.
        if (spoor != null)
        {
            GameObject.Destroy(spoor);
        }
        spoor = GameObject.Instantiate(param.assetbundle.Load(param.customParam.ToString(), typeof(GameObject))) as GameObject;
        spoor.SetActive(true);
        spoor.transform.parent = transform;
        spoor.name = param.customParam.ToString();
        spoor.transform.localScale = Vector3.one;
        spoor.transform.localPosition = new Vector3(47f, id != 2002 ? 74f : 19f, -200);

        EffectUitl.resetShader(spoor.transform, false);
        // Cancelling first keeps the repeats from stacking when the effect loads more than once.
        CancelInvoke("repeatShowSpoor");
        InvokeRepeating("repeatShowSpoor", 1.5f, 1.5f);
    }

    private void repeatShowSpoor()
    {
        // Turning the object off and back on every 1.5 seconds replays it.
        if (spoor != null)
        {
            spoor.gameObject.SetActive(false);
            spoor.gameObject.SetActive(true);
        }
    }

    public override void destroy()
    {
        if (name != null)
        {
            name.Clean();
            name = null;
        }

        if (bg != null)
        {
            bg.Clean();
            bg = null;
        }

        // Each effect path recorded in setSpoorModel is released, and unused assets are unloaded
        // afterwards.
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("mountIllusion", "uiatlas"));
        foreach (string url in spoorCleanList)
            LoadManager.getInstance().removeResource(url);
        LoadManager.UnloadUnusedAssets();

        base.destroy();
    }

    public static SpoorIllusionNewGet getInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject();
            instance = go.AddComponent<SpoorIllusionNewGet>();
            go.name = "SpoorIllusionNewGet";
        }

        return instance;
    }

    /// <summary>
    /// Must be called before Start runs on this instance, because setdata reads id there.
    /// </summary>
    internal void showWindow(int id)
    {
        this.id = id;
        show();
    }

}
