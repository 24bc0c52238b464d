using UnityEngine;

/// <summary>
/// Turns about world up at 1/100 per second, a fifth of the sky sphere.
/// </summary>
public class ScriptWaterRatation : MonoBehaviour {

	private Transform iTransform;

	// Use this for initialization
	void Awake () {
		iTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
		iTransform.RotateAround(Vector3.up,Time.deltaTime/100);
	}
}
