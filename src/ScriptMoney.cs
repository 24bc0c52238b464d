/*
 * Runs a dropped coin from launch to pickup. Start throws it in a random direction, and after a
 * random 0.75 to 1.25 seconds Update pops it upward. Half a second later updateGetMoney pulls it
 * toward a point one unit above the player, shrinking it as it goes. Within 0.5 units of that
 * point it adds its value to GlobalVar.money and destroys itself. messageMoneyValue sets the base
 * value, and an uncollected coin is destroyed after 100 seconds.
 */
using System;
using UnityEngine;

public class ScriptMoney : MonoBehaviour 
{
	private Transform iTransform;
	private Rigidbody iRigidbody;
	private bool isHit = false;
	private Transform player;
	private int money = 1;
	
	public GameObject textShow = null;
	public AudioClip sf_getCoine = null;
	private float maxTimeDelayToGetIt = 1.0f;
	private float delayMoveMoney = 0;
	
	private bool getIt = false;
	private float delay = 0;
	
	void Awake () 
	{
		iTransform = gameObject.transform;
		iRigidbody = gameObject.rigidbody;
		
		maxTimeDelayToGetIt = UnityEngine.Random.Range (0.75f,1.25f);
	}
	
	void updateGetMoney ()
	{
		if (isHit == true)
		{
			if (delayMoveMoney < 0.5f)
			{
				delayMoveMoney += Time.deltaTime;
			}
			else 
			{
				iRigidbody.useGravity = false;
				iTransform.position = Vector3.Slerp (iTransform.position,player.position + Vector3.up,Time.deltaTime*15);
				iTransform.localScale -= Vector3.one * Time.deltaTime * 5;
				
				if (Vector3.Distance (iTransform.position,player.position + Vector3.up) <= 0.5f)
				{
					// The integer Range excludes its maximum. A base of 1 gives 1 to 3, plus 1
					// once the aYouRich flag is set.
					int moneyRandom = UnityEngine.Random.Range (money,money+3);
					if (PlayerPrefs.GetInt ("aYouRich") >= 1)
					{
						moneyRandom = moneyRandom + 1;
					}
					GlobalVar.money += moneyRandom;
					AudioSource.PlayClipAtPoint (sf_getCoine,Vector3.zero,GlobalVar.soundVolume);
					// The first time the total reaches 3000, the flag is saved and the achievement
					// name for the current language is queued. Only later coins get the bonus.
					if ((GlobalVar.money >= 3000) && (PlayerPrefs.GetInt ("aYouRich") < 1))
					{
						PlayerPrefs.SetInt ("aYouRich",1);
						if (LocalizeManager.language == Language.En)
						{
							GlobalVar.achiveUnlock.Add ("Dollar Man");
						}
						else if (LocalizeManager.language == Language.Cn)
						{
							GlobalVar.achiveUnlock.Add ("富甲一方");
						}
					}
					Destroy (gameObject);
				}
			}
		}
	}
	
	void Start () 
	{
		player = GlobalVar.player;
		iRigidbody.velocity = new Vector3 (UnityEngine.Random.Range (-5.0f,5.0f),UnityEngine.Random.Range (6,11),0);
		iTransform.RotateAround (Vector3.up,UnityEngine.Random.Range (0,180));
		Destroy (gameObject,100);
	}
	
	void Update () 
	{
		// isHit is set only here, and getIt set with it keeps the upward pop to one time.
		if (delay > maxTimeDelayToGetIt && getIt == false && isHit == false)
		{
			getIt = true;
			isHit = true;
			iRigidbody.velocity = Vector3.up * UnityEngine.Random.Range (8,12);
		}
		delay += Time.deltaTime;
		iTransform.RotateAround (Vector3.up,Time.deltaTime*10);
		updateGetMoney ();
	}
	
	void messageMoneyValue (int moneyValue)
	{
		money = moneyValue;
	}
}
