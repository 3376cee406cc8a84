/*
 * Sets up a level scene in Awake. The flat terrain length comes from the active mission, two
 * copies of the chosen car are spawned, the town end is placed at that length, and looping wind
 * and engine sounds start. The order matters, since PlaceTownEnd reads FlatDistX set by
 * SetupTerrain and is called on the CarLogic assigned in SpawnCar.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviourSingleton<GameController>
{
    public Transform TownStart;
    public Transform TownEnd;
    public Transform BigRock;
    public TerrainDisplayer Terrain;
    public BgBeh Bg;
    public Transform ParticleStorm;
    public CarHud CarHud;

    [System.NonSerialized]
    public CarLogic CarLogic;

    public AudioClip[] WindSound;
    public AudioClip[] EngineSound;
    public AudioClip[] CoinsSound;
    public AudioClip FuelSound;
    public AudioClip CollisionSound;

    public List<GameObject> Cars = new List<GameObject>();

    public void Awake() {
        SetupTerrain();
        SpawnCar();
        CarLogic.PlaceTownEnd(new Vector3(Terrain.TerrainManager.FlatDistX, 0, 0));
        
        PlaySound();
    }

	private void PlaySound() {
        // Random.Range with ints excludes the upper bound, so wind uses clips 0 to 2 and the
        // engine clip 0 or 1.
        SndManager.Instance.playSfx(WindSound[Random.Range( 0, 3)], "Wind", true, 1f, 1f);
        SndManager.Instance.playSfx(EngineSound[Random.Range( 0, 2)], "Engine", true, 1f, 1f);
    }

    private void SetupTerrain()
    {
        Terrain.TerrainManager.FlatDistX = PersistenceData.Instance.GetActiveMission().Distance;
    }

    private void SpawnCar()
    {
        int carId = PersistenceData.Instance.SaveData.CurrentCar;
        
        GameObject car = GameObject.Instantiate(Cars[carId]);
        Vector3 pos = car.transform.position;
        pos.x -= 10;
        car.transform.position = pos;
        car.GetComponent<CarMovement>().CarID = 0;

        // Both copies come from the same prefab, placed 20 units apart; the second, with CarID 1,
        // feeds the HUD and CarLogic.
        car = GameObject.Instantiate(Cars[carId]);

        CarHud.Init(car);

        CarLogic = car.GetComponent<CarLogic>();
        pos = car.transform.position;
        pos.x += 10;
        car.transform.position = pos;
        car.GetComponent<CarMovement>().CarID = 1;
    }
}
