/*
 * Gold shop panel. OnEnable shows the saved money. Each of the three buttons adds a fixed 2500,
 * 10000 or 50000 to SaveSingleton money, saves it and updates the label. Close hides the panel and
 * reopens the map menu.
 */
using UnityEngine;

public class ShopMoney : MonoBehaviour {

	[HideInInspector]
	public bool IsOpen = false;

	public UIMap UIMapMenu;

	public UILabel TxtGold;

	void OnEnable()
	{
		TxtGold.text = SaveSingleton.Instance.money.ToString();
	}


	public void Open()
	{
		IsOpen = true;
		gameObject.SetActive(true);
	}

	public void Close()
	{
		IsOpen = false;
		gameObject.SetActive(false);
		UIMapMenu.Open();
	}

	public void ClickBasic()
	{
		SaveSingleton.Instance.money += 2500;
		SaveSingleton.Instance.save();
		TxtGold.text = SaveSingleton.Instance.money.ToString();
	}

	public void ClickPremium()
	{
		SaveSingleton.Instance.money += 10000;
		SaveSingleton.Instance.save();
		TxtGold.text = SaveSingleton.Instance.money.ToString();
	}

	public void ClickExtra()
	{
		SaveSingleton.Instance.money += 50000;
		SaveSingleton.Instance.save();
		TxtGold.text = SaveSingleton.Instance.money.ToString();
	}

}
