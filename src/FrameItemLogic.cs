/*
 * Fills one mission slot in the menu and starts that mission. GenerateMission stores the car id,
 * asks PersistenceData for a new mission, and shows its text, prize and sprite.
 */
using UnityEngine;

public class FrameItemLogic : MonoBehaviour {

    public int CarId;
    [SerializeField]
    public Mission mission;

    public GameObject completedMark;
    public GameObject goButton;

    public UILabel MissionText;
    public UI2DSprite MissionSprite;
    public UILabel goldPriceText;

    void Start()
    {
        
    }

    public void GenerateMission(int carId)
    {
        CarId = carId;
        mission = PersistenceData.Instance.Missions.GenerateMission(carId);
        MissionText.text = mission.Text;
        goldPriceText.text = mission.Prize.ToString();
        MissionSprite.sprite2D = mission.ResourceSprite;
    }

    public void SetIsCompleted(bool value)
    {
        completedMark.SetActive(value);
        goButton.SetActive(!value);
    }

    public void GoButtonClick()
    {
        // Uses the mission and car stored by GenerateMission, which must run first.
        MenuController.Instance.SelectCarLogic.SetCurrentMissionAndCar(mission, CarId);
        MenuController.Instance.ShowFrameSelectCar();
    }
}
