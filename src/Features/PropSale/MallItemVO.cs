/// <summary>A shop item's sale: currency (money_N sprite), price per item and how many items may still be bought.</summary>
public class MallItemVO
{
	public int money_type, curr_price, left_num;
	public bool isPropSalePanel;
}

public enum E_CellType
{
	E_CELL_SHOP = 3
}
