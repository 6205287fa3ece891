using UnityEngine;

/// <summary>A slot of the treasure pavilion: the item, its price and sale price; a bought slot shows grey.</summary>
public class TreasureItem : MonoBehaviour
{
	private ToolImage icon;
	private UILabel lblPrice, lblSale;

	void Awake()
	{
		icon = UICreate.create<ToolImage>(gameObject, 0, 20, 0);
		icon.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		lblPrice = UICreate.createLabel(gameObject, "", -50, -30, 100, 24, 18);
		lblPrice.name = "lblPrice";
		lblSale = UICreate.createLabel(gameObject, "", -50, -52, 100, 24, 18);
		lblSale.name = "lblSale";
	}

	public void setLocation(float x, float y, float z)
	{
		transform.localPosition = new Vector3(x, y, z);
	}

	/// <summary>type is the slot's rarity (1 and up glow, which the window draws).</summary>
	public void SetData(int type, int price, int salePrice, ToolVO vo, bool bought = false)
	{
		icon.Value = vo;
		icon.icon.setGray(bought);
		lblPrice.text = price.ToString();
		lblSale.text = salePrice.ToString();
	}
}
