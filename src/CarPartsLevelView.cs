/*
 * Shows only the ItemList entry whose index equals the saved part level for bodyId, hiding all
 * others.
 */
using UnityEngine;

public class CarPartsLevelView : MonoBehaviour {

	public GameObject[] ItemList;
	public int bodyId;

	public void UpdateCarPartsLevel () 
	{
		for( int i = 0; i < ItemList.Length; i++)
		{
			ItemList[i].SetActive(false);
		}
		
		int levelCarPart = PersistenceData.Instance.SaveData.GetCurrentCarPartLevel(bodyId);
		
		ItemList[levelCarPart].SetActive(true);
	}
}
