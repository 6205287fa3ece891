using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using UnityEngine;

/// <summary>
/// The chat window is another part of the program; here only its channel button (ChannelChange on a sliced
/// sprite, five parents under the window, where ChannelChange looks for it) and the channel it switches to.
/// </summary>
public class ChatWindow : Window
{
	public int channel;

	protected override void OnStart ()
	{
		GameObject go = content;
		for (int i = 0; i < 3; i++)
			go = UICreate.createGameObject (go);
		go = UICreate.create<UISlicedSprite> (go).gameObject;
		go.name = "channelBtn";
		go.AddComponent<ChannelChange> ();
	}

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
