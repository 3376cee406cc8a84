/*
 * Runs one ride of the car: it picks the part variants from saved levels, loads the part stats,
 * tracks the distance travelled, drains fuel and decides the lose condition. Every physics step it
 * also pulls the storm along behind the car and drives the tyre smoke. Awake finds the Body
 * rigidbody before anything else uses it. Update feeds the x step to the background, CarCollision
 * reports damage, and ItemCollision reports pickups.
 */
using UnityEngine;

public class CarLogic : MonoBehaviourSingleton<CarLogic>
{
    private Transform transBody;

    [System.NonSerialized]
    public Rigidbody2D rigiBody;
    /// <summary>
    /// Squared speed from the previous physics step. The collision handlers compare it with the
    /// speed after impact.
    /// </summary>
    private float lastVel;
    private float DistanceAll;

    private Vector2 LastPosition = Vector2.zero;
    [System.NonSerialized]
    public bool ride;

    public int CollectMoney;

    /// <summary>
    /// Set by PlaceTownEnd so the town end is placed only once per ride. StartRide clears it.
    /// </summary>
    private bool putEnd;
    private float farCarX;

    [System.NonSerialized] public CarParams Params = new CarParams();

    public ParticleSystem PSHealthSmoke;
    public ParticleSystem PSHealthFire;
    public ParticleSystem RideSmoke;

    public ParticleSystem TireSmokeRear;
    public ParticleSystem TireSmokeFront;
    public ParticleSystem TireSmokeMiddle;

    [System.NonSerialized]
    public float TotalDistance;
    /// <summary>
    /// Largest x the body has reached. Distance is counted only beyond this point.
    /// </summary>
    private float FarthestPoint;

    /// <summary>
    /// Leash length between the car and the storm, taken from their starting separation.
    /// </summary>
    float MaxDistanceToStorm;

    CarMovement CarMovement;

    bool AllowEndCheck;

    /// <summary>
    /// The body and its rigidbody must be found before InitCar and StartRide, because StartRide
    /// reads both. The end check is switched on after one second, so a car starting at rest does
    /// not lose at once.
    /// </summary>
    void Awake()
    {
        CarMovement = GetComponent<CarMovement>();
        transBody = transform.FindChild("Body");
        rigiBody = transBody.GetComponent<Rigidbody2D>();
        InitCar();

        StartRide();

        Invoke("_AllowEndCheck", 1);

        TireSmokeFront.Stop();
        TireSmokeRear.Stop();

        if (TireSmokeMiddle != null)
        {
            TireSmokeMiddle.Stop();
        }

        MaxDistanceToStorm = Vector2.Distance(transBody.position, GameController.Instance.ParticleStorm.position);
    }

	void _AllowEndCheck()
	{
        AllowEndCheck = true;
	}

    /// <summary>
    /// Each part group shows one variant named from the saved level plus one, so engine level 0
    /// selects the child "Engine/1". All three wheel slots use the wheel level.
    /// </summary>
    private void InitCar()
    {
        InitPart("BodyLook/", CARPARTSENUM.BODY);
        InitPart("Engine/", CARPARTSENUM.ENGINE);
        InitPart("Tank/", CARPARTSENUM.TANK);
        InitPart("Trunk/", CARPARTSENUM.TRUNK);
        InitPart("1_Wheel_Back/", CARPARTSENUM.WHEELS);
        InitPart("1_Wheel_Back_2/", CARPARTSENUM.WHEELS);
        InitPart("1_Wheel_Front/", CARPARTSENUM.WHEELS);

        InitParams();
    }

