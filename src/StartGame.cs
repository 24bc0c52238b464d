/*
 * Keeps the device screen from dimming or sleeping while the game runs.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {

	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Update () {
	
	}
}
