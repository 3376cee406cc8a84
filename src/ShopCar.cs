/*
 * Workshop screen for upgrading six car parts. Start finds the StarBtn behind each price label,
 * loads the saved parts, and refreshes the car picture, the labels and the stats.
 * refreshUpgradeBtns turns each part's current level into the next price from PartPrice and a star
 * count, or writes "Max" at the top level. buyPart then reads that label text back as the price,
 * so the labels hold both display and state. A purchase steps the part up one level, saves parts
 * and money, and redraws everything.
 */
using UnityEngine;

public class ShopCar : MonoBehaviour {

	public CarBeh Car;
	public GameObject Part;
	[HideInInspector]
	public bool IsOpen = false;

	public UIGrid Grid;
	public CarLook CarWorkshop;

	public UILabel txtStatsMoney;
	public UILabel txtStatsCapacity;
	public UILabel txtStatsSpeed;
	public UILabel txtStatsArmor;

	public UILabel txtEngine;
	public UILabel txtBody;
	public UILabel txtTrunk;
	public UILabel txtCabine;
	public UILabel txtWheels;
	public UILabel txtFuel;

	/// <summary>
	/// Taken in Start from each label's parent, so every price label must sit under a StarBtn
	/// object.
	/// </summary>
	private StarBtn starEngine;
	private StarBtn starBody;
	private StarBtn starTrunk;
	private StarBtn starCabine;
	private StarBtn starWheels;
	private StarBtn starFuel;

	public UIMap UIMapMenu;

	public UI2DSprite  SprArmor;
	public UI2DSprite  SprSpeed;

	/// <summary>
	/// Six blocks in the order body, engine, wheels, cabin, trunk, fuel (starting at 0, 6, 12, 18,
	/// 24, 29). A block's first entry is never read, and entry k is shown while the part is at
	/// level k, e.g. BODY_2 shows PartPrice[2] = 200. Trunk and fuel have five levels, so their
	/// blocks are shorter.
	/// </summary>
	private int []PartPrice = new int[34]
	{
		0,100,200,250,350,500,
		0,200,300,400,500,600,
		0,250,350,450,550,650,
		0,100,200,300,400,500,
		0,110,220,330,440,
		0,50,100,150,200

	};

	/// <summary>
	/// The stars must be found and LoadParts must run before refreshUpgradeBtns reads the part
	/// levels.
	/// </summary>
	void Start () 
	{
		starEngine = txtEngine.transform.parent.GetComponent<StarBtn>();
		starBody = txtBody.transform.parent.GetComponent<StarBtn>();
		starTrunk = txtTrunk.transform.parent.GetComponent<StarBtn>();
		starCabine = txtCabine.transform.parent.GetComponent<StarBtn>();
		starWheels = txtWheels.transform.parent.GetComponent<StarBtn>();
		starFuel = txtFuel.transform.parent.GetComponent<StarBtn>();

		Car.LoadParts();

		CarWorkshop.RefreshParts(	Car.PartBody,
									Car.PartCabin,
									Car.PartEngine,
									Car.PartWheel,
									Car.PartTrunk,
									Car.PartFuel);

		Car.RefreshLookAndInfo();
		refreshUpgradeBtns();

		refreshStats();
	}

	public void Open()
	{
		IsOpen = true;
		gameObject.SetActive(true);
	}

	public void Close()
	{
		IsOpen = false;
		gameObject.SetActive(false);
		UIMapMenu.Open();
	}

