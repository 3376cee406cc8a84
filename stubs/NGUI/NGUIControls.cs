// Stand-in for the NGUI UI kit: UIButton, UIGrid, UIToggle and UICamera, only as the game calls them.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;

    public void Reposition()
    {
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;
            child.localPosition = new Vector3(0f, -row * cellHeight, 0f);
            row++;
        }
    }
}

public class UIToggle : MonoBehaviour
{
    public bool value;

    /// <summary>
    /// Ignores notify, so no change callbacks run here, unlike NGUI, whose Set with notify true
    /// calls the toggle's onChange handlers.
    /// </summary>
    public void Set(bool state, bool notify)
    {
        value = state;
    }
}

public class UICamera : MonoBehaviour
{
    public enum EventType
    {
        World_3D,
        UI_3D,
        World_2D,
        UI_2D
    }

    public EventType eventType = EventType.UI_3D;
}
