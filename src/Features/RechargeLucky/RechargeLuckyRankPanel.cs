using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The recharge lottery's winners, one row per entry of the table it is given (0, 1, ...), in that order.</summary>
public class RechargeLuckyRankPanel : Window
{
	private static RechargeLuckyRankPanel instance;
	private Hashtable data = new Hashtable();
	private UILabel rows;

	/// <summary>The panel, shown.</summary>
	public static RechargeLuckyRankPanel getInstance()
	{
		if (instance == null)
		{
			instance = new GameObject("RechargeLuckyRankPanel").AddComponent<RechargeLuckyRankPanel>();
			instance.show();
		}
		return instance;
	}

	public void showWindow(Hashtable data)
	{
		this.data = data;
		if (rows != null)
			fill();
	}

	protected override void OnStart()
	{
		setSize(400, 400);
		rows = UICreate.createLabel(content, "", 20, -20, 360, 360);
		rows.name = "lblRows";
		fill();
	}

	private void fill()
	{
		List<string> lines = new List<string>();
		for (int i = 0; i < data.Count; i++)
			lines.Add((string)data[i]);
		rows.text = string.Join("\n", lines);
	}
}
