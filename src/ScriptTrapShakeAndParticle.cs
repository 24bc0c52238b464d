/*
 * Spawns parTrapDown at the trap once per "idle" loop, when playback is within one 24 fps frame of
 * frameAction. isAction stops it from firing again until playback leaves that window.
 */
using UnityEngine;

public class ScriptTrapShakeAndParticle : MonoBehaviour {

	public GameObject parTrapDown;
	private bool isAction;
	public int frameAction = 2;

	// Use this for initialization
	void Start () {
		isAction = false;
	}

	// Update is called once per frame
	void Update () {
		// The default frameAction of 2 gives a window from 1/24 to 3/24 seconds.
		if (animation ["idle"].time % animation ["idle"].length >= (frameAction - 1f) / 24f
		    && animation ["idle"].time % animation ["idle"].length <= (frameAction + 1f) / 24f) {
			if (!isAction) {
				isAction = true;
				Instantiate (parTrapDown, transform.position, Quaternion.identity);
			}
		} else {
			isAction = false;
		}
	}
}
