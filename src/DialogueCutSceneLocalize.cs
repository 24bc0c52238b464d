/*
 * Holds one cut scene's next scene, speaker name, dialogue lines and top-placement flags.
 */
using UnityEngine;

public class DialogueCutSceneLocalize : MonoBehaviour 
{
	public string nextSceneName;
	public string saidName;
	public bool[] isShowOnTop;
	public string[] dialogAll;
}
