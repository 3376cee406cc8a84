/*
 * Town trading screen. Open stores the town, stocks it with random goods once, rebuilds a grid of
 * 22 ItemRecord rows, and fills in amounts and prices. Buy and Sell move one unit between the
 * car's and the town's GoodsArr, change money, save, and refresh only the row concerned. Prices
 * are rolled again at random on every refreshGrid, based on how much stock the town holds.
 */
using UnityEngine;

public class ShopTown : MonoBehaviour
{

	public CarBeh Car;
	[HideInInspector]
	public bool IsOpen = false;
	public UIGrid gridTown;
	public GameObject[] TownSprites;
	public GameObject   ItemRecord;

	public GameObject Taverna;

	public UILabel TxtCarCapacity;
	public UILabel TxtCarGold;
	public UILabel TxtTownName;

	/// <summary>
	/// Set by Open. Every other method reads it, so Open must run first.
	/// </summary>
	private TownBeh town;

	public CarLook CarTown;
	public UIMap UIMapMenu;

	public void Open(TownBeh t)
	{
		CarTown.RefreshParts(Car.PartBody,
		                     Car.PartCabin,
		                     Car.PartEngine,
		                     Car.PartWheel,
		                     Car.PartTrunk,
		                     Car.PartFuel);
		
		town = t;

		TxtTownName.text = t.NameTown;

		IsOpen = true;
		gameObject.SetActive(true);
		CreateTownGoods();
		CreateGrid();
		refreshGrid();
		refreshCarInfo();
	}

	public void RefreshGlobal()
	{
		refreshGrid();
		refreshCarInfo();
	}


	private void refreshCarInfo()
	{
		TxtCarCapacity.text = Car.GetTrunkCapacity().ToString() + " / " + Car.Capacity.ToString();
		TxtCarGold.text = "$ " + SaveSingleton.Instance.money.ToString();
	}

	public void Close()
	{
		IsOpen = false;
		gameObject.SetActive(false);
		UIMapMenu.Open();
	}

	private void CreateTownGoods()
	{
		// Goods live on the TownBeh, so reopening a town keeps its stock. Only an empty list is
		// filled.
		if(town.GoodsArr.Count > 0)
			return;
		town.GoodsArr.Clear();
		
		// Type 0 is skipped, and G_ALL_COUNT bounds the loop.
		for(int i = 1; i < (int)Item.GoodType.G_ALL_COUNT; i ++)
		{
			// Random.Range(0, 100) gives 0 to 99, so a type is stocked with chance (101 -
			// PROB_NOT_ITEM) in 100; a value of 30 gives 71%.
			if(Random.Range(0, 100) <= (100 - Consts.PROB_NOT_ITEM))
			{
				Item item = new Item();
				// The integer Range excludes its maximum: with MAX_ITEM 10, (int)11.0 = 11, so
				// amounts run from 1 to 10.
				item.Init((Item.GoodType)i, Random.Range(1,(int)(Consts.MAX_ITEM * 1.1f)));
				town.GoodsArr.Add(item);
			}
		}
	}

	private void CreateGrid()
	{
		// grid clean
		int count = gridTown.transform.childCount;
		for(int i = 0; i  < count; i ++)
		{
			GameObject.Destroy(gridTown.transform.GetChild(i).gameObject);
		}
		
		// One row per good type, 1 to 22. Using i + 1 skips type 0, as CreateTownGoods does.
		int size = 22;
		for(int i = 0; i < size; i ++)
		{
			Item.GoodType tag = (Item.GoodType)(i + 1);
			GameObject prefab = GameObject.Instantiate(this.ItemRecord);
			prefab.transform.parent = gridTown.transform;
			prefab.transform.localScale = new Vector3(1,1,1);
			prefab.GetComponent<ItemRecord>().Init(this , tag);
			// Even rows have their background sprite switched off, which gives alternating
			// stripes.
			if(i % 2 == 0)
				prefab.GetComponent<UI2DSprite>().enabled = false;
		}
		gridTown.enabled = true;
	}

