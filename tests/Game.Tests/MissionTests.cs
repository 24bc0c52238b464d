/*
 * Plays missions through Play and checks the game's rules from outside. It covers when fights
 * start and end, waves, damage, traps, checkpoints and respawns, what the warp saves and unlocks,
 * how kills pay money and experience, and how music, level pieces and the arena result react. The
 * helpers below stand in for long walks and fights: they teleport the player, kill every monster,
 * mark sets as won or leave by the warp, then run frames so the scene reacts. Tests read the
 * outcome from GlobalVar statics, PlayerPrefs, objects found by name or tag, the shown text and
 * the log.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MissionTests
	{
		/// <summary>
		/// Gathered afresh on every call, so a count reflects spawns and deaths so far.
		/// </summary>
		static GameObject[] Monsters() { return GameObject.FindGameObjectsWithTag("Monster"); }

		/// <summary>
		/// Sends every monster 1000 damage, which these tests treat as lethal, then runs one frame
		/// so the deaths are handled before monsters are counted again.
		/// </summary>
		static void KillAll()
		{
			foreach (GameObject monster in Monsters())
			{
				monster.SendMessage("messageGetDamage", 1000f);
			}
			EngineHost.RunFrame();
		}

		/// <summary>
		/// Puts the player at x on the walking line (y 0.95, z 0) and runs one frame so the scene
		/// reacts to the new place before the test goes on.
		/// </summary>
		static void Teleport(float x)
		{
			GlobalVar.player.position = new Vector3(x, 0.95f, 0);
			EngineHost.RunFrame();
		}

		/// <summary>
		/// The 1.2 s wait is longer than the 1.1 s the other tests allow for a load to reach the
		/// log.
		/// </summary>
		static void LeaveByTheWarp(Play play)
		{
			Teleport(GameObject.Find("WarpPoint").transform.position.x);
			play.Do("wait 1.2");
		}

		/// <summary>
		/// Tells the mission's 0INIT object how many sets count as won, so a test can start past
		/// those fights.
		/// </summary>
		static void SetWon(int sets)
		{
			GameObject.Find("0INIT").SendMessage("messageSetInMissionWin", sets);
		}

		[Fact]
		public void FightStartsPastTheMiddleOfItsSegmentAndIsWonOnItsLastWave()
		{
			using (Play play = new Play("Mission1_1"))
			{
				Assert.Equal("Mission1_1", PlayerPrefs.GetString("continueMission"));
				// Two seconds of walking reach x 8.3 to 8.9, about 4.2 to 4.5 units a second. That
				// is still short of the point where the fight starts, which the next 0.25 s
				// crosses.
				play.Do("hold RightArrow 2");
				Assert.InRange(GlobalVar.player.position.x, 8.3f, 8.9f);
				Assert.False(GlobalVar.fightMode);
				play.Do("hold RightArrow 0.25");
				Assert.True(GlobalVar.fightMode);
				Assert.Equal(3, Monsters().Length);
				foreach (GameObject monster in Monsters())
				{
					float x = monster.transform.position.x;
					// Monsters appear at x 5 or less or at x 13 or more, outside the fight's
					// stretch of path.
					Assert.True(x <= 5 || x >= 13, "spawned beside the segment at " + x);
				}
				// The first KillAll brings a second wave of three monsters, and the second KillAll
				// ends the fight.
				KillAll();
				EngineHost.RunFrame();
				Assert.True(GlobalVar.fightMode);
				Assert.Equal(3, Monsters().Length);
				KillAll();
				EngineHost.RunFrame();
				Assert.False(GlobalVar.fightMode);
				// Winning slows time to a quarter and holds control back for a while, counted down
				// in isCanControlCounter.
				Assert.Equal(0.25f, Time.timeScale);
				Assert.True(GlobalVar.isCanControlCounter > 0);
				play.Do("wait 2", "hold RightArrow 8");
				Assert.True(GlobalVar.fightMode);
				// After the slow-down, eight more seconds of walking reach the next fight between
				// x 36 and 42.
				Assert.InRange(GlobalVar.player.position.x, 36, 42);
			}
		}

		[Fact]
		public void ThePlayerWalksOnlyWhenControlIsAllowedAndStaysOnThePath()
		{
			using (Play play = new Play("Mission1_1"))
			{
				// x 0 is the left end of the path: holding left from there does not move the
				// player.
				play.Do("hold LeftArrow 1");
				Assert.Equal(0f, GlobalVar.player.position.x, 3);
				GlobalVar.isCanControl = false;
				play.Do("hold RightArrow 0.5");
				Assert.Equal(0f, GlobalVar.player.position.x, 3);
				GlobalVar.isCanControl = true;
				// With 0.5 s on the counter, the first 0.4 s of holding moves nothing. Of the next
				// 0.6 s, about 0.5 s is walked, which at roughly 4 units a second lands the player
				// between 1.5 and 2.5.
				GlobalVar.isCanControlCounter = 0.5f;
				play.Do("hold RightArrow 0.4");
				Assert.Equal(0f, GlobalVar.player.position.x, 3);
				play.Do("hold RightArrow 0.6");
				Assert.InRange(GlobalVar.player.position.x, 1.5f, 2.5f);
				// CastAttack(1) gives null here, and an attack-end event sent with no attack under
				// way must log no error.
				Assert.Null(GlobalVar.player.GetComponent<ScriptCasting>().CastAttack(1));
				play.Do("send Player aniCallAtkEnd2");
				Assert.DoesNotContain(play.Log, line => line.StartsWith("Error"));
			}
		}

		[Fact]
		public void TheBossSetPlacesTheFourthMonster()
		{
			using (Play play = new Play("Mission1_4"))
			{
				play.Do("hold RightArrow 7");
				Assert.True(GlobalVar.fightModeBoss);
				Assert.NotNull(GameObject.Find("Boss(Clone)"));
			}
		}

		[Fact]
		public void AttackEventsShowTheEffectPushAndDamageWhatIsInTheShape()
		{
			using (Play play = new Play("Mission1_1"))
			{
				play.Do("hold RightArrow 2.3");
				GameObject monster = Monsters()[0];
				// The monster stands beyond one end of the 6 to 12 stretch, so the player is put
				// at the nearer end, where the attack's shape can reach it.
				float edge = monster.transform.position.x < 6 ? 6 : 12;
				Teleport(edge);
				play.Do("send Player aniCallAtk1");
				Assert.NotNull(GameObject.Find("EffectAtk(Clone)"));
				Assert.True(GlobalVar.player.GetComponent<ScriptPlayerControl>().velocity.x > 2.5f);
				ScriptMonster script = monster.GetComponent<ScriptMonster>();
				float hp = script.hp;
				// The attack's push moved the player, so the teleport puts it back at the edge
				// before the damage event.
				Teleport(edge);
				play.Do("send Player aniCallAtkEnd1");
				Assert.Equal(hp - GlobalVar.atkDamage, script.hp);
				Vector3 offset = GlobalVar.cam.position - GlobalVar.player.position;
				Assert.NotEqual(3f, offset.y, 3);
			}
		}

		[Fact]
		public void AHitOnABossPartLandsOnTheBoss()
		{
			using (Play play = new Play("Mission1_4"))
			{
				play.Do("hold RightArrow 7");
				ScriptMonster boss = GameObject.Find("Boss(Clone)").GetComponent<ScriptMonster>();
				float arm = GameObject.Find("BossArm").transform.position.x;
				// Standing 2.4 units right of BossArm puts the arm in the attack's shape. The hit
				// on that part is booked on the boss, whose health the assert takes to start at
				// 200.
				Teleport(arm + 2.4f);
				play.Do("send Player aniCallAtk1");
				Assert.Equal(200 - GlobalVar.atkDamage, boss.hp);
				Assert.DoesNotContain(play.Log, line => line.StartsWith("Error"));

				// The boss's damage number is an NGUI label that rises and fades.
				UILabel number = Play.Get<UILabel>("DamageTextNGUI(Clone)");
				Assert.Contains(GlobalVar.atkDamage.ToString(), play.Screen);
				float y = number.transform.position.y, alpha = number.color.a;
				play.Do("wait 0.2");
				Assert.True(number.transform.position.y > y);
				Assert.True(number.color.a < alpha);
			}
		}

		[Fact]
		public void TrapDamageHurtsAndAtNoHealthThePlayerRespawnsAtTheActiveCheckpoint()
		{
			using (Play play = new Play("Mission1_1"))
			{
				SetWon(1);
				Teleport(13);
				play.Do("wait 0.1", "hold RightArrow 7");
				Assert.True(GlobalVar.fightMode);
				play.Do("send TrapShake messageSendDamage");
				// One trap hit takes 0.05 from full health 1. Twenty hits in all bring it to 1 −
				// 20 × 0.05 = 0, and the respawn checked below sets it back to 1.
				Assert.Equal(0.95f, GlobalVar.hp, 3);
				for (int i = 0; i < 19; i++)
				{
					play.Do("send TrapShake messageSendDamage");
				}
				Assert.Equal(1f, GlobalVar.hp);
				Assert.False(GlobalVar.fightMode);
				play.Do("wait 0.1");
				Assert.Empty(Monsters());
				// The respawn puts the player back at CheckPoint1, near x 13, with the fight and
				// its monsters cleared.
				Assert.InRange(GlobalVar.player.position.x, 12.9f, 13.1f);
				Assert.True(Play.Get<ScriptCheckPoint>("CheckPoint1").isLastCheckPoint);
				play.Do("hold RightArrow 7");
				Assert.True(GlobalVar.fightMode);
				Assert.Equal(6, GlobalVar.indexPathFightMode[0]);
			}
		}

		[Fact]
		public void WarpGivesTheNoHitAndNoSkillAchievementsAndLoadsTheNextMission()
		{
			using (Play play = new Play("Mission1_1"))
			{
				// With five sets counted as won and no hit taken or skill used, reaching the warp
				// at x 108 earns the three achievements checked below.
				SetWon(5);
				GlobalVar.money += 10;
				GlobalVar.exp += 60;
				Teleport(108);
				play.Do("wait 1.2");
				Assert.Equal(1, PlayerPrefs.GetInt("aDodgeMaster"));
				Assert.Equal(1, PlayerPrefs.GetInt("aSwordMaster"));
				Assert.Contains("Fly Like a Butterfly", GlobalVar.achiveUnlock);
				Assert.Contains("level Mission1_2", play.Log);
				// The next mission's start loads the save that the warp wrote.
				Assert.Equal(110, GlobalVar.money);
				Assert.Equal(60, GlobalVar.exp);
			}
		}

		[Fact]
		public void LeavingTheLastPartOfAMissionUnlocksTheNextMapAndKeepsAHigherValue()
		{
			using (Play play = new Play("Mission1_4"))
			{
				LeaveByTheWarp(play);
				play.Do("wait 2", "click btPlay", "wait 3", "click btMapM2");
				Assert.Equal(2, PlayerPrefs.GetInt("missionUnlock"));
				Assert.Contains("GO>", play.Screen);

				// Play.Load starts another mission in the same run, so the save carries over.
				// Mission3_4 raises missionUnlock to 4, and the later Mission1_4 does not lower it
				// to 2.
				play.Load("Mission3_4");
				LeaveByTheWarp(play);
				play.Do("wait 2", "click btPlay", "wait 3", "click btMapArena");
				Assert.Equal(4, PlayerPrefs.GetInt("missionUnlock"));
				Assert.Contains("GO>", play.Screen);

				play.Load("Mission1_4");
				LeaveByTheWarp(play);
				Assert.Equal(4, play.Log.FindAll(line => line == "level MainMenu").Count);
				Assert.Equal(4, PlayerPrefs.GetInt("missionUnlock"));
			}
		}

		[Fact]
		public void AHitCostsTheDodgeAchievementAndTheTutorialUnlocksMissions()
		{
			using (Play play = new Play("MissionTutorial"))
			{
				SetWon(2);
				play.Do("send TrapShake messageSendDamage");
				// x 72 reaches the tutorial's warp. The single trap hit above keeps aDodgeMaster
				// at 0, and leaving unlocks mission 1.
				Teleport(72);
				play.Do("wait 1.2");
				Assert.Equal(0, PlayerPrefs.GetInt("aDodgeMaster"));
				Assert.Equal(1, PlayerPrefs.GetInt("missionUnlock"));
				// The log's first two lines are left out, so the MainMenu load must come after
				// them.
				Assert.Contains("level MainMenu", play.Log.GetRange(2, play.Log.Count - 2));
			}
		}

		[Fact]
		public void LevelPiecesFallShuttleBreakShowAndTurn()
		{
			using (Play play = new Play("Mission1_1"))
			{
				SetWon(1);
				Transform block = GameObject.Find("FallBlock").transform;
				// Half a second after the player stands there, FallBlock is no longer at x 16.05
				// and sits at y −0.5. It is removed 1.5 s later, and a Particle clone appears.
				Teleport(block.position.x);
				play.Do("wait 0.5");
				Assert.NotEqual(16.05f, block.position.x, 4);
				Assert.Equal(-0.5f, block.position.y, 2);
				play.Do("wait 1.5");
				Assert.Null(GameObject.Find("FallBlock"));
				Assert.NotNull(GameObject.Find("Particle(Clone)"));

				// From x 20, the player passes x 20.5 within 2 s without any input.
				Teleport(20);
				play.Do("wait 2");
				Assert.True(GlobalVar.player.position.x > 20.5f);

				// The hint is shown while the player is at x 27 and is gone once the player is at
				// x 30.
				Teleport(27);
				play.Do("wait 1");
				Assert.Contains("Watch out for traps!", play.Screen);
				Teleport(30);
				play.Do("wait 1");
				Assert.DoesNotContain("Watch out for traps!", play.Screen);

				Teleport(25);
				// Ten attack events at x 25 break Prop, which is gone 3 s later.
				for (int i = 0; i < 10; i++)
				{
					play.Do("send Player aniCallAtk1");
				}
				play.Do("wait 3");
				Assert.Null(GameObject.Find("Prop"));

				// Over 2.1 s the Water turns, and at least three more Particle clones appear.
				Quaternion water = GameObject.Find("Water").transform.rotation;
				int particles = EngineHost.SceneObjects().FindAll(go => go.name == "Particle(Clone)").Count;
				play.Do("wait 2.1");
				Assert.NotEqual(water, GameObject.Find("Water").transform.rotation);
				Assert.True(EngineHost.SceneObjects().FindAll(go => go.name == "Particle(Clone)").Count >= particles + 3);

				// SetStart sets SetPar's emission rate to 10 and its child's to 5, and SetEnd
				// stops the child.
				play.Do("send SetPar SetStart");
				Assert.Equal(10f, Play.Get<ParticleSystem>("SetPar").emissionRate);
				Assert.Equal(5f, Play.Get<ParticleSystem>("SetParChild").emissionRate);
				play.Do("send SetPar SetEnd");
				Assert.Equal(0f, Play.Get<ParticleSystem>("SetParChild").emissionRate);
			}
		}

		[Fact]
		public void AnAttackEffectDestroyedOnTheMovingBlockSendsItNoTriggerExit()
		{
			using (Play play = new Play("MissionTutorial"))
			{
				// The walk brings the player onto the tutorial's moving block, where attack
				// effects are destroyed. Physics.Report sends no OnTriggerExit for a pair with a
				// destroyed collider, so no error may be logged.
				play.Do("hold RightArrow 0.9", "wait 3", "hold RightArrow 1.5");
				for (int i = 0; i < 3; i++)
				{
					play.Do("send Player aniCallAtk1", "wait 0.6");
				}
				Assert.DoesNotContain(play.Log, line => line.StartsWith("Error:"));
			}
		}

		[Fact]
		public void KillsDropCoinsThatPayAndGiveExperienceLevelsAndPoints()
		{
			using (Play play = new Play("Mission1_1"))
			{
				play.Do("hold RightArrow 2.3");
				// With 2999 money and 95 exp, one kill crosses 3000 money, which earns aYouRich,
				// and raises the level.
				GlobalVar.money = 2999;
				GlobalVar.exp = 95;
				GameObject monster = Monsters()[0];
				monster.SendMessage("messageGetDamage", 10f);
				EngineHost.RunFrame();
				tk2dTextMesh number = GameObject.Find("DamageText(Clone)").GetComponent<tk2dTextMesh>();
				float y = number.transform.position.y;
				Assert.Equal("10", number.ShownText);
				play.Do("wait 0.3");
				Assert.True(number.transform.position.y > y);
				Assert.True(number.ShownColor.a < 1);
				// This 100 damage kills the monster: the level goes to 1 with one stat point, and
				// exp falls from 95 to 5. Its coins, picked up within 3 s, pay 1 to 3, so 2999
				// becomes 3000 to 3002.
				monster.SendMessage("messageGetDamage", 100f);
				Assert.Equal(1, GlobalVar.level);
				Assert.Equal(1, GlobalVar.statPoint);
				Assert.Equal(5, GlobalVar.exp);
				play.Do("wait 3");
				Assert.InRange(GlobalVar.money, 3000, 3002);
				Assert.Equal(1, PlayerPrefs.GetInt("aYouRich"));
				Assert.Contains("Dollar Man", GlobalVar.achiveUnlock);
				int money = GlobalVar.money;
				Monsters()[0].SendMessage("messageGetDamage", 100f);
				play.Do("wait 3");
				// The next kill's coins pay 2 to 4.
				Assert.InRange(GlobalVar.money - money, 2, 4);
			}
		}

		[Fact]
		public void SwordFollowsTheSavedLevelUnlessAStatIsAtTierFour()
		{
			using (Play play = new Play())
			{
				// A fresh run: the level is only in the save.
				PlayerPrefs.SetInt("level", 10);
				// With level 10 in the save, the sword shown is renSword[1]. A stat at tier four
				// with isChangeSword set switches it to renSword[8] and earns aTemplar.
				GlobalVar.level = 0;
				play.Load("Mission1_1");
				ScriptSwordChange sword = Play.Get<ScriptSwordChange>("Player");
				Assert.True(sword.renSword[1].enabled);
				Assert.False(sword.renSword[0].enabled);
				GlobalVar.skillLevel = 4;
				GlobalVar.isChangeSword = true;
				EngineHost.RunFrame();
				Assert.True(sword.renSword[8].enabled);
				Assert.False(sword.renSword[1].enabled);
				Assert.Equal(1, PlayerPrefs.GetInt("aTemplar"));
				// GlobalVar's fields are static, so skillLevel is set back before later tests run.
				GlobalVar.skillLevel = 0;
			}
		}

		[Fact]
		public void SceneMusicBringsInTheFightMusicAndOutAfterAndFadesOnLeaving()
		{
			using (Play play = new Play("Mission1_1"))
			{
				AudioSource music = Play.Get<AudioSource>("XMusicBGM");
				AudioSource fight = Play.Get<AudioSource>("XMusicFightMode");
				Assert.True(music.isPlaying);
				// The background music plays at 0.75 until a fight begins, then drops to 0.025
				// under the fight music. Two KillAll calls clear both waves, and 3 s later the
				// music is back at 0.75.
				Assert.Equal(0.75f, music.volume);
				play.Do("hold RightArrow 2.3", "wait 2");
				Assert.True(fight.isPlaying);
				Assert.Equal(0.025f, music.volume, 3);
				KillAll();
				KillAll();
				play.Do("wait 3");
				Assert.False(fight.isPlaying);
				Assert.Equal(0.75f, music.volume, 3);
				// changeSceneMusicDown fades the music, which falls below 0.6 within 0.5 s.
				play.Do("send XSoundSceneControl changeSceneMusicDown", "wait 0.5");
				Assert.True(music.volume < 0.6f);
			}
		}

		[Fact]
		public void TheBossDeathPlaysTheVictoryClip()
		{
			using (Play play = new Play("Mission1_4"))
			{
				play.Do("hold RightArrow 7");
				// No frame runs after the damage, so the victory clip must already be set and
				// playing when SendMessage returns.
				GameObject.Find("Boss(Clone)").SendMessage("messageGetDamage", 1000f);
				AudioSource fight = Play.Get<AudioSource>("XMusicFightMode");
				Assert.Equal("victory", fight.clip.name);
				Assert.True(fight.isPlaying);
			}
		}

		[Fact]
		public void ArenaResultSwingsInPulsesAndItsButtonsRetryOrQuit()
		{
			using (Play play = new Play("MissionArena"))
			{
				Camera cam = Play.Get<Camera>("ResultCamera");
				Assert.False(cam.enabled);
				play.Do("send ResultArena activeResult");
				Assert.True(cam.enabled);
				// Over 3 s Light0's alpha changes as the result pulses, and the camera swings in
				// to (0, −300, −8).
				float light = Play.Get<Renderer>("Light0").material.color.a;
				play.Do("wait 3");
				Assert.NotEqual(light, Play.Get<Renderer>("Light0").material.color.a);
				Assert.True(Vector3.Distance(cam.transform.position, new Vector3(0, -300, -8)) < 0.2f);
				play.Do("click btRetry", "wait 1.1");
				Assert.False(cam.enabled);
				play.Do("send ResultArena activeResult", "wait 3");
				// btQuit is pressed by touch, held over two Stationary frames, and exactly one
				// timePlayToExit line must reach the log.
				play.Touch("btQuit", TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Stationary, TouchPhase.Ended);
				play.Do("wait 1.1");
				Assert.Single(play.Log.FindAll(line => line.Contains("timePlayToExit")));
				// The log's first two lines are left out, so the MainMenu load must come after
				// them.
				Assert.Contains("level MainMenu", play.Log.GetRange(2, play.Log.Count - 2));
			}
		}
	}
}
