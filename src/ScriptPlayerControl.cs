using UnityEngine;

/// <summary>
/// The player: walks on the arrow keys along the mission's path, is pushed by attacks, takes
/// damage, and pauses the game on the back key.
/// </summary>
public class ScriptPlayerControl : MonoBehaviour
{
	/// <summary>
	/// Push on the player; it moves the player each frame and eases off.
	/// </summary>
	public Vector3 velocity;
	public GameObject[] effectAtk;
	/// <summary>
	/// Damage that empties full health.
	/// </summary>
	public float maxHp = 100;

	private string pathName;
	private Vector3[] path;

	void initPathMoveMessage(string _pathName)
	{
		pathName = _pathName;
	}

	void Update()
	{
		// The path's nodes are registered in Awake, so they are read on the first frame.
		if (path == null && pathName != null)
		{
			path = iTweenPath.GetPath(pathName);
		}

		if (Input.GetKeyDown(KeyCode.Escape) && !GlobalVar.isPause)
		{
			GlobalVar.isPause = true;
			Time.timeScale = 0;
		}

		Vector3 position = transform.position;
		if (GlobalVar.isCanControlCounter > 0)
		{
			GlobalVar.isCanControlCounter -= Time.deltaTime;
		}
		else if (GlobalVar.isCanControl)
		{
			if (Input.GetKey(KeyCode.RightArrow))
			{
				position.x += GlobalVar.agility * Time.deltaTime;
			}
			else if (Input.GetKey(KeyCode.LeftArrow))
			{
				position.x -= GlobalVar.agility * Time.deltaTime;
			}
		}
		position += velocity * Time.deltaTime;
		velocity = Vector3.Lerp(velocity, Vector3.zero, Time.deltaTime * 5);

		if (path != null && path.Length > 1)
		{
			// A fight keeps the player inside its segment until the set is won; the boss's does not.
			float minX = path[0].x, maxX = path[path.Length - 1].x;
			if (GlobalVar.fightMode && !GlobalVar.fightModeBoss)
			{
				minX = path[GlobalVar.indexPathFightMode[0]].x;
				maxX = path[GlobalVar.indexPathFightMode[1]].x;
			}
			position.x = Mathf.Clamp(position.x, minX, maxX);
			position.z = pathZ(position.x);
		}
		transform.position = position;
	}

	/// <summary>
	/// The path's depth at x, between the two nodes around it.
	/// </summary>
	float pathZ(float x)
	{
		for (int i = 0; i < path.Length - 1; i++)
		{
			if (x <= path[i + 1].x)
			{
				float t = (path[i + 1].x - path[i].x) > 0 ? (x - path[i].x) / (path[i + 1].x - path[i].x) : 0;
				return Mathf.Lerp(path[i].z, path[i + 1].z, t);
			}
		}
		return path[path.Length - 1].z;
	}

	public void activeEffectAtk(int effectNum)
	{
		if (effectAtk != null && effectNum < effectAtk.Length && effectAtk[effectNum] != null)
		{
			GameObject effect = (GameObject)Instantiate(effectAtk[effectNum], transform.position, transform.rotation);
			Destroy(effect, 0.5f);
		}
	}

	public void messageSendDamage(GameObject target)
	{
		target.SendMessage("messageGetDamage", GlobalVar.atkDamage);
	}

	void messageGetDamagePureKnock(float damage)
	{
		GlobalVar.hp -= damage / maxHp;
		GlobalVar.init.SendMessage("messageIsHit");
		if (GlobalVar.hp <= 0)
		{
			GlobalVar.init.SendMessage("messageRespawnPlayer");
		}
	}
}
