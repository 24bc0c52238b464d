using UnityEngine;

/// <summary>
/// The achievements screen of the main menu: one icon per achievement, lit where its PlayerPrefs
/// flag is 1.
/// </summary>
public class ScriptAchivement : MonoBehaviour
{
	/// <summary>
	/// Icons in the order of achiveKey.
	/// </summary>
	public GameObject[] icon;
	private string[] achiveKey = {"aDodgeMaster", "aSwordMaster", "aYouRich", "aDestroyer", "aGuardian", "aBladeDancer", "aWindRunner", "aTemplar"};

	void activeAchivement()
	{
		for (int i = 0; i < icon.Length; i++)
		{
			icon[i].SetActive(true);
			Color shade = PlayerPrefs.GetInt(achiveKey[i]) == 1 ? Color.white : Color.gray;
			icon[i].renderer.material.color = shade;
			icon[i].GetComponent<UILabel>().color = shade;
		}
	}

	void mesBack()
	{
		foreach (GameObject item in icon)
		{
			item.SetActive(false);
		}
	}
}
