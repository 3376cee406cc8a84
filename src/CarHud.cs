/*
 * Turns the four paddle flags into the car's dir value on every physics step and keeps the fuel
 * bar, progress bar and money label in step with CarLogic. Init must bind the car's CarMovement
 * and CarLogic before FixedUpdate runs, because both are read without null checks.
 */
using UnityEngine;

public class CarHud : MonoBehaviour {

    public CarMovement Car;

    public CarLogic CarLogic;

    /// <summary>
    /// Paddle sets these to 1 while a button is held and to 0 when it is released. The plain pair
    /// and the pair ending in 2 belong to different Paddle instances.
    /// </summary>
    public int PaddleBreak;
    public int PaddleSpeed;

    public int PaddleBreak2;
    public int PaddleSpeed2;

    public UI2DSprite SprFualBar;
    public UI2DSprite ProgressFill;
    public UILabel TxtMoney;

    private int collMoney;

    public WinLosePopup WinLosePopup;

    public void Init(GameObject car)
    {
        Car = car.GetComponent<CarMovement>();
        CarLogic = car.GetComponent<CarLogic>();

        StartRide();
    }

    void FixedUpdate()
    {
        if (PaddleSpeed == 1)
        {
            // The clamp range starts at 0, so pressing speed while dir is negative snaps dir
            // straight to 0. For example, -0.5 + 0.1 = -0.4 is clamped to 0.
            Car.dir = Mathf.Clamp(Car.dir + 0.1f, 0, 1);
            Car.AddAirSpeed();
        }
        if (PaddleBreak == 1)
        {
            Car.dir = Mathf.Clamp(Car.dir - 0.1f, -1, 0);
            Car.AddAirBreak();
        }

        float dirDecrease = 0.1f;

        // With no paddle held, this block and the one below each ease dir back toward 0 by 0.1
        // without overshooting.
        if (PaddleSpeed == 0 && PaddleBreak == 0 && PaddleSpeed2 == 0 && PaddleBreak2 == 0)
        {
            if (Car.dir > 0)
            {
                Car.dir = Mathf.Clamp(Car.dir - dirDecrease, 0, 1);
            }
            else if (Car.dir < 0)
            {
                Car.dir = Mathf.Clamp(Car.dir + dirDecrease, -1, 0);
            }
        }

        if (PaddleSpeed2 == 1)
        {
            Car.dir = Mathf.Clamp(Car.dir + 0.1f, 0, 1);
            Car.AddAirSpeed();
        }
        if (PaddleBreak2 == 1)
        {
            Car.dir = Mathf.Clamp(Car.dir - 0.1f, -1, 0);
            Car.AddAirBreak();
        }

        // Together with the block above, releasing every paddle moves dir toward 0 by up to 0.2
        // per physics step.
        if (PaddleSpeed == 0 && PaddleBreak == 0 && PaddleSpeed2 == 0 && PaddleBreak2 == 0)
        {
            if (Car.dir > 0)
            {
                Car.dir = Mathf.Clamp(Car.dir - dirDecrease, 0, 1);
            }
            else if (Car.dir < 0)
            {
                Car.dir = Mathf.Clamp(Car.dir + dirDecrease, -1, 0);
            }
        }

        refreshCarHud();
    }

    public void StartRide()
    {
        refreshCarHud();
    }

    public void refreshCarHud()
    {
        // The label text is rewritten only when the coin count has changed since the last refresh.
        if (collMoney != CarLogic.CollectMoney)
        {
            collMoney = CarLogic.CollectMoney;
            TxtMoney.text = CarLogic.CollectMoney.ToString();
        }

        // Fill fraction of the fuel bar. For example, 30 of 60 fuel gives 0.5.
        SprFualBar.fillAmount = CarLogic.Params.CurrentFuel / CarLogic.Params.MaxFuel;
        // Progress measured against the flat terrain length plus 100. With FlatDistX 900 and 500
        // units travelled, the fill is 0.5.
        ProgressFill.fillAmount = CarLogic.TotalDistance / (GameController.Instance.Terrain.TerrainManager.FlatDistX + 100);
    }

    public void OnQuitClick()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("NewMenu");
    }
}
