/*
 * Checks persistence: values saved through PlayerPrefs survive a restart of Host.Program on the
 * same prefs file, loading a mission resets per-fight state, and a sword change at tier 4 stores
 * the matching achievement.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SaveTests
	{
		[Fact]
		public void SaveAndLoadRoundTripThroughPlayerPrefsAndARestart()
		{
			using (Play play = new Play())
			{
				GlobalVar.loadGame();
				GlobalVar.level = 7;
				GlobalVar.exp = 42;
				GlobalVar.money = 1234;
				GlobalVar.defLevel = 3;
				GlobalVar.statPoint = 5;
				GlobalVar.statMode[3, 2] = 4;
				GlobalVar.statMode[1, 4] = 3;
				GlobalVar.statMode[2, 4] = 1;
				GlobalVar.saveGame();
				// Def tier 4 is 3 in memory but stored as 2, yet loading brings 3 back.
				Assert.Equal(2, PlayerPrefs.GetInt("statModeDefL4"));

				// A new run reads the same file.
				Host.Program.Start(PrefsFile(play), play.Log.Add);
				// Cleared first, so only loadGame can bring these values back.
				GlobalVar.level = 0;
				GlobalVar.money = 0;
				GlobalVar.statMode = new int[5, 5];
				GlobalVar.loadGame();
				Assert.Equal(7, GlobalVar.level);
				Assert.Equal(42, GlobalVar.exp);
				Assert.Equal(1234, GlobalVar.money);
				Assert.Equal(3, GlobalVar.defLevel);
				Assert.Equal(5, GlobalVar.statPoint);
				Assert.Equal(4, GlobalVar.statMode[3, 2]);
				Assert.Equal(3, GlobalVar.statMode[1, 4]);
				Assert.Equal(1, GlobalVar.statMode[2, 4]);
				// Atk tier 0 loads as 3 though this test never set it.
				Assert.Equal(3, GlobalVar.statMode[0, 0]);
			}
		}

		/// <summary>
		/// The path of the prefs file that this Play writes to.
		/// </summary>
		static string PrefsFile(Play play)
		{
			return play.prefs;
		}

		[Fact]
		public void AMissionStartsWithFullHealthControlAndNoFight()
		{
			using (Play play = new Play())
			{
				GlobalVar.hp = 0.2f;
				GlobalVar.sp = 0.5f;
				GlobalVar.fightMode = true;
				GlobalVar.isPause = true;
				GlobalVar.isCanControl = false;
				// Loading Mission2_1 must undo every value set above.
				play.Load("Mission2_1");
				Assert.Equal(1f, GlobalVar.hp);
				Assert.Equal(0f, GlobalVar.sp);
				Assert.False(GlobalVar.fightMode);
				Assert.False(GlobalVar.isPause);
				Assert.True(GlobalVar.isCanControl);
			}
		}

		[Fact]
		public void TierFourSwordsRecordTheAchievementsThatActivatingGives()
		{
			using (Play play = new Play("Mission1_1"))
			{
				GlobalVar.comboLevel = 4;
				GlobalVar.isChangeSword = true;
				// One frame with isChangeSword set applies the change and records the achievement
				// for a level-4 tier.
				EngineHost.RunFrame();
				// Combo is reset so the next frame can only record the agility achievement.
				GlobalVar.comboLevel = 0;
				Assert.Equal(1, PlayerPrefs.GetInt("aBladeDancer"));
				// Only the tier that is at 4 records its achievement.
				Assert.Equal(0, PlayerPrefs.GetInt("aWindRunner"));
				GlobalVar.agiLevel = 4;
				GlobalVar.isChangeSword = true;
				EngineHost.RunFrame();
				GlobalVar.agiLevel = 0;
				Assert.Equal(1, PlayerPrefs.GetInt("aWindRunner"));
			}
		}
	}
}
