/*
 * Scrolls a strip of repeating background tiles as the car moves and wraps tiles that drift too
 * far from the camera to the other end of the strip. CarLogic calls UpdateBg once per frame with
 * the car's x step, and Start must first have measured the screen width and collected the
 * children.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgTile : MonoBehaviour {

    private float screenWidth;
    public List<Transform> itemArr = new List<Transform>();

    public float speedFactor = 1f;

    public float DistStep = 100f;

    // Use this for initialization
    void Start()
    {
        // Visible width in world units at the main camera's current zoom. It is measured once, so
        // later zoom changes are not picked up.
        screenWidth = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x -
                   Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;

        for (int i = 0; i < transform.childCount; i++)
        {
            itemArr.Add(transform.GetChild(i));
        }
    }

    public void UpdateBg(float stepPos)
    {
        // A step to the right arrives here as negative, so distance is positive while the car
        // advances.
        float distance = -speedFactor * stepPos;

        Vector3 pos = transform.position;
        pos.x -= distance;
        transform.position = pos;

        Vector3 cameraPosition = Camera.main.transform.position;

        for (int i = 0; i < itemArr.Count; i++)
        {
            if (distance > 0)
            {
                // A tile more than 1.25 screen widths behind the camera jumps forward by the
                // length of the whole strip. With 4 tiles and DistStep 100, that jump is 400 local
                // units.
                if (itemArr[i].position.x - cameraPosition.x <= -screenWidth * 1.25f)
                {
                    Vector3 p1 = itemArr[i].localPosition;
                    p1.x += DistStep * itemArr.Count;

                    itemArr[i].localPosition = p1;
                }
            }
            else if (distance < 0)
            {
                if (itemArr[i].position.x - cameraPosition.x >= screenWidth * 1.25f)
                {
                    Vector3 p1 = itemArr[i].localPosition;
                    p1.x -= DistStep * itemArr.Count;

                    itemArr[i].localPosition = p1;
                }
            }
        }
    }

}
