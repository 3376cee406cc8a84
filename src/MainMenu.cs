/*
 * Play button handler that hides the menu's own GameObject.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public void PlayGame()
	{
		gameObject.SetActive(false);
	}
}
