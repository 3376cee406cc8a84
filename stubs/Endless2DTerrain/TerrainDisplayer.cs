// Stand-in for the Endless 2D Terrain asset: TerrainDisplayer, TerrainManager and PrefabManager.Pool; no terrain is generated.
using UnityEngine;

public class TerrainDisplayer : MonoBehaviour
{
    public TerrainManager TerrainManager = new TerrainManager();
    public PrefabManager PrefabManager = new PrefabManager();
}

[System.Serializable]
public class TerrainManager
{
    public float FlatDistX;
}

[System.Serializable]
public class PrefabManager
{
    public PrefabPool Pool = new PrefabPool();
}

[System.Serializable]
public class PrefabPool
{
    public void Remove(GameObject go)
    {
        go.SetActive(false);
    }
}
