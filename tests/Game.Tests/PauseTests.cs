/*
 * Drives the pause menu through scripted input and checks the state and screen text that result.
 * Paused builds the common start: a fresh save whose stat points are written before the level
 * loads, then Escape and a short wait. Each test then clicks tier buttons such as atk1 or def4 and
 * reads back GlobalVar, PlayerPrefs and button colours. By these tests, row 0 of statMode is atk,
 * 1 def, 2 combo, 3 agi and 4 skill, and the column is the tier.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PauseTests
	{
		/// <summary>
		/// A mission with the first run's save, then paused.
		/// </summary>
		static Play Paused(string level = "Mission1_1", int statPoint = 0)
		{
			Play play = new Play();
			// Written before Load so the loaded save carries these points into
			// GlobalVar.statPoint.
			PlayerPrefs.SetInt("statPoint", statPoint);
			play.Load(level);
			// The half-second wait gives the pause menu time to open before the caller asserts on
			// it.
			play.Do("key Escape", "wait 0.5");
			return play;
		}

		static Color ButtonColor(string name) { return Play.Get<Renderer>(name).material.color; }
		/// <summary>
		/// A button counts as shown only when both its renderer and its collider are on, so it is
		/// visible and clickable.
		/// </summary>
		static bool Shown(string name) { return Play.Get<Renderer>(name).enabled && Play.Get<Collider>(name).enabled; }

		[Fact]
		public void EscapePausesShowsProgressAndTierStatesAndClosesAgain()
		{
			using (Play play = Paused())
			{
				Assert.True(GlobalVar.isPause);
				Assert.Equal(0f, Time.timeScale);
				Assert.Contains("LV.0", play.Screen);
				Assert.Contains("EXP.0/100", play.Screen);
				Assert.Contains("100", play.Screen);
				Assert.Contains("Points  :  0", play.Screen);
				Assert.Equal(Color.green, ButtonColor("atk0"));
				Assert.Equal(Color.yellow, ButtonColor("def1"));
				Assert.Equal(Color.gray, ButtonColor("skill2"));
				// A second Escape closes the menu and restores timeScale to 1.
				play.Do("key Escape", "wait 0.1");
				Assert.False(GlobalVar.isPause);
				Assert.Equal(1f, Time.timeScale);
				Assert.DoesNotContain("Resume", play.Screen);
				// Reopening and then pressing UnPause has to leave the game unpaused as well.
				play.Do("key Escape", "wait 0.5", "click UnPause");
				Assert.False(GlobalVar.isPause);
			}
		}

		[Fact]
		public void BuyingTakesMoneyAndMakesTheNextTierBuyableAndActivatingSetsTheStat()
		{
			using (Play play = Paused(statPoint: 1))
			{
				// Selecting a tier only opens its popup; no money or points change until BTBuy or
				// BTActive is clicked.
				play.Do("click atk1");
				Assert.Contains("Attack 1: 15", play.Screen);
				Assert.Contains("(-$100)", play.Screen);
				Assert.True(Shown("BTBuy"));
				Assert.False(Shown("BTActive"));
				// The buy costs the shown $100, and the asserts show the save starts with exactly
				// that, leaving 0.
				play.Do("click BTBuy");
				Assert.Equal(0, GlobalVar.money);
				// Traced: buying moves tier 1 to 2 and tier 2 to 4, and activating then moves tier
				// 1 to 3 and the old tier 0 back to 2.
				Assert.Equal(2, GlobalVar.statMode[0, 1]);
				Assert.Equal(4, GlobalVar.statMode[0, 2]);
				Assert.Contains("(-1Point)", play.Screen);
				play.Do("click BTActive");
				Assert.Equal(1, GlobalVar.atkLevel);
				Assert.Equal(15f, GlobalVar.atkDamage);
				Assert.Equal(0, GlobalVar.statPoint);
				Assert.Equal(3, GlobalVar.statMode[0, 1]);
				Assert.Equal(2, GlobalVar.statMode[0, 0]);
				// Activation is written to PlayerPrefs at once, not only when the game is next
				// saved.
				Assert.Equal(1, PlayerPrefs.GetInt("atkLevel"));
				Assert.DoesNotContain("Activate", play.Screen);
				Assert.Equal(Color.green, ButtonColor("atk1"));
			}
		}

		[Fact]
		public void ActivatingCostsOnlyWhatTheReplacedTierDoesNotGiveBack()
		{
			using (Play play = Paused(statPoint: 1))
			{
				// Agi tier 1 is made active and tier 2 bought, so switching to tier 2 costs one
				// point and switching back refunds one.
				GlobalVar.statMode[3, 1] = 3;
				GlobalVar.statMode[3, 2] = 2;
				play.Do("click agi2");
				Assert.Contains("(-1Point)", play.Screen);
				play.Do("click BTActive");
				Assert.Equal(0, GlobalVar.statPoint);
				Assert.Equal(2, GlobalVar.agiLevel);
				Assert.Equal(2, GlobalVar.statMode[3, 1]);
				play.Do("click agi1");
				Assert.Contains("(+1Point)", play.Screen);
			}
		}

		[Fact]
		public void ATierThatCannotBePaidShowsRedAndNoButton()
		{
			using (Play play = Paused())
			{
				// Skill tier 3 becomes buyable, but the default save has no money or points, so
				// the cost shows red and neither button appears.
				GlobalVar.statMode[4, 3] = 4;
				play.Do("click skill3");
				Assert.Equal(Color.red, Play.Get<UILabel>("TextCost").color);
				Assert.False(Shown("BTBuy"));
				Assert.False(Shown("BTActive"));
				// Clicking the hidden button returns false, so nothing is bought.
				Assert.False(Host.Program.Click("BTBuy"));
				GlobalVar.statMode[2, 2] = 2;
				// A bought combo tier with no points to pay for it shows red too and gets no
				// Activate button.
				play.Do("click ExitPopupIcon", "click combo2");
				Assert.Equal(Color.red, Play.Get<UILabel>("TextCost").color);
				Assert.False(Shown("BTActive"));
			}
		}

		[Fact]
		public void ATierFourAchievementIsUnlockedOnce()
		{
			using (Play play = Paused(statPoint: 10))
			{
				GlobalVar.statMode[1, 3] = 2;
				GlobalVar.statMode[1, 4] = 2;
				// Def4 is activated twice with def3 in between, yet Guardian must be stored only
				// once.
				play.Do("click def4", "click BTActive", "click def3", "click BTActive", "click def4", "click BTActive");
				Assert.Equal(4, GlobalVar.defLevel);
				Assert.Equal(1, PlayerPrefs.GetInt("aGuardian"));
				Assert.Single(GlobalVar.achiveUnlock.FindAll(name => name == "Guardian"));
				// The sword changes a frame after activation, so the wait comes before the
				// renSword check.
				play.Do("wait 0.1");
				Assert.True(Play.Get<ScriptSwordChange>("Player").renSword[5].enabled);
			}
		}

		[Fact]
		public void TutorialHintsFollowBuyingAndActivating()
		{
			using (Play play = Paused("MissionTutorial", 1))
			{
				play.Do("click combo1");
				Assert.Contains("Tap Buy to buy it", play.Screen);
				play.Do("click BTBuy");
				Assert.Contains("Tap Activate to use it", play.Screen);
				play.Do("click BTActive");
				Assert.Contains("Tap Resume to fight on", play.Screen);
				// UnPause is clicked after the wait, and the resume hint must then be gone.
				play.Do("wait 0.5", "click UnPause");
				Assert.DoesNotContain("Tap Resume to fight on", play.Screen);
			}
		}

		[Fact]
		public void MainMenuAsksSavesStoresTheMissionAndLeaves()
		{
			using (Play play = Paused("Mission2_3"))
			{
				GlobalVar.money = 555;
				play.Do("click MainMenuIcon");
				Assert.Contains("Back to the main menu?", play.Screen);
				// The save happens as soon as the dialog opens, before Yes or No is pressed.
				Assert.Equal(555, PlayerPrefs.GetInt("money"));
				play.Do("click btShowNo");
				Assert.DoesNotContain("Back to the main menu?", play.Screen);
				// Cleared here so the later check proves that Yes sets it.
				PlayerPrefs.SetInt("continue", 0);
				// The wait gives the MainMenu scene time to load.
				play.Do("click MainMenuIcon", "click btShowYes", "wait 1.1");
				Assert.Equal(1, PlayerPrefs.GetInt("continue"));
				Assert.Equal("Mission2_3", PlayerPrefs.GetString("continueMission"));
				Assert.Equal("MainMenu", Application.loadedLevelName);
			}
		}

		[Fact]
		public void CoinShopShowsTheStoresAnswerThatFades()
		{
			using (Play play = Paused())
			{
				// With no answer set, the store reports a failure, and the message fades within
				// two seconds.
				play.Do("click BTCash1", "wait 0.05");
				Assert.Contains("Loading...", play.Screen);
				Assert.Contains(play.Screen, text => text.StartsWith("Can't connect to the App Store."));
				play.Do("wait 2");
				Assert.DoesNotContain(play.Screen, text => text.StartsWith("Can't connect to the App Store."));
			}
		}

		[Fact]
		public void AShopThatTheStoreOpensClosesOnExitCash()
		{
			using (Play play = Paused())
			{
				// Makes the store answer by opening the buy table instead of failing.
				Play.Get<InAppStore>("GUI_Main").AnswerWith("OpenBuyTable");
				play.Do("click BTCash1", "wait 0.05");
				Assert.Contains("Buy 1000 coins", play.Screen);
				Assert.DoesNotContain("Loading...", play.Screen);
				play.Do("click ExitCash");
				Assert.DoesNotContain("Buy 1000 coins", play.Screen);
			}
		}
	}
}
