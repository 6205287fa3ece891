/*
 * Connects the instrument screens to the server. InstrumentProxy sends the info, smelt, seal and
 * wear requests and turns their replies into notifications. InstrumentWindow shows the five cards
 * built from the info reply. InstrumentSmeltWindow moves bag instruments in and out of a put-in
 * list and sends their slots to smelt. InstrumentUtil holds the shared state: the stored infos,
 * the bag items, and SelectIndex, which the seal list sets and the smelt window reads. A smelt
 * reply updates the stored info before it is passed on, so the window redraws from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

/// <summary>
/// Sends the instrument requests (info 11403801, smelt 11403802, seal 11403803, wear 11403804) and
/// passes on their replies and the new-instrument push (81403801).
/// </summary>
public class InstrumentProxy : Proxy
{
	public new const string NAME = "InstrumentProxy";
	private IConnection con;

	public InstrumentProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51403801", rInstrumentInfo);
		MsgUtil.addEventListener("51403802", rInstrumentSmelt);
		MsgUtil.addEventListener("51403803", rInstrumentSeal);
		MsgUtil.addEventListener("51403804", rInstrumentWear);
		// The new-instrument push is only forwarded, as SHOW_INSTRUMENT_NEW. showNewInstrument
		// builds the prompt.
		MsgUtil.addEventListener("81403801", aNewInstrument);
	}

	internal void sInstrumentInfo()
	{
		con.sendMsg(new BaseCmd(11403801));
	}

	/// <summary>body: {type, index: the bag slots of the instruments smelted}.</summary>
	internal void sInstrumentSmelt(object body)
	{
		// The body must hold an int type and a List<int> index, as the smelt window's smelt builds
		// it; other types fail the casts.
		Hashtable h = (Hashtable)body;
		con.sendMsg(new Proto11403802 { type = (int)h["type"], index = (List<int>)h["index"] });
	}

	internal void sInstrumentSeal(object body)
	{
		Hashtable h = (Hashtable)body;
		con.sendMsg(new Proto11403803 { type = (int)h["type"], auto_buy = (int)h["auto_buy"] });
	}

	internal void sInstrumentWear(object body)
	{
		// Wears the instrument named by the new-instrument push, by that push's index.
		con.sendMsg(new Proto11403804 { index = ((Proto81403801)body).index });
	}

	internal void showNewInstrument(object body)
	{
		Proto81403801 msg = (Proto81403801)body;
		// The button runs the callback, which sends S_INSTRUMENT_WEAR with this push so that
		// sInstrumentWear can read its index. showWindow ignores the three flags.
		NewBieEquip.getInstance().showWindow("是否穿戴此法器？", msg.item_id + "", "穿戴", () => SendNotification(GameCommand.S_INSTRUMENT_WEAR, msg), false, true, false);
	}

	/// <summary>Keeps the instruments and sends a card for each of the five.</summary>
	private void rInstrumentInfo(object bc)
	{
		Proto51403801 m = MsgUtil.read<Proto51403801>(bc);
		if (m == null)
			return;
		// Stored first, so the cards below and later getSealHash calls read the new values.
		foreach (ProtoMagicAppliancesInfo info in m.list)
			InstrumentUtil.setInfo(info);
		// One item from InstrumentUtil.getBagItems is enough to show the smelt tip on every active
		// card.
		bool canSmelt = InstrumentUtil.getBagItems().Count > 0;
		List<object> cards = new List<object>();
		// Always five cards, indexes 0 to 4, whatever the length of the reply's list.
		for (int i = 0; i < 5; i++)
		{
			ProtoMagicAppliancesInfo info = InstrumentUtil.getInfo(i);
			Hashtable seal = InstrumentUtil.getSealConfig(info.type, info.seal_lv, info.quality);
			bool active = InstrumentUtil.getActive(i);
			Hashtable card = new Hashtable();
			card["info"] = info;
			card["active"] = active;
			card["showSmeltTip"] = active && canSmelt;
			// The seal tip needs a seal config with itemId and enough of that item to cover
			// itemCost. A config without itemId shows no tip.
			card["showSealTip"] = active && seal.ContainsKey("itemId") && ToolUtil.isEnoughMaterial(seal["itemId"].ToString(), System.Convert.ToInt32(seal["itemCost"]));
			card["index"] = i;
			cards.Add(card);
		}
		SendNotification(GameCommand.R_INSTRUMENT_INFO, cards);
	}

	private void rInstrumentSmelt(object bc)
	{
		Proto51403802 msg = MsgUtil.read<Proto51403802>(bc);
		if (msg == null)
			return;
		// Stored before the notification, so the smelt window's setSmelt rebuilds from the new
		// info.
		InstrumentUtil.setInfo(msg.info);
		SendNotification("rInstrumentSmelt", msg);
	}

	private void rInstrumentSeal(object bc)
	{
		Proto51403803 msg = MsgUtil.read<Proto51403803>(bc);
		if (msg != null)
			SendNotification("rInstrumentSeal", msg);
	}

	private void rInstrumentWear(object bc)
	{
		// A successful wear asks for the info again so the cards redraw. A failed one changes
		// nothing.
		if (((ByteCode)bc).getErrorCode() == 0)
			sInstrumentInfo();
	}

	private void aNewInstrument(object bc)
	{
		Proto81403801 msg = MsgUtil.read<Proto81403801>(bc);
		if (msg != null)
			SendNotification(GameCommand.SHOW_INSTRUMENT_NEW, msg);
	}
}

/// <summary>The instrument window (module "instrument"): a card per instrument.</summary>
public class InstrumentWindow : Window
{
	private DragList cards;

	protected override void OnStart()
	{
		setSize(974, 535);
		cards = new DragList(content, new Vector4(480, -270, 940, 480), DragList.Vertical, "cards");
		cards.setCell<InstrumentCell>(475, 310, 1, 0, 160, -240);
		AppFacade.getInstance().RegisterMediator(new InstrumentMediator(this));
		AppFacade.getInstance().SendNotification(GameCommand.S_INSTRUMENT_INFO);
	}

	public void setData(List<object> list)
	{
		cards.setListData(list);
	}

	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(InstrumentMediator.NAME);
		base.destroy();
	}
}

/// <summary>
/// The smelt window (module "InstrumentSmelt") of the selected instrument: its ranges, the instrument
/// items in the bag, those put in (up to five) and the smelt button.
/// </summary>
public class InstrumentSmeltWindow : Window
{
	private const int MAX_PUT = 5;
	private DragList propList, putList, bagList;
	private UILabel lblName;
	private List<InstrumentVO> bag = new List<InstrumentVO>(), put = new List<InstrumentVO>();
	private int type;

	protected override void OnStart()
	{
		setSize(974, 535);
		lblName = UICreate.createLabel(content, "", 380, -40, 300, 30, 24);
		lblName.name = "lblName";
		propList = new DragList(content, new Vector4(480, -150, 300, 120), DragList.Horizontal, "propList");
		propList.setCell<InstrumentListCell>(30, 300, 1, 0, 340, -90);
		putList = new DragList(content, new Vector4(480, -280, 500, 100), DragList.Vertical, "putList");
		putList.setCell<InstrumentListItem>(90, 95, 1, 0, 240, -280);
		bagList = new DragList(content, new Vector4(150, -270, 300, 460), DragList.Horizontal, "bagList");
		bagList.setCell<InstrumentSmeltListCell>(100, 280, 1, 0, 20, -60);
		Button btn = UICreate.createButton(content, LanUtil.getValue(112006), 480, -440);
		btn.name = "btnSmelt";
		btn.onClick = smelt;
		AppFacade.getInstance().RegisterMediator(new InstrumentSmeltMediator(this));
		// The info request goes out 0.1 s after start, once the mediator above is registered.
		Invoke("smeltInfo", 0.1f);
	}

	private void smeltInfo()
	{
		// Uses the instrument that the seal list last selected through SelectIndex.
		AppFacade.getInstance().SendNotification("InstrumentSmeltInfo", InstrumentUtil.getSealHash(InstrumentUtil.SelectIndex));
	}

	public void setData(object data)
	{
		showInstrument((Hashtable)data);
		// The bag list is reloaded and anything put in is dropped, so each info starts from an
		// empty put-in list.
		bag = InstrumentUtil.getBagItems();
		put.Clear();
		refresh();
	}

	/// <summary>The type and quality, and the attack and defence ranges of the instrument's seal level.</summary>
	private void showInstrument(Hashtable h)
	{
		type = (int)h["type"];
		int quality = (int)h["quality"];
		lblName.text = InstrumentUtil.getQualityStr(quality, 0) + InstrumentUtil.getTypeStr(type);
		// The prop table is looked up with quality minus one, while the name uses quality itself.
		Dictionary<string, int> dic = InstrumentUtil.getSealPropDic(type, (int)h["sealLv"], quality - 1);
		List<object> lines = new List<object>();
		for (int i = 0; i < 2; i++)
		{
			// k picks the attack pair (i 0) or the defence pair (i 1). For type 2, attack reads
			// propStringList 9 and 10, and defence reads 19 and 20.
			int k = 7 + i * 10 + (type - 1) * 2, low, up;
			// A range is listed only when both its low and up keys are in the table, so the list
			// holds 0 to 2 lines.
			if (dic.TryGetValue(InstrumentUtil.propStringList[k], out low) && dic.TryGetValue(InstrumentUtil.propStringList[k + 1], out up))
			{
				Hashtable line = new Hashtable();
				line["type"] = type;
				line["isAttack"] = i == 0;
				line["lowper"] = low;
				line["upper"] = up;
				lines.Add(line);
			}
		}
		propList.setListData(lines);
	}

	private void refresh()
	{
		bagList.setListData(bag);
		putList.setListData(put);
	}

	public void setPutInItem(InstrumentVO vo)
	{
		// Refused when five are already in, or when the item is not in the bag, so a second click
		// cannot put the same item in twice.
		if (put.Count >= MAX_PUT || !bag.Remove(vo))
			return;
		put.Add(vo);
		refresh();
	}

	public void setPutOutMaterial(InstrumentVO vo)
	{
		// Only an item that was put in goes back to the bag.
		if (!put.Remove(vo))
			return;
		bag.Add(vo);
		refresh();
	}

	private void smelt(GameObject go)
	{
		// Nothing is sent while the put-in list is empty.
		if (put.Count == 0)
			return;
		Hashtable h = new Hashtable();
		h["type"] = type;
		// The bag slot of each put-in instrument, in put-in order.
		h["index"] = put.ConvertAll(v => v.index);
		AppFacade.getInstance().SendNotification(GameCommand.S_INSTRUMENT_SMELT, h);
	}

	/// <summary>The instruments put in are used up; the instrument shows its new state.</summary>
	public void setSmelt(Proto51403802 msg)
	{
		put.Clear();
		refresh();
		// Redrawn from the stored info, which the proxy updated before passing on the reply.
		showInstrument(InstrumentUtil.getSealHash(InstrumentUtil.SelectIndex));
	}

	public override void destroy()
	{
		// When InstrumentUtil.jump is 0, closing asks for the info again so the instrument
		// window's cards show the smelt.
		if (InstrumentUtil.jump == 0)
			AppFacade.getInstance().SendNotification(GameCommand.S_INSTRUMENT_INFO);
		AppFacade.getInstance().RemoveMediator(InstrumentSmeltMediator.NAME);
		base.destroy();
	}
}

public class InstrumentSealMediator : Mediator
{
	public new const string NAME = "InstrumentSealMediator";

	public InstrumentSealMediator(object view) : base(NAME, view)
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string> { "InstrumentSealInfo", "rInstrumentSeal" };
	}

	public override void HandleNotification(INotification n)
	{
		InstrumentSealWindow view = ViewComponent as InstrumentSealWindow;
		// Any notification other than InstrumentSealInfo is taken as the seal reply.
		if (n.Name == "InstrumentSealInfo")
			view.setData(n.Body);
		else
			view.setSeal(n.Body as Proto51403803);
	}
}

/// <summary>An instrument of the seal window's list; a click shows its seal.</summary>
public class InstrumentSealItem : DragListCell
{
	private UILabel lblName;
	private int index;

	protected override void createChildren()
	{
		// A click records the index in SelectIndex, which the smelt window reads later, and sends
		// this instrument's seal hash.
		onClick = go => {
			InstrumentUtil.SelectIndex = index;
			AppFacade.getInstance().SendNotification("InstrumentSealInfo", InstrumentUtil.getSealHash(index));
		};
		base.createChildren();
		lblName = UICreate.createLabel(gameObject, "", -40, 10, 200, 30, 22);
		lblName.name = "lblName";
	}

	protected override void setData(object data)
	{
		Hashtable h = (Hashtable)data;
		index = (int)h["index"];
		lblName.text = InstrumentUtil.getTypeStr((int)h["type"]);
	}
}
