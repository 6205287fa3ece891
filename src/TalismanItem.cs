/*
 * Shows one talisman entry in a draggable list: a background, a head icon, a name image, a
 * can-activate flag and a quality badge. All are built once in createChildren and restyled by
 * setData and selected. The current selection is shared through the static
 * TalismanData.selectItem, and a click moves it there, deselecting the previous holder. Each
 * selection broadcasts a "ClickTalisman" notification carrying the cell's TalismanVo. setData also
 * writes srcId and skillId into that TalismanVo from the talisman config before the images load.
 */
using AssemblyCSharp;
using UnityEngine;

public class TalismanItem : DragListCell
{
	private UIAtlasSimpleBg itemBg;

	private UIAtlasSimpleBg itemHead;

	private UIAtlasSimpleBg itemName;

	private UIAtlasSimpleBg activityFlag;

	private UIAtlasSimpleBg qualityBg;

	private UILabel qualityLabel;

	private TalismanVo data;

	protected override void createChildren()
	{
		this.onClick = new UIEventListener.VoidDelegate(this.OnAllClick);
		base.createChildren();
		// The background sits at depth 0, behind the head (1), name and badge (2), badge text (3)
		// and activity flag (5).
		this.itemBg = UICreate.createUIAtlasSimpleBg(base.gameObject, "", 0f, 0f, 250, 85, 0f);
		this.itemBg.depth = 0;
		this.itemHead = UICreate.createUIAtlasSimpleBg(base.gameObject, "", -65f, 7f, 1, 1, 0f);
		this.itemHead.MakePixelPerfect();
		this.itemHead.depth = 1;
		this.itemName = UICreate.createUIAtlasSimpleBg(base.gameObject, "", 70f, 0f, 1, 1, 0f);
		this.itemName.depth = 2;
		this.itemName.MakePixelPerfect();
		this.activityFlag = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("talisman", "canActivity", "uiatlas"), 65f, 0f, 108, 80, 0f);
		this.activityFlag.depth = 5;
		this.activityFlag.gameObject.SetActive(false);
		this.qualityBg = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("talisman", "qualityBg", "uiatlas"), 177f, 0f, 35, 80, 0f);
		this.qualityBg.depth = 2;
		this.qualityBg.gameObject.SetActive(false);
		// The badge text shares the badge's position (177, 0) and its 35x80 size, one depth above
		// it. ShrinkContent fits longer text into that narrow box. Both start hidden and are shown
		// only for the selected cell.
		this.qualityLabel = UICreate.createLabel(base.gameObject, string.Empty, 0, 0, 100, 30, 20);
		this.qualityLabel.pivot = UIWidget.Pivot.Center;
		this.qualityLabel.name = "qualityLabel";
		this.qualityLabel.color = new Color32(255, 255, 217, 255);
		this.qualityLabel.fontSize = 24;
		this.qualityLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
		this.qualityLabel.SetDimensions(35, 80);
		this.qualityLabel.transform.localPosition = new Vector3(177f, 0f);
		this.qualityLabel.depth = 3;
		this.qualityLabel.gameObject.SetActive(false);
	}

	private void OnAllClick(GameObject go)
	{
		// Clicking the cell that is already selected does nothing, so no repeat notification is
		// sent and the star markers are kept.
		if (TalismanData.selectItem == this)
		{
			return;
		}
		if (TalismanData.selectItem != null)
		{
			TalismanData.selectItem.selected(false);
		}
		TalismanData.selectItem = this;
		this.selected(true);
		AppFacade.getInstance().SendNotification("ClickTalisman", this.data);
		// The star markers are reset to -1 right after the notification for the newly selected
		// talisman.
		TalismanData.lastRankStar = -1;
		TalismanData.lastQualityStar = -1;
	}

	protected override void setData(object obj)
	{
		base.setData(obj);
		this.data = (obj as TalismanVo);
		// The badge text comes from rankLvl when isUpgrade is true and from qualityLvl otherwise.
		if (this.data.isUpgrade)
		{
			this.qualityLabel.text = TalismanData.GetLvlName(this.data.rankLvl, this.data.isUpgrade);
		}
		else
		{
			this.qualityLabel.text = TalismanData.GetLvlName(this.data.qualityLvl, this.data.isUpgrade);
		}
		// The config key is built as "<id>.srcId.<rankGrade>", so id 3 at rankGrade 2 reads
		// "3.srcId.2". The result is stored on the TalismanVo and used as the head image name
		// below.
		this.data.srcId = JsonUtil.getString(TalismanData.getConfig(), string.Concat(new object[]
		{
			this.data.id,
			".srcId.",
			this.data.rankGrade
		}));
		this.data.skillId = JsonUtil.getInt(TalismanData.getConfig(), this.data.id + ".skillId");
		this.itemName.Url = UrlManager.ModuleAtlasPath("talisman", "name_" + this.data.id, "uiatlas");
		this.itemHead.Url = UrlManager.ModuleAtlasPath("talisman", this.data.srcId, "uiatlas");
		// States 0 and 2 get the inactive background and grey images. State 1 is in colour, with
		// the selected background if this cell holds the selection. Any other value keeps the
		// previous background and grey setting.
		if (this.data.activityState == 0)
		{
			this.itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "unActivityBg", "uiatlas");
			this.itemName.setGray(true);
			this.itemHead.setGray(true);
		}
		else if (this.data.activityState == 1)
		{
			if (TalismanData.selectItem == this)
			{
				this.itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "selectBg", "uiatlas");
			}
			else
			{
				this.itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "activityBg", "uiatlas");
			}
			this.itemName.setGray(false);
			this.itemHead.setGray(false);
		}
		else if (this.data.activityState == 2)
		{
			this.itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "unActivityBg", "uiatlas");
			this.itemName.setGray(true);
			this.itemHead.setGray(true);
		}
		this.activityFlag.gameObject.SetActive(this.data.activityState == 2);
		// The first cell given data while nothing is selected becomes the selection and sends
		// "ClickTalisman". Unlike a click, this does not reset the star markers.
		if (TalismanData.selectItem == null)
		{
			TalismanData.selectItem = this;
			TalismanData.selectItem.selected(true);
			AppFacade.getInstance().SendNotification("ClickTalisman", this.data);
		}
		if (TalismanData.selectItem == this)
		{
			this.qualityBg.gameObject.SetActive(true);
			this.qualityLabel.gameObject.SetActive(true);
		}
	}

	public override void selected(bool s)
	{
		base.selected(s);
		if (s)
		{
			this.itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "selectBg", "uiatlas");
			this.qualityBg.gameObject.SetActive(true);
			this.qualityLabel.gameObject.SetActive(true);
		}
		else
		{
			// On deselect, only state 1 gets activityBg; every other state gets unActivityBg.
			if (this.data.activityState == 1)
			{
				this.itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "activityBg", "uiatlas");
			}
			else
			{
				this.itemBg.Url = UrlManager.ModuleAtlasPath("talisman", "unActivityBg", "uiatlas");
			}
			this.qualityBg.gameObject.SetActive(false);
			this.qualityLabel.gameObject.SetActive(false);
		}
	}

	public override void clean()
	{
		base.clean();
		// The null checks make a repeated clean skip widgets already released.
		if (this.itemBg != null)
		{
			this.itemBg.Clean();
			this.itemBg = null;
		}
		if (this.itemHead != null)
		{
			this.itemHead.Clean();
			this.itemHead = null;
		}
		if (this.itemName != null)
		{
			this.itemName.Clean();
			this.itemName = null;
		}
		if (this.activityFlag != null)
		{
			this.activityFlag.Clean();
			this.activityFlag = null;
		}
		if (this.qualityBg != null)
		{
			this.qualityBg.Clean();
			this.qualityBg = null;
		}
	}
}
