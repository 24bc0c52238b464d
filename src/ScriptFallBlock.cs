/*
 * Makes a block that shakes after the Player touches it and then falls. It jitters sideways for
 * timeFall seconds, then becomes non-kinematic so physics drops it, and it is destroyed 3 seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class ScriptFallBlock : MonoBehaviour {

	private bool isHit;
	private bool isFall;
	public float timeFall = 1;
	public GameObject ParDown;

	private Transform iTransform;
	private Rigidbody iRigidbody;

	// Use this for initialization
	void Awake () {
		iTransform = gameObject.transform;
		iRigidbody = gameObject.rigidbody;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isHit && !isFall) {
			// Each frame adds a new random offset of up to 0.05, so the shake wanders instead of
			// returning to a centre.
			iTransform.position = new Vector3 (iTransform.position.x + Random.Range (-0.05f, 0.05f), iTransform.position.y, iTransform.position.z);
		}
	}

	void OnCollisionEnter(Collision hit) 
	{
		if (hit.collider.tag == "Player") 
		{
			// isHit is set in the coroutine's first step, before it yields, so later touches don't
			// start a second countdown.
			if(!isHit)
				StartCoroutine (waitFall ());
		}
		if (hit.collider.tag == "Terrain") 
		{
			// When it lands on terrain that is not another falling block, it is removed at once
			// and ParDown is spawned at the spot.
			if(hit.collider.GetComponent<ScriptFallBlock> () == null)
			{
				Destroy(this.gameObject);
				Instantiate (ParDown, transform.position, Quaternion.identity);
			}
		}
	}

	IEnumerator waitFall()
	{
		isHit = true;
		yield return new WaitForSeconds (timeFall);
		iRigidbody.isKinematic = false;
		isFall = true;
		Destroy (gameObject, 3);
	}



}