    /// <summary>
    /// If no child matches the name, the group is left exactly as it was. Otherwise every sibling
    /// is hidden first, so only the selected variant stays active.
    /// </summary>
    private void InitPart(string partName, CARPARTSENUM partType)
    {
        partName += (PersistenceData.Instance.SaveData.GetCurrentCarPartLevel((int)partType) + 1);
        GameObject part = gameObject.GetNamedChildrenRecursively(partName);

        if (part == null)
        {
            return;
        }

        GameObject[] carParts = part.transform.parent.gameObject.GetAllChildren();

        for (int i = 0; i < carParts.Length; i++)
        {
            carParts[i].SetActive(false);
        }

        part.SetActive(true);
    }

    public void InitParams()
    {
        // Levels index straight into the parts arrays with no bounds check.
        int engineIndex = PersistenceData.Instance.SaveData.GetCurrentCarPartLevel((int)CARPARTSENUM.ENGINE);

        Params.MotorSpeed = PersistenceData.Instance.PartsDefinitions.Cars[PersistenceData.Instance.SaveData.CurrentCar].EngineParts[engineIndex].MotorSpeed;

        
        int tankIndex = PersistenceData.Instance.SaveData.GetCurrentCarPartLevel((int)CARPARTSENUM.TANK);

        // Setting both values means calling this method also refills the tank.
        Params.MaxFuel = Params.CurrentFuel = PersistenceData.Instance.PartsDefinitions.Cars[PersistenceData.Instance.SaveData.CurrentCar].TankParts[tankIndex].MaxFuel;

        int trunkIndex = PersistenceData.Instance.SaveData.GetCurrentCarPartLevel((int)CARPARTSENUM.TRUNK);

        Params.DifficultyMultiplier = PersistenceData.Instance.PartsDefinitions.Cars[PersistenceData.Instance.SaveData.CurrentCar].TrunkParts[trunkIndex].DifficultyMultiplier;
    }

    /// <summary>
    /// Runs only while ride is true.
    /// </summary>
    void Update()
    {
        if (!ride)
        {
            return;
        }

        Vector2 Dir = ((Vector2)transBody.position - LastPosition).normalized;
        if (Dir.x > 0)
        {
            // A step is counted only while the current x lies beyond the farthest point, so ground
            // crossed again after backing up adds nothing. From a farthest point of 50, moving
            // from 50 to 52 adds 2.
            if (transBody.position.x > FarthestPoint)
            {
                TotalDistance += transBody.position.x - LastPosition.x;
            }
        }

        // Fuel drains by FuelUsage units per second and can go below zero.
        Params.CurrentFuel -= Time.deltaTime * Params.FuelUsage;

        if (AllowEndCheck)
        {
            // Because && binds tighter than ||, the car loses either when it is out of fuel with x
            // velocity under 2.5, or when |x velocity| is under 1 with both wheels off the ground.
            // The popup is shown again on every frame the condition holds.
            if (Params.CurrentFuel <= 0 && rigiBody.velocity.x < 2.5f ||
               Mathf.Abs(rigiBody.velocity.x) < 1 && CarMovement.wheelOnAir())
            {
                GameController.Instance.CarHud.WinLosePopup.Show(true, WinLosePopup.State.Lose);
            }
        }

        // Positive when the body moved left, negative when it moved right. BgTile relies on this
        // sign.
        float distance = LastPosition.x - transBody.position.x;

        LastPosition = transBody.position;

        FarthestPoint = LastPosition.x > FarthestPoint ? LastPosition.x : FarthestPoint;

        GameController.Instance.Bg.UpdateBg(distance);
    }

    /// <summary>
    /// Resets the position baseline so the first Update step measures from the start position
    /// rather than from the origin.
    /// </summary>
    public void StartRide()
    {
        ride = true;

        LastPosition = transBody.position;

        lastVel = rigiBody.velocity.sqrMagnitude;

        putEnd = false;

        GameController.Instance.TownStart.position = new Vector3(-61.7f, 9.6f, -0.54f);

        farCarX = rigiBody.transform.position.x - 1000;
    }

