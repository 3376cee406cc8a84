/*
 * Shows frames per second in the UILabel on the same object, measured over real-time windows of at
 * least half a second.
 */
using UnityEngine;
using System;

public class FpsCounter : MonoBehaviour {
	
	float updateInterval = 0.5f;
	double lastInterval;
	int frames;
	float fps;

	UILabel TxtFps;
	
	void Start() {
		TxtFps = this.transform.GetComponent<UILabel>();
		
		frames = 0;
		lastInterval = Time.realtimeSinceStartup; 

		Vector3 pos = Camera.main.ScreenToWorldPoint( new Vector3(0,Screen.height,0));
		Vector3 posTxtFps = this.transform.position;
		posTxtFps.x = pos.x;
	}
	void Update() {
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if (timeNow > lastInterval + updateInterval) {
			// Rate is frames over elapsed real time, e.g. 31 frames in 0.52 s gives about 60.
			fps = (float)(frames/(timeNow - lastInterval));
			frames = 0;
			lastInterval = timeNow;
			
			TxtFps.text = fps.ToString("0");
		}
	}
}
