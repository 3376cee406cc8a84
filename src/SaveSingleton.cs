/*
 * Keeps the trading scene's money, scratch, carItem, carPart and timeSleep across scene loads. In
 * Awake, each value is read from PlayerPrefs with its field initializer as the default, and save
 * writes all five back.
 */
using UnityEngine;

public class SaveSingleton : MonoBehaviourSingleton<SaveSingleton>
{
    public int money = 0;
    public int scratch = 0;
    /// <summary>
    /// Twenty-two "0" entries joined by '|', giving "0|0|…|0".
    /// </summary>
    public string carItem = string.Join("|", System.Linq.Enumerable.Repeat("0", 22));
    // body|engine|wheel|cabin|trunk|fuel, as CarBeh.LoadParts reads them.
    public string carPart = (int)P.PART.BODY_1 + "|" + (int)P.PART.ENGINE_1 + "|" + (int)P.PART.WHEEL_1 + "|"
        + (int)P.PART.CABIN_1 + "|" + (int)P.PART.TRUNK_1 + "|" + (int)P.PART.FUEL_1;
    public string timeSleep = "";

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // The "Trade." prefix keeps these keys apart from PersistenceData's unprefixed keys such
        // as TotalGold.
        money = PlayerPrefs.GetInt("Trade.money", money);
        scratch = PlayerPrefs.GetInt("Trade.scratch", scratch);
        carItem = PlayerPrefs.GetString("Trade.carItem", carItem);
        carPart = PlayerPrefs.GetString("Trade.carPart", carPart);
        timeSleep = PlayerPrefs.GetString("Trade.timeSleep", timeSleep);
    }

    public void save()
    {
        PlayerPrefs.SetInt("Trade.money", money);
        PlayerPrefs.SetInt("Trade.scratch", scratch);
        PlayerPrefs.SetString("Trade.carItem", carItem);
        PlayerPrefs.SetString("Trade.carPart", carPart);
        PlayerPrefs.SetString("Trade.timeSleep", timeSleep);
        PlayerPrefs.Save();
    }
}
