using UnityEngine;

/// <summary>
/// The stat popup of the pause screen: the tier's description, its cost, and Activate or Buy.
/// </summary>
public class ScriptPopupStat : MonoBehaviour
{
	public UILabel textDes;
	public UILabel textCost;
	public GameObject btActive;
	public GameObject btBuy;
	private Color normalColor = Color.white;

	private string[] statNameEn = {"Attack", "Defence", "Combo", "Agility", "Skill"};
	private string[] statNameCn = {"攻击", "防御", "连击", "敏捷", "技能"};

	/// <summary>
	/// A tier name such as "combo3": the stat from its second letter, the tier from its last.
	/// </summary>
	void messageShowDes(string tierName)
	{
		int stat = "teogk".IndexOf(tierName[1]);
		int tier = int.Parse(tierName[tierName.Length - 1].ToString());
		float[] value = {GlobalVar.atkDamageValue[tier], GlobalVar.defPercentValue[tier] * 100, GlobalVar.maxComboValue[tier], GlobalVar.agilityValue[tier], GlobalVar.skillDamageValue[tier]};
		string name = LocalizeManager.language == Language.Cn ? statNameCn[stat] : statNameEn[stat];
		textDes.text = name + " " + tier + ": " + value[stat];
	}

	void messageShow(string text)
	{
		textCost.text = text;
		textCost.color = normalColor;
	}

	void messageColor(Color color)
	{
		textCost.color = color;
	}

	/// <summary>
	/// 2 shows Activate, 3 shows Buy; 1 (already active) and 4 (not affordable) show neither.
	/// </summary>
	void messageMode(int mode)
	{
		showButton(btActive, mode == 2);
		showButton(btBuy, mode == 3);
	}

	void showButton(GameObject button, bool isShow)
	{
		button.renderer.enabled = isShow;
		button.collider.enabled = isShow;
	}
}
