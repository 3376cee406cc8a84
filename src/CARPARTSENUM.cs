/// <summary>
/// Car part kinds; their int values 0 to 4 index each car's PartLevels array and set
/// CarPartsLevelView.bodyId.
/// </summary>
public enum CARPARTSENUM
{
    BODY,
    ENGINE,
    TRUNK,
    TANK,
    WHEELS
}
