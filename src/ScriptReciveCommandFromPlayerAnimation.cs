/*
 * Turns animation event calls from the player's attacks into hits. calAll plays an effect by
 * number, sets the player's x velocity to a push force, asks cast for targets by cast number and
 * sends damage to each one. Combo steps use effects 0 to 6 with force 3. Jump attacks use effects
 * 12 to 14 with force 1. Finishers use effects 7 to 11 on cast 1 and also shake the camera.
 */
using UnityEngine;

public class ScriptReciveCommandFromPlayerAnimation : MonoBehaviour {

	public ScriptPlayerControl player;
	public ScriptCasting cast;

	private void calAll(int EffectNum, float Force, int CastAtkNum)
	{
		player.activeEffectAtk(EffectNum);
		player.velocity.x = Force;
		Transform[] hit = cast.CastAttack(CastAtkNum);
		// A null result means nothing was hit, and no damage is sent.
		if (hit != null ) {
			for (int i = 0; i < hit.Length; i++) {
				// Hits on a ScriptAI3_3Bound pass the damage on to its goScript's object instead
				// of the collider's own object.
				if (hit [i].gameObject.GetComponent<ScriptAI3_3Bound> () != null) {
					player.messageSendDamage (hit [i].gameObject.GetComponent<ScriptAI3_3Bound> ().goScript.gameObject);
				} else {
					player.messageSendDamage (hit [i].gameObject);
				}
			}
		}
	}

	void aniCallAtkJump1()
	{
		calAll (12, 1f, 0);
	}

	void aniCallAtkJump2()
	{
		calAll (13, 1f, 0);
	}

	void aniCallAtkJump3()
	{
		// Unlike the other jump attacks, the third one uses cast 1.
		calAll (14, 1f, 1);
	}

	void aniCallAtk1()
	{
		calAll (0, 3f, 0);
	}

	void aniCallAtk2()
	{
		calAll (1, 3f, 0);
	}

	void aniCallAtk3()
	{
		calAll (2, 3f, 0);
	}

	void aniCallAtk4()
	{
		calAll (3, 3f, 0);
	}

	void aniCallAtk5()
	{
		calAll (4, 3f, 0);
	}

	void aniCallAtk6()
	{
		calAll (5, 3f, 0);
	}

	void aniCallAtk7()
	{
		calAll (6, 3f, 0);
	}

	void aniCallAtkEnd1()
	{
		calAll (7, 5f, 1);
		GlobalVar.cam.SendMessage("messageChakeMid",0.1f);
	}

	void aniCallAtkEnd2()
	{
		calAll (8, 5f, 1);
		GlobalVar.cam.SendMessage("messageChakeMid",0.1f);
	}

	void aniCallAtkEnd3()
	{
		calAll (9, 5f, 1);
		GlobalVar.cam.SendMessage("messageChakeMid",0.1f);
	}

	void aniCallAtkEnd4()
	{
		// Finisher 4 has the strongest push at 8, and finisher 5 drops back to 3.
		calAll (10, 8f, 1);
		GlobalVar.cam.SendMessage("messageChakeMid",0.1f);
	}

	void aniCallAtkEnd5()
	{
		calAll (11, 3f, 1);
		GlobalVar.cam.SendMessage("messageChakeMid",0.1f);
	}



}
