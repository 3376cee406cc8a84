/*
 * Passes one background update step to each of three tile objects in a fixed order.
 */
using UnityEngine;

public class BgBeh : MonoBehaviour
{
    public BgTile Rock1;
    public BgTile Rock2;
    public BgTile Rock3;

    public void UpdateBg(float step)
    {

        Rock1.UpdateBg(step);
        Rock2.UpdateBg(step);
        Rock3.UpdateBg(step);

    }

}
