using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using UnityEngine;

/// <summary>The chat window is another part of the program; here only the channel that ChannelChange switches it to.</summary>
public class ChatWindow : MonoBehaviour
{
	public int channel;

	public void OpenOtherChatWindow (int channel)
	{
		this.channel = channel;
	}
}

public static class ChatUtil
{
	/// <summary>Whether the player speaks on the horn channel.</summary>
	public static bool isHorn;
}

/// <summary>"sBuyHorn"(count): buys that many horns.</summary>
public class ChatCommand : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		ConnectionManager.getConnection ("default").sendMsg (new Proto10100160 { num = (int)notification.Body });
	}
}
