/*
 * Tavern panel that turns gold into scratch count in SaveSingleton. OnEnable shows both values.
 * ClickBuy charges 1000 gold per scratch, and only when that much is held. The Click1, Click2 and
 * Click7 handlers add 1, 2 or 7 without charge. Each handler saves and updates its labels.
 */
using UnityEngine;

public class Taverna : MonoBehaviour 
{
	[HideInInspector]
	public bool IsOpen = false;

	public UILabel TxtGold;
	public UILabel TxtScratch;
	public GameObject MenuScratch;

	public void Open()
	{
		IsOpen = true;
		gameObject.SetActive(true);
	}
	
	public void Close()
	{
		IsOpen = false;
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		TxtGold.text = SaveSingleton.Instance.money.ToString();
		TxtScratch.text = SaveSingleton.Instance.scratch.ToString();
	}

	public void ClickBuy()
	{
		// Money below 1000 is refused, so this purchase never drives money negative.
		if (SaveSingleton.Instance.money < 1000)
			return;
		SaveSingleton.Instance.money -= 1000;
		SaveSingleton.Instance.scratch ++;
		SaveSingleton.Instance.save();
		TxtGold.text = SaveSingleton.Instance.money.ToString();
		TxtScratch.text = SaveSingleton.Instance.scratch.ToString();
	}

	public void ClickBackScratch()
	{
		MenuScratch.SetActive(false);
	}

	public void Click1Scratch()
	{
		SaveSingleton.Instance.scratch ++;
		SaveSingleton.Instance.save();
		TxtScratch.text = SaveSingleton.Instance.scratch.ToString();
	}

	public void Click2Scratch()
	{
		SaveSingleton.Instance.scratch += 2;
		SaveSingleton.Instance.save();
		TxtScratch.text = SaveSingleton.Instance.scratch.ToString();
	}

	public void Click7Scratch()
	{
		SaveSingleton.Instance.scratch += 7;
		SaveSingleton.Instance.save();
		TxtScratch.text = SaveSingleton.Instance.scratch.ToString();
	}
}
