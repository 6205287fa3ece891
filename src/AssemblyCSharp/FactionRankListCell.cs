/*
 * Shows one row of a faction ranking list. createChildren builds a faint separator line and four
 * centered labels at fixed x offsets. setData fills them from a league item's rank, its prefix
 * joined to its name, its force and its resource. The row whose id matches
 * FactionVSData.factionId, the player's own faction, is tinted green and every other row white.
 */
namespace AssemblyCSharp
{
	public class FactionRankListCell : DragListCell
	{
		private UILabel lblNo;
		private UILabel lblName;
		private UILabel lblBattle;
		private UILabel lblScore;

		protected override void createChildren()
		{
			base.createChildren();
			UISprite line = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("factionVS", "line", "uiatlas"), 0, -23, 1, 1);
			line.alpha = 0.5f;
			line.SetDimensions(540, 2);
			lblNo = UICreate.createNormalLabel(gameObject, "1", 0, 0, 150, 30, 20);
			lblNo.pivot = UIWidget.Pivot.Center;
			lblNo.transform.localPosition = new UnityEngine.Vector3(-204, -8, 0);
			lblName = UICreate.createNormalLabel(gameObject, "", 0, 0, 425, 30, 20);
			lblName.pivot = UIWidget.Pivot.Center;
			lblName.transform.localPosition = new UnityEngine.Vector3(-68, -8, 0);
			lblBattle = UICreate.createNormalLabel(gameObject, "", 0, 0, 425, 30, 20);
			lblBattle.pivot = UIWidget.Pivot.Center;
			lblBattle.transform.localPosition = new UnityEngine.Vector3(74, -8, 0);
			lblScore = UICreate.createNormalLabel(gameObject, "", 0, 0, 425, 30, 20);
			lblScore.pivot = UIWidget.Pivot.Center;
			lblScore.transform.localPosition = new UnityEngine.Vector3(209, -8, 0);
		}

		protected override void setData(object obj)
		{
			Proto.PTLeagueItem team = obj as Proto.PTLeagueItem;
			lblNo.text = team.rank.ToString();
			// The prefix and the name are joined with no separator between them.
			lblName.text = team.prev + team.name;
			lblBattle.text = team.force.ToString();
			lblScore.text = team.resource.ToString();
			// Both branches set all four colours, so a reused row never keeps a green tint left
			// over from an earlier item.
			if (team.id == FactionVSData.factionId)
			{
				lblNo.color = lblName.color = lblBattle.color = lblScore.color = UnityEngine.Color.green;
			}
			else
			{
				lblNo.color = lblName.color = lblBattle.color = lblScore.color = UnityEngine.Color.white;
			}
		}
	}
}