	private void refreshUpgradeBtns()
	{
		// A part shown as Max is painted red, so every label is reset to white first.
		txtBody.color 	 = Color.white;
		txtEngine.color  = Color.white;
		txtWheels.color  = Color.white;
		txtCabine.color  = Color.white;
		txtTrunk.color 	 = Color.white;
		txtFuel.color = Color.white;

		// For body, engine, wheels and cabin, level N shows N-1 stars. If a part matches no
		// branch, its star count stays 0 and its label text is left unchanged.
		int starLevel = 0;
		if(Car.PartBody == P.PART.BODY_1)
		{
			starLevel = 0;
			txtBody.text = PartPrice[1].ToString();
		}
		else if(Car.PartBody == P.PART.BODY_2)
		{
			starLevel = 1;
			txtBody.text = PartPrice[2].ToString();
		}
		else if(Car.PartBody == P.PART.BODY_3)
		{
			starLevel = 2;
			txtBody.text = PartPrice[3].ToString();
		}
		else if(Car.PartBody == P.PART.BODY_4)
		{
			starLevel = 3;
			txtBody.text = PartPrice[4].ToString();
		}
		else if(Car.PartBody == P.PART.BODY_5)
		{
			starLevel = 4;
			txtBody.text = PartPrice[5].ToString();
		}
		else if(Car.PartBody == P.PART.BODY_6)
		{
			starLevel = 5;
			txtBody.text = "Max";
			txtBody.color = Color.red;
		}
		starBody.RefreshBtns(starLevel);

		starLevel = 0;
		if(Car.PartEngine == P.PART.ENGINE_1)
		{
			starLevel = 0;
			txtEngine.text = PartPrice[7].ToString();
		}
		else if(Car.PartEngine == P.PART.ENGINE_2)
		{
			starLevel = 1;
			txtEngine.text = PartPrice[8].ToString();
		}
		else if(Car.PartEngine == P.PART.ENGINE_3)
		{
			starLevel = 2;
			txtEngine.text = PartPrice[9].ToString();
		}
		else if(Car.PartEngine == P.PART.ENGINE_4)
		{
			starLevel = 3;
			txtEngine.text = PartPrice[10].ToString();
		}
		else if(Car.PartEngine == P.PART.ENGINE_5)
		{
			starLevel = 4;
			txtEngine.text = PartPrice[11].ToString();
		}
		else if(Car.PartEngine == P.PART.ENGINE_6)
		{
			starLevel = 5;
			txtEngine.text = "Max";
			txtEngine.color = Color.red;
		}
		starEngine.RefreshBtns(starLevel);

		starLevel = 0;
		if(Car.PartWheel == P.PART.WHEEL_1)
		{
			starLevel = 0;
			txtWheels.text = PartPrice[13].ToString();
		}
		else if(Car.PartWheel == P.PART.WHEEL_2)
		{
			starLevel = 1;
			txtWheels.text = PartPrice[14].ToString();
		}
		else if(Car.PartWheel == P.PART.WHEEL_3)
		{
			starLevel = 2;
			txtWheels.text = PartPrice[15].ToString();
		}
		else if(Car.PartWheel == P.PART.WHEEL_4)
		{
			starLevel = 3;
			txtWheels.text = PartPrice[16].ToString();
		}
		else if(Car.PartWheel == P.PART.WHEEL_5)
		{
			starLevel = 4;
			txtWheels.text = PartPrice[17].ToString();
		}
		else if(Car.PartWheel == P.PART.WHEEL_6)
		{
			starLevel = 5;
			txtWheels.text = "Max";
			txtWheels.color = Color.red;
		}
		starWheels.RefreshBtns(starLevel);

		starLevel = 0;
		if(Car.PartCabin == P.PART.CABIN_1)
		{
			starLevel = 0;
			txtCabine.text = PartPrice[19].ToString();
		}
		else if(Car.PartCabin == P.PART.CABIN_2)
		{
			starLevel = 1;
			txtCabine.text = PartPrice[20].ToString();
		}
		else if(Car.PartCabin == P.PART.CABIN_3)
		{
			starLevel = 2;
			txtCabine.text = PartPrice[21].ToString();
		}
		else if(Car.PartCabin == P.PART.CABIN_4)
		{
			starLevel = 3;
			txtCabine.text = PartPrice[22].ToString();
		}
		else if(Car.PartCabin == P.PART.CABIN_5)
		{
			starLevel = 4;
			txtCabine.text = PartPrice[23].ToString();
		}
		else if(Car.PartCabin == P.PART.CABIN_6)
		{
			starLevel = 5;
			txtCabine.text = "Max";
			txtCabine.color = Color.red;
		}
		starCabine.RefreshBtns(starLevel);

		starLevel = 0;
		if(Car.PartTrunk == P.PART.TRUNK_1)
		{
			// Trunk and fuel have five levels, so level 1 already shows one star and level 5 shows
			// all five beside "Max".
			starLevel = 1;
			txtTrunk.text = PartPrice[25].ToString();
		}
		else if(Car.PartTrunk == P.PART.TRUNK_2)
		{
			starLevel = 2;
			txtTrunk.text = PartPrice[26].ToString();
		}
		else if(Car.PartTrunk == P.PART.TRUNK_3)
		{
			starLevel = 3;
			txtTrunk.text = PartPrice[27].ToString();
		}
		else if(Car.PartTrunk == P.PART.TRUNK_4)
		{
			starLevel = 4;
			txtTrunk.text = PartPrice[28].ToString();
		}
		else if(Car.PartTrunk == P.PART.TRUNK_5)
		{
			starLevel = 5;
			txtTrunk.text = "Max";
			txtTrunk.color = Color.red;
		}
		starTrunk.RefreshBtns(starLevel);
		
		starLevel = 0;
		if(Car.PartFuel == P.PART.FUEL_1)
		{
			starLevel = 1;
			txtFuel.text = PartPrice[30].ToString();
		}
		else if(Car.PartFuel == P.PART.FUEL_2)
		{
			starLevel = 2;
			txtFuel.text = PartPrice[31].ToString();
		}
		else if(Car.PartFuel == P.PART.FUEL_3)
		{
			starLevel = 3;
			txtFuel.text = PartPrice[32].ToString();
		}
		else if(Car.PartFuel == P.PART.FUEL_4)
		{
			starLevel = 4;
			txtFuel.text = PartPrice[33].ToString();
		}
		else if(Car.PartFuel == P.PART.FUEL_5)
		{
			starLevel = 5;
			txtFuel.text = "Max";
			txtFuel.color = Color.red;
		}
		starFuel.RefreshBtns(starLevel);

	}

