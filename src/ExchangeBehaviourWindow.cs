/*
 * Window for trading spare experience into cultivation and for quick-buying mall items. initUI
 * lays out empty labels and then sends "sEnterExchange". The reply comes back through setData,
 * which fills the labels, stores the required experience and gold, and adds one purchase row per
 * mall item. The exchange button sends "sDoExchange", which is answered through ShowResult. Each
 * row's buy button checks the shared gold_num and either prompts the player to pay or sends
 * "sQuickBuy", which is answered through ShowBuyResult. Closing the window sends
 * "sEnterChangeLife".
 */
using System;
using UnityEngine;
using Proto;
using AssemblyCSharp;

/// <summary>
/// 兑换修为
/// </summary>
public class ExchangeBehaviourWindow : Window {
    UILabel lbl_exchange;
    UILabel lbl_current_exp;
    UILabel lbl_current_behaviour;
    UILabel lbl_exp_to_behaviour;
    UILabel lbl_need_money;
    UILabel lbl_last_num;
    UILabel lbl_exchange_title;
    UILabel lbl_title;
    Button btn_exchange;
    UILabel lbl_buy_title;
    Item item_one;
    Item item_two;
    /// <summary>
    /// Static so every Item row can compare its price against it. It is written by setData and by a
    /// successful ShowBuyResult, and is not lowered here when a purchase is sent.
    /// </summary>
    public static int gold_num = 0;
    /// <summary>
    /// Kept from setData because ShowResult compares the new extra experience against it. If
    /// ShowResult runs first the value is still 0, so any non-negative extra experience takes the
    /// first wording.
    /// </summary>
    int m_need_exp;
    UISprite middle_bg;
    UISprite all_bg;
    UISprite bg1;
    UISprite bg2;
    UISprite bg3;
    UISprite line1;
    UISprite line2;
    UISprite money;

    /// <summary>
    /// One purchase row. The item id is kept as the string name and the price as the int money,
    /// both taken from the strings passed to the constructor.
    /// </summary>
    public class Item
    {
        UISprite bg;
        UIAtlasSimpleBg icon;
        UILabel lbl_good_name;
        UILabel lbl_need_money;
        Button btn_buy;
        string name;
        int money;
        UISprite sprite_money;

        /// <summary>
        /// _name must hold the numeric item id and _money a numeric price, because Convert.ToInt32
        /// throws FormatException otherwise.
        /// </summary>
        public Item(int x, int y, GameObject content, string _name,string _money, Color color)
        {
            GameObject obj = new GameObject(_name);
            obj.transform.parent = content.transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.transform.localPosition = new Vector3(x, y, 1);
            bg = UICreate.createUISprite(obj, "single_grid", 0, 0, null, null);
            ToolVO vo = new ToolVO();
            vo = MoreUtil.PackVo(_name);
            ToolImage goodsImage = UICreate.create<ToolImage>(obj, 0, 0, 0);
            goodsImage.Value = vo;
            goodsImage.cellType = 12;
            goodsImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            goodsImage.setLocation(0f, 0f, 0f);
            lbl_good_name = UICreate.createLabel(obj, _name,66, 24, 100, 30, 20);
            lbl_good_name.effectStyle = UILabel.Effect.None;
            lbl_need_money = UICreate.createLabel(obj, _money,83, -21, 100, 30, 20);
            lbl_need_money.effectStyle = UILabel.Effect.None;

            btn_buy = UICreate.createButton(obj, LanUtil.getValue(107535), 196, -11, 107, 52, 18);
            btn_buy.effectStyle(UILabel.Effect.None, new Color(0, 0, 0, 0));
            sprite_money = UICreate.createUISprite(obj, "money_3", 0, 0, null, null);
            sprite_money.transform.localPosition = new Vector3(62.8f, -19f, 0f);
            sprite_money.SetDimensions(34, 24);
            name = _name;
            money = Convert.ToInt32(_money);
            btn_buy.onClick = ClickButton;
            // Replaces the raw id shown at creation with the item's name, coloured by looking up
            // vo.color in ToolUtil.QuasInt_1.
            lbl_good_name.text = FontConfig.makeColorStr(vo.name, ToolUtil. QuasInt_1[ vo.color].ToString());
        }

        /// <summary>
        /// With gold_num 50 and a price of 100, the pay prompt appears and nothing is sent; with
        /// gold_num 100, the id goes out in "sQuickBuy". The prompt's confirm callback opens
        /// PayWindow and its cancel callback does nothing.
        /// </summary>
        void ClickButton(GameObject g)
        {
            if (gold_num < money)
            {
                MyAlert.getInstance().showWindow(LanUtil.getValue("101906"), firme, "", close, 0, false, 24, 400, 250, null);
                return;
            }

            AppFacade.getInstance().SendNotification("sQuickBuy",Convert.ToInt32(name));
        }

