/*
 * Shows one row of a faction match record. The round label comes from the item's turn, one or two
 * opponent names sit stacked beside it, and a result label turns the flag into not started, loss,
 * win or in progress. The labels are built in createChildren, and setData writes to them, so
 * createChildren has to run first.
 */
namespace AssemblyCSharp
{
	public class FactionRecordListCell : DragListCell
	{
		private UILabel lblRound;
		private UILabel lblName1;
		private UILabel lblName2;
		private UILabel lblScore;
		private UILabel lblResult;

		protected override void createChildren()
		{
			base.createChildren();
			UISprite line = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("factionVS", "line", "uiatlas"), 29, -23, 1, 1);
			line.alpha = 0.5f;
			line.SetDimensions(615, 2);
			lblRound = UICreate.createNormalLabel(gameObject, "", 0, 0, 150, 30, 20);
			lblRound.pivot = UIWidget.Pivot.Center;
			lblRound.transform.localPosition = new UnityEngine.Vector3(-205, 12, 0);
			lblName1 = UICreate.createNormalLabel(gameObject, "", 0, 0, 150, 30, 20);
			lblName1.pivot = UIWidget.Pivot.Center;
			lblName1.transform.localPosition = new UnityEngine.Vector3(-65, 29, 0);
			lblName2 = UICreate.createNormalLabel(gameObject, "", 0, 0, 150, 30, 20);
			lblName2.pivot = UIWidget.Pivot.Center;
			lblName2.transform.localPosition = new UnityEngine.Vector3(-65, -3, 0);
			lblResult = UICreate.createNormalLabel(gameObject, "", 193, 20, 100, 30, 20);
		}

		protected override void setData(object obj)
		{
			Proto.PTLeagueItem data = obj as Proto.PTLeagueItem;
			// Turns 1, 2 and 3 map to three round names; any other turn leaves the text from the
			// row's previous use in place.
			if (data.turn == 1) lblRound.text = "27进9";
			if (data.turn == 2) lblRound.text = "9进3";
			if (data.turn == 3) lblRound.text = "决赛";
			// With two opponents the first name sits at y 29, above the second at y -3. With only
			// one, the first moves to y 12 and the second is cleared. An empty opponent list
			// leaves both names unchanged.
			if (data.opponet.Count > 0)
			{
				lblName1.text = data.opponet[0];
				if (data.opponet.Count > 1)
				{
					lblName2.text = data.opponet[1];
					lblName1.transform.localPosition = new UnityEngine.Vector3(-65, 29, 0);
				}
				else
				{
					lblName2.text = "";
					lblName1.transform.localPosition = new UnityEngine.Vector3(-65, 12);
				}
			}
			if (data.flag == 0) lblResult.text = "未开始";
			if (data.flag == 1) lblResult.text = "负";
			if (data.flag == 2) lblResult.text = "胜";
			if (data.flag == 3) lblResult.text = "进行中...";
			// Only a loss (red) and a win (green) set a colour; flags 0 and 3 keep whatever colour
			// the label last had.
			if (data.flag == 1) lblResult.color = UnityEngine.Color.red;
			if (data.flag == 2) lblResult.color = UnityEngine.Color.green;
		}
	}
}
