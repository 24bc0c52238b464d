using UnityEngine;

/// <summary>
/// A monster of the fight waves: takes the player's hits, shows the damage, and at no health
/// reports its death, drops a coin, gives experience and is removed.
/// </summary>
public class ScriptMonster : MonoBehaviour
{
	public float hp = 30;
	public int moneyValue = 1;
	public int expValue = 10;
	public GameObject textDamage;
	public GameObject coin;
	private bool isDie;

	void messageGetDamage(float damage)
	{
		if (isDie)
		{
			return;
		}
		hp -= damage;
		GameObject text = (GameObject)Instantiate(textDamage, transform.position + Vector3.up * 2, Quaternion.identity);
		text.SendMessage("setText", damage.ToString());
		if (hp <= 0)
		{
			isDie = true;
			GlobalVar.init.SendMessage("messageDie");
			GameObject money = (GameObject)Instantiate(coin, transform.position + Vector3.up, Quaternion.identity);
			money.SendMessage("messageMoneyValue", moneyValue);
			addExp();
			// Only the boss is out during a boss fight.
			if (GlobalVar.fightModeBoss && GameObject.Find("XSoundSceneControl") != null)
			{
				GameObject.Find("XSoundSceneControl").SendMessage("changeSoundVictory");
			}
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Each full gage of experience raises the level by one and gives a stat point, up to level 25.
	/// </summary>
	void addExp()
	{
		GlobalVar.exp += expValue;
		while (GlobalVar.level < 25 && GlobalVar.exp >= GlobalVar.expLevelGage[GlobalVar.level])
		{
			GlobalVar.exp -= GlobalVar.expLevelGage[GlobalVar.level];
			GlobalVar.level += 1;
			GlobalVar.statPoint += 1;
			GlobalVar.isChangeSword = true;
		}
	}
}
