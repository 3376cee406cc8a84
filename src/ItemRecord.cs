/*
 * One row of the town shop list: Init loads the good's icon, Refresh fills in stock and prices,
 * and the Buy and Sell buttons pass the type and the last shown price to the owning ShopTown.
 */
using UnityEngine;

public class ItemRecord : MonoBehaviour
{
	private ShopTown shopTown;

	public UILabel TxtCarAmount;

	public UILabel TxtTownAmount;

	public UILabel TxtBuyPrice;

	public UILabel TxtSellPrice;

	public Item.GoodType Type;

	private int carCapacity;

	private int townCapacity;

	private int sellPrice;

	private int buyPrice;

	public void Init(ShopTown shop, Item.GoodType type)
	{
		Type = type;
		shopTown = shop;
		int index = (int)Type;
		// Sprite names are padded to two digits: type 7 loads Goods/obj07, type 15 loads
		// Goods/obj15.
		string spriteName = "obj" + index;
		if (index < 10)
		{
			spriteName = "obj0" + index;
		}
		gameObject.transform.FindChild("ItemSprite").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Goods/" + spriteName);
		gameObject.transform.FindChild("ItemSprite").GetComponent<UI2DSprite>().MakePixelPerfect();
		gameObject.transform.FindChild("ItemSprite").localScale = new Vector3(0.3f, 0.3f, 0.3f);
	}

	/// <summary>
	/// Updates only the counts; the prices stored by the last Refresh stay in use.
	/// </summary>
	public void RefreshAmount(int tCap, int cCap)
	{
		townCapacity = tCap;
		carCapacity = cCap;
		TxtCarAmount.text = carCapacity.ToString();
		TxtTownAmount.text = townCapacity.ToString();
	}

	public void Refresh(int tCap, int cCap, int buy, int sell)
	{
		townCapacity = tCap;
		carCapacity = cCap;
		sellPrice = sell;
		buyPrice = buy;
		TxtCarAmount.text = carCapacity.ToString();
		TxtTownAmount.text = townCapacity.ToString();
		TxtBuyPrice.text = buyPrice.ToString();
		TxtSellPrice.text = sellPrice.ToString();
	}

	/// <summary>
	/// Uses the price saved by Refresh, so Refresh must run after Init before buying or selling;
	/// until then the price is 0.
	/// </summary>
	public void Buy()
	{
		shopTown.Buy(Type, buyPrice);
	}

	public void Sell()
	{
		shopTown.Sell(Type, sellPrice);
	}
}
