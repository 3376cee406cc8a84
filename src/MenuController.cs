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
		ShowFrameTasks();
		MonoBehaviourSingleton<AdsManager>.Instance.Show(AdsManager.ADS_TYPE.AT_FORCE);
	}

	public void OnEnable()
	{
	}

	private void Update()
	{
	}

	public void ShowFrameSelectCar()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayClick();
		FrameTasks.SetActive(false);
		FrameSelectCar.SetActive(true);
		FrameShop.SetActive(false);
		FrameOptions.SetActive(false);
		FrameExit.SetActive(false);
	}

	public void ShowFrameTasks()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayClick();
		FrameTasks.SetActive(true);
		FrameSelectCar.SetActive(false);
		FrameShop.SetActive(false);
		FrameOptions.SetActive(false);
		FrameExit.SetActive(false);
	}

	public void ShowFrameShop()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayClick();
		FrameShop.SetActive(true);
		FrameOptions.SetActive(false);
		FrameExit.SetActive(false);
	}

	public void HideFrameShop()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayClick();
		FrameShop.SetActive(false);
	}

	public void ShowFrameOptions()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayClick();
		FrameOptions.SetActive(true);
		FrameShop.SetActive(false);
		FrameExit.SetActive(false);
	}

	public void HideFrameOptions()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayClick();
		FrameOptions.SetActive(false);
	}

	public void ShowFrameExit()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayClick();
		FrameExit.SetActive(true);
	}

	public void HideFrameExit()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayClick();
		FrameExit.SetActive(false);
	}

	public void ExitGame()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayClick();
		Application.Quit();
	}
}
