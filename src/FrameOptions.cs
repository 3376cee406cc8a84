/*
 * Options frame for sound effects and music. Each pair of On and Off objects mirrors one saved
 * flag in PersistenceData. Each click handler plays a click, flips its flag, saves, and redraws
 * the pair. The music handlers also stop or start the menu theme so the change is heard at once.
 * The hardware back button hides the frame while it is enabled.
 */
using UnityEngine;

public class FrameOptions : MonoBehaviour
{
    public GameObject SoundOn;
    public GameObject MusicOn;
    public GameObject SoundOff;
    public GameObject MusicOff;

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
        MenuController.Instance.HideFrameOptions();
    }

    void Start()
    {
        UpdateButtons();
    }

    private void UpdateButtons()
    {
        // Exactly one object of each pair stays active: On when the flag is true, Off when it is
        // false.
        if (PersistenceData.Instance.SaveData.Sfx)
        {
            SoundOn.SetActive(true);
            SoundOff.SetActive(false);            
        }
        else
        {
            SoundOn.SetActive(false);
            SoundOff.SetActive(true);
        }

        if (PersistenceData.Instance.SaveData.Music)
        {
            MusicOn.SetActive(true);
            MusicOff.SetActive(false);            
        }
        else
        {
            MusicOn.SetActive(false);
            MusicOff.SetActive(true);
        }
    }
    
    public void SoundClickOff()
    {
        SndManager.Instance.PlayClick();
        PersistenceData.Instance.SaveData.Sfx = true;
        PersistenceData.Instance.Save();
        UpdateButtons();
    }

    /// <summary>
    /// SoundClickOn clears the flag and SoundClickOff sets it; the music pair works the same way.
    /// </summary>
    public void SoundClickOn()
    {
        SndManager.Instance.PlayClick();
        PersistenceData.Instance.SaveData.Sfx = false;
        PersistenceData.Instance.Save();
        UpdateButtons();    
    }

    public void MusicClickOn()
    {
        SndManager.Instance.PlayClick();
        
        PersistenceData.Instance.SaveData.Music = false;
        PersistenceData.Instance.Save();

        UpdateButtons();

        SndManager.Instance.ThemeSilence(SndManager.THEME_TYPE.MENU);
    }

    public void MusicClickOff()
    {
        SndManager.Instance.PlayClick();
        PersistenceData.Instance.SaveData.Music = true;
        PersistenceData.Instance.Save();
        
        UpdateButtons();

        SndManager.Instance.PlayTheme(SndManager.THEME_TYPE.MENU);        
    }
    
}
