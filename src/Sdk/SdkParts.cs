using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The user centre button's text, as the platform names it.</summary>
public static class SettingVO
{
	public static string UserCenterTxtStr;
}

/// <summary>What the server told of the daily login gifts: the days logged in, and the days the gift list holds.</summary>
public static class LoginGiftDataCenter
{
	public static int loginDays, giftDays;
	/// <summary>The days whose gift is claimed, and those whose VIP gift is claimed too.</summary>
	public static List<int> drawDays = new List<int>(), drawVips = new List<int>();

	public static bool HasNextDayGifts()
	{
		return loginDays < giftDays;
	}
}

/// <summary>A task row by another name: the platform's TASK key taps the tracker's row, TaskCell2.Instance.</summary>
public class TaskCell : MonoBehaviour
{
	public static TaskCell Instance;
	public Action<GameObject> onSelect;

	void Awake() { Instance = this; }

	void OnDestroy() { if (Instance == this) Instance = null; }

	public void onClick()
	{
		if (onSelect != null) onSelect(gameObject);
	}
}

namespace AssemblyCSharp
{
	/// <summary>The keys of the platform's game pad (SDKInterface.OnPress): below 5 in the talk and fight group, the rest from 5.</summary>
	public enum Cmd_Auto_Hang { TALK = 1, FIGHT = 2, EXP = 5, SKILL = 6, MASTER = 7, TASK = 8 }
}
