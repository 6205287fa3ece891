using Proto;
using UnityEngine;

/// <summary>Texts of the draw records (ProtoDivineRecord).</summary>
public static partial class TreasureUtil
{
	/// <summary>One line of the lucky spin's win log: who won which item, how many.</summary>
	public static string recordSpin(ProtoDivineRecord record, int index)
	{
		return string.Format("[00ff00]{0}[-]转出了{1}×{2}\n", record.name, ToolUtil.getItemNameWithColorById(record.id.ToString()), record.amount);
	}
}

/// <summary>
/// Put on a record label whose lines name players and items. What a link opens (chat, another player's
/// info) is the chat's, another part of the program: here the label only says which record it holds.
/// </summary>
public partial class chatLinkEvent : MonoBehaviour
{
	public GameObject parent;

	public void SetLuckyList() { }

	public void SetMoneyCat() { }
}
