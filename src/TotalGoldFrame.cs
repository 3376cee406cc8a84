/*
 * Polls TotalGold in PersistenceData every frame and rewrites the label only when it changes. The
 * starting -1 forces the first check to write.
 */
using UnityEngine;

public class TotalGoldFrame : MonoBehaviour 
{
    public UILabel GoldText;

    private int value = -1;

    void Start()
    {
        UpdateGold();
    }

    public void UpdateGold()
    {
        if (value != PersistenceData.Instance.SaveData.TotalGold)
        {
            value = PersistenceData.Instance.SaveData.TotalGold;
            GoldText.text = value.ToString();
        }
    }

    void Update()
    {
        UpdateGold();
    }
}