        private void firme() { AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow", 0, 0)); }
        private void close() { }

        /// <summary>
        /// Overwrites only the two labels; the price that ClickButton checks stays as the
        /// constructor parsed it.
        /// </summary>
        public void setItem(string name,string money)
        {
            lbl_good_name.text = name;
            lbl_need_money.text = money;
        }
    }
    protected override void OnStart()
    {
        initUI();
    }
    /// <summary>
    /// initUI
    /// </summary>
    void initUI()
    {

        setSize(455, 583);
        setBGStyle("defaultBaseboard7");
        money = UICreate.createUISprite(content, "money_0", 210, -166, null, null);
        money.name = "money";
        money.SetDimensions(32, 26);
        money.depth = 2;
        middle_bg = UICreate.createUISprite(content, "titleBg2", 233f, 12.5f, null, null);
        middle_bg.name = "middle_bg";
        middle_bg.SetDimensions(308, 36);
        middle_bg.depth = 1;

        all_bg = UICreate.createUISprite(content, "defaultBaseboard2", 230, -240, null, null);
        all_bg.name = "all_bg";
        all_bg.SetDimensions(399, 553);
        all_bg.depth = -1;

        bg1 = UICreate.createUISprite(content, "defaultBaseboard6", 230f, -178, null, null);
        bg1.name = "bg1";
        bg1.SetDimensions(343, 189);
        bg1.depth = 0;


        bg2 = UICreate.createUISprite(content, "defaultBaseboard6", 230f, -369, null, null);
        bg2.name = "bg2";
        bg2.SetDimensions(343, 189);
        bg2.depth = 0;

        bg3 = UICreate.createUISprite(content, "defaultBaseboard3", 230f, -252, null, null);
        bg3.name = "bg3";
        bg3.SetDimensions(391, 491);
        bg3.depth = -1;

        line1 = UICreate.createUISprite(content, "cutoffRule2", 230f, -124.1f, null, null);
        line1.name = "line1";
        line1.SetDimensions(263, 3);
        line1.depth = 2;

        line2 = UICreate.createUISprite(content, "cutoffRule2", 230f, -300f, null, null);
        line2.name = "line2";
        line2.SetDimensions(263, 3);
        line2.depth = 2;



        // The labels start empty and get their text only in setData and the result handlers.
        lbl_title = UICreate.createColorLabel(content, "",  0, 0, 100, 30, 20);
        lbl_title.pivot = UIWidget.Pivot.Center;
        lbl_title.transform.localPosition = new Vector3(233, 12.5f);
        lbl_title.gameObject.name = "title";
        lbl_title.depth = 2;
        lbl_exchange_title = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        lbl_exchange_title.pivot = UIWidget.Pivot.Center;
        lbl_exchange_title.transform.localPosition = new Vector3(230f, -19.8f);
        lbl_exchange_title.gameObject.name = "exchange_title";
        lbl_exchange_title.effectStyle = UILabel.Effect.None;

        lbl_current_exp = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        lbl_current_exp.transform.localPosition = new Vector3(85, -44);
        lbl_current_exp.gameObject.name = "current_exp";
        lbl_current_exp.effectStyle = UILabel.Effect.None;

        lbl_current_behaviour = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        lbl_current_behaviour.transform.localPosition = new Vector3(85, -70);
        lbl_current_behaviour.gameObject.name = "current_behaviour";
        lbl_current_behaviour.effectStyle = UILabel.Effect.None;

        lbl_exchange = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        lbl_exchange.transform.localPosition = new Vector3(233, -107);
        lbl_exchange.pivot = UIWidget.Pivot.Center;
        lbl_exchange.gameObject.name = "exchange";
        lbl_exchange.effectStyle = UILabel.Effect.None;

        lbl_exp_to_behaviour = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        lbl_exp_to_behaviour.pivot = UIWidget.Pivot.TopLeft;
        lbl_exp_to_behaviour.transform.localPosition = new Vector3(102, -130);
        lbl_exp_to_behaviour.gameObject.name = "exp_to_behaviour";
        lbl_exp_to_behaviour.effectStyle = UILabel.Effect.None;

        lbl_need_money = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        lbl_need_money.pivot = UIWidget.Pivot.TopLeft;
        lbl_need_money.transform.localPosition = new Vector3(102, -156);
        lbl_need_money.gameObject.name = "need_money";
        lbl_need_money.effectStyle = UILabel.Effect.None;



        btn_exchange = UICreate.createButton(content, LanUtil.getValue(107521), 230, -209, 125, 60, 24);
        btn_exchange.gameObject.name = "btn_exchange";
        btn_exchange.setDepth(1);
        btn_exchange.onClick = ClickExchange;
        btn_exchange.effectStyle(UILabel.Effect.None, new Color(0,0,0, 0f));
        lbl_last_num = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        lbl_last_num.pivot = UIWidget.Pivot.Center;
        lbl_last_num.transform.localPosition = new Vector3(230, -250);
        lbl_last_num.gameObject.name = "last_num";
        lbl_last_num.effectStyle = UILabel.Effect.None;



        lbl_buy_title = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        lbl_buy_title.pivot = UIWidget.Pivot.Center;
        lbl_buy_title.transform.localPosition = new Vector3(230, -286.7f);
        lbl_buy_title.gameObject.name = "buy_title";
        lbl_buy_title.effectStyle = UILabel.Effect.None;


        // Sent last, once every widget exists, because setData and the result handlers write into
        // these labels.
        AppFacade.getInstance().SendNotification("sEnterExchange");
    }

