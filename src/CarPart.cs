/*
 * Defines the part tiers and a shop entry for one part. P.PART lists each part kind's tiers as
 * consecutive values after NONE. CarBeh sums upgrade tables by tier offset and saves parts as
 * these ints, so inserting or reordering members changes both stats and saved data. CarPart.Init
 * fills a shop slot with sprite, size and price, and labels its button by state.
 */
using UnityEngine;

public class P{
	public enum PART {
		NONE,
		BODY_1, BODY_2, BODY_3, BODY_4, BODY_5, BODY_6,
		CABIN_1, CABIN_2, CABIN_3, CABIN_4, CABIN_5, CABIN_6,
		ENGINE_1, ENGINE_2, ENGINE_3, ENGINE_4, ENGINE_5, ENGINE_6,
		WHEEL_1, WHEEL_2, WHEEL_3, WHEEL_4, WHEEL_5, WHEEL_6,
		TRUNK_1, TRUNK_2, TRUNK_3, TRUNK_4, TRUNK_5,
		FUEL_1, FUEL_2, FUEL_3, FUEL_4, FUEL_5
	};
}

public class CarPart : MonoBehaviour {

	public P.PART Part;
	public int Price = 100;
	private PART_BEH PartBeh;

	private UILabel txtBtnLabel;
	private UIButton btn;

	public enum PART_BEH {
		PART_NOTBUY,
		PART_BUY,
		PART_USE
	}
	public void Init (CarBeh car, P.PART p, int price, string partName, Vector2 size) {	
		txtBtnLabel = this.gameObject.transform.FindChild("Btn").GetChild(0).GetComponent<UILabel>();
		btn = this.gameObject.transform.FindChild("Btn").GetComponent<UIButton>();

		Price = price;
		Part = p;

		// Only the equipped case is detected here; otherwise PartBeh keeps its current value,
		// PART_NOTBUY on a new object, and the button reads Buy.
		if(car.IsUsePart(Part)) {
			PartBeh = PART_BEH.PART_USE;
		}
		
		this.gameObject.transform.FindChild("ItemSprite").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>(@"Parts/" + partName);
		this.gameObject.transform.FindChild("ItemSprite").GetComponent<UI2DSprite>().width = (int)size.x;
		this.gameObject.transform.FindChild("ItemSprite").GetComponent<UI2DSprite>().height = (int)size.y;
		
		
		if(PartBeh == PART_BEH.PART_BUY) {
			txtBtnLabel.text = "Use";
			btn.isEnabled = true;
		} else if (PartBeh == PART_BEH.PART_NOTBUY ) {
			txtBtnLabel.text = "Buy";
			btn.isEnabled = true;
		} else if (PartBeh == PART_BEH.PART_USE ) {
			txtBtnLabel.text = "OnCar";
			btn.isEnabled = false;
		}
	}
}
