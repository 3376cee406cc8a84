/*
 * While enabled, the hardware back button hides the exit frame; the listener is removed again on
 * disable.
 */
using UnityEngine;

public class FrameExit : MonoBehaviour
{
    void OnEnable()
    {
        HardwareButtonService.AddListener(BackClicked);
    }

    void OnDisable()
    {
        HardwareButtonService.RemoveListener(BackClicked);
    }
    
    public void BackClicked()
    {
        MenuController.Instance.HideFrameExit();
    }
    
}
