/*
 * Plays buggy rides in the Gameplay scene and checks driving, fuel, pickups, damage, tire smoke
 * and the win and lose endings. Ride sets the active mission before Play so that the scene picks
 * it up, steps one frame, and returns the player's car. Host commands set a body's motion, start
 * or end contacts and step frames of 1/60 s. Restart between rides keeps the saved gold, which the
 * win test relies on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RideTests : GameTest
{
    const string Car = "Buggy(Clone)/";
    /// <summary>
    /// One crash is a move at 10 for a frame, a stop, then a hit on the terrain; from full health
    /// each costs 40, as 100 falling to 60 shows.
    /// </summary>
    const string Crash = "body Buggy(Clone)/Body 10 0\nframes 1\nbody Buggy(Clone)/Body 0 0\nhit Buggy(Clone)/Body Terrain/TerrainPiece";

    /// <summary>A buggy ride on a mission of 500 m with a prize of 300.</summary>
    static CarLogic Ride()
    {
        // Distance 500 and prize 300 are the numbers the fuel, progress and gold checks below
        // depend on.
        PersistenceData.Instance.SetCurrentMission(new Mission { Distance = 500, Prize = 300, Text = "Deliver", SpriteName = "mission1" });
        Play("Gameplay", "frames 1");
        return Get<CarLogic>("Buggy(Clone)");
    }

    [Fact]
    public void RideSpawnsTwoCarsDrivenByThePaddlesAndBurnsFuel()
    {
        CarLogic car = Ride();
        Assert.Equal(2, Object.FindObjectsOfType<CarLogic>().Length);
        Assert.Same(car, GameController.Instance.CarLogic);
        Assert.Same(car, GameController.Instance.CarHud.CarLogic);
        // Two cars are spawned, the player's one is held by GameController and the HUD, and every
        // part group of a fresh buggy shows level 1 only.
        foreach (string group in new[] { "BodyLook", "Engine", "Tank", "Trunk", "1_Wheel_Back", "1_Wheel_Back_2", "1_Wheel_Front" })
            Assert.True(Shown(Car + group + "/1") && !Shown(Car + group + "/2"));
        Assert.Equal(30f, car.Params.MaxFuel);

        WheelJoint2D joint = Find(Car + "Body").GetComponents<WheelJoint2D>()[0];
        // Holding the speed pedal for three frames brings dir to 0.3 and runs the joint motor at
        // -800 with torque 3200; braking gives 800, and releasing both turns the motor off.
        Type("press CarHud/Speed0\nframes 3");
        Assert.Equal(0.3f, GameController.Instance.CarHud.Car.dir, 3);
        Assert.True(joint.useMotor);
        Assert.Equal(-800f, joint.motor.motorSpeed);
        Assert.Equal(3200f, joint.motor.maxMotorTorque);
        Type("release CarHud/Speed0\npress CarHud/Brake0\nframes 1");
        Assert.Equal(800f, joint.motor.motorSpeed);
        Type("release CarHud/Brake0\nframes 1");
        Assert.False(joint.useMotor);

        float fuel = car.Params.CurrentFuel, storm = Find("ParticleStorm").transform.position.x;
        // Sixty frames of driving, one second, burn exactly one fuel unit; the fuel bar shows fuel
        // out of 30 and the progress bar distance out of 600.
        Type("body " + Car + "Body 6 0\nframes 60");
        Assert.Equal(fuel - 1, car.Params.CurrentFuel, 3);
        Assert.Equal(car.Params.CurrentFuel / 30f, Get<UI2DSprite>("CarHud/FuelBar").fillAmount, 0.01f);
        Assert.Equal(car.TotalDistance / 600f, Get<UI2DSprite>("CarHud/Progress").fillAmount, 0.01f);
        // While driving, the storm moves and the background rock is scrolled to negative x.
        Assert.NotEqual(storm, Find("ParticleStorm").transform.position.x);
        Assert.True(Find("Bg/Rock1").transform.position.x < 0);
    }

    [Fact]
    public void CoinsAndFuelAreCollectedAndLeavePlay()
    {
        CarLogic car = Ride();
        Type("enter Terrain/Coin " + Car + "Body\nframes 1");
        Assert.Equal(1, car.CollectMoney);
        Assert.Equal("1", Get<UILabel>("CarHud/Coins").text);
        Assert.False(Find("Terrain/Coin").activeSelf);
        // The fuel pickup refills 25 up to the maximum of 30 and plays the fuel sound.
        car.Params.CurrentFuel = 25;
        Type("enter Terrain/Fuel " + Car + "Body");
        Assert.Equal(30f, car.Params.CurrentFuel);
        Assert.True(Sound("fuel").isPlaying);

        // A fixed seed makes the 30 coin pickups give a repeatable clip sequence, which must
        // include coin3.
        Random.InitState(1);
        AudioSource coin = Find("SndManager").GetComponents<AudioSource>().First(s => s.clip.name.StartsWith("coin"));
        Assert.Contains("coin3", Enumerable.Range(0, 30).Select(_ => { car.CollisionItem("Coin", null); return coin.clip.name; }));
    }

    [Fact]
    public void BodyCrashesCostHealthAndSetSmokeThenFireWhichStopPastFullDamage()
    {
        CarLogic car = Ride();
        // A landing at speed 7 costs no health, while the speed-10 crash below does.
        Type("body " + Car + "Body 7 0\nframes 1\nbody " + Car + "Body 0 0\nhit " + Car + "Body Terrain/TerrainPiece");
        Assert.Equal(100f, car.Params.HealthCurr);
        Type(Crash);
        Assert.Equal(60f, car.Params.HealthCurr, 3);
        Assert.True(car.PSHealthSmoke.isPlaying && !car.PSHealthFire.isPlaying);
        Type(Crash);
        Assert.True(car.PSHealthSmoke.isPlaying && car.PSHealthFire.isPlaying);
        Type(Crash);
        Assert.True(car.Params.HealthCurr < 0);
        // Three crashes take 120 from 100, below zero, and both smoke and fire then stop.
        Assert.False(car.PSHealthSmoke.isPlaying || car.PSHealthFire.isPlaying);
    }

    [Fact]
    public void WheelHitsCostHalfAboveTheirThresholdOnceASecond()
    {
        CarLogic car = Ride();
        string landing = "body " + Car + "Body 12 0\nframes 1\nbody " + Car + "Body 0 0\nhit " + Car + "Wheel_Back Terrain/TerrainPiece";
        // Sixty frames pass first; a wheel landing at speed 12 costs 144 * 0.2 = 28.8, and a
        // repeat within the same second costs nothing.
        Type("frames 60\n" + landing);
        Assert.Equal(100f - 144 * 0.2f, car.Params.HealthCurr, 3);
        Type(landing);
        Assert.Equal(100f - 144 * 0.2f, car.Params.HealthCurr, 3);
    }

    [Fact]
    public void TireSmokeFollowsAGroundedSpinningWheelWhichStaysGroundedWhileAContactRemains()
    {
        CarLogic car = Ride();
        Type("body " + Car + "Wheel_Back 0 0 50\nframes 1");
        Assert.True(car.TireSmokeRear.isPlaying);
        // A hit and leave on another terrain piece leave the wheel grounded, since its contact
        // with TerrainPiece remains.
        Type("hit " + Car + "Wheel_Back Terrain/#1\nleave " + Car + "Wheel_Back Terrain/#1\nframes 1");
        Assert.True(Get<WheelBeh>(Car + "Wheel_Back").TouchGround && car.TireSmokeRear.isPlaying);
        // Ending that last contact and slowing the spin to 1 clears grounding and stops the smoke.
        Type("body " + Car + "Wheel_Back 0 0 1\nleave " + Car + "Wheel_Back Terrain/TerrainPiece\nframes 1");
        Assert.False(Get<WheelBeh>(Car + "Wheel_Back").TouchGround || car.TireSmokeRear.isPlaying);
    }

    [Fact]
    public void TheStormLosesOnceAndTheEndTownWinsThePrize()
    {
        CarLogic car = Ride();
        // The storm is entered twice; the lose popup shows, the ride stops, and the coin collected
        // so far is saved as 1 gold.
        Type("enter Terrain/Coin " + Car + "Body\nenter " + Car + "Body ParticleStorm/StormCollider\nframes 1\nenter " + Car + "Body ParticleStorm/StormCollider\nframes 1");
        Assert.True(Shown("CarHud/WinLosePopup/Lose") && !Shown("CarHud/WinLosePopup/Win"));
        Assert.False(car.ride);
        Assert.Equal(1, Save.TotalGold);

        Restart();
        car = Ride();
        Type("enter Terrain/Coin " + Car + "Body\nenter " + Car + "Body TownEnd/CityEnd");
        Assert.True(Shown("CarHud/WinLosePopup/Win") && !car.ride);
        Restart();
        // The first ride's 1 gold plus this ride's coin and 300 prize give 302.
        Assert.Equal(302, Save.TotalGold);
    }

    [Fact]
    public void RunningDryOrStoppingInTheAirLoses()
    {
        CarLogic car = Ride();
        car.Params.CurrentFuel = 0;
        // With an empty tank, 70 frames (just over a second) end the ride in a loss.
        Type("frames 70");
        Assert.True(Shown("CarHud/WinLosePopup/Lose"));

        Restart();
        car = Ride();
        // With fuel and both wheels grounded the ride goes on; once both wheels leave the terrain,
        // one frame is enough to lose.
        Type("frames 70");
        Assert.True(car.ride);
        Type("leave " + Car + "Wheel_Back Terrain/TerrainPiece\nleave " + Car + "Wheel_Front Terrain/TerrainPiece\nframes 1");
        Assert.True(Shown("CarHud/WinLosePopup/Lose"));
    }
}
