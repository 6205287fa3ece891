/*
 * Keeps a scrollable list of task cells in sync with TaskControl and turns clicks on those cells
 * into actions such as opening windows, starting instances or walking the player to a target.
 * Start subscribes to TaskControl's add, delete and update events. Those handlers create, refresh
 * or destroy TaskCell2 objects in the cells dictionary and keep listData, a sorted copy of the
 * task objects, in step. A debounced layout call then pairs the sorted entries with the
 * container's children by position. Clicks arrive through onChange or each cell's onSelect and end
 * in onClick, which picks the action from the task's state, subType and trace data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using ty.game.events;
using AssemblyCSharp;

public class TaskPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it stays null until this panel has started.
    /// </summary>
    public static TaskPanel instance;
    /// <summary>
    /// Its content children are the task cells, each named by its task id; onClick and delay find
    /// cells by that name.
    /// </summary>
    private ScrollContainer cellContainer;
    /// <summary>
    /// Maps task id to its cell; layout rewrites these entries after sorting, so an id keeps
    /// pointing at the child that now shows it.
    /// </summary>
    private Dictionary<int, TaskCell2> cells;
    /// <summary>
    /// TaskVO entries kept in SortClass order by listChange and layout; layout reads it by child
    /// index.
    /// </summary>
    private ArrayList listData;

    /// <summary>
    /// Guide effect that check shows and onClick hides.
    /// </summary>
    private UIEffect mouse;
    /// <summary>
    /// Seconds counted by check since the last onClick reset it to zero.
    /// </summary>
    private int tick = 0;
    void Start()
    {
        instance = this;
        listData = new ArrayList();
        cells = new Dictionary<int, TaskCell2>();

        TaskControl.getInstance().addEventListener("ItemAdd", onTaskUpdate);
        TaskControl.getInstance().addEventListener("ItemDel", onTaskDel);
        TaskControl.getInstance().addEventListener("ItemUpdate", onTaskUpdate);

        mouse = UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_xinshou_zhiyin", "effects"), 155f, 0f, 0f);
        // The guide effect is polled only for players under level 30 or in scene "60100"; everyone
        // else has it hidden at once.
        if (PlayerData.getInstance().data.lvl < 30 || MapConfig.currSceneId == "60100")
        {
            InvokeRepeating("check", 1, 1);
        }
        else
        {
            mouse.gameObject.SetActive(false);
        }

        if (PlayerData.getInstance().data.lvl >= 33 && MapConfig.currSceneId != "60100")
            // 过图时，任务ui还没刷新出来
            Invoke("showExtraTask", 2);

        cellContainer = UICreate.create<ScrollContainer>(gameObject, 0, 0, 0);
        cellContainer.setSize(250, 220);
        cellContainer.depth = 4;
        cellContainer.dragable = true;
        // The container is filled only after its UI is built, so the task list request is deferred
        // to onComplete.
        cellContainer.onComplete = onInitUI;
    }

    private void onInitUI(GameObject g)
    {
        // Asks for the task list; the replies come back through the ItemAdd and ItemUpdate
        // listeners registered in Start.
        AppFacade.getInstance().SendNotification("sTaskList");
        UIEventListener.Get(cellContainer.content.gameObject).onClick = onChange;
    }

    private void check()
    {
        tick++;
        // Integer division: a sceneId of 10203 gives 1 and passes this test, while 20101 gives 2
        // and fails it.
        if (PlayerData.getInstance().data.sceneId / 10000 == 1 && !NewBieUtil.IsGuiding() && !NewBieWindow.isShow && PlayerData.getInstance().data.lvl < 30)
        {
            // With tick reset to zero by onClick, the effect reappears after ten idle checks,
            // about ten seconds.
            if (tick % 10 == 0)
            {
                mouse.gameObject.SetActive(true);
            }
        }
        else if (mouse.gameObject.activeSelf)
        {
            mouse.gameObject.SetActive(false);
        }
    }

    public void showExtraTask()
    {
        // Runs for i = 1 and 2, pushing tasks 101 and 102 through TaskControl.update just like
        // server updates.
        for (int i = 1; i < 3; i++)
        {
            TaskUpdateVO node = new TaskUpdateVO(0, 0, 0);
            node.id = 100 + i;
            node.state = 2;
            node.updateType = 1;
            node.addNode(0, 0, 1);
            TaskControl.getInstance().update(node);
        }
    }
    public void print()
    {
        NGUIDebug.Log("listData---------");
        foreach (TaskVO vo in listData)
        {
            NGUIDebug.Log(vo.id + ":" + vo.state);
        }
    }
    /// <summary>
    /// 做任务执行方法
    /// </summary>
    /// <param name="evt"></param>
    protected void onTaskUpdate(UIEvent evt)
    {
        // Handles both ItemAdd and ItemUpdate; whether a cell exists for the id decides between
        // refreshing and creating.
        TaskUpdateVO update = evt.data as TaskUpdateVO;
        TaskVO vo = TaskControl.getInstance().getTaskVO(update.id);
        if (cells.ContainsKey(update.id))
        {
            if (vo.type == 8)
            {
                // The latest type 8 task is kept in TaskUtil.quartetTask for other code to read.
                TaskUtil.quartetTask = vo;
                if (vo.state == 3)
                {
                    switch (vo.subType)
                    {

                        case 306:
                            TaskUtil.quartUIType = 1;
                            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("QuartetTaskWindow"));
                        break;
                        case 307:  //挖宝

                        // Every tool in bag 0 that isQuartetMap accepts is used, so several
                        // matching maps send several notifications.
                        Hashtable pack = PackListUtil.getInstance().getDataProvides(0);

                             foreach (object data in pack.Values)
                            {
                                
                                if (data is ToolVO)
                                {
                                    if (PackUtil.getInstance().isQuartetMap(data as ToolVO))
                                    {
                                        AppFacade.getInstance().SendNotification("sUseQuartetMapGood",(data as ToolVO).index);
                                        
                                    }
                                }
                            }//强制使用寻宝图
                            
                        break;
                        case 308:   //追捕
                        TaskUtil.quartUIType = 3;
                        Hashtable pack1 = PackListUtil.getInstance().getDataProvides(0);
                            foreach (object data in pack1.Values)
                            {

                                if (data is ToolVO)
                                {
                                    if (PackUtil.getInstance().isQuartetChase(data as ToolVO))
                                    {
                                        // If several chase tools match, the one enumerated last
                                        // sets the quality, and Hashtable order is not defined.
                                        TaskUtil.quartUIQuality = (data as ToolVO).color;

                                    }
                                }
                            }
                            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("QuartetTaskWindow", 0, 1));
                        break;
                       case 310:
                            // The confirmation for 310 and 311 appears only while the first
                            // child's progress is still 0, so later updates do not prompt again.
                            if(vo.childList[0].progress==0)
                                        MyAlert.getInstance().showWindow(LanUtil.getValue(112514),
                                            () =>
                                            {
                                                AppFacade.getInstance().SendNotification("sExchallengeFuben", new List<int>()
                                                {
                                                    25200,
                                                    0,
                                                    0,
                                                });
                                            },
                                            vo.name,
                                            null, 0, false, 24, 400, 250
                                                        );
							break;
                       case 311:
                            if(vo.childList[0].progress==0)
                                        MyAlert.getInstance().showWindow(LanUtil.getValue(112515),
                                    () =>
                                    {
                                        AppFacade.getInstance().SendNotification("sExchallengeFuben", new List<int>()
                                                {
                                                    25300,
                                                    0,
                                                    0,
                                                });
                                    },
                                            vo.name,
                                            null, 0, false, 24, 400, 250
                                        );
							break;
                        case 312:  //中世纪传承人玩法
                        break;
                    }


                }
            }

            // The cell is refreshed on every update, whatever the quartet branch above did.
            cells[update.id].setValue(vo);
            if (vo.state == 4)
            {
                if (vo.type == 6)
                {
                    // Finished type 6 tasks are removed at once by reusing the delete handler with
                    // the same event.
                    onTaskDel(evt);
                }
                else {
                    // Other finished tasks are stored in the single taskId field, so a later one
                    // replaces an earlier one before delay runs.
                    taskId = update.id;

                    // Calls delay every second, starting one second from now, until delay or
                    // onClick cancels it.
                    InvokeRepeating("delay", 1, 1);
                }
            }

        }
        else if (cellContainer.content.transform.Find(update.id.ToString()) == null)
        {

            // Creating a cell is skipped when a child with this id as its name already exists,
            // which avoids duplicates.
            cells[update.id] = UICreate.create<TaskCell2>(cellContainer.content.gameObject, 0, 0, 0);
            cells[update.id].setValue(vo);
            cells[update.id].onSelect = onClick;
            listChange(update.id, 1);
            // Cancelling first merges a burst of adds into one layout 0.1 seconds after the last
            // one.
            CancelInvoke("layout");
            Invoke("layout", 0.1f);

        }
    }


    /// <summary>
    /// 任务完成执行方法
    /// </summary>
    /// <param name="evt"></param>
    protected void onTaskDel(UIEvent evt)
    {
        TaskUpdateVO update = evt.data as TaskUpdateVO;
        if (cells.ContainsKey(update.id))
        {
            // Only between levels 32 and 44, and only when the removed task is type 1, is the
            // side-quest check scheduled one second later, after the list has changed.
            if (PlayerData.getInstance().data.lvl >= 32 && PlayerData.getInstance().data.lvl < 45 && cells[update.id].data.type == 1)
                Invoke("checkTask", 1);
            Destroy(cells[update.id].gameObject);
            cells.Remove(update.id);
            // Removes the entry from listData and re-sorts it before the debounced layout
            // repositions the remaining cells.
            listChange(update.id, 2);
            CancelInvoke("layout");
            Invoke("layout", 0.1f);


        }
    }

    /// <summary>
    /// 任务状态和列表排序处理
    /// </summary>
    /// <param name="id"></param>
    /// <param name="updateType"></param>
    private void listChange(int id, int updateType)
    {
        if (updateType == 2)
        {
            // Walking backwards lets RemoveAt drop every matching id without skipping the entry
            // that shifts into the removed slot.
            for (int i = listData.Count - 1; i >= 0; i--)
            {
                if ((listData[i] as TaskVO).id == id)
                {
                    listData.RemoveAt(i);
                }
            }
        }
        else
        {
            // Adds the current TaskControl object and not the event payload, so the list sorts on
            // up-to-date type and trial_lvl values.
            TaskVO vo = TaskControl.getInstance().getTaskVO(id);
            listData.Add(vo);
        }
        listData.Sort(new SortClass());
    }


    /// <summary>
    /// 可以接下一个支线
    /// </summary>
    public void checkTask()
    {
        // Any listed type 1 task whose state is not 1 ends the check with no popup; null entries
        // are skipped.
        for (int i = 0; i < this.listData.Count; i++)
        {
            if (this.listData[i] != null)
            {
                TaskVO vo = listData[i] as TaskVO;
                if (vo.type == 1 && vo.state != 1)
                {
                    return;
                }
            }
        }
        // The tips popup shows only when TaskControl reports a type 3 task or a trial task.
        if (TaskControl.getInstance().hasTask(3) || TaskControl.getInstance().hasTrialTask())
            TaskTipsPopup.getInstance().show();
    }

    public void refresh()
    {
        cellContainer.content.Refresh();
    }


    public void layout()
    {
        Transform layer = cellContainer.content.transform;
        // After sorting, the i-th child is paired with the i-th entry, so the cell order shown
        // follows SortClass and not creation order.
        listData.Sort(new SortClass());
        for (int i = 0; i < layer.childCount; i++)
        {
            TaskVO vo = TaskControl.getInstance().getTaskVO((listData[i] as TaskVO).id);
            // Rewrites the id-to-cell map, since a child may now show a different task than it did
            // before.
            cells[vo.id] = layer.GetChild(i).GetComponent<TaskCell2>();
            layer.GetChild(i).GetComponent<TaskCell2>().setValue(vo);
            // Rows are 65 units apart going down: child 0 sits at y 0 and child 2 at y -130.
            layer.GetChild(i).localPosition = new Vector3(00, -i * 65, 0);
        }
        cellContainer.content.transform.localPosition = Vector3.zero;
        cellContainer.content.clipOffset = new Vector2(0, -7);
        // With the 250-wide container the clip is centred at x 125, half the width, and covers its
        // full width and height.
        cellContainer.content.clipRange = new Vector4(cellContainer.w / 2, -69, cellContainer.w, cellContainer.h);
        cellContainer.setBarLocation(new Vector3(250, -68));
        // Dragging and the drag collider are turned on only when there are more than three cells.
        cellContainer.content.GetComponent<UIDraggablePanel>().enabled = layer.childCount > 3;
        cellContainer.content.GetComponent<BoxCollider>().enabled = layer.childCount > 3;
    }
    /// <summary>
    /// 倒计时任务
    /// </summary>
    public void setCountDown()
    {
        // Only cells whose task subType is 308 get the countdown.
        foreach (TaskCell2 cell in cells.Values)
        {
            if (cell.data.subType == 308)
            {
                cell.setCountDown();
            }
        }
    }
    /// <summary>
    /// 疗伤之路
    /// </summary>
    public void updateRouteVO()
    {
        // Only cells whose task subType is 306 refresh their accepted description.
        foreach (TaskCell2 cell in cells.Values)
        {
            if (cell.data.subType == 306)
            {
                cell.setAcceptedDesc();
            }
        }
    }

    int taskId;
    private void delay()
    {
        // Every condition is checked again on each tick: not in a drama, task still known,
        // trial_lvl 0, type not 2, and a base scene.
        if (!GlobalVar.isDramaing && TaskControl.getInstance().getTaskVO(taskId) != null
            && TaskControl.getInstance().getTaskVO(taskId).trial_lvl == 0
             && TaskControl.getInstance().getTaskVO(taskId).type != 2 && MapUtil.isBaseScene(0))
        {

            // If the player cannot move yet, the repeat stays active and tries again next second;
            // a click reaches onClick, which cancels the repeat.
            if (MoveUtil.canMove())
            {
                onClick(cellContainer.content.transform.FindChild(taskId.ToString()).gameObject);
            }

        }
        else
        {
            // Once a condition fails, the auto-trace stops for good.
            CancelInvoke("delay");
        }
    }

    private void onChange(GameObject g)
    {
        Vector3 pos = cellContainer.content.transform.InverseTransformPoint(UICamera.lastHit.point);
        // The cast applies to pos.y - 40 and the division truncates toward zero: pos.y = -170
        // gives -210 / 65 = -3.
        int index = (int)(pos.y - 40) / 65;//＋40是为了--》点击切换tab后bug选择之前的tabICON
        // The sign is dropped, so -3 selects child 3.
        index = Mathf.Abs(index);
        Transform layer = cellContainer.content.transform;
        if (index >= layer.childCount || index < 0) return;
        TaskCell2 task = layer.GetChild(index).GetComponent<TaskCell2>();

        task.onClick(null);

    }

    private void onClick(GameObject g)
    {
        // Any click, manual or from delay, stops the pending auto-trace.
        CancelInvoke("delay");
        if (GlobalVar.isDramaing)
            return;
        // Clicking hides the guide and restarts its ten-second count in check.
        mouse.gameObject.SetActive(false);
        tick = 0;
        // The task id comes from the clicked object's name, so the cells must be named by their
        // numeric id.
        TaskVO vo = TaskControl.getInstance().getTaskVO(int.Parse(g.transform.name));

        if (vo.traceVO.openStr != null && vo.state == 3)
        {
            // openStr "name,2" opens module "name" with 2; with no comma the second value is 0.
            AppFacade.getInstance().SendNotification("menuOpen",
                  new ModuleParam(vo.traceVO.openStr.Split(',')[0],
                   vo.traceVO.openStr.Split(',').Length > 1 ? int.Parse(vo.traceVO.openStr.Split(',')[1]) : 0));
        }
        else if (vo.isFuben && vo.fubenID != 0 && vo.state == 3)
        {
            AppFacade.getInstance().SendNotification("sDramaFubenStart",vo.fubenID);
        }
        else {
			// For state 3 tasks the subType switch runs first; every case but 306 returns, while
			// 306 only sets the route and goes on to tracing.
			if(vo.state == 3)
			{
                switch (vo.subType)
                {

                    case 306:
                        vo.traceVO.routeVO = TaskUtil.QuartetXianNvRouteVo;
                        break;
                    case 307:  //挖宝
                        // Returns without acting when SkillPrepare has an instance and the player
                        // already stands on the dig point.
                        if(SkillPrepare.instance!=null&& TaskUtil.QuartetDigRouteVo != null && GlobalVar.player.currentPoint==TaskUtil.QuartetDigRouteVo.absolute)
                            return;
                        // A successful dig at the current point ends the click.
                        if (GlobalVar.player.digQuartetMap(GlobalVar.player.currentPoint)) {
                            return;
                        }
                        // With no dig route known, every matching treasure map in bag 0 is used;
                        // once a route exists, the quartet window opens instead with type 2.
                        if (TaskUtil.QuartetDigRouteVo == null)
                        {
                            Hashtable pack = PackListUtil.getInstance().getDataProvides(0);

                            foreach (object data in pack.Values)
                            {

                                if (data is ToolVO)
                                {
                                    if (PackUtil.getInstance().isQuartetMap(data as ToolVO))
                                    {
                                        AppFacade.getInstance().SendNotification("sUseQuartetMapGood", (data as ToolVO).index);

                                    }
                                }
                            }//强制使用寻宝图
                        }
                        else
                        {
                            TaskUtil.quartUIType = 2;
                            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("QuartetTaskWindow"));
                        }
                        return;
                    case 308:   //追捕
                        TaskUtil.quartUIType = 3;
                        Hashtable pack1 = PackListUtil.getInstance().getDataProvides(0);
                        foreach (object data in pack1.Values)
                        {

                            if (data is ToolVO)
                            {
                                if (PackUtil.getInstance().isQuartetChase(data as ToolVO))
                                {
                                    TaskUtil.quartUIQuality = (data as ToolVO).color;

                                }
                            }
                        }
                        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("QuartetTaskWindow"));
                        return;
                    case 310:
                        // Unlike onTaskUpdate, a click always shows the confirmation, whatever the
                        // child's progress.
                        MyAlert.getInstance().showWindow(LanUtil.getValue(112514),
                            ()=>{
                                AppFacade.getInstance().SendNotification("sExchallengeFuben", new List<int>()
                                {
                                    25200,
                                    0,
                                    0,
                                });
                            },
                            vo.name,
                            null, 0, false, 24, 400, 250
                            );
                    return;
                    case 311:
                        MyAlert.getInstance().showWindow(LanUtil.getValue(112515),
                        () =>
                        {
                            AppFacade.getInstance().SendNotification("sExchallengeFuben", new List<int>()
                                                {
                                                    25300,
                                                    0,
                                                    0,
                                                });
                        },
                            vo.name,
                            null, 0, false, 24, 400, 250
                        );
                    return;
                    case 312:  //中世纪传承人玩法
                    return;
                }
			}
			
			// For task 101 the track comes from the "101.hook" list in the extra_task config,
			// whose entries are [minLvl, maxLvl, track]. The first range holding the level wins:
			// an entry [30, 39, t] matches level 35.
			if(vo.id == 101)
			{
				int playerLvl = PlayerData.getInstance().data.lvl;
				List<object> extraTask = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("extra_task"), "101.hook") as List<object>;
				foreach(var item in extraTask)
				{
					List<object> info = item as List<object>;
					if(playerLvl >= Convert.ToInt32(info[0]) && playerLvl <= Convert.ToInt32(info[1]))
					{
						vo.track_accept = new TaskTrackVO(info[2].ToString());
						break;
					}
				}
			}
			
            if (vo.id == 100006003)
            {
                AppFacade.getInstance().SendNotification("S_CouplePKInfo");
            }
            else {
                // Stops any running hook before a new trace starts.
                HookControl.Instance.Stop();
                TaskTrackVO trace = vo.traceVO;
                string point = vo.traceVO.routeVO.thingId.ToString();
                // A non-null openStr opens only the first comma part, and walking still follows.
                if (trace.openStr != null)
                {
                    AppFacade.getInstance().SendNotification("menuOpen",
                       new ModuleParam(trace.openStr.Split(',')[0]));
                }
                else if (vo.state == 3 && vo.subType == 306)
                {
                    trace.routeVO.action = RolePlayer.NONE;
                }
                else if (point.Substring(0, 1) == "8")
                    trace.routeVO.action = RolePlayer.NPC_TALK;
                else if (FightControl.canCollect(point))
                    trace.routeVO.action = RolePlayer.PRODUCE_HOOK;
                else
                    trace.routeVO.action = RolePlayer.HOOK;
                WarmTip.GetInstance().Show(TipOption.Walking, false);
                // Stores the end point before moving, and moveTo receives that same stored value.
                WorldMapUtil.endPoint = trace.routeVO;
                    WorldMapUtil.moveTo(WorldMapUtil.endPoint);
                
                if (ExpPanel.isShow)
                    ExpPanel.getInstance().hide();
            }
        }
        
    }

    private class SortClass : IComparer
    {
        #region IComparer Members

        /// <summary>
        /// When both tasks have a nonzero trial_lvl the higher one comes first; for trial levels 5
        /// and 2 the result is -1, so 5 sorts ahead.
        /// </summary>
        int IComparer.Compare(object a, object b)
        {
                if ((a as TaskVO).trial_lvl != 0 && (b as TaskVO).trial_lvl != 0)
                {
                    if ((a as TaskVO).trial_lvl < (b as TaskVO).trial_lvl)
                    {
                        return 1;
                    }
                    else if ((a as TaskVO).trial_lvl > (b as TaskVO).trial_lvl)
                    {
                        return -1;
                    }
                    return 0;
                }
            else if ((a as TaskVO).type > (b as TaskVO).type)
            {
                if ((((a as TaskVO).type == 8 && (b as TaskVO).type == 7)
                    || ((b as TaskVO).type == 8 && (a as TaskVO).type == 7)
                    || ((a as TaskVO).type == 8 && (b as TaskVO).type == 6)
                    || ((b as TaskVO).type == 8 && (a as TaskVO).type == 6)))
                {
                    return -1;
                }
                return 1;
            }
            else if ((a as TaskVO).type < (b as TaskVO).type)
            {
                if ((((a as TaskVO).type == 8 && (b as TaskVO).type == 7)
                    || ((b as TaskVO).type == 8 && (a as TaskVO).type == 7)
                    || ((a as TaskVO).type == 8 && (b as TaskVO).type == 6)
                    || ((b as TaskVO).type == 8 && (a as TaskVO).type == 6)))
                {
                    return 1;
                }
                return -1;
            }
            // Equal types, or only one task with a nonzero trial_lvl and equal types, leave the
            // order to the sort.
            return 0;
        }


        #endregion
    }

}
