using System;
using System.Collections.Generic;
using UnityEngine;
using ty.game.events;

/// <summary>
/// The player's quests, by id. update applies a change and tells the listeners: "ItemAdd",
/// "ItemDel" or "ItemUpdate", the event carrying the TaskUpdateVO.
/// </summary>
public class TaskControl
{
	private static TaskControl instance;
	private readonly Dictionary<int, TaskVO> tasks = new Dictionary<int, TaskVO> ();
	private readonly Dictionary<string, List<Action<UIEvent>>> listeners = new Dictionary<string, List<Action<UIEvent>>> ();

	public static TaskControl getInstance ()
	{
		return instance ?? (instance = new TaskControl ());
	}

	public void addEventListener (string type, Action<UIEvent> f)
	{
		if (!listeners.ContainsKey (type))
			listeners [type] = new List<Action<UIEvent>> ();
		listeners [type].Add (f);
	}

	/// <summary>Forgets every quest (a full list follows).</summary>
	public void clear ()
	{
		tasks.Clear ();
	}

	public TaskVO getTaskVO (int id)
	{
		TaskVO vo;
		tasks.TryGetValue (id, out vo);
		return vo;
	}

	public void update (TaskUpdateVO node)
	{
		TaskVO vo = getTaskVO (node.id);
		string type = node.updateType == 2 ? "ItemDel" : vo == null ? "ItemAdd" : "ItemUpdate";
		if (node.updateType == 2)
			tasks.Remove (node.id);
		else {
			vo = vo ?? (tasks [node.id] = new TaskVO (node.id));
			vo.state = node.state;
			vo.left_time = node.left_time;
			vo.childList = node.childList;
		}
		List<Action<UIEvent>> list;
		if (!listeners.TryGetValue (type, out list))
			return;
		// A panel that has gone (the main screen is rebuilt) hears no more.
		list.RemoveAll (f => f.Target is UnityEngine.Object && (UnityEngine.Object)f.Target == null);
		foreach (Action<UIEvent> f in list.ToArray ())
			f (new UIEvent (type, node));
	}

	/// <summary>Whether a quest of that type is held.</summary>
	public bool hasTask (int type)
	{
		foreach (TaskVO vo in tasks.Values)
			if (vo.type == type)
				return true;
		return false;
	}

	/// <summary>Whether a trial quest (one with a trial level) is held.</summary>
	public bool hasTrialTask ()
	{
		foreach (TaskVO vo in tasks.Values)
			if (vo.trial_lvl != 0)
				return true;
		return false;
	}

	public void print ()
	{
		foreach (TaskVO vo in tasks.Values)
			Debug.Log (vo.id + ":" + vo.state);
	}
}
