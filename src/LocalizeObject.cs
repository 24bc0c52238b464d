using UnityEngine;

/// <summary>
/// A label whose text follows the current language.
/// </summary>
public class LocalizeObject : MonoBehaviour
{
	public string textEn;
	public string textCn;

	void Start()
	{
		Set();
	}

	public void Set()
	{
		if (LocalizeManager.language == Language.Cn)
		{
			GetComponent<UILabel>().text = textCn;
		}
		else
		{
			GetComponent<UILabel>().text = textEn;
		}
	}
}
