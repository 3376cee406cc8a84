/*
 * Task frame that marks the currently saved car with one of four toggles and sends the hardware
 * back button to the exit frame.
 */
using UnityEngine;

public class FrameTasks : MonoBehaviour
{
    public UIToggle buggy;
    public UIToggle jeep;
    public UIToggle truck;
    public UIToggle semitruck;

    /// <summary>
    /// OnEnable also adds the listener, and AddListener keeps a single copy; this one restores it
    /// after a scene load has cleared the list.
    /// </summary>
    void Start()
    {
        HardwareButtonService.AddListener(BackToTasksClick);
    }

    /// <summary>
    /// Removing the listener on disable stops a hidden frame from reacting to the back button.
    /// </summary>
    void OnDisable()
    {
        HardwareButtonService.RemoveListener(BackToTasksClick);
    }
    
    public void BackToTasksClick() {
        MenuController.Instance.ShowFrameExit();
    }

    void OnEnable()
    {
        HardwareButtonService.AddListener(BackToTasksClick);

        // All four toggles are cleared first, so a CurrentCar outside 0 to 3 leaves every toggle
        // off.
        buggy.Set(false, false);
        jeep.Set(false, false);
        truck.Set(false, false);
        semitruck.Set(false, false);

        // Car ids map to toggles in order: 0 buggy, 1 jeep, 2 truck, 3 semitruck.
        switch (PersistenceData.Instance.SaveData.CurrentCar)
        {
            case 0: 
                buggy.Set(true, false);
                jeep.Set(false, false);
                truck.Set(false, false);
                semitruck.Set(false, false);
                break;

            case 1:

                buggy.Set(false, false);
                jeep.Set(true, false);
                truck.Set(false, false);
                semitruck.Set(false, false);
                break;

            case 2:

                buggy.Set(false, false);
                jeep.Set(false, false);
                truck.Set(true, false);
                semitruck.Set(false, false);
                break;

            case 3:

                buggy.Set(false, false);
                jeep.Set(false, false);
                truck.Set(false, false);
                semitruck.Set(true, false);
                break;

        }
    }
    
}
