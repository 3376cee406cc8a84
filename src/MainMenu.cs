using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public void PlayGame()
	{
		base.gameObject.SetActive(false);
	}
}