	private void refreshGrid()
	{
		int count = gridTown.transform.childCount;
		for(int i = 0; i  < count; i ++)
		{
			ItemRecord rec = gridTown.transform.GetChild(i).GetComponent<ItemRecord>();
			Item townItem = findItem(true,rec.Type);
			Item carItem = findItem(false,rec.Type);
			int townVal = 0;
			int carVal = 0;
			if(townItem != null)
				townVal = townItem.Amount;
			if(carItem != null)
				carVal = carItem.Amount;

			int profitVal = 0;
			// Scarce stock sells dearer. Up to MIN_ITEM units use the MAX_PRICE range, up to
			// AVG_ITEM use AVG_PRICE, and the rest use MIN_PRICE; x is the minimum and y the
			// exclusive maximum.
			if(townVal <= Consts.MIN_ITEM)
				profitVal = Random.Range((int)Consts.MAX_PRICE.x,(int)Consts.MAX_PRICE.y);
			else if(townVal <= Consts.AVG_ITEM)
				profitVal = Random.Range((int)Consts.AVG_PRICE.x,(int)Consts.AVG_PRICE.y);
			else
				profitVal = Random.Range((int)Consts.MIN_PRICE.x,(int)Consts.MIN_PRICE.y);

			// The sell price is profitVal times a random percentage from SELL_PRICE_PROB,
			// truncated, e.g. 200 at 80 gives 160.
			rec.Refresh(townVal, carVal, profitVal, (int)(profitVal * (Random.Range((int)Consts.SELL_PRICE_PROB.x, (int)Consts.SELL_PRICE_PROB.y) * 0.01f)));
		}
	}
	
	private void refreshItemGrid(Item.GoodType type)
	{
		int count = gridTown.transform.childCount;
		for(int i = 0; i  < count; i ++)
		{
			ItemRecord rec = gridTown.transform.GetChild(i).GetComponent<ItemRecord>();
			if(rec.Type.Equals(type))
			{
				Item townItem = findItem(true,rec.Type);
				Item carItem = findItem(false,rec.Type);
				int townVal = 0;
				int carVal = 0;
				if(townItem != null)
					townVal = townItem.Amount;
				if(carItem != null)
					carVal = carItem.Amount;
				rec.RefreshAmount(townVal, carVal);
			
				// Only the first row of that type is updated.
				break;
			}
		}
	}

	/// <summary>
	/// Returns the first item of the type in the town's or the car's goods, or null if none.
	/// Callers count null as 0.
	/// </summary>
	private Item findItem(bool inTown, Item.GoodType type)
	{
		if(inTown)
		{
			foreach(Item i in town.GoodsArr)
			{
				if(i.Type.Equals(type))
					return i;
			}
			return null;
		}
		else
		{
			foreach(Item i in Car.GoodsArr)
			{
				if(i.Type.Equals(type))
					return i;
			}
			return null;
		}
	}

	/// <summary>
	/// A purchase needs car space, enough money and town stock above zero. Labels are refreshed and
	/// the car is saved even when no purchase happens.
	/// </summary>
	public void Buy(Item.GoodType type, int buyPrice)
	{
		if(Car.CanLoadMore())
		{
			if(SaveSingleton.Instance.money >= buyPrice)
			{
				if(isItemInTown(type))
				{
					Car.LoadOn(type);
					loadOff(type);
					refreshItemGrid(type);
				
					SaveSingleton.Instance.money -= buyPrice;
					SaveSingleton.Instance.save();
				}
			}
		}

		refreshCarInfo();
		Car.Save();
	}

	public void Sell(Item.GoodType type, int sellPrice)
	{
		if(Car.IsItemOnCar(type))
		{
			Car.LoadOff(type);
			loadOn(type);
			refreshItemGrid(type);
			
			// Sell never checks the town. loadOn only raises an entry that already exists, so a
			// type the town never stocked gains no town stock.
			SaveSingleton.Instance.money += sellPrice;
			SaveSingleton.Instance.save();
		}
		refreshCarInfo();
		Car.Save();
	}

	/// <summary>
	/// Only the first entry of the type is checked.
	/// </summary>
	private bool isItemInTown(Item.GoodType type)
	{
		foreach(Item i in town.GoodsArr)
		{
			if(i.Type.Equals(type))
			{
				if(i.Amount > 0)
					return true;
				else
					return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Lowers every entry of the type. CreateTownGoods adds at most one entry per type.
	/// </summary>
	private void loadOff(Item.GoodType type)
	{
		foreach(Item i in town.GoodsArr)
		{
			if(i.Type.Equals(type))
				i.Amount--;
		}
	}

	private void loadOn(Item.GoodType type)
	{
		foreach(Item i in town.GoodsArr)
		{
			if(i.Type.Equals(type))
				i.Amount++;
		}
	}

	public void ClickTaverna()
	{
		Taverna.SetActive(true);
	}
}
