/*
 * In Awake, collects every CarPartsLevelView below this object, inactive ones included, and
 * refreshes each one on request.
 */
using UnityEngine;

public class SetCarView : MonoBehaviour {
    private CarPartsLevelView[] carPartsLevelView;

	void Awake ()
    {
        carPartsLevelView = GetComponentsInChildren<CarPartsLevelView>(true);
	}

    public void UpdateCarPartsLevel()
    {
        for (int i = 0; i < carPartsLevelView.Length; i++)
        {
            carPartsLevelView[i].UpdateCarPartsLevel();
        }
    }
	

	
}
