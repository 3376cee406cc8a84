/*
 * Shows the equipped car parts by toggling child objects. Under six named anchor children (Body,
 * Cabine, Engine, Wheels, Trunk, Fuel), each tier has its own child object. RefreshParts hides
 * every child of every anchor, then re-activates the child named for each given tier. CarBeh calls
 * it when its parts are loaded, passing them in body, cabin, engine, wheel, trunk, fuel order.
 */
using UnityEngine;

public class CarLook : MonoBehaviour {

	/// <summary>
	/// Anchors are cached on first use by init; each holds one child per tier of its part.
	/// </summary>
	private GameObject anchorBody;
	private GameObject anchorCabin;
	private GameObject anchorEngine;
	private GameObject anchorWheel;
	private GameObject anchorTrunk;
	private GameObject anchorFuel;
	// Use this for initialization
	private void init () {
		anchorBody = this.gameObject.transform.FindChild("Body").gameObject;
		anchorCabin = this.gameObject.transform.FindChild("Cabine").gameObject;
		anchorEngine = this.gameObject.transform.FindChild("Engine").gameObject;
		anchorWheel = this.gameObject.transform.FindChild("Wheels").gameObject;
		anchorTrunk = this.gameObject.transform.FindChild("Trunk").gameObject;
		anchorFuel = this.gameObject.transform.FindChild("Fuel").gameObject;
	}

