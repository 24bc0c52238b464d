using UnityEngine;

public static class LocalizeManager
{
	/// <summary>
	/// Starts from the language the main menu saved: 0 English, 1 Chinese.
	/// </summary>
	public static Language language = (Language)PlayerPrefs.GetInt("Language");
}
