// Stand-in for the phone platform (host) behind AndroidJavaClass: it answers "currentActivity" with an
// activity object, records each call made on it, and answers as the platform does, by SendMessage to the
// "SDKInterface" GameObject. Sign-in and billing are not rebuilt: Login answers with a fixed account, and
// Pay answers unpaid.
using System.Collections.Generic;
using UnityEngine;

public static class Platform
{
	public static readonly List<(string cls, string method, object[] args)> calls = new List<(string, string, object[])>();
	public static string account = "standin_1";

	/// <summary>Puts the platform behind AndroidJavaObject, with no calls recorded.</summary>
	public static void Install()
	{
		calls.Clear();
		AndroidJavaObject.handler = answer;
	}

	static object answer(string cls, string member, object[] args)
	{
		if (member == "currentActivity") return new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
		calls.Add((cls, member, args));
		GameObject sdk = GameObject.Find("SDKInterface");
		if (sdk == null) return null;
		switch (member)
		{
		case "Init":
			sdk.SendMessage("CheckLoginOut", "true");
			sdk.SendMessage("CheckShowCenter", "true");
			sdk.SendMessage("CheckSwitchUser", "true");
			break;
		case "Login": sdk.SendMessage("OnMessage", "login " + account); break;
		case "LoginOut": sdk.SendMessage("OnMessage", "logout"); break;
		case "bindPhone": sdk.SendMessage("CheckBindPhone", "bindPhoneOK"); break;
		case "Pay": sdk.SendMessage("OnMessage", "pay 0"); break;
		}
		return null;
	}
}
