/*
 * Builds and drives one sale card for a single item, which is bought through the mall purchase
 * window. setData creates the background, button, collider, item slot, labels and price sprites.
 * It then fills the Proto11403703 request and a ToolVO whose mallData carries the price, money
 * type and remaining quantity. A click, unless expired, opens MallBuyWindow with both and posts
 * clickMallList with this card. A left-times value of -1 counts as unlimited: it hides the count
 * label and makes Refresh do nothing.
 */
using UnityEngine;
using AssemblyCSharp;

public class PropItem : MonoBehaviour
{
	private UIAtlasSimpleBg base_Bg;
	private UILabel lbl_original_price;
	private UILabel lbl_present_price;
	private UILabel lbl_title;
	private UILabel lbl_lefttimes;
	private UILabel lbl_count;

	private UISprite sp_money_old;
	private UISprite sp_money_new;
	private UISprite sp_line;

	private ToolImage image;
	private UIAtlasSimpleBg grid;
	private bool isUnlimit = false;
	private bool isShow = true;
	/// <summary>
	/// Starts true and is set by setData to time &lt;= 0, so clicks are ignored until setData gets
	/// a positive time.
	/// </summary>
	private bool isOutTime = true;
	private Proto.Proto11403703 item;

	private  BoxCollider box;
	private Button btn_buy;

	private ToolVO vo;	// 物品对象
	/// <summary>
	/// Holds the card's index, not an item id. GetIndex returns it, while GetId returns
	/// item.item_id.
	/// </summary>
	private int myId;

	private void CreateChildren()
	{
		if(base_Bg == null)
		{
			base_Bg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("propsale","board","uiatlas"),
            		0, 0, 1, 1, 0);
			base_Bg.name = "base_Bg";
			base_Bg.depth = -1;
			base_Bg.SetDimensions(294, 176);
		}

	 	if(btn_buy == null)
        {
        	btn_buy = UICreate.createButton(gameObject, LanUtil.getValue(111502), 50, -48, 125, 60, 24);
            btn_buy.name = "btn_buy";
			btn_buy.styleName = "Button_yellow";
			btn_buy.setSize(156,58);
			btn_buy.setDepth(3);
			// The click handler is attached once, whatever the count. btn_change can only disable
			// the button afterwards.
			btn_buy.onClick = new UIEventListener.VoidDelegate(btnClick);
        }

        if(box == null)
        {
        	box = gameObject.AddComponent<BoxCollider>();
			box.size = new Vector3(294, 176);
        }

		// A single slot at x -100, hidden until setData assigns its ToolVO.
		image = UICreate.create<ToolImage>(gameObject, 0, 0, 0f);
		image.name = "prop";
		image.transform.localPosition = new Vector3(-100,14,0);
		image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		image.ShowSingleGrid = false;
		image.cellType = (int)E_CellType.E_CELL_SHOP;
		grid = UICreate.createUIAtlasSimpleBg(image.gameObject, UrlManager.ModuleAtlasPath("treasure","small_grid","uiatlas"),
            		0, 0, 1, 1, 0);
		grid.depth = 0;
        image.gameObject.SetActive(false);

        lbl_title = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
        lbl_title.name = "lbl_title";
        lbl_title.pivot = UIWidget.Pivot.Center;
        lbl_title.transform.localPosition = new Vector3(2.5f,66);
        

        lbl_original_price = UICreate.createLabel(gameObject, LanUtil.getValue(100910), 0, 0, 100, 30, 20);
        lbl_original_price.name = "lbl_original_price";
        lbl_original_price.transform.localPosition = new Vector3(-47,32);

        lbl_present_price = UICreate.createLabel(gameObject, LanUtil.getValue(100911), 0, 0, 100, 30, 20);
        lbl_present_price.name = "lbl_present_price";
        lbl_present_price.transform.localPosition = new Vector3(-47,-2);

        lbl_lefttimes = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        lbl_lefttimes.name = "lbl_lefttimes";
        lbl_lefttimes.transform.localPosition = new Vector3(-136,-54);
		
		sp_money_old = UICreate.createUISprite(gameObject, "money_3", 15f, 0, null, null, 0);
		sp_money_old.name = "sp_money_old";
		sp_money_old.depth = lbl_original_price.depth + 1;
		
