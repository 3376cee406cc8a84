/*
 * Holds one mission's data; its sprite is loaded by name from Resources under "Missions/" on every
 * access.
 */
using UnityEngine;

[System.Serializable]
public class Mission
{
    public int Distance;
    public int Prize;
    public string Text;
    public string SpriteName;

    public Sprite ResourceSprite
    {
        get { return Resources.Load<Sprite>("Missions/" + SpriteName); }
    }
}
