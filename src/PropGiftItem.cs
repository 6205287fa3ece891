/*
 * Builds and drives one sale card that offers a bundle of several items for one price. setData
 * must run first: it creates the background, buy button, collider, labels, price sprites and one
 * ToolImage per bundle entry, then fills them along with the Proto11403703 purchase request kept
 * in item. Refresh later updates the count label and the button from a new count, and OverTime
 * disables the button. A click, unless expired, opens a MyAlert confirmation whose callback sends
 * item as the sBuyThings notification. A left-times value of -1 counts as unlimited: it hides the
 * count label and makes Refresh do nothing.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class PropGiftItem : MonoBehaviour
{
	private UIAtlasSimpleBg base_Bg;
	private UILabel lbl_original_price;
	private UILabel lbl_present_price;
	private UILabel lbl_title;
	private UILabel lbl_lefttimes;

	private UISprite sp_money_old;
	private UISprite sp_money_new;
	private UISprite sp_line;

	private ToolImage[] image;

	/// <summary>
	/// check_buy_type sets this only when the left-times value is exactly -1. GetType reads it to
	/// skip Refresh, hide lbl_lefttimes and recentre the button label.
	/// </summary>
	private bool isUnlimit = false;
	private bool isShow = true;
	/// <summary>
	/// Starts true, so clicks do nothing until setData gets a positive time. setData sets it to
	/// time &lt;= 0, so a time of 0 keeps clicks blocked.
	/// </summary>
	private bool isOutTime = true;
	/// <summary>
	/// Request sent on confirm. CreateChildren creates it, and setData fills it with the activity
	/// id, pack id, index and default_buy_num.
	/// </summary>
	private Proto.Proto11403703 item;

	private  BoxCollider box;

	private string str_title_color = "[00ff00]";
	private int default_buy_num = 1;

	private Button btn_buy;

	private ToolVO vo;	// 物品对象
	private long myId;
	private int myIndex;

	/// <summary>
	/// Null checks guard only the background, button and collider. The labels, sprites and request
	/// object are created on every call.
	/// </summary>
	private void CreateChildren()
	{
		if(base_Bg == null)
		{
			base_Bg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("propsale","board","uiatlas"),
            		0, 0, 1, 1, 0);
			base_Bg.name = "base_Bg";
			base_Bg.depth = -1;
			base_Bg.SetDimensions(442, 176);
		}

	 	if(btn_buy == null)
        {
        	// btnClick is not attached here. btn_change attaches it later, so a pack with no
        	// purchases left never gets a click handler.
        	btn_buy = UICreate.createButton(gameObject, LanUtil.getValue(111502), 50, -48, 125, 60, 24);
            btn_buy.name = "btn_buy";
			btn_buy.styleName = "Button_yellow";
			btn_buy.setSize(156, 58);
			btn_buy.setDepth(3);
			// Raises the button label by 8. ResetButton sets it back to zero for unlimited packs.
			btn_buy.ResetLablePos(new Vector3(0,8,0));
        }

        if(box == null)
        {
        	box = gameObject.AddComponent<BoxCollider>();
			box.size = new Vector3(442, 176);
        }

        lbl_title = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
        lbl_title.name = "lbl_title";
        lbl_title.pivot = UIWidget.Pivot.Center;
        lbl_title.transform.localPosition = new Vector3(-10,73);

        lbl_original_price = UICreate.createLabel(gameObject, LanUtil.getValue(100910), 0, 0, 100, 30, 20);
        lbl_original_price.name = "lbl_original_price";
        lbl_original_price.transform.localPosition = new Vector3(-178,-40);

        lbl_present_price = UICreate.createLabel(gameObject, LanUtil.getValue(100911), 0, 0, 100, 30, 20);
        lbl_present_price.name = "lbl_present_price";
        lbl_present_price.transform.localPosition = new Vector3(-178,-66);

        lbl_lefttimes = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        lbl_lefttimes.name = "lbl_lefttimes";
        lbl_lefttimes.transform.localPosition = new Vector3(1f,-64);
        lbl_lefttimes.depth = 4;
		
		sp_money_old = UICreate.createUISprite(gameObject, "money_3", -112f, -40f, null, null, 0);
		sp_money_old.name = "sp_money_old";
		// Each sprite sits one depth above the widget it overlays, so sp_line draws above the
		// old-price coin.
		sp_money_old.depth = lbl_original_price.depth + 1;
		
		sp_money_new = UICreate.createUISprite(gameObject, "money_3",  -112f, -66f, null, null, 0);
		sp_money_new.name = "sp_money_new";
		sp_money_new.depth = lbl_present_price.depth + 1;
		
		// Placed across the original-price row (y -38 against the label's -40).
		sp_line = UICreate.createUISprite(gameObject, "del_line", -116f, -38f, null, null, 0);
		sp_line.name = "sp_line";
		sp_line.SetDimensions(120,4);
		sp_line.depth = sp_money_old.depth +1;

		item = new Proto.Proto11403703();
       
	}

	/// <summary>
	/// Slots run left to right, 100 apart from x -154; for example, slot 2 sits at -154 + 200 = 46.
	/// Each slot stays hidden until setData gives it a value, and each call replaces the whole
	/// array.
	/// </summary>
	private void CreateImage(int count)
	{
		image = new ToolImage[count];
		for(int i=0;i<count;++i)
		{
			image[i] = UICreate.create<ToolImage>(gameObject, 0, 0, 0f);
			image[i].name = "prop" + i;
			image[i].transform.localPosition = new Vector3(-154 + i*100,24,0);
			image[i].setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
			image[i].ShowSingleGrid = false;
			image[i].cellType = (int)E_CellType.E_CELL_SHOP;
			image[i].gameObject.SetActive(false);
			UIAtlasSimpleBg grid = UICreate.createUIAtlasSimpleBg(image[i].gameObject, UrlManager.ModuleAtlasPath("treasure","small_grid","uiatlas"),
            		0, 0, 1, 1, 0);
			grid.depth = 0;
		}
	}

	/// <summary>
	/// The confirmation text embeds lbl_title.text, colour prefix included. onBuy runs only when
	/// the user confirms.
	/// </summary>
	void btnClick(GameObject go)
	{
		if(isOutTime)
		{
			return;
		}
		MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue(111503),lbl_title.text), new MyAlert.ConfirmCallback(onBuy), "", null, 0, false);
	}

	/// <summary>
	/// PropSaleCommand receives sBuyThings and passes the request to PropSaleProxy.sBuyThings for
	/// sending.
	/// </summary>
	void onBuy()
	{
			AppFacade.getInstance().SendNotification("sBuyThings",item);
	}

	/// <summary>
	/// index goes into both item_index and myIndex. The number of bundle entries sets how many
	/// image slots are built and filled.
	/// </summary>
	public void setData(Proto.ProtoSalePropsPack data,int index,long activityId,int time)
	{
		CreateChildren();
		CreateImage(data.items.Count);
		
		myId = data.id;
		item.tag_id = activityId;
		item.item_id = data.id;
		myIndex = index;
		isOutTime = (time <= 0);
		item.item_index = index;
		item.buy_number = default_buy_num;

		// The sprite name comes from the money type; money_type 2, for example, gives money_2.
		// MakePixelPerfect then resizes it to its native size.
		sp_money_old.spriteName = "money_" + data.money_type;
		sp_money_old.MakePixelPerfect();

		sp_money_new.spriteName = "money_" + data.money_type;
		sp_money_new.MakePixelPerfect();

		// The price is appended, after spaces, to the text that CreateChildren set.
		lbl_original_price.text += "     "+data.old_price;
		lbl_present_price.text += "     "+data.sale_price;
		lbl_lefttimes.text = string.Format(LanUtil.getValue(111501),data.left_times);
		lbl_title.text = str_title_color + data.name;
		// btn_change tests -1 itself, so it does not depend on isUnlimit, which is set on the next
		// line.
		btn_change(data.left_times);
		check_buy_type(data.left_times);

		// Unlimited packs hide the count label, and ResetButton recentres their button text.
		isShow = !GetType();

		ResetButton();
		HideSomeThing(isShow);

		// Each entry looks up its ToolVO by id and overrides bind and amount before its slot is
		// shown. vo ends up holding the last entry.
		for(int i=0;i<data.items.Count;++i)
		{
			vo = MoreUtil.getVoById(data.items[i].id.ToString());
			vo.bind = data.items[i].bind;
			vo.counts = data.items[i].amount;
			image[i].Value = vo;
			image[i].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Does nothing for unlimited packs. Otherwise a count of 0 disables the button, while a
	/// positive count attaches btnClick.
	/// </summary>
	public void Refresh(long leftimes)
	{
		if(GetType())
			return;
		lbl_lefttimes.text = string.Format(LanUtil.getValue(111501),leftimes.ToString());
		btn_change(leftimes);
	}

	public int GetIndex()
	{
		return myIndex;
	}

	public long GetId()
	{
		return myId;
	}

	/// <summary>
	/// Disables the button only; isOutTime is left as it is.
	/// </summary>
	public void OverTime()
	{
		 btn_buy.enable = false;
	}

	/// <summary>
	/// A count of zero or below, other than -1, disables the button and returns before any handler
	/// is attached. A count of -1 or above zero attaches btnClick. Nothing here re-enables the
	/// button.
	/// </summary>
	private void btn_change(long times)
	{
		if(times<=0 && times!=-1)
		{
			btn_buy.enable = false;
			return;
		}

	    btn_buy.onClick = new UIEventListener.VoidDelegate(btnClick);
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

	/// <summary>
	/// Only unlimited packs move the label back to zero offset; the others keep the (0,8,0) set in
	/// CreateChildren.
	/// </summary>
	private void ResetButton()
	{
		if(GetType())
		{
			btn_buy.ResetLablePos(Vector3.zero);
		}
	}
}
