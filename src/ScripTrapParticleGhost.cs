/*
 * Spawns ParDown one unit below each pointPar transform once per loop of the "idle" animation,
 * when playback is within one 24 fps frame of frameAction. isAction stays set while playback is
 * inside that window, so it fires only once per pass.
 */
using UnityEngine;

public class ScripTrapParticleGhost : MonoBehaviour {

	public int frameAction;
	public Transform[] pointPar;
	public GameObject ParDown;
	private bool isAction;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// With frameAction 10, the window runs from 9/24 to 11/24 seconds into each loop.
		if (animation ["idle"].time % animation ["idle"].length >= (frameAction - 1f) / 24f
		    && animation ["idle"].time % animation ["idle"].length <= (frameAction + 1f) / 24f) {
			if (!isAction) {
				isAction = true;
				foreach (Transform tmp in pointPar) {
					Instantiate (ParDown, tmp.position - Vector3.up, Quaternion.identity);
				}
			}
		} else {
			isAction = false;
		}
	}
}