	private void buyPart(string priceTxt, int type)
	{
		// A "Max" label, in any letter case, means there is no further level to buy.
		if(priceTxt.ToLower().Equals("max"))
			return;
		// The label text must parse as a number. Every price in PartPrice fits in Int16.
		int price = System.Convert.ToInt16(priceTxt);
		// Nothing changes when money is short. No message is shown.
		if(SaveSingleton.Instance.money >= price)
		{
			int idx = 0;
			// Type codes are 0 body, 1 engine, 2 wheels, 3 cabin, 4 trunk, 5 fuel, matching the
			// button handlers below.
			if(type == 0)
			{
				// The upgrade adds 1 to the enum value, so each part's levels must be consecutive
				// in P.PART. The "Max" check above stops a step past the last level.
				idx = (int)Car.PartBody;
				idx += 1;
				Car.PartBody = (P.PART)idx;
			}
			else if(type == 1)
			{
				idx = (int)Car.PartEngine;
				idx += 1;
				Car.PartEngine = (P.PART)idx;
			}
			else if(type == 2)
			{
				idx = (int)Car.PartWheel;
				idx += 1;
				Car.PartWheel = (P.PART)idx;
			}
			else if(type == 3)
			{
				idx = (int)Car.PartCabin;
				idx += 1;
				Car.PartCabin = (P.PART)idx;
			}
			else if(type == 4)
			{
				idx = (int)Car.PartTrunk;
				idx += 1;
				Car.PartTrunk = (P.PART)idx;
			}
			else if(type == 5)
			{
				idx = (int)Car.PartFuel;
				idx += 1;
				Car.PartFuel = (P.PART)idx;
			}
			// The new parts are saved before the price is deducted and the money is saved.
			Car.SaveParts();

			SaveSingleton.Instance.money -= price;
			SaveSingleton.Instance.save();

			// Labels are rewritten first, so the next click reads the next level's price.
			refreshUpgradeBtns();

			CarWorkshop.RefreshParts(	Car.PartBody,
			                         	Car.PartCabin,
			                         	Car.PartEngine,
			                         	Car.PartWheel,
			                         	Car.PartTrunk,
			                         	Car.PartFuel);

			Car.RefreshLookAndInfo();
			refreshStats();
		}
	}

	/// <summary>
	/// Button handlers: each passes its label's current text as the price, together with its type
	/// code.
	/// </summary>
	public void PartBody()
	{
		buyPart(txtBody.text, 0);
	}

	public void PartWheel()
	{
		buyPart(txtWheels.text, 2);
	}

	public void PartCabine()
	{
		buyPart(txtCabine.text, 3);
	}

	public void PartTrunk()
	{
		buyPart(txtTrunk.text, 4);
	}

	public void PartEngine()
	{
		buyPart(txtEngine.text, 1);
	}

	/// <summary>
	/// Buys the fuel part, type 5, priced by txtFuel.
	/// </summary>
	public void PartTunk()
	{
		buyPart(txtFuel.text, 5);
	}

	private void refreshStats()
	{
		txtStatsMoney.text 		= SaveSingleton.Instance.money.ToString();
		// Shown as used over total, e.g. "3 / 10".
		txtStatsCapacity.text 	= Car.GetTrunkCapacity().ToString() + " / " + Car.Capacity.ToString();

		// The float cast keeps the ratio fractional, so a speed of 30 out of 60 fills half the
		// bar.
		SprSpeed.fillAmount = (float)Car.Speed/Car.SpeedMax;
		SprArmor.fillAmount = (float)Car.Armor/Car.ArmorMax;
	}
}
