/// <summary>
/// Plain save state with defaults of car 0, no gold, and sound and music on; PartLevels holds five
/// entries per car for four cars.
/// </summary>
public class SaveData
{
    public int CurrentCar = 0;
    public int TotalGold = 0;
    public bool noAds = false;
    public bool Sfx = true;
    public bool Music = true;
    public Mission ActiveMission;

    // Part levels per car, indexed by CARPARTSENUM.
    public int[][] PartLevels = { new int[5], new int[5], new int[5], new int[5] };

    public int GetCurrentCarPartLevel(int part)
    {
        return PartLevels[CurrentCar][part];
    }
}
