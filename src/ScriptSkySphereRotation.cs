using UnityEngine;

public class ScriptSkySphereRotation : MonoBehaviour {

	private Transform iTransform;

	// Use this for initialization
	void Awake () {
		iTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Turns about world up at 1/20 per second, five times the water.
		iTransform.RotateAround(Vector3.up,Time.deltaTime/20);
	}
}
