/*
 * Each time it is enabled it rebuilds its list: old children are destroyed, three missions are
 * made from the prefab for carId, and the UIGrid lays them out again.
 */
using UnityEngine;

public class MisionGenerator : MonoBehaviour
{
	public GameObject MisionPrefab;

	public int carId;

	private void OnEnable()
	{
		NGUITools.DestroyChildren(transform);
		for (int i = 0; i < 3; i++)
		{
			GenerateMision();
		}
		GetComponent<UIGrid>().Reposition();
	}

	public void GenerateMision()
	{
		// The template is switched off first so the copy is created inactive; the copy is
		// activated before GenerateMission receives the car id, and the template stays inactive.
		MisionPrefab.SetActive(false);
		GameObject mission = NGUITools.AddChild(gameObject, MisionPrefab);
		mission.SetActive(true);
		mission.GetComponent<FrameItemLogic>().GenerateMission(carId);
	}
}
