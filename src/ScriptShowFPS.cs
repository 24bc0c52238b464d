/*
 * Counts the frames in each window of just over a second and draws the last count as a label at
 * (5,150).
 */
using UnityEngine;

public class ScriptShowFPS : MonoBehaviour 
{
	float timeA = 0;
	int fps = 0;
	int lastFPS = 0;

	public GUIStyle textStyle = null;
	
	void Start () 
	{
		timeA = Time.timeSinceLevelLoad;
	}
	
	void Update () 
	{
		if (Time.timeSinceLevelLoad - timeA <= 1)
		{
			fps += 1;
		}
		else
		{
			// The added one counts the frame that closes the window.
			lastFPS = fps + 1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}
	}
	
	void OnGUI ()
	{
		GUI.Label (new Rect (5,150,50,50),string.Empty + lastFPS,textStyle);
	}
}
