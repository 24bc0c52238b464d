/*
 * Makes a prop that breaks after 10 hits. Each BoundPlayerAtkOut trigger costs 1 hp, shakes the
 * prop for 0.3 seconds, shakes the camera, spawns parAtk and plays sf_hit. At zero hp it turns off
 * its collider, plays "idle" as the break, is destroyed after twice that clip's length and plays
 * sf_broken. Update does the shake around the rest position and slows "idle" from double speed to
 * half speed after frameDown.
 */
using UnityEngine;

public class ScriptPropBrake : MonoBehaviour {
	private Vector3 tmpPos;
	private float count;
	private Transform iTransform;
	private int hp = 10;
	public float frameDown;
	
	// Use this for initialization
	void Start () {
		iTransform = transform;
		tmpPos = transform.position;
		animation["idle"].speed = 2;
	}
	
	// Update is called once per frame
	void Update () {
		if(count > 0.0f)
		{
			count -= Time.deltaTime;
			// The random offset's radius is the time left, so the shake shrinks from 0.3 units to
			// nothing.
			iTransform.position = tmpPos + Random.insideUnitSphere * count;
		}

		// frameDown counts 24 fps frames, so 12 switches to half speed at 0.5 seconds of clip
		// time.
		if (animation.IsPlaying ("idle") && animation ["idle"].time > frameDown / 24) 
		{
			animation["idle"].speed = 0.5f;
		}
	}

	public GameObject parAtk;
	public AudioClip sf_hit;
	public AudioClip sf_broken;

	private void ReciveDamageFromPlayer(){
		hp--;
		count = 0.3f;
		GlobalVar.cam.SendMessage("messageChakeMin", 0.2f);
		Instantiate (parAtk, transform.position, Quaternion.identity);
		// Hit sounds play at the world origin at the global volume, not at the prop.
		AudioSource.PlayClipAtPoint (sf_hit, Vector3.zero, GlobalVar.soundVolume);
	}

	void OnTriggerEnter(Collider hit){
		if (hit.tag == "BoundPlayerAtkOut") 
		{
			hp--;
			count = 0.3f;
			GlobalVar.cam.SendMessage("messageChakeMin", 0.2f);
			if(hp <= 0)
			{
				collider.enabled = false;
				animation.Play("idle");
				Destroy(gameObject, animation["idle"].length * 2);
				AudioSource.PlayClipAtPoint (sf_broken, Vector3.zero, GlobalVar.soundVolume);
			}
			// Hit particles appear where the attacking collider is, not at the prop's centre.
			Instantiate (parAtk, hit.transform.position, Quaternion.identity);
			AudioSource.PlayClipAtPoint (sf_hit, Vector3.zero, GlobalVar.soundVolume);
		}
	}
	
	void messageGetDamage()
	{
	}

	void messageGetDamageKnock()
	{
		// hp is not lowered here, so this breaks the prop only if it is already at zero or below.
		if(hp <= 0)
		{
			collider.enabled = false;
			animation.Play("idle");
			Destroy(gameObject, animation["idle"].length * 2);
			AudioSource.PlayClipAtPoint (sf_broken, Vector3.zero, GlobalVar.soundVolume);
		}
		Instantiate (parAtk, transform.position, Quaternion.identity);
		AudioSource.PlayClipAtPoint (sf_hit, Vector3.zero, GlobalVar.soundVolume);
	}
}
