/*
 * Checks the main menu through Play, which runs the scene from commands such as wait, click, key,
 * touch and send, and exposes the shown text and the log. Each test opens a fresh Play and asserts
 * on scene objects, GlobalVar statics and the PlayerPrefs save. The tests cover the opening camera
 * glide and first-run save, the sound and language toggles, credits, achievements, the quit
 * question, mission map selection and the continue question. A scene load is seen as a "level"
 * line in play.Log, and each such check follows a wait of more than a second.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MainMenuTests
	{
		[Fact]
		public void StartGlidesToTheMenuSeedsTheSaveAndPlaysMusicAtHalfVolume()
		{
			using (Play play = new Play())
			{
				Transform cam = GameObject.Find("Main Camera").transform;
				Assert.True(Vector3.Distance(cam.position, GameObject.Find("camPointUp").transform.position) < 0.1f);
				play.Do("wait 8");
				Assert.True(Vector3.Distance(cam.position, GameObject.Find("camPointMain").transform.position) < 0.3f);
				// The first start seeds the save, so these keys hold their starting values without
				// the test setting any.
				Assert.Equal(1, PlayerPrefs.GetInt("FirstSave"));
				Assert.Equal(100, PlayerPrefs.GetInt("money"));
				Assert.Equal(2, PlayerPrefs.GetInt("statModeSkillL0"));
				Assert.Equal(3, PlayerPrefs.GetInt("statModeAtkL1"));
				Assert.Equal(0.5f, Play.Get<AudioSource>("SoundControl").volume, 3);
				Assert.Contains("Play", play.Screen);
			}
		}

		[Fact]
		public void SoundButtonMutesAndUnmutes()
		{
			using (Play play = new Play())
			{
				play.Do("wait 2", "click btSound");
				Assert.Equal(0f, GlobalVar.soundVolume);
				Assert.Contains("muted", play.Screen);
				play.Do("wait 1");
				Assert.Equal(0f, Play.Get<AudioSource>("SoundControl").volume);
				play.Do("click btSound");
				Assert.Equal(1f, GlobalVar.soundVolume);
				Assert.DoesNotContain("muted", play.Screen);
			}
		}

		[Fact]
		public void LanguageButtonSwitchesSavesAndRelabels()
		{
			using (Play play = new Play())
			{
				play.Do("wait 2", "click btLanguage");
				Assert.Equal(Language.Cn, LocalizeManager.language);
				Assert.Equal(1, PlayerPrefs.GetInt("Language"));
				Assert.Contains("开始游戏", play.Screen);
				play.Do("click btLanguage");
				Assert.Equal(0, PlayerPrefs.GetInt("Language"));
				Assert.Contains("Play", play.Screen);
				// Touch feeds raw touch phases instead of a click. After the two clicks left the
				// language on English, this toggles it back to Chinese, so the map shows the CN
				// texture.
				play.Touch("btLanguage", TouchPhase.Began, TouchPhase.Ended);
				play.Touch("btPlay", TouchPhase.Began, TouchPhase.Ended);
				ScriptMainMenuControl menu = Play.Get<ScriptMainMenuControl>("MainMenuControl");
				Assert.Same(menu.textureMapCN[0], menu.matMap.mainTexture);
			}
		}

		[Fact]
		public void CreditsScrollAndBackReturns()
		{
			using (Play play = new Play())
			{
				play.Do("wait 2", "click btCredits", "wait 2");
				Assert.Contains("Made by the game's team", play.Screen);
				float y = GameObject.Find("Credits").transform.position.y;
				play.Do("wait 1");
				Assert.True(GameObject.Find("Credits").transform.position.y > y);
				play.Do("click btBackCredits", "wait 1");
				Assert.Equal(-2f, GameObject.Find("Credits").transform.position.y, 3);
				Assert.DoesNotContain("Made by the game's team", play.Screen);
			}
		}

		[Fact]
		public void AchievementsShowWhichAreUnlockedAfterASecondAndAHalf()
		{
			using (Play play = new Play())
			{
				PlayerPrefs.SetInt("aTemplar", 1);
				play.Do("wait 2", "click btAchive", "wait 1");
				// One second after the panel opens, before the second and a half of the test's
				// name, child 7 is still hidden.
				Assert.False(GameObject.Find("Achivement").transform.GetChild(7).gameObject.activeSelf);
				play.Do("wait 1", "wait 2");
				Assert.Contains("Templar", play.Screen);
				Assert.Contains("Guardian (grey)", play.Screen);
				// Escape closes the achievements panel, and child 7 is hidden again.
				play.Do("key Escape");
				Assert.False(GameObject.Find("Achivement").transform.GetChild(7).gameObject.activeSelf);
			}
		}

		[Fact]
		public void EscapeOnTheMainScreenAsksToQuit()
		{
			using (Play play = new Play())
			{
				// Eight seconds let the opening glide end, the time the first test allows for the
				// camera to reach camPointMain, so Escape acts on the main screen.
				play.Do("wait 8", "key Escape");
				Assert.Contains("Quit the game?", play.Screen);
				play.Do("click TextAskNo");
				Assert.DoesNotContain("Quit the game?", play.Screen);
				play.Do("key Escape", "click TextAskYes");
				Assert.True(EngineHost.QuitRequested);
			}
		}

		[Fact]
		public void MapSelectsOnlyUnlockedMissionsAndGoLoadsTheirSceneThoughEscapeIsPressed()
		{
			using (Play play = new Play())
			{
				play.Do("wait 2", "click btPlay", "wait 3");
				Assert.Contains("Select Mission Map", play.Screen);
				// On a fresh save mission 1 is still locked, so picking it shows no GO button,
				// while the tutorial map can be picked.
				play.Do("click btMapM1");
				Assert.DoesNotContain("GO>", play.Screen);
				play.Do("click btMapTu");
				Assert.Contains("Mission Tutorial", play.Screen);
				Assert.Contains("GO>", play.Screen);
				// An Escape pressed 0.3 s after GO does not stop the pending load.
				play.Do("click TextBtGO", "wait 0.3", "key Escape", "wait 1.1");
				Assert.Contains("level MissionTutorial", play.Log);
			}
		}

		[Fact]
		public void UnlockedMapsLeadToTheirCutSceneOrArena()
		{
			string[] maps = {"btMapM1", "btMapM2", "btMapM3", "btMapArena"};
			string[] levels = {"CutSceneMission1", "CutSceneMission2", "CutSceneMission3", "MissionArena"};
			for (int i = 0; i < maps.Length; i++)
			{
				using (Play play = new Play())
				{
					// A save of missionUnlock i + 1 opens maps[i]. For i = 2 that value is 3, and
					// btMapM3 then leads to CutSceneMission3.
					PlayerPrefs.SetInt("missionUnlock", i + 1);
					play.Do("wait 2", "click btPlay", "wait 3", "click " + maps[i], "click TextBtGO", "wait 1.1");
					Assert.Contains("level " + levels[i], play.Log);
				}
			}
		}

		[Fact]
		public void ContinueQuestionLoadsTheSavedMissionOrHides()
		{
			using (Play play = new Play())
			{
				// The test relies on 31 btSound presses putting Mission1_1 into continueMission,
				// and since 31 is odd the sound also ends up muted.
				for (int i = 0; i < 31; i++)
				{
					play.Do("click btSound");
				}
				Assert.Equal("Mission1_1", PlayerPrefs.GetString("continueMission"));
				play.Do("click btPlay", "wait 3");
				Assert.Contains("Continue the last mission?", play.Screen);
				play.Do("click btContinueNo");
				Assert.DoesNotContain("Continue the last mission?", play.Screen);
				play.Do("key Escape", "wait 3", "click btPlay", "wait 3", "click btContinueYes", "wait 1.1");
				Assert.Contains("level Mission1_1", play.Log);
			}
		}
	}
}
