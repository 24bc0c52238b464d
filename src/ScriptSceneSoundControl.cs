/*
 * Keeps a scene's background music and ambient sound balanced against a separate fight track,
 * easing volumes each frame from GlobalVar.soundVolume and GlobalVar.fightMode. Start finds the
 * three sources by object name and either mutes all of them or starts the two background ones;
 * changeSceneMusicDown sets the flag that makes Update fade the background to silence.
 */
using UnityEngine;

public class ScriptSceneSoundControl : MonoBehaviour {
	
	AudioSource musicBGM ;
	AudioSource soundBGM ;
	AudioSource musicFightMode ;

	public AudioClip sf_victory;

	bool isChangeScene = false;

	float musicValumeMax = 0.75f;
	
	// Use this for initialization
	void Start () {
		musicBGM = GameObject.Find ("XMusicBGM").audio;
		soundBGM = GameObject.Find ("XSoundBGM").audio;
		musicFightMode = GameObject.Find ("XMusicFightMode").audio;

		// With zero volume nothing is started, and Update skips all work, so the scene stays
		// silent.
		if (GlobalVar.soundVolume == 0.0f) {
			musicBGM.volume = 0.0f;
			soundBGM.volume = 0.0f;
			musicFightMode.volume = 0.0f;
		} else {
			musicBGM.Play();
			soundBGM.Play();
			musicBGM.volume = musicValumeMax;
			soundBGM.volume = musicValumeMax;
		}

		isChangeScene = false;
	}
	
	// Update is called once per frame
	 void Update () {
		if (GlobalVar.soundVolume != 0.0f) {
			if (isChangeScene) {
				// A step of deltaTime/2 is 0.5 volume per second, so fading from 0.75 to silence
				// takes 1.5 seconds; the return skips the fight-track branches.
				musicBGM.volume = Mathf.MoveTowards (musicBGM.volume, 0.0f, (Time.deltaTime / 2.0f));
				soundBGM.volume = Mathf.MoveTowards (soundBGM.volume, 0.0f, (Time.deltaTime / 2.0f));
				return;
			} else if (GlobalVar.fightMode) {
				// Background is ducked to 0.025 rather than stopped, so it can rise back when the
				// fight ends.
				musicBGM.volume = Mathf.MoveTowards (musicBGM.volume, 0.025f, (Time.deltaTime / 2.0f));
				soundBGM.volume = Mathf.MoveTowards (soundBGM.volume, 0.025f, (Time.deltaTime / 2.0f));
				
				if (musicFightMode.isPlaying == false){
					musicFightMode.Play();
					musicFightMode.volume = musicValumeMax;
				}
				
			} else {
				
				musicBGM.volume = Mathf.MoveTowards (musicBGM.volume, musicValumeMax, (Time.deltaTime / 2.0f));
				soundBGM.volume = Mathf.MoveTowards (soundBGM.volume, musicValumeMax, (Time.deltaTime / 2.0f));
				
				if (musicFightMode.isPlaying == true){
					
					musicFightMode.volume = Mathf.MoveTowards (musicFightMode.volume, 0.05f, (Time.deltaTime / 2.0f));
					
					// The 0.05 target lies below this 0.1 threshold, so the track stops once it
					// falls under 0.1, about 1.3 seconds after starting from 0.75.
					if (musicFightMode.volume <= 0.1f){
						musicFightMode.Stop();
					}
					
					
				}
				
				
			}
		}
	}
	
	void changeSoundVictory(){
		musicFightMode.Stop ();
		// If fightMode is false while this clip plays, Update's else branch fades and stops it
		// like the fight music.
		musicFightMode.volume = GlobalVar.soundVolume;
		musicFightMode.clip = sf_victory;
		musicFightMode.Play ();
	}

	void changeSceneMusicDown(){
		isChangeScene = true;
	}
}