    /// <summary>
    /// Only the first call places the town end. The z offset adds TownStart's z to origin.z.
    /// </summary>
    public void PlaceTownEnd(Vector3 origin)
    {
        if (putEnd)
        {
            return;
        }

        putEnd = true;

        GameController.Instance.TownEnd.position =
            origin + new Vector3(75, 9, GameController.Instance.TownStart.position.z);
    }

    /// <summary>
    /// The storm and the rock follow the car on a leash. Inside MaxDistanceToStorm they creep
    /// forward at 20 units per second. Beyond it they jump ahead in x by the overshoot plus 1, so
    /// with a leash of 30 and a gap of 35 they move 6. The rock's y always follows the body.
    /// </summary>
    void FixedUpdate()
    {
        if (!ride)
        {
            return;
        }

        lastVel = rigiBody.velocity.sqrMagnitude;

        float deltaVelocity = 20 * Time.smoothDeltaTime;

        Vector3 pos = GameController.Instance.ParticleStorm.position;
        if (Vector2.Distance(pos, transBody.position) <= MaxDistanceToStorm)
        {
            pos.x += deltaVelocity;
            GameController.Instance.ParticleStorm.position = pos;

            pos = GameController.Instance.BigRock.transform.position;
            pos.x += deltaVelocity;
            pos.y = transBody.position.y;
            GameController.Instance.BigRock.transform.position = pos;
        }
        else
        {
            float d = Vector2.Distance(pos, transBody.position);
            deltaVelocity = d - MaxDistanceToStorm + 1;

            pos.x += deltaVelocity;
            GameController.Instance.ParticleStorm.position = pos;

            pos = GameController.Instance.BigRock.transform.position;
            pos.x += deltaVelocity;
            pos.y = transBody.position.y;
            GameController.Instance.BigRock.transform.position = pos;
        }

        float rearW = 0;
        float frontW = 0;
        // Angular velocities of the wheel rigidbodies. Both these and the joint motor speed are in
        // degrees per second, so they compare directly with MotorSpeed.
        CarMovement.GetAngularVelocity(ref rearW, ref frontW);

        // Smoke starts only on a grounded wheel spinning above 5; it stops whenever the wheel leaves
        // the ground.
        if (CarMovement.WheelBack.TouchGround && !TireSmokeRear.isPlaying && Mathf.Abs(rearW) > 5)
        {
            TireSmokeRear.Play();

            if (TireSmokeMiddle != null)
            {
                TireSmokeMiddle.Play();
            }
        }
        else if (!CarMovement.WheelBack.TouchGround && TireSmokeRear.isPlaying)
        {
            TireSmokeRear.Stop();

            if (TireSmokeMiddle != null)
            {
                TireSmokeMiddle.Stop();
            }
        }

        // Smoke playback speed has three tiers against MotorSpeed. With MotorSpeed 1000, a rear
        // wheel spinning at 600 falls in the 1.5 tier.
        if (Mathf.Abs(rearW) >= Params.MotorSpeed)
        {
            TireSmokeRear.playbackSpeed = 2;

            if (TireSmokeMiddle != null)
            {
                TireSmokeMiddle.playbackSpeed = 2;
            }
        }
        else if (Mathf.Abs(rearW) >= Params.MotorSpeed * 0.5f)
        {
            TireSmokeRear.playbackSpeed = 1.5f;

            if (TireSmokeMiddle != null)
            {
                TireSmokeMiddle.playbackSpeed = 1.5f;
            }
        }
        else
        {
            TireSmokeRear.playbackSpeed = 1;

            if (TireSmokeMiddle != null)
            {
                TireSmokeMiddle.playbackSpeed = 1;
            }
        }

        if (CarMovement.WheelFront.TouchGround && !TireSmokeFront.isPlaying && Mathf.Abs(frontW) > 5)
        {
            TireSmokeFront.Play();
           
        }
        else if (!CarMovement.WheelFront.TouchGround && TireSmokeFront.isPlaying)
        {
            TireSmokeFront.Stop();
        }

        if (Mathf.Abs(frontW) >= Params.MotorSpeed)
        {
            TireSmokeFront.playbackSpeed = 2;
        }
        else if (Mathf.Abs(frontW) >= Params.MotorSpeed * 0.5f)
        {
            TireSmokeFront.playbackSpeed = 1.5f;
        }
        else
        {
            TireSmokeFront.playbackSpeed = 1;
        }

        // Exhaust smoke follows the rear wheel's tiers, whether or not that wheel touches the
        // ground.
        if (Mathf.Abs(rearW) >= Params.MotorSpeed)
        {
            RideSmoke.playbackSpeed = 2;
        }
        else if (Mathf.Abs(rearW) >= Params.MotorSpeed * 0.5f)
        {
            RideSmoke.playbackSpeed = 1.5f;
        }
        else
        {
            RideSmoke.playbackSpeed = 1f;
        }
    }

