/*
 * Asset holding upgrade cost tables and part sprites for four cars, with ids 0 to 3 marked buggy,
 * jeep, truck and semi truck. GetCarPartUpgradeCost picks the car's cost list and indexes it by
 * part level. GetCarPart picks a sprite list by car id and part id (0 body, 1 engine, 2 trunk, 3
 * tank, 4 wheel), then indexes it by part level. The lists are filled in the inspector, so each
 * must hold an entry for every level that is asked for.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu]
public class SprItemsSet : ScriptableObject
{
    /// <summary>
    /// Indexed by part level: entry n is the cost read at level n.
    /// </summary>
    public List<int> BuggyPartUpgradeCost = new List<int>();

    public List<int> JeepPartUpgradeCost = new List<int>();

    public List<int> TruckPartUpgradeCost = new List<int>();

    public List<int> SemiTruckPartUpgradeCost = new List<int>();

    public List<Sprite> buggy_Body = new List<Sprite>();
    public List<Sprite> buggy_Engine = new List<Sprite>();
    public List<Sprite> buggy_Trunk = new List<Sprite>();
    public List<Sprite> buggy_Tank = new List<Sprite>();
    public List<Sprite> buggy_Wheel = new List<Sprite>();
    
    public List<Sprite> jeep_Body = new List<Sprite>();
    public List<Sprite> jeep_Engine = new List<Sprite>();
    public List<Sprite> jeep_Trunk = new List<Sprite>();
    public List<Sprite> jeep_Tank = new List<Sprite>();
    public List<Sprite> jeep_Wheel = new List<Sprite>();
    
    public List<Sprite> truck_Body = new List<Sprite>();
    public List<Sprite> truck_Engine = new List<Sprite>();
    public List<Sprite> truck_Trunk = new List<Sprite>();
    public List<Sprite> truck_Tank = new List<Sprite>();
    public List<Sprite> truck_Wheel = new List<Sprite>();
    
    public List<Sprite> semitruck_Body = new List<Sprite>();
    public List<Sprite> semitruck_Engine = new List<Sprite>();
    public List<Sprite> semitruck_Trunk = new List<Sprite>();
    public List<Sprite> semitruck_Tank = new List<Sprite>();
    public List<Sprite> semitruck_Wheel = new List<Sprite>();

	public int GetCarPartUpgradeCost(int carId, int partLevel)
	{
        switch(carId)
        {
            case 0:
                return BuggyPartUpgradeCost[partLevel];
            case 1:
                return JeepPartUpgradeCost[partLevel];
            case 2:
                return TruckPartUpgradeCost[partLevel];
            case 3:
                return SemiTruckPartUpgradeCost[partLevel];
            default:
                // An unknown car id gets a flat 1000 rather than an exception.
                return 1000;

        }
    }

	public Sprite GetCarPart(int carId, int carPartId, int partLevel)
	{
	switch(carId)
	{
	case 0:	//buggy
		// The part ids here are 0 to 4, in the same order for every car.
		switch(carPartId)
		{
		case 0:
			return buggy_Body[partLevel];
		case 1:
			return buggy_Engine[partLevel];
		case 2:
			return buggy_Trunk[partLevel];
		case 3:
			return buggy_Tank[partLevel];
		case 4:
			return buggy_Wheel[partLevel];
		}
		break;
	case 1:	//jeep
		switch(carPartId)
		{
		case 0:
			return jeep_Body[partLevel];
		case 1:
			return jeep_Engine[partLevel];
		case 2:
			return jeep_Trunk[partLevel];
		case 3:
			return jeep_Tank[partLevel];
		case 4:
			return jeep_Wheel[partLevel];
		}
		break;
	case 2:	//truck
		switch(carPartId)
		{
		case 0:
			return truck_Body[partLevel];
		case 1:
			return truck_Engine[partLevel];
		case 2:
			return truck_Trunk[partLevel];
		case 3:
			return truck_Tank[partLevel];
		case 4:
			return truck_Wheel[partLevel];
		}
		break;
	case 3:	//semi truck
		switch(carPartId)
		{
		case 0:
			return semitruck_Body[partLevel];
		case 1:
			return semitruck_Engine[partLevel];
		case 2:
			return semitruck_Trunk[partLevel];
		case 3:
			return semitruck_Tank[partLevel];
		case 4:
			return semitruck_Wheel[partLevel];
		}
		break;
	}
	// Returns null only for an unknown car or part id. A level past the end of a list throws
	// ArgumentOutOfRangeException.
	return null;
	}
}
