/*
 * Answers touches for a town: true when a touch begins or ends, false on moves, and on release it
 * passes itself to ShopTownMenu.Open.
 */
using UnityEngine;
using System.Collections.Generic;

public class TownBeh : MonoBehaviour, ITouchListener
{
    public string NameTown;

    // Stocked by ShopTown on the first visit.
    public List<Item> GoodsArr = new List<Item>();

    public bool OnTouchBegan(TouchInfo info)
    {
        return true;
    }

    public bool OnTouchMoved(TouchInfo info)
    {
        return false;
    }

    public bool OnTouchEnded(TouchInfo info)
    {
        InputController.Instance.ShopTownMenu.Open(this);
        return true;
    }
}
