/*
 * Routes the device back key (Escape) to a static stack of callbacks: each press calls only the
 * most recently added listener, a callback already in the list is not added again, and the list is
 * emptied when a level loads so callbacks from the old scene are dropped.
 */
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
			OnBackButtonClickedListeners[OnBackButtonClickedListeners.Count - 1]();
		}
	}

	public static void AddListener(Action onBackButtonCallback)
	{
		if (OnBackButtonClickedListeners.FindIndex((Action p) => p == onBackButtonCallback) == -1)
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
