/*
 * Sends the global player a knock hit of atkDamage, which is 5 by default.
 */
using UnityEngine;

public class ScriptTrapCollision : MonoBehaviour {

	public float atkDamage = 5;

	void messageSendDamage()
	{
		GlobalVar.player.SendMessage ("messageGetDamagePureKnock", atkDamage);
	}
}
