// Stand-in for the NGUI UI kit: NGUITools.AddChild and DestroyChildren, only as the game calls them.
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static void DestroyChildren(Transform t)
    {
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            // Detached at once so children added in the same frame are counted alone.
            GameObject child = t.GetChild(i).gameObject;
            child.transform.parent = null;
            UnityEngine.Object.Destroy(child);
        }
    }
}
