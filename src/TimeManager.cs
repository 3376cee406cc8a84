/*
 * When the app is paused, stores the local time as a DateTime ticks string in SaveSingleton and
 * saves it.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {

	void OnApplicationPause(bool pause)
	{
		System.DateTime date = System.DateTime.Now;

		if (pause)
		{
			SaveSingleton.Instance.timeSleep = date.Ticks.ToString();

			SaveSingleton.Instance.save();
		}
		else
		{
			if (SaveSingleton.Instance.timeSleep.Equals(string.Empty))
				return;
		}


	}
	
}
