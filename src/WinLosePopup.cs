/*
 * Shows the win or lose panel and settles gold once: the first showing call clears CarLogic.ride,
 * adds CollectMoney and, on a win, the active mission's Prize to TotalGold, then saves.
 */
using UnityEngine;

public class WinLosePopup : MonoBehaviour
{
    public enum State
    {
        Win,
        Lose
    }

    public GameObject Win;
    public GameObject Lose;

    private bool shown;

    public void Show(bool show, State state)
    {
        // Hiding leaves shown set, so any later showing call on this instance returns at once.
        if (!show)
        {
            gameObject.SetActive(false);
            return;
        }

        // The lose check calls this every frame; only the first call ends the ride.
        if (shown)
        {
            return;
        }
        shown = true;

        Win.SetActive(state == State.Win);
        Lose.SetActive(state == State.Lose);
        gameObject.SetActive(true);

        CarLogic carLogic = GameController.Instance.CarLogic;
        carLogic.ride = false;

        SaveData saveData = PersistenceData.Instance.SaveData;
        saveData.TotalGold += carLogic.CollectMoney;
        if (state == State.Win)
        {
            saveData.TotalGold += PersistenceData.Instance.GetActiveMission().Prize;
        }
        PersistenceData.Instance.Save();
    }
}
