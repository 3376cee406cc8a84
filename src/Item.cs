/*
 * Plain data pairing a goods type with an amount; in GoodType, G_NONE is 0 and G_ALL_COUNT is 23,
 * the number of members before it.
 */
using UnityEngine;

public class Item
{
	public enum GoodType
	{
		G_NONE,
		G_BREAD,
		G_APPLE,
		G_FISH,
		G_BANANA,
		G_MEAT,
		G_ANANAS,
		G_CHEEZ,
		G_KEY,
		G_IRON,
		G_WOOD,
		G_FUEL,
		G_BRIK,
		G_TSHIRT,
		G_SAW,
		G_RING,
		G_ALCOHO,
		G_PENDRIVE,
		G_TABLET,
		G_MEDIC,
		G_GUN,
		G_ENGINE,
		G_HELI,
		G_ALL_COUNT
	}

	public GoodType Type;

	public int Amount;

	public void Init(GoodType t, int a)
	{
		Type = t;
		Amount = a;
	}
}
