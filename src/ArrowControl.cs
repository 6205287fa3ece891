/*
 * Shows an arrow effect in two slots, one under the task-tracking object and one shared by the
 * skill buttons, through a lazily created singleton. Each request method records its type and, if
 * its slot is empty, starts an asynchronous bundle load. The load's callback, loadBodyComplete,
 * instantiates the arrow, parents it under the task-track or skill object and places it by type.
 * skill2 and skill3 move an existing skill arrow instead of loading again. destroy frees one slot
 * so that a later request loads a fresh arrow.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class ArrowControl {
    private static ArrowControl instance;
    /// <summary>
    /// The most recent instance created by loadBodyComplete, whichever slot it went into.
    /// </summary>
    GameObject g;
    private string type;
    private GameObject gameTask;
    private GameObject gameSkill;

    public void task() {
        type = "task";
        if (gameTask == null)
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xinshou_jiantou", "effects"), loadBodyComplete, type, null, null, LoadPriority.TOP);

    }

    public void skill1() {
        type = "skill1";
        if (gameSkill == null)
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xinshou_jiantou", "effects"), loadBodyComplete, type, null, null, LoadPriority.TOP);


    }

    public void skill2() {
        type = "skill2";
        if (gameSkill == null)
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xinshou_jiantou", "effects"), loadBodyComplete, type, null, null, LoadPriority.TOP);
        else {

            gameSkill.transform.eulerAngles = new Vector3(45, 180, 180);
            gameSkill.transform.localPosition = new Vector3(50, 50, -1);
        }
    }

    public void skill3() {
        type = "skill3";
        if (gameSkill == null)
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xinshou_jiantou", "effects"), loadBodyComplete, type, null, null, LoadPriority.TOP);
        else {
            gameSkill.transform.eulerAngles = new Vector3(45, 180, 180);
            gameSkill.transform.localPosition = new Vector3(-108, -111, -100);
        }
    }

    /// <summary>
    /// Each load carries the type it was asked for, so a later call before it ends does not move this arrow.
    /// </summary>
    public void loadBodyComplete(LoadParam param) {
        string type = (string)param.customParam;
        g = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_xinshou_jiantou", typeof(GameObject))) as GameObject;
        // Only "task" goes to the task slot; every other type, even an unknown one, replaces
        // gameSkill under the skill object.
        if (type == "task") {
            g.transform.parent = DataUtils.getTaskTrackGo.transform;
            gameTask = g;
        }
        else {
            g.transform.parent = DataUtils.getSkillGo.transform;
            gameSkill = g;
        }
        // Set after reparenting because assigning transform.parent keeps the world transform,
        // which leaves local scale adjusted to the new parent's scale.
        g.transform.localScale = new Vector3(1, 1, 1);
        g.transform.eulerAngles = new Vector3(45, 180, 180);
        if (type == "task") {
            g.transform.localPosition = new Vector3(-165, -79, -100);
        }
        if (type == "skill1") {
            g.transform.localPosition = new Vector3(-20, -70, -100);//技能1
        }
        if (type == "skill2") {
            g.transform.localPosition = new Vector3(50, 50, -100);
        }
        if (type == "skill3")
        {
            g.transform.localPosition = new Vector3(-108, -111, -100);
        }
    }

    public void destroy(string t) {
        if (t == "task") {
            UnityEngine.Object.Destroy(gameTask);
            gameTask = null;
        }
        else {
            UnityEngine.Object.Destroy(gameSkill);
            gameSkill = null;
        }
    }

    /// <summary>
    /// Lazily created on first call; all callers share the same two arrow slots.
    /// </summary>
    public static ArrowControl getInstance() {
        if (instance == null)
            instance = new ArrowControl();
        return instance;
    }
}
