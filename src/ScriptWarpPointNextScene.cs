using UnityEngine;
using System.Collections;

public class ScriptWarpPointNextScene : MonoBehaviour {

	public string nameNextScene;

	void OnTriggerEnter (Collider hit) {
		if (hit.tag == "Player") {
			GlobalVar.init.SendMessage("messageToWarp");
			// What the mission won is kept for the next scene, whose GUI loads the save.
			GlobalVar.saveGame ();
			// With no scene name only messageToWarp is sent; nothing loads.
			if (nameNextScene != null && nameNextScene != string.Empty) {
				StartCoroutine (startNextScene ());
			}
			// Finishing MissionTutorial unlocks mission 1 and finishing MissionN_4 unlocks map N+1
			// (4 is the arena); a higher stored value is kept.
			if (Application.loadedLevelName == "MissionTutorial" && PlayerPrefs.GetInt ("missionUnlock") < 1) 
			{
				PlayerPrefs.SetInt("missionUnlock", 1);
			}
			ScriptInit init = GlobalVar.init.GetComponent<ScriptInit> ();
			if (init.subMissionNumber == 4 && PlayerPrefs.GetInt ("missionUnlock") < init.missionNumber + 1) 
			{
				PlayerPrefs.SetInt("missionUnlock", init.missionNumber + 1);
			}
		}
	}

	IEnumerator startNextScene () {
		if (GameObject.Find ("XSoundSceneControl") != null) 
		{
			GameObject.Find ("XSoundSceneControl").SendMessage ("changeSceneMusicDown");
		}
		GlobalVar.isCanControl = false;
		GameObject.Find ("GUI_Main").SendMessage ("messageFadeOut");
		// The second lets the fade finish; control returns just before loading so the next scene
		// starts controllable.
		yield return new WaitForSeconds (1);
		UnityAnalyticsIntegration.EventSendOne("timePlayFinishMission  "+Application.loadedLevelName,"Time",PlaytomicManager.getTimer());
		GlobalVar.isCanControl = true;
		Application.LoadLevel (nameNextScene);
	}

	void Start () 
	{
		// Restarts the timer per scene so the finish event measures this scene only.
		PlaytomicManager.resetTimer ();
		UnityAnalyticsIntegration.EventSendOne ("ResetTimer  "+Application.loadedLevelName, "Time", PlaytomicManager.getTimer ());
	}
}
