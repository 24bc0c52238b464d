/*
 * Turns on the sword renderer at the index checkChangeSword picks and turns off all the others. It
 * runs at Start and again whenever GlobalVar.isChangeSword is set, then clears that flag.
 */
using UnityEngine;

public class ScriptSwordChange : MonoBehaviour {

	public Renderer[] renSword;

	// Use this for initialization
	void Start () {
		checkChangeSword ();
	}
	
	// Update is called once per frame
	void Update () {
		if (GlobalVar.isChangeSword) 
		{
			checkChangeSword ();
			GlobalVar.isChangeSword = false;
		}
	}

	void checkChangeSword()
	{
		int numSwordChange = 0;
		// The first stat at level 4, in this order, picks swords 4 to 8 and sets its PlayerPrefs
		// key. Without one, levels 10, 20 and 25 pick swords 1 to 3, and lower levels pick 0.
		// Level 22 gives 2.
		if (GlobalVar.atkLevel == 4) {
			numSwordChange = 4;
			PlayerPrefs.SetInt("aDestroyer",1);
		} else if (GlobalVar.defLevel == 4) {
			numSwordChange = 5;
			PlayerPrefs.SetInt("aGuardian",1);
		} else if (GlobalVar.comboLevel == 4) {
			numSwordChange = 6;
			PlayerPrefs.SetInt("aBladeDancer",1);
		} else if (GlobalVar.agiLevel == 4) {
			numSwordChange = 7;
			PlayerPrefs.SetInt("aWindRunner",1);
		} else if (GlobalVar.skillLevel == 4) {
			numSwordChange = 8;
			PlayerPrefs.SetInt("aTemplar",1);
		} else if (GlobalVar.level >= 25) {
			numSwordChange = 3;
		} else if (GlobalVar.level >= 20) {
			numSwordChange = 2;
		} else if (GlobalVar.level >= 10) {
			numSwordChange = 1;
		}

		// If the chosen index is beyond the array, every renderer is turned off.
		for (int i=0; i<renSword.Length; i++) {
			if (i == numSwordChange) {
				renSword [i].enabled = true;
			} else {
				renSword [i].enabled = false;
			}
		}
	}
}
