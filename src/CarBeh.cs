/*
 * Holds the player's car state: cargo counts per good type, the six equipped part tiers, and the
 * armour, speed and capacity figures derived from them. Awake first computes the ceilings from the
 * upgrade tables. It then reads cargo and parts from SaveSingleton strings, derives the stats and
 * redraws the car through the CarLook component on the same object. Cargo methods edit GoodsArr in
 * place, and Save and SaveParts write '|'-separated strings back to SaveSingleton and persist
 * them. Theft helpers pick a random carried good, reduce it, and roll a chance scaled by armour.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CarBeh : MonoBehaviour {

	/// <summary>
	/// Sum of every body and cabin step, set in Awake: 160 + 110 = 270.
	/// </summary>
	[HideInInspector]
	public int ArmorMax;

	private CarLook carLook;

	[HideInInspector]
	public int Armor = 100;

	[HideInInspector]
	public int Speed = 200;

	[HideInInspector]
	public int SpeedMax = 200;

	/// <summary>
	/// Cargo limit in units, rebuilt by RefreshLookAndInfo from the trunk and fuel tiers;
	/// CanLoadMore compares it with the summed amounts.
	/// </summary>
	[HideInInspector]
	public int Capacity = 10;
	
	/// <summary>
	/// One entry per good type after Load, in the order Save writes them; Save and Load match
	/// entries by position, not by type.
	/// </summary>
	[HideInInspector]
	public List<Item> GoodsArr = new List<Item>();

	public GameObject Particles;
	public GameObject BtnSkip;
	public GameObject Bg;

	public P.PART PartBody = P.PART.BODY_1;
	public P.PART PartEngine = P.PART.ENGINE_1;
	public P.PART PartWheel = P.PART.WHEEL_1;
	public P.PART PartCabin = P.PART.CABIN_1;
	public P.PART PartTrunk = P.PART.TRUNK_1;
	public P.PART PartFuel = P.PART.FUEL_1;

	/// <summary>
	/// Entry k of each table is the gain added by tier k+1 of that part; a part's stat is the sum
	/// of its entries up to the equipped tier.
	/// </summary>
	private int[] bodyUpgrade = new int[] {10, 15, 20, 25, 40, 50};
	private int[] cabinUpgrade = new int[] {5, 10, 15, 20, 25, 35};
	private int[] engineUpgrade = new int[] {50, 5, 5, 5, 5, 5};
	private int[] wheelsUpgrade = new int[] {3, 3, 3, 4, 4, 8};
	private int[] trunkUpgrade = new int[] {10, 15, 15, 15, 15, 20};
	private int[] fuelUpgrade = new int[] {5, 5, 5, 5, 5, 10};

	void Awake () {
		Capacity = 0;
		carLook = this.gameObject.GetComponent<CarLook>();
		
		// Ceilings are the full table sums: armour 160 + 110 = 270, speed (50 + 25) + 25 = 100.
		ArmorMax = 0;
		for(int i = 0; i < bodyUpgrade.Length; ++i)
		{
			ArmorMax += bodyUpgrade[i];
		}
		for(int i = 0; i < cabinUpgrade.Length; ++i)
		{
			ArmorMax += cabinUpgrade[i];
		}
		
		SpeedMax = 0;
		for(int i = 0; i < engineUpgrade.Length; ++i)
		{
			SpeedMax += engineUpgrade[i];
		}
		for(int i = 0; i < wheelsUpgrade.Length; ++i)
		{
			SpeedMax += wheelsUpgrade[i];
		}

		// Order matters: parts must be read before RefreshLookAndInfo derives stats from them, and
		// carLook must already be set for its redraw.
		Load();
		LoadParts();
		RefreshLookAndInfo();
	}

	/// <summary>
	/// Counts loaded units across all types, not free space; an empty list gives 0.
	/// </summary>
	public int GetTrunkCapacity()
	{
		int amount = 0;
		foreach(Item item in GoodsArr)
		{
			amount += item.Amount;
		}

		return amount;
	}

	public bool CanLoadMore()
	{
		// Strictly greater, so a full trunk (10 of 10) refuses another unit.
		return ( Capacity > GetTrunkCapacity() );
	}

	public void LoadOn(Item.GoodType typeOn)
	{
		// Adds one unit to the first entry of that type, or appends a new entry with one unit when
		// none exists; an appended entry gets its own slot in the saved string.
		bool bFound = false;
		foreach (Item item in GoodsArr) {
			if(item.Type.Equals(typeOn))
			{
				bFound = true;
				item.Amount += 1;
				break;	
			}			
		}
		if(!bFound)
		{
			Item item = new Item();
			item.Type = typeOn;
			item.Amount = 1;
			GoodsArr.Add(item);
		}
	}

	public void LoadOff(Item.GoodType typeOn)
	{
		// Only the first matching entry is reduced; an absent type changes nothing.
		foreach (Item item in GoodsArr) {
			if(item.Type.Equals(typeOn))
			{
				item.Amount -= 1;
				break;
			}			
		}
	}

	public bool IsItemOnCar(Item.GoodType typeOff)
	{
		// Answers from the first entry of the type only.
		foreach (Item item in GoodsArr) {
			if(item.Type.Equals(typeOff))
			{
				if( item.Amount > 0 )
					return true;
				else
					return false;
			}			
		}

		return false;
	}

	public void Save()
	{
		string str = string.Empty;
		for(int i = 0; i < GoodsArr.Count; ++i)
		{
			str += GoodsArr[i].Amount.ToString() + "|";
		}
		// Drops the trailing '|' so exactly one separator sits between amounts, e.g. 3|0|5.
		str = str.Substring(0, str.Length-1);

		SaveSingleton.Instance.carItem = str;
		SaveSingleton.Instance.save();
	}

	public void Load()
	{
		string[] amounts = SaveSingleton.Instance.carItem.Split('|');
		// Reads the first 22 amounts and builds one entry per type, numbering types from 1 by
		// position; it appends, so a second call without clearing would duplicate every type.
		for(int i = 0; i < 22; ++i)
		{
			Item item = new Item();
			item.Type = (Item.GoodType)(i+1);
			item.Amount = Convert.ToInt32(amounts[i]);
			GoodsArr.Add(item);
		}
	}

	public bool IsUsePart(P.PART part)
	{
		return ( (PartBody == part) || (PartCabin == part) || (PartEngine == part) || (PartWheel == part) || (PartTrunk == part) || (PartFuel == part) );
	}

	public void LoadParts()
	{
		// Fields are read by position in the order SaveParts writes them: body, engine, wheel,
		// cabin, trunk, fuel.
		string[] parts = SaveSingleton.Instance.carPart.Split('|');
		PartBody = (P.PART)Convert.ToInt16(parts[0]);
		PartEngine = (P.PART)Convert.ToInt16(parts[1]);
		PartWheel = (P.PART)Convert.ToInt16(parts[2]);
		PartCabin = (P.PART)Convert.ToInt16(parts[3]);
		PartTrunk = (P.PART)Convert.ToInt16(parts[4]);
		PartFuel = (P.PART)Convert.ToInt16(parts[5]);
	}
	
	public void SaveParts()
	{
		string str = string.Empty;
		str = ((int)PartBody).ToString() + "|";
		str += ((int)PartEngine).ToString()+ "|";
		str += ((int)PartWheel).ToString()+ "|";
		str += ((int)PartCabin).ToString()+ "|";
		str += ((int)PartTrunk).ToString()+ "|";
		str += ((int)PartFuel).ToString();
		
		SaveSingleton.Instance.carPart = str;
		SaveSingleton.Instance.save();
	}

	public void RefreshLookAndInfo()
	{
		carLook.RefreshParts(PartBody, PartCabin, PartEngine, PartWheel, PartTrunk, PartFuel);

		// Stats are rebuilt from zero on every call, so repeated calls don't accumulate.
		Armor = 0;
		Speed = 0;
		Capacity = 0;

		// The bound reduces to i <= PartBody, so each loop sums the table prefix up to the
		// equipped tier; e.g. BODY_3 adds 10 + 15 + 20 = 45 armour. This relies on each part's
		// tiers being consecutive values in P.PART.
		for(int i = (int)P.PART.BODY_1; i < (int)P.PART.BODY_1 + ((int)PartBody - (int)P.PART.BODY_1 + 1); ++i)
		{
			Armor += bodyUpgrade[i - (int)P.PART.BODY_1];
		}
		for(int i = (int)P.PART.CABIN_1; i < (int)P.PART.CABIN_1 + ((int)PartCabin - (int)P.PART.CABIN_1 + 1); ++i)
		{
			Armor += cabinUpgrade[i - (int)P.PART.CABIN_1];
		}

		for(int i = (int)P.PART.ENGINE_1; i < (int)P.PART.ENGINE_1 + ((int)PartEngine - (int)P.PART.ENGINE_1 + 1); ++i)
		{
			Speed += engineUpgrade[i - (int)P.PART.ENGINE_1];
		}
		for(int i = (int)P.PART.WHEEL_1; i < (int)P.PART.WHEEL_1 + ((int)PartWheel - (int)P.PART.WHEEL_1 + 1); ++i)
		{
			Speed += wheelsUpgrade[i - (int)P.PART.WHEEL_1];
		}

		for(int i = (int)P.PART.TRUNK_1; i < (int)P.PART.TRUNK_1 + ((int)PartTrunk - (int)P.PART.TRUNK_1 + 1); ++i)
		{
			Capacity += trunkUpgrade[i - (int)P.PART.TRUNK_1];
		}
		for(int i = (int)P.PART.FUEL_1; i < (int)P.PART.FUEL_1 + ((int)PartFuel - (int)P.PART.FUEL_1 + 1); ++i)
		{
			Capacity += fuelUpgrade[i - (int)P.PART.FUEL_1];
		}
	}

	public Item GetRandomItem()
	{
		// Draws type positions 0 to 21 without repeats and returns the first drawn entry that
		// still has stock; after GoodsArr.Count draws it gives up and returns null.
		List<int> indexList = new List<int>();
		for(int i = 0; i < 22; ++i)
		{
			indexList.Add(i);
		}

		for(int i = 0; i < GoodsArr.Count; ++i)
		{
			int indexList_index = UnityEngine.Random.Range(0, indexList.Count);
			int randomIndex = indexList[indexList_index];
			Item item = GoodsArr[randomIndex];
			if(item.Amount > 0)
			{
				return item;
			}

			// Removing the drawn index stops the same slot from being tried twice.
			indexList.RemoveAt(indexList_index);
		}

		return null;
	}

	public void Steal(Item item, int amount)
	{
		// Reduces every entry of the item's type by amount, floored at zero, so stealing more than
		// is carried just empties it.
		for(int i = 0; i < GoodsArr.Count; ++i)
		{
			if(GoodsArr[i].Type.Equals(item.Type))
			{
				GoodsArr[i].Amount -= amount;
				if(GoodsArr[i].Amount < 0)
					GoodsArr[i].Amount = 0;
			}
		}
	}

	/// <summary>
	/// Theft chance falls linearly with armour share: 50% at zero armour, 3% at ArmorMax (the int cast
	/// truncates 3.9999998 to 3); e.g.
	/// 60/275 gives about 40%.
	/// </summary>
	public bool CanBeSteal()
	{
		float t = (float)Armor/ArmorMax;
		int prob = (int)( Mathf.Lerp(0.5f, 0.04f, t)*100f);
		// Range(0, 100) yields 0 to 99, so a prob of 40 succeeds on 40 of the 100 values.
		if( UnityEngine.Random.Range(0, 100) < prob)
			return true;
		else
			return false;
	}

	public void EnableRunEffect(bool b)
	{
		// A negative x scale means the car is mirrored to face left.
		bool right = true;
		if( this.transform.localScale.x < 0)
			right = false;

		if(b)
		{
			Particles.SetActive(true);
			ParticleSystem[] pss = Particles.transform.GetComponentsInChildren<ParticleSystem>();
			for (int q=0;q<pss.Length;q++)
			{
				Vector3 v = pss[q].transform.eulerAngles;
				// Particles are turned by facing: yaw -90 when facing right, 90 when facing left.
				if(right)
					v.y = -90;
				else
					v.y = 90;

				pss[q].transform.eulerAngles = v;
				pss[q].Play();
			}
		}
		else
		{
			Particles.SetActive(false);
		}
		// Background and skip button follow the same switch as the particles.
		Bg.SetActive(b);
		BtnSkip.SetActive(b);
	}
}