	public void RefreshParts(P.PART body, P.PART cabin, P.PART engine, P.PART wheel, P.PART trunk, P.PART fuel)
	{
		// Lookup runs on the first call, so anchors exist even when CarBeh calls this from its own
		// Awake; anchorBody being set stands for all six having been found.
		if(anchorBody == null)
			init ();

		// Hiding every child first means only the tier chosen below stays visible, whatever was
		// shown before.
		for(int i = 0; i<anchorBody.transform.childCount;++i)
		{
			anchorBody.transform.GetChild(i).gameObject.SetActive(false);
		}
		for(int i = 0; i<anchorCabin.transform.childCount;++i)
		{
			anchorCabin.transform.GetChild(i).gameObject.SetActive(false);
		}
		for(int i = 0; i<anchorEngine.transform.childCount;++i)
		{
			anchorEngine.transform.GetChild(i).gameObject.SetActive(false);
		}
		for(int i = 0; i<anchorWheel.transform.childCount;++i)
		{
			anchorWheel.transform.GetChild(i).gameObject.SetActive(false);
		}
		for(int i = 0; i<anchorTrunk.transform.childCount;++i)
		{
			anchorTrunk.transform.GetChild(i).gameObject.SetActive(false);
		}
		for(int i = 0; i<anchorFuel.transform.childCount;++i)
		{
			anchorFuel.transform.GetChild(i).gameObject.SetActive(false);
		}

		// Each tier maps to a child named with a two-digit number, e.g. BODY_3 shows body03; a
		// value outside the six body tiers, such as NONE, leaves the body slot empty.
		if( body == P.PART.BODY_1 ) {
			anchorBody.transform.FindChild("body01").gameObject.SetActive(true);
		} else if( body == P.PART.BODY_2 ) {
			anchorBody.transform.FindChild("body02").gameObject.SetActive(true);
		} else if( body == P.PART.BODY_3 ) {
			anchorBody.transform.FindChild("body03").gameObject.SetActive(true);
		} else if( body == P.PART.BODY_4 ) {
			anchorBody.transform.FindChild("body04").gameObject.SetActive(true);
		} else if( body == P.PART.BODY_5 ) {
			anchorBody.transform.FindChild("body05").gameObject.SetActive(true);
		} else if( body == P.PART.BODY_6 ) {
			anchorBody.transform.FindChild("body06").gameObject.SetActive(true);
		} 
		
		// Cabin tiers follow the same pattern under the Cabine anchor: CABIN_2 shows cabin02.
		if( cabin == P.PART.CABIN_1 ) {
			anchorCabin.transform.FindChild("cabin01").gameObject.SetActive(true);
		} else if( cabin == P.PART.CABIN_2 ) {
			anchorCabin.transform.FindChild("cabin02").gameObject.SetActive(true);
		} else if( cabin == P.PART.CABIN_3 ) {
			anchorCabin.transform.FindChild("cabin03").gameObject.SetActive(true);
		} else if( cabin == P.PART.CABIN_4 ) {
			anchorCabin.transform.FindChild("cabin04").gameObject.SetActive(true);
		} else if( cabin == P.PART.CABIN_5 ) {
			anchorCabin.transform.FindChild("cabin05").gameObject.SetActive(true);
		} else if( cabin == P.PART.CABIN_6 ) {
			anchorCabin.transform.FindChild("cabin06").gameObject.SetActive(true);
		} 
		
		// Engine tiers show engine01 to engine06.
		if( engine == P.PART.ENGINE_1 ) {
			anchorEngine.transform.FindChild("engine01").gameObject.SetActive(true);
		} else if( engine == P.PART.ENGINE_2 ) {
			anchorEngine.transform.FindChild("engine02").gameObject.SetActive(true);
		} else if( engine == P.PART.ENGINE_3 ) {
			anchorEngine.transform.FindChild("engine03").gameObject.SetActive(true);
		} else if( engine == P.PART.ENGINE_4 ) {
			anchorEngine.transform.FindChild("engine04").gameObject.SetActive(true);
		} else if( engine == P.PART.ENGINE_5 ) {
			anchorEngine.transform.FindChild("engine05").gameObject.SetActive(true);
		} else if( engine == P.PART.ENGINE_6 ) {
			anchorEngine.transform.FindChild("engine06").gameObject.SetActive(true);
		} 
		
		// Wheel tiers map the same way to wheel01 to wheel06.
		if( wheel == P.PART.WHEEL_1 ) {
			anchorWheel.transform.FindChild("wheel01").gameObject.SetActive(true);
		} else if( wheel == P.PART.WHEEL_2 ) {
			anchorWheel.transform.FindChild("wheel02").gameObject.SetActive(true);
		} else if( wheel == P.PART.WHEEL_3 ) {
			anchorWheel.transform.FindChild("wheel03").gameObject.SetActive(true);
		} else if( wheel == P.PART.WHEEL_4 ) {
			anchorWheel.transform.FindChild("wheel04").gameObject.SetActive(true);
		} else if( wheel == P.PART.WHEEL_5 ) {
			anchorWheel.transform.FindChild("wheel05").gameObject.SetActive(true);
		} else if( wheel == P.PART.WHEEL_6 ) {
			anchorWheel.transform.FindChild("wheel06").gameObject.SetActive(true);
		} 
		
		// Trunk has five tiers, so only trunk01 to trunk05 are ever shown.
		if( trunk == P.PART.TRUNK_1 ) {
			anchorTrunk.transform.FindChild("trunk01").gameObject.SetActive(true);
		} else if( trunk == P.PART.TRUNK_2 ) {
			anchorTrunk.transform.FindChild("trunk02").gameObject.SetActive(true);
		} else if( trunk == P.PART.TRUNK_3 ) {
			anchorTrunk.transform.FindChild("trunk03").gameObject.SetActive(true);
		} else if( trunk == P.PART.TRUNK_4 ) {
			anchorTrunk.transform.FindChild("trunk04").gameObject.SetActive(true);
		} else if( trunk == P.PART.TRUNK_5 ) {
			anchorTrunk.transform.FindChild("trunk05").gameObject.SetActive(true);
		}
		
		// Fuel also has five tiers: FUEL_4 shows fuel04.
		if( fuel == P.PART.FUEL_1 ) {
			anchorFuel.transform.FindChild("fuel01").gameObject.SetActive(true);
		} else if( fuel == P.PART.FUEL_2 ) {
			anchorFuel.transform.FindChild("fuel02").gameObject.SetActive(true);
		} else if( fuel == P.PART.FUEL_3 ) {
			anchorFuel.transform.FindChild("fuel03").gameObject.SetActive(true);
		} else if( fuel == P.PART.FUEL_4 ) {
			anchorFuel.transform.FindChild("fuel04").gameObject.SetActive(true);
		} else if( fuel == P.PART.FUEL_5 ) {
			anchorFuel.transform.FindChild("fuel05").gameObject.SetActive(true);
		} 
	}
}
