/*
 * Shared tuning values kept as mutable static fields; prices are held as Vector2 pairs of two
 * numbers, e.g. 10 and 50.
 */
using UnityEngine;

public class Consts {
	
	public static int PROB_NOT_ITEM = 20;

	public static int MIN_ITEM = 10;
	public static int AVG_ITEM = 20; 
	public static int MAX_ITEM = 35;
	
	public static Vector2 MAX_PRICE = new Vector2(80f, 100f);
	public static Vector2 AVG_PRICE = new Vector2(50f, 80f);
	public static Vector2 MIN_PRICE = new Vector2(10f, 50f);
	public static Vector2 SELL_PRICE_PROB = new Vector2(60f, 80f);
}
