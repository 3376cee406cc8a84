/*
 * Keeps the menu and ride state in one object that survives scene loads. Awake marks it
 * DontDestroyOnLoad and reads PlayerPrefs into a fresh SaveData, and Save writes the same keys
 * back. GetActiveMission creates the active mission lazily from the current car, and
 * SetCurrentMission replaces it.
 */
using UnityEngine;

public class PersistenceData : MonoBehaviourSingleton<PersistenceData>
{
    public SaveData SaveData;
    public Missions Missions = new Missions();
    public PartsDefinitions PartsDefinitions = new PartsDefinitions();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Load();
    }

    public Mission GetActiveMission()
    {
        // The first call with no mission generates one for CurrentCar and stores it. Later calls
        // return that same mission until SetCurrentMission replaces it. It reaches PlayerPrefs
        // only when Save runs.
        return SaveData.ActiveMission ?? (SaveData.ActiveMission = Missions.GenerateMission(SaveData.CurrentCar));
    }

    public void SetCurrentMission(Mission mission)
    {
        SaveData.ActiveMission = mission;
    }

    public void Save()
    {
        PlayerPrefs.SetInt("CurrentCar", SaveData.CurrentCar);
        PlayerPrefs.SetInt("TotalGold", SaveData.TotalGold);
        PlayerPrefs.SetInt("noAds", SaveData.noAds ? 1 : 0);
        PlayerPrefs.SetInt("Sfx", SaveData.Sfx ? 1 : 0);
        PlayerPrefs.SetInt("Music", SaveData.Music ? 1 : 0);

        // Load treats the MissionDistance key as the sign that a mission was saved.
        if (SaveData.ActiveMission != null)
        {
            PlayerPrefs.SetInt("MissionDistance", SaveData.ActiveMission.Distance);
            PlayerPrefs.SetInt("MissionPrize", SaveData.ActiveMission.Prize);
            PlayerPrefs.SetString("MissionText", SaveData.ActiveMission.Text);
            PlayerPrefs.SetString("MissionSprite", SaveData.ActiveMission.SpriteName);
        }

        for (int i = 0; i < SaveData.PartLevels.Length; i++)
        {
            // Each car's levels are joined with '|' and stored under PartLevels0 to PartLevels3;
            // for example {2,0,1,0,0} becomes "2|0|1|0|0".
            PlayerPrefs.SetString("PartLevels" + i, string.Join("|", SaveData.PartLevels[i]));
        }

        PlayerPrefs.Save();
    }

    private void Load()
    {
        SaveData = new SaveData();
        SaveData.CurrentCar = PlayerPrefs.GetInt("CurrentCar", 0);
        SaveData.TotalGold = PlayerPrefs.GetInt("TotalGold", 0);
        SaveData.noAds = PlayerPrefs.GetInt("noAds", 0) != 0;
        // Sfx and Music default to on when never saved; noAds defaults to off.
        SaveData.Sfx = PlayerPrefs.GetInt("Sfx", 1) != 0;
        SaveData.Music = PlayerPrefs.GetInt("Music", 1) != 0;

        if (PlayerPrefs.HasKey("MissionDistance"))
        {
            Mission mission = new Mission();
            mission.Distance = PlayerPrefs.GetInt("MissionDistance", 0);
            mission.Prize = PlayerPrefs.GetInt("MissionPrize", 0);
            mission.Text = PlayerPrefs.GetString("MissionText", "");
            mission.SpriteName = PlayerPrefs.GetString("MissionSprite", "");
            SaveData.ActiveMission = mission;
        }

        for (int i = 0; i < SaveData.PartLevels.Length; i++)
        {
            // A car with no saved key keeps the level array SaveData starts with.
            if (PlayerPrefs.HasKey("PartLevels" + i))
            {
                SaveData.PartLevels[i] = System.Array.ConvertAll(PlayerPrefs.GetString("PartLevels" + i, "").Split('|'), int.Parse);
            }
        }
    }
}
