/*
 * Menu logic for choosing a car and a mission. SetCurrentMissionAndCar writes the car id and
 * mission into PersistenceData, saves, and shows only the SetCarView in carview whose index equals
 * the car id. While the object is enabled, the hardware back button returns to the tasks frame.
 * ShowAd keeps one subscription to the rewarded-ad callback, which pays gold scaled by the current
 * car.
 */
using UnityEngine;

public class SelecCarLogic : MonoBehaviour
{

    /// <summary>
    /// Indexed by car id: both SetCurrentMissionAndCar and UpdateCarPartsLevel use the car id as
    /// the index, so every id in use needs an entry here.
    /// </summary>
    public SetCarView[] carview;

	void OnEnable () {
        HardwareButtonService.AddListener(BackToTasksClick);
	}
	
	void OnDisable () {
        HardwareButtonService.RemoveListener(BackToTasksClick);	
	}
	

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayLevelClick()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Gameplay");
    }

    public void SetCurrentMissionAndCar(Mission mission,int carId)
    {
        PersistenceData.Instance.SaveData.CurrentCar = carId;
        PersistenceData.Instance.SetCurrentMission(mission);
        PersistenceData.Instance.Save();
        // Every view is hidden first so that only the chosen car stays visible.
        for (int i = 0; i < carview.Length;i++ )
        {
            carview[i].gameObject.SetActive(false);
        }
        carview[carId].gameObject.SetActive(true);
        carview[carId].UpdateCarPartsLevel();
    }


    public void UpdateCarPartsLevel()
    {
        carview[PersistenceData.Instance.SaveData.CurrentCar].gameObject.SetActive(true);
        carview[PersistenceData.Instance.SaveData.CurrentCar].UpdateCarPartsLevel();
    }

    public void BackToTasksClick()
    {
        MenuController.Instance.ShowFrameTasks();
    }

    public void ShopClick()
    {
        MenuController.Instance.ShowFrameShop();
    }

    public void ShowAd()
    {
        // Removing before adding keeps exactly one subscription, even when ShowAd is pressed
        // several times.
        AdsManager.Instance.OnAdWatchedReward -= OnAdWatchedReward;
        AdsManager.Instance.OnAdWatchedReward += OnAdWatchedReward;
        AdsManager.Instance.Show(AdsManager.ADS_TYPE.AT_REWARD);
    }

    public void OnAdWatchedReward()
    {
        // The handler unsubscribes itself, so each ShowAd pays at most one reward.
        AdsManager.Instance.OnAdWatchedReward -= OnAdWatchedReward;
        // The reward is 2000 times (car index + 1): car 0 earns 2000 and car 3 earns 8000.
        PersistenceData.Instance.SaveData.TotalGold += 2000 * (PersistenceData.Instance.SaveData.CurrentCar + 1);
    }
}
