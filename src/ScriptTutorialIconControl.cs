using UnityEngine;

/// <summary>
/// Tutorial hint icons; the pause screen moves stateTu on as the player buys and activates.
/// </summary>
public class ScriptTutorialIconControl : MonoBehaviour
{
	static public int stateTu = 1;
	public GameObject[] icon;

	void Start()
	{
		stateTu = 1;
	}

	/// <summary>
	/// Shows hint icon index and hides the others; an index past the icons hides them all.
	/// </summary>
	void activeIcon(int index)
	{
		for (int i = 0; i < icon.Length; i++)
		{
			icon[i].SetActive(i == index);
		}
	}
}
