using System;
using System.Collections.Generic;
using UnityEngine;

public class HardwareButtonService : MonoBehaviourSingleton<HardwareButtonService>
{
	private static List<Action> OnBackButtonClickedListeners = new List<Action>();

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && OnBackButtonClickedListeners.Count > 0)
		{
			int index = OnBackButtonClickedListeners.Count - 1;
			OnBackButtonClickedListeners[index]();
		}
	}

	public static void AddListener(Action onBackButtonCallback)
	{
		int num = OnBackButtonClickedListeners.FindIndex((Action p) => p == onBackButtonCallback);
		if (num == -1)
		{
			OnBackButtonClickedListeners.Add(onBackButtonCallback);
		}
	}

	public static void RemoveListener(Action onBackButtonCallback)
	{
		OnBackButtonClickedListeners.Remove(onBackButtonCallback);
	}

	public void OnLevelWasLoaded(int level)
	{
		OnBackButtonClickedListeners.Clear();
	}
}
