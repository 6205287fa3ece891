using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// A quest: what config/task.json says of its id, and its state from the server: 1 to accept,
/// 2 accepted, 3 under way, 4 done (to hand in). Each state has its track.
/// </summary>
public class TaskVO
{
	public int id, state, type, subType, trial_lvl, fubenID, left_time;
	public bool isFuben;
	public string name;
	public List<TaskNodeVO> childList = new List<TaskNodeVO> ();
	public TaskTrackVO track_accept, track_doing, track_submit;

	/// <summary>The track of the quest's state.</summary>
	public TaskTrackVO traceVO { get { return state == 3 ? track_doing : state == 4 ? track_submit : track_accept; } }

	public TaskVO (int id)
	{
		this.id = id;
		object c = JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("task"), id + "");
		name = JsonUtil.getString (c, "name");
		type = JsonUtil.getInt (c, "type");
		subType = JsonUtil.getInt (c, "subType");
		trial_lvl = JsonUtil.getInt (c, "trial_lvl");
		fubenID = JsonUtil.getInt (c, "fubenID");
		isFuben = fubenID != 0;
		track_accept = new TaskTrackVO (JsonUtil.getString (c, "accept"));
		track_doing = new TaskTrackVO (JsonUtil.getString (c, "doing"));
		track_submit = new TaskTrackVO (JsonUtil.getString (c, "submit"));
	}
}

/// <summary>A step of a quest: how far it is, of how much.</summary>
public class TaskNodeVO
{
	public int id, progress, total;
}

/// <summary>A change of a quest: updateType 1 adds it, 2 removes it, 3 updates it.</summary>
public class TaskUpdateVO
{
	public int id, state, updateType, left_time;
	public List<TaskNodeVO> childList = new List<TaskNodeVO> ();

	public TaskUpdateVO (int id, int state, int updateType)
	{
		this.id = id;
		this.state = state;
		this.updateType = updateType;
	}

	public void addNode (int id, int progress, int total)
	{
		childList.Add (new TaskNodeVO { id = id, progress = progress, total = total });
	}
}

/// <summary>
/// Where a quest leads: "MODULE" or "MODULE,index" opens a module (openStr); "SCENE,X,Y,THING" is a
/// route to that thing (an NPC id starts with 8).
/// </summary>
public class TaskTrackVO
{
	public string openStr;
	public AutoRouteVO routeVO = new AutoRouteVO ();

	public TaskTrackVO (string track)
	{
		int scene;
		string[] p = (track ?? "").Split (',');
		if (p.Length == 4 && int.TryParse (p [0], out scene)) {
			routeVO = new AutoRouteVO { sceneId = scene, posX = int.Parse (p [1]), posY = int.Parse (p [2]), thingId = int.Parse (p [3]) };
			routeVO.absolute = new Vector2 (routeVO.posX, routeVO.posY);
		} else if (track != null)
			openStr = track;
	}
}
