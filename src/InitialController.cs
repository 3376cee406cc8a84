/*
 * Startup controller: at Awake it limits autorotation to the two landscape orientations, raises
 * background loading priority and sets a 60 fps target; the start button loads the NewMenu scene.
 */
using UnityEngine;

public class InitialController : MonoBehaviour
{
	private void Awake()
	{
		SetUp();
	}

	private void SetUp()
	{
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Application.backgroundLoadingPriority = ThreadPriority.High;
		Application.targetFrameRate = 60;
	}

	public void OnStartClicked()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("NewMenu");
	}
}