    public void ClickExchange(GameObject go)
    {
        AppFacade.getInstance().SendNotification("sDoExchange");
    }

    public void setData(Proto51402704 data)
    {

        m_need_exp = data.need_exp;
        lbl_title.text = LanUtil.getValue(107522);
        lbl_exchange_title.text = LanUtil.getValue(107523);
        // Picks the wording by whether the extra experience covers the requirement. With need
        // 1000, extra 1500 uses 107524 and extra 800 uses 107525.
        if (data.need_exp <= data.extra_exp)
        {
            lbl_current_exp.text =  String.Format(LanUtil.getValue(107524), data.extra_exp);
        }
        else
        {
            lbl_current_exp.text = String.Format(LanUtil.getValue(107525), data.extra_exp);
        }
        lbl_current_behaviour.text = String.Format(LanUtil.getValue(107526), data.cultivation);
        lbl_exchange.text = LanUtil.getValue(107527);
        lbl_exp_to_behaviour.text = String.Format(LanUtil.getValue(107528), data.need_exp,data.get_cultivation);
        lbl_need_money.text = String.Format(LanUtil.getValue(107529),data.copper);
        lbl_last_num.text =  String.Format(LanUtil.getValue(107530), data.left_times);
        lbl_buy_title.text = LanUtil.getValue(107531);
        ProtoMallItem item;
        // Each mall item becomes a row 82 units below the previous one: i 0 sits at y -342 and i 1
        // at -424.
        for (int i = 0; i < data.Item_list.Count; i++)
        {
            item = data.Item_list[i];
            Color color = Color.red;
            if (i == 1)
            {
                color = Color.yellow;
            }
            // The Item reference is not kept. The row stays alive through its GameObject under
            // content and the button callback bound to it.
            Item item1 = new Item(127, -342- 82*i, content, item.item_id.ToString(), item.cur_price.ToString(), color);
        }
        // Rows read gold_num only when clicked, so it is fine to set it after they are built.
        gold_num = data.gold;
    }
    /// <summary>
    /// Uses m_need_exp from setData to choose the same experience wording as setData. It then
    /// refreshes the remaining attempts and shows the success message.
    /// </summary>
    public void ShowResult(Proto51402703 data)
    {
        lbl_current_behaviour.text = String.Format(LanUtil.getValue(107526), data.cultivation);
        if (m_need_exp <= data.extra_exp)
        {
            lbl_current_exp.text = String.Format(LanUtil.getValue(107524), data.extra_exp);
        }
        else
        {
            lbl_current_exp.text = String.Format(LanUtil.getValue(107525), data.extra_exp);
        }
        lbl_last_num.text = String.Format(LanUtil.getValue(107530), data.left_times);
        OperateAlert.getInstance().show(LanUtil.getValue(107533));
    }
    /// <summary>
    /// Only flag 1 counts as success; any other flag leaves gold and labels untouched and shows
    /// nothing.
    /// </summary>
    public void ShowBuyResult(Proto51402705 data)
    {
        if (data.flag == 1)
        {
            OperateAlert.getInstance().show(String.Format(LanUtil.getValue(107534), data.get_cultivation));
            gold_num = data.gold;
            lbl_current_behaviour.text = String.Format(LanUtil.getValue(107526), data.cultivation);
        }
    }


    /// <summary>
    /// The base teardown runs first, and then "sEnterChangeLife" is sent.
    /// </summary>
    public override void destroy()
    {
        base.destroy();
        AppFacade.getInstance().SendNotification("sEnterChangeLife");
    }

    static ExchangeBehaviourWindow instance;
    /// <summary>
    /// Creates a bare GameObject holding the window the first time it is read, and returns that
    /// same component afterwards while it still exists.
    /// </summary>
    public static ExchangeBehaviourWindow Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject();
                instance = obj.AddComponent<ExchangeBehaviourWindow>();
            }
            return instance;
        }
    }
}
