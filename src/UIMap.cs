using UnityEngine;

public class UIMap : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }

    // The shops' Close opens the map, which blocks every touch; its close button returns to the towns.
    public void Close()
    {
        gameObject.SetActive(false);
    }

    public bool IsUse()
    {
        return gameObject.activeSelf;
    }
}
