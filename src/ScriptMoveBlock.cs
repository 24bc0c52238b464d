/*
 * Moves a block back and forth between its start position and pointEnd, waiting delay seconds at
 * each end, and carries the Player while they are in its trigger. Update counts the wait and flips
 * the destination. FixedUpdate eases toward that destination until it is within 0.1 units. A
 * horizontal block shifts the Player by its own movement since the last frame. A vertical block
 * holds the Player's height at the offset recorded on entry.
 */
using UnityEngine;

public class ScriptMoveBlock : MonoBehaviour {

	public bool horizontal;
	public float speed;
	public float delay;
	private Vector3 pointStart;
	public Vector3 pointEnd;
	private Vector3 destination;
	private Transform player;
	private Vector3 tmpPlayer;
	private Vector3 vel = Vector3.zero;
	private bool isPlayerOn;
	private Vector3 tmpOwn;
	/// <summary>
	/// Starting as true makes the block wait delay seconds before its first move.
	/// </summary>
	private bool isEnd = true;
	private Transform iTransform;

	private float counterStop = 0;

	// Use this for initialization
	void Awake () {
		iTransform = gameObject.transform;
	}

	void Start () {
		pointStart = iTransform.position;
		destination = pointEnd;
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		if (pointEnd.Equals (Vector3.zero)) 
		{
			pointEnd = iTransform.position;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (isEnd) 
		{
			counterStop += Time.deltaTime;
			if(counterStop >= delay)
			{
				isEnd = false;
				counterStop = 0.0f;
				// Because destination starts as pointEnd, the first flip targets pointStart, where
				// the block already is, so it waits a second delay before it goes to pointEnd.
				if(destination.Equals(pointStart))
				{
					destination = pointEnd;
				}
				else
				{
					destination = pointStart;
				}
			}
		}
		// tmpOwn holds the block's position from the previous Update, so the difference is how far
		// it moved since then.
		if (isPlayerOn && horizontal && !tmpOwn.Equals (iTransform.position)) {
			player.position += iTransform.position - tmpOwn;
		}
		tmpOwn = iTransform.position;
	}
	
	void FixedUpdate() {
		if(!isEnd)
		{
			// SmoothDamp eases over about 0.3 seconds and never goes faster than speed.
			iTransform.position = Vector3.SmoothDamp(iTransform.position, destination, ref vel, 0.3f, speed, Time.fixedDeltaTime);
			if(Vector3.Distance(iTransform.position, destination) < 0.1f)
			{
				isEnd = true;
			}
			if(isPlayerOn && !horizontal && !tmpOwn.Equals(iTransform.position))
			{
				// Only the Player's y changes, set to the block's y plus the offset saved when
				// they entered.
				player.position = new Vector3(player.position.x,iTransform.position.y+ tmpPlayer.y,player.position.z);
			}
		}
	}

	void OnTriggerEnter (Collider hit) {
		if(hit.collider.tag == "Player")
		{
			isPlayerOn = true;
			// Resetting tmpOwn on entry makes the first carried step measure from this moment.
			tmpOwn = iTransform.position;
			tmpPlayer = player.position - iTransform.position;
		}
	}

	void OnTriggerExit (Collider hit) {
		if(hit.collider.tag == "Player")
		{
			isPlayerOn = false;
		}
	}

}