		sp_money_new = UICreate.createUISprite(gameObject, "money_3",  15f, 36f, null, null, 0);
		sp_money_new.name = "sp_money_new";
		sp_money_new.depth = lbl_present_price.depth + 1;
		
		// Lies on the original-price row (y 32), one depth above sp_money_old.
		sp_line = UICreate.createUISprite(gameObject, "del_line", 12f, 32f, null, null, 0);
		sp_line.name = "sp_line";
		sp_line.SetDimensions(120,4);
		sp_line.depth = sp_money_old.depth +1;

		item = new Proto.Proto11403703();
	}

	void btnClick(GameObject go)
	{
		if(isOutTime)
		{
			return;
		}
		// The purchase itself is not sent from here; only the window and the clickMallList
		// notification get the ToolVO, the request and this card.
		MallBuyWindow.getInstance().showWindow(vo,item);
		AppFacade.getInstance().SendNotification("clickMallList",this);
	}

	/// <summary>
	/// The title comes from the looked-up item rather than from data. index is stored in myId, and
	/// time &lt;= 0 marks the card expired.
	/// </summary>
	public void setData(Proto.ProtoSalePropsItem data,int index,long activity_Id,int time)
	{
		CreateChildren();

		sp_money_old.spriteName = "money_" + data.money_type;
		sp_money_old.MakePixelPerfect();

		sp_money_new.spriteName = "money_" + data.money_type;
		sp_money_new.MakePixelPerfect();

		item.item_id = data.id;
		item.item_index = index;
		item.tag_id = activity_Id;
		myId = index;
		isOutTime = (time <= 0);

		vo = MoreUtil.getVoById(data.id.ToString());
		// The ToolVO gets the pack's unit count and bind flag, plus a new MallItemVO flagged as
		// coming from this sale panel.
		vo.counts = (int)data.count;
		vo.bind = data.bind;
		vo.mallData = new MallItemVO();
		vo.mallData.money_type = data.money_type;
		vo.mallData.curr_price = (int)data.sale_price;
		vo.mallData.isPropSalePanel = true;

		// Remaining quantity is units per purchase times purchases left. For example, count 5 and
		// left_times 3 gives 15, and left_times -1 gives -5.
		vo.mallData.left_num = (int)(data.count * data.left_times);

		// The name is coloured by indexing ToolUtil.QuasInt with vo.color.
		lbl_title.text = FontConfig.makeColorStr(vo.name,ToolUtil.QuasInt[vo.color]);

		lbl_original_price.text += "    "+data.old_price;
		lbl_present_price.text += "    "+data.sale_price;
		lbl_lefttimes.text = string.Format(LanUtil.getValue(111501),data.left_times);
		
		btn_change(data.left_times);

		check_buy_type(data.left_times);

		isShow = !GetType();
		
		HideSomeThing(isShow);
		
		// The slot is shown only after the ToolVO is complete.
		image.Value = vo;
		image.gameObject.SetActive(true);
	}

	/// <summary>
	/// Skipped for unlimited cards. Otherwise it updates the label and button and recomputes
	/// left_num; for example, 2 left of a 5-unit item gives 10.
	/// </summary>
	public void Refresh(long leftimes)
	{
		if(GetType())
			return;
		lbl_lefttimes.text = string.Format(LanUtil.getValue(111501),leftimes.ToString());

		btn_change(leftimes);

		vo.mallData.left_num = (int)(leftimes * vo.counts);
	}

	public int GetIndex()
	{
		return myId;
	}

	public long GetId()
	{
		return item.item_id;
	}

	public void OverTime()
	{
		 btn_buy.enable = false;
	}

	/// <summary>
	/// Only disables the button, for counts of zero or below other than -1. The handler from
	/// CreateChildren stays attached.
	/// </summary>
	private void btn_change(long times)
	{
		if(times<=0 && times!=-1)
		{
			btn_buy.enable = false;
			return;
		}
	}

	private void check_buy_type(long times)
	{
		isUnlimit = (times == -1)?true:false;
	}

	private bool GetType()
	{
		return isUnlimit;
	}

	private void HideSomeThing(bool isShow)
	{
		lbl_lefttimes.gameObject.SetActive(isShow);
	}
}
