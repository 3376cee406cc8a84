using UnityEngine;

public class MisionGenerator : MonoBehaviour
{
	public GameObject MisionPrefab;

	public int carId;

	private void OnEnable()
	{
		NGUITools.DestroyChildren(base.gameObject.transform);
		for (int i = 0; i < 3; i++)
		{
			GenerateMision();
		}
		base.GetComponent<UIGrid>().Reposition();
	}

	public void GenerateMision()
	{
		MisionPrefab.SetActive(false);
		GameObject gameObject = NGUITools.AddChild(base.gameObject, MisionPrefab);
		gameObject.SetActive(true);
		FrameItemLogic component = gameObject.GetComponent<FrameItemLogic>();
		component.GenerateMission(carId);
	}
}
