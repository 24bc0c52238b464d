using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attack shapes around the player.
/// </summary>
public class ScriptCasting : MonoBehaviour
{
	/// <summary>
	/// Reach on each side of the player: shape 0 near, shape 1 wider.
	/// </summary>
	public float[] rangeAtk = {2.5f, 4.5f};
	public float heightAtk = 2.0f;

	/// <summary>
	/// The Monster-tagged objects inside shape castAtkNum, or null when there are none.
	/// </summary>
	public Transform[] CastAttack(int castAtkNum)
	{
		List<Transform> hit = new List<Transform>();
		foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster"))
		{
			Vector3 distance = monster.transform.position - transform.position;
			if (Mathf.Abs(distance.x) <= rangeAtk[castAtkNum] && Mathf.Abs(distance.y) <= heightAtk)
			{
				hit.Add(monster.transform);
			}
		}
		if (hit.Count == 0)
		{
			return null;
		}
		return hit.ToArray();
	}
}
