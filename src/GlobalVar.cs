using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State shared by every scene: the mission's objects, the player's progress and stats, and the
/// stat tables by tier (index 0 to 4).
/// </summary>
public static class GlobalVar
{
	// Filled by ScriptInit.Awake in each mission scene.
	public static Transform init;
	public static Transform player;
	public static Transform cam;
	public static string usePathName;

	public static float soundVolume = 1;

	public static bool isCanControl = true;
	/// <summary>
	/// Seconds of control lock still to run; ScriptPlayerControl counts it down.
	/// </summary>
	public static float isCanControlCounter;
	public static bool isPause;
	public static bool fightMode;
	public static bool fightModeBoss;
	public static bool isCutScene;
	public static bool isChangeSword;
	/// <summary>
	/// The two path indices at the ends of the running fight segment.
	/// </summary>
	public static int[] indexPathFightMode = new int[2];

	/// <summary>
	/// Health and skill power as shares of full: 1 is full.
	/// </summary>
	public static float hp = 1;
	public static float sp;

	public static int level;
	public static int exp;
	public static int money;
	public static int statPoint;
	public static int atkLevel;
	public static int defLevel;
	public static int comboLevel;
	public static int agiLevel;
	public static int skillLevel;

	public static float[] atkDamageValue = {10, 15, 20, 25, 30};
	public static float[] defPercentValue = {0, 0.1f, 0.2f, 0.3f, 0.4f};
	public static int[] maxComboValue = {3, 4, 5, 6, 7};
	public static float[] agilityValue = {4, 5, 6, 7, 8};
	public static float[] skillDamageValue = {20, 30, 40, 50, 60};

	public static float atkDamage = atkDamageValue[0];
	public static float defPercent = defPercentValue[0];
	public static int maxCombo = maxComboValue[0];
	public static float agility = agilityValue[0];
	public static float skillDamage = skillDamageValue[0];

	/// <summary>
	/// Rows are the stats (atk, def, combo, agi, skill), columns the tiers. Modes: 1 locked,
	/// 2 owned, 3 active, 4 buyable.
	/// </summary>
	public static int[,] statMode = new int[5, 5];
	/// <summary>
	/// Stat points that an active tier holds.
	/// </summary>
	public static int[,] statReqPoint = {
		{0, 1, 2, 3, 4},
		{0, 1, 2, 3, 4},
		{0, 1, 2, 3, 4},
		{0, 1, 2, 3, 4},
		{0, 1, 2, 3, 4}};
	/// <summary>
	/// Money to buy a tier.
	/// </summary>
	public static int[,] statPrice = {
		{0, 100, 300, 600, 1000},
		{0, 100, 300, 600, 1000},
		{0, 100, 300, 600, 1000},
		{0, 100, 300, 600, 1000},
		{0, 100, 300, 600, 1000}};
	/// <summary>
	/// Experience that each of the 25 levels needs before the next.
	/// </summary>
	public static int[] expLevelGage = {
		100, 200, 300, 400, 500, 600, 700, 800, 900, 1000,
		1100, 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000,
		2100, 2200, 2300, 2400, 2500};

	/// <summary>
	/// Names of achievements unlocked in this run.
	/// </summary>
	public static List<string> achiveUnlock = new List<string>();

	static string[] statName = {"Atk", "Def", "Combo", "Agi", "Skill"};

	public static void loadGame()
	{
		LoadSave.loadGame();
	}

	/// <summary>
	/// Writes the keys that LoadSave reads; stat modes are stored one lower, as the reader adds 1.
	/// </summary>
	public static void saveGame()
	{
		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.SetInt("exp", exp);
		PlayerPrefs.SetInt("money", money);
		PlayerPrefs.SetInt("atkLevel", atkLevel);
		PlayerPrefs.SetInt("defLevel", defLevel);
		PlayerPrefs.SetInt("comboLevel", comboLevel);
		PlayerPrefs.SetInt("agiLevel", agiLevel);
		PlayerPrefs.SetInt("skillLevel", skillLevel);
		PlayerPrefs.SetInt("statPoint", statPoint);
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				PlayerPrefs.SetInt("statMode" + statName[i] + "L" + j, statMode[i, j] - 1);
			}
		}
	}

	/// <summary>
	/// Clears one mission's state as it starts.
	/// </summary>
	public static void resetParamiterMission()
	{
		fightMode = false;
		fightModeBoss = false;
		isCutScene = false;
		isPause = false;
		isCanControl = true;
		hp = 1;
		sp = 0;
	}
}
