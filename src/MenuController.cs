/*
 * Switches the menu's frames. Tasks and car selection are main pages that exclude each other and
 * close every overlay; shop, options and exit are overlays on top of them. Each switch plays a
 * click sound.
 */
using UnityEngine;


public class MenuController : MonoBehaviourSingleton<MenuController>
{
	[HideInInspector]
	public SelecCarLogic SelectCarLogic;

	public GameObject FrameTasks;

	public GameObject FrameSelectCar;

	public GameObject FrameShop;

	public GameObject FrameOptions;

	public GameObject FrameExit;

	private void Start()
	{
		SelectCarLogic = FrameSelectCar.GetComponent<SelecCarLogic>();
		// Opening the tasks page here also plays the click sound at startup; a forced ad is
		// requested afterwards.
		ShowFrameTasks();
		AdsManager.Instance.Show(AdsManager.ADS_TYPE.AT_FORCE);
	}

	public void OnEnable()
	{
	}

	private void Update()
	{
	}

	public void ShowFrameSelectCar()
	{
		SndManager.Instance.PlayClick();
		FrameTasks.SetActive(false);
		FrameSelectCar.SetActive(true);
		FrameShop.SetActive(false);
		FrameOptions.SetActive(false);
		FrameExit.SetActive(false);
	}

	public void ShowFrameTasks()
	{
		SndManager.Instance.PlayClick();
		FrameTasks.SetActive(true);
		FrameSelectCar.SetActive(false);
		FrameShop.SetActive(false);
		FrameOptions.SetActive(false);
		FrameExit.SetActive(false);
	}

	/// <summary>
	/// Shop and options close each other and the exit prompt; the exit prompt opens without closing
	/// either of them.
	/// </summary>
	public void ShowFrameShop()
	{
		SndManager.Instance.PlayClick();
		FrameShop.SetActive(true);
		FrameOptions.SetActive(false);
		FrameExit.SetActive(false);
	}

	public void HideFrameShop()
	{
		SndManager.Instance.PlayClick();
		FrameShop.SetActive(false);
	}

	public void ShowFrameOptions()
	{
		SndManager.Instance.PlayClick();
		FrameOptions.SetActive(true);
		FrameShop.SetActive(false);
		FrameExit.SetActive(false);
	}

	public void HideFrameOptions()
	{
		SndManager.Instance.PlayClick();
		FrameOptions.SetActive(false);
	}

	public void ShowFrameExit()
	{
		SndManager.Instance.PlayClick();
		FrameExit.SetActive(true);
	}

	public void HideFrameExit()
	{
		SndManager.Instance.PlayClick();
		FrameExit.SetActive(false);
	}

	public void ExitGame()
	{
		SndManager.Instance.PlayClick();
		Application.Quit();
	}
}