    /// <summary>
    /// Damage scales with the change in squared speed and needs a previous squared speed above 50.
    /// Going from 100 to 20 with DamageFactor 1 removes 80 × 0.4 = 32 health. HealthCurr is not
    /// clamped and can go negative.
    /// </summary>
    public void CollisionBody()
    {
        float deltaVel = Mathf.Abs(lastVel - rigiBody.velocity.sqrMagnitude);


        if (lastVel > 50)
        {
            Params.HealthCurr -= Params.DamageFactor * deltaVel * 0.4f;
            refreshParticleDamage();

            SndManager.Instance.playSfx(GameController.Instance.CollisionSound, "Collision", false, 0.4f, 1f);
        }
    }

    /// <summary>
    /// Wheel hits need a squared speed above 120 and count half as much as body hits. Going from
    /// 200 to 100 removes 100 × 0.2 = 20 health.
    /// </summary>
    public void CollisionWheel()
    {
        float deltaVel = Mathf.Abs(lastVel - rigiBody.velocity.sqrMagnitude);

		if (lastVel > 120)
		{
			Params.HealthCurr -= Params.DamageFactor * deltaVel * 0.2f;
			refreshParticleDamage();
		}
    }

    void refreshParticleDamage()
    {
        // Fraction of health lost: smoke from a third, fire from three quarters; at 1 or more both
        // stop.
        float healthLost = (1 - Params.HealthCurr / Params.Health);

        if(healthLost >= 1)
        {
            PSHealthFire.Stop();
            PSHealthSmoke.Stop();
        }
        else
        {
            if(healthLost >= 0.33f)
            {
                PSHealthSmoke.Play();
            }
            if (healthLost >= 0.75f)
            {
                PSHealthFire.Play();
            }
        }
    }

    /// <summary>
    /// Items are matched by GameObject name. Any other name does nothing. Fuel pickups cannot raise
    /// the level above MaxFuel.
    /// </summary>
    public void CollisionItem(string name, ItemCollision.ItemData data)
    {
        if (name.Equals("Coin"))
        {
            CollectMoney++;

            SndManager.Instance.playSfx(GameController.Instance.CoinsSound[Random.Range(0, GameController.Instance.CoinsSound.Length)], "Coin", false, 1f, 1f);//play different sounds
        }
        else if (name.Equals("Fuel"))
        {
            Params.CurrentFuel = Mathf.Clamp( Params.CurrentFuel + data.FuelToRestore, 0, Params.MaxFuel);

            SndManager.Instance.playSfx(GameController.Instance.FuelSound, "Fuel", false, 1f, 1f);
        }
    }
}

/// <summary>
/// Per-ride stats. Health is the maximum used as the denominator for the damage effects, and
/// HealthCurr is what collisions reduce.
/// </summary>
public class CarParams
{
    public int MotorSpeed = 0;

    public float MaxFuel;
    public float CurrentFuel;
    public float Health = 100f;
    public float HealthCurr = 100;

    public float DamageFactor = 1f;

    public float FuelUsage = 1;

    public float DifficultyMultiplier = 1;
}
