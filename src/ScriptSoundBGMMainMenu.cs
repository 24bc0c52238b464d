/*
 * Plays the main menu music at GlobalVar.soundVolume on start, then eases it each frame, at one
 * volume unit per second, toward half that volume, or toward silence once fadeOutSound sets the
 * fade flag.
 */
using UnityEngine;

public class ScriptSoundBGMMainMenu : MonoBehaviour {

	bool isFade;
	
	// Use this for initialization
	void Start () {
		transform.audio.volume = GlobalVar.soundVolume;
		isFade = false;
		transform.audio.Play ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!isFade) {
			transform.audio.volume = Mathf.MoveTowards (transform.audio.volume, GlobalVar.soundVolume/2.0f, Time.deltaTime);
		} else {
			transform.audio.volume = Mathf.MoveTowards (transform.audio.volume, 0.0f, Time.deltaTime);
		}
	}

	void fadeOutSound(){
		isFade = true;
	}
}
