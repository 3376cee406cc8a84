/*
 * Pickup trigger: when anything enters it, the item is removed from the terrain pool if that pool
 * exists, and its name and data are reported to the CarLogic singleton.
 */
using UnityEngine;

public class ItemCollision : MonoBehaviour {

    [HideInInspector]
    public Rigidbody2D rigiBody;

    [SerializeField]
    private ItemData Data;

    void OnTriggerEnter2D(Collider2D other)
    {
        // Each link in the chain is checked before use. The report to CarLogic happens even when
        // there is no pool.
        if (GameController.Instance.Terrain.PrefabManager != null)
        {
            if (GameController.Instance.Terrain.PrefabManager.Pool != null)
            {
                GameController.Instance.Terrain.PrefabManager.Pool.Remove(gameObject);
            }
        }

        CarLogic.Instance.CollisionItem(name, Data);
    }

    [System.Serializable]
    public class ItemData
    {
        /// <summary>
        /// Used only by pickups named "Fuel", as the amount added before clamping to MaxFuel.
        /// </summary>
        public int FuelToRestore = 10;
    }

}
