/*
 * Shows a popup while the Player stays in this trigger and hides it once they leave. Start saves
 * the popup's real scale and position, then shrinks it to almost nothing and moves it 5 units
 * left. While shown, it snaps back to the saved position and pulses its scale. While hidden, it
 * shrinks and drifts toward 5 units forward of that position.
 */
using UnityEngine;

public class ScriptCheckShowPopup : MonoBehaviour {

	public Transform popup;
	private bool isShow;
	private Vector3 tmpPos;
	private Vector3 tmpScale;

	// Use this for initialization
	void Start () {
		tmpScale = popup.localScale;
		popup.localScale = Vector3.one * 0.001f;
		tmpPos = popup.position;
		popup.position = tmpPos + Vector3.left * 5;
	}
	
	// Update is called once per frame
	void Update () {
		if (isShow) {
			popup.localScale = Vector3.Slerp (popup.localScale, tmpScale, Time.deltaTime * 5);
			popup.position = tmpPos;
			// The popup grows toward normal size in the first quarter second of each half second,
			// and toward 1.3 times normal in the second.
			if (Time.time % 0.5f < 0.25f) {
				popup.localScale = Vector3.Lerp (popup.localScale, tmpScale, Time.deltaTime * 2);
			} else {
				popup.localScale = Vector3.Lerp (popup.localScale, tmpScale * 1.3f, Time.deltaTime * 2);
			}
		} else {
			popup.localScale = Vector3.Slerp (popup.localScale, Vector3.one * 0.001f, Time.deltaTime * 10);
			popup.position = Vector3.Lerp(popup.position, tmpPos + Vector3.forward * 5, Time.deltaTime * 5);
		}
	}

	void OnTriggerStay (Collider hit) {
		// Trigger-stay calls keep setting the flag for as long as the Player is inside.
		if (hit.tag == "Player") 
		{
			isShow = true;
		}
	}

	void OnTriggerExit (Collider hit) {
		if (hit.tag == "Player") 
		{
			isShow = false;
		}
	}
}
