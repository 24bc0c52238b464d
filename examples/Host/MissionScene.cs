// Builds the mission scenes MissionTutorial, Mission1_1 to Mission3_4 and MissionArena: the path
// and ground, "0INIT", the player, the camera, the monster, coin and effect prefabs, checkpoints,
// the warp point, the level pieces, the scene music and GUI_Main.
using System.Collections.Generic;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
	public static class MissionScene
	{
		/// <summary>
		/// Distance in x between path nodes: node i sits at x i * Spacing, so index 8 is at x 48.
		/// </summary>
		public const float Spacing = 6f;

		/// <summary>
		/// The path index at which each fight set of a mission starts, as ScriptInit's ladder has it.
		/// </summary>
		static readonly Dictionary<string, int[]> ladder = new Dictionary<string, int[]> {
			{"0_0", new[] {8, 10}},
			{"1_1", new[] {1, 6, 9, 14, 16}}, {"1_2", new[] {5, 7, 11, 13, 16}}, {"1_3", new[] {5, 7, 11, 16}}, {"1_4", new[] {4}},
			{"2_1", new[] {3, 6, 9, 12, 14}}, {"2_2", new[] {2, 4, 7, 10, 13, 15}}, {"2_3", new[] {1, 3, 10, 13, 17, 20}}, {"2_4", new[] {1}},
			{"3_1", new[] {1, 4, 6}}, {"3_2", new[] {1, 3, 5, 14, 16, 18, 30, 49}}, {"3_3", new[] {1, 3, 10, 15, 17, 21, 32, 34}}, {"3_4", new[] {1}},
			{"4_0", new int[0]}};

		/// <summary>
		/// Turns a scene name into mission and sub numbers and builds the scene, or returns false
		/// for a name it can't build. The tutorial is 0_0 and the arena is 4_0, and both lead back
		/// to MainMenu.
		/// </summary>
		public static bool Build(string level)
		{
			if (level == "MissionTutorial")
			{
				Build(level, 0, 0, "MainMenu");
				return true;
			}
			if (level == "MissionArena")
			{
				Build(level, 4, 0, "MainMenu");
				return true;
			}
			// Mission2_3 passes: it has 10 characters and '_' at index 8, and level[7] + "_" +
			// level[9] joins char and string into the key "2_3". A name such as Mission5_1 fails
			// on the key.
			if (level.Length == 10 && level.StartsWith("Mission") && level[8] == '_' && ladder.ContainsKey(level[7] + "_" + level[9]))
			{
				int mission = level[7] - '0', sub = level[9] - '0';
				// Subtracting '0' turns the digit characters into numbers. Sub 4 is the last part
				// and returns to MainMenu; any other goes to the next part, as Mission2_3 goes to
				// Mission2_4.
				Build(level, mission, sub, sub == 4 ? "MainMenu" : "Mission" + mission + "_" + (sub + 1));
				return true;
			}
			return false;
		}

		static void Build(string level, int mission, int sub, string nextScene)
		{
			int[] sets = ladder[mission + "_" + sub];
			// last is the final path index, two past the last fight set, or 7 with no sets, as in
			// the arena. For 1_4, sets {4}, last is 6 and the path has nodes 0 to 6.
			int last = (sets.Length > 0 ? sets[sets.Length - 1] : 5) + 2;
			iTweenPath path = Make("Path", Vector3.zero).AddComponent<iTweenPath>();
			path.pathName = level;
			for (int i = 0; i <= last; i++)
			{
				path.nodes.Add(new Vector3(i * Spacing, 0, 0));
			}

			// The longest stretch free of fights takes the level pieces.
			float from = 2, to = sets.Length > 0 ? sets[0] * Spacing : last * Spacing - 1;
			for (int k = 0; k < sets.Length; k++)
			{
				// A stretch starts 2 past the node after set k and ends at the next set's node, or
				// 1 short of the last node. For 1_1 (sets 1, 6, 9, 14, 16, last 18) the first
				// stretch, 2 to 6, loses to 14 to 36, which is 22 long. 62 to 84 ties it, and
				// since the test is strict, the earlier one stays.
				float start = (sets[k] + 1) * Spacing + 2;
				float end = k + 1 < sets.Length ? sets[k + 1] * Spacing : last * Spacing - 1;
				if (end - start > to - from)
				{
					from = start;
					to = end;
				}
			}
			// The pieces reach from the pit at from + 1 to the emitter at from + 19, so a stretch
			// needs 20 to hold them all.
			bool roomy = to - from >= 20;
			float pit = from + 1;
			if (roomy)
			{
				Ground(-6, pit);
				// The ground stops at the pit and starts again 2.1 later, leaving the gap Pit
				// fills. For 1_1 the pit is at 15, so the ground runs from -6 to 15 and from 17.1
				// to 114.
				Ground(pit + 2.1f, last * Spacing + 6);
				LevelPieces.Pit(pit);
				LevelPieces.MoveBlock(from + 6);
				LevelPieces.Others(from + 11);
			}
			else
			{
				Ground(-6, last * Spacing + 6);
				// Without room, no pit or moving block is built, and the other pieces start half a
				// unit into the stretch.
				LevelPieces.Others(from + 0.5f);
			}

			// GUI_Main first, so that its Start loads the save before the player's scripts read it.
			GuiMainScene.Build();
			if (level == "MissionTutorial")
			{
				GuiMainScene.TutorialIcons();
			}

			// One effect prefab fills all 15 slots of effectAtk.
			GameObject effect = Trigger("EffectAtk", Vector3.zero, new Vector3(3, 2, 2));
			effect.tag = "BoundPlayerAtkOut";
			EngineHost.MakePrefab(effect);
			GameObject player = Player(effect);
			// The player starts at (0.5, 0.95), so the camera starts at (0.5, 3.95, -12), behind
			// and above it.
			Camera cam = Cam("Main Camera", player.transform.position + new Vector3(0, 3, -12), false);
			cam.tag = "MainCamera";
			cam.gameObject.AddComponent<ScriptCameraControl>();

			GameObject text = Text("DamageText", Vector3.zero, string.Empty).gameObject;
			text.AddComponent<ScriptTextShowDamage>();
			EngineHost.MakePrefab(text);
			GameObject coin = Make("Coin", Vector3.zero);
			coin.AddComponent<MeshRenderer>();
			coin.AddComponent<Rigidbody>();
			coin.AddComponent<ScriptMoney>().sf_getCoine = Clip("get coin");
			EngineHost.MakePrefab(coin);

			GameObject init = Make("0INIT", Vector3.zero);
			ScriptInit script = init.AddComponent<ScriptInit>();
			script.missionNumber = mission;
			script.subMissionNumber = sub;
			script.pathName = level;
			// Three monsters of 30, 40 and 50 hp and then the boss, in that order, all dropping
			// the same coin prefab; the boss has its own damage text.
			script.monster = new[] {Monster("Monster1", 30, text, coin), Monster("Monster2", 40, text, coin), Monster("Monster3", 50, text, coin), Boss(coin)};
			// Checkpoint 0 is at x 0, and one more goes one unit past the node after each fight
			// set, numbered k + 1. For 1_4 that is (4 + 1) * 6 + 1 = 31.
			List<Transform> checkPoints = new List<Transform> {CheckPoint(0, 0)};
			for (int k = 0; k < sets.Length; k++)
			{
				checkPoints.Add(CheckPoint((sets[k] + 1) * Spacing + 1, k + 1));
			}
			script.checkPoint = checkPoints.ToArray();

			// The warp point stands on the last node, x 36 for 1_4.
			Trigger("WarpPoint", new Vector3(last * Spacing, 1.5f, 0), new Vector3(1, 4, 4)).AddComponent<ScriptWarpPointNextScene>().nameNextScene = nextScene;

			// Sound names each clip after its source.
			Sound("XMusicBGM", Vector3.zero);
			Sound("XSoundBGM", Vector3.zero);
			Sound("XMusicFightMode", Vector3.zero);
			Make("XSoundSceneControl", Vector3.zero).AddComponent<ScriptSceneSoundControl>().sf_victory = Clip("victory");

			if (level == "MissionArena")
			{
				ResultArena();
			}
		}

		/// <summary>
		/// A box spanning from to to in x, 5 tall and centered at y -2.5, so its top is at y 0.
		/// </summary>
		static void Ground(float from, float to)
		{
			GameObject ground = Box("Terrain", new Vector3((from + to) / 2, -2.5f, 0), new Vector3(to - from, 5, 4));
			ground.tag = "Terrain";
		}

		static GameObject Player(GameObject effect)
		{
			// Centered at 0.95 and 1.8 tall, the player's bottom is at 0.05, just over the ground.
			GameObject player = Box("Player", new Vector3(0.5f, 0.95f, 0), new Vector3(0.8f, 1.8f, 0.8f));
			player.tag = "Player";
			player.AddComponent<Rigidbody>();
			ScriptPlayerControl control = player.AddComponent<ScriptPlayerControl>();
			control.effectAtk = new GameObject[15];
			for (int i = 0; i < 15; i++)
			{
				control.effectAtk[i] = effect;
			}
			ScriptReciveCommandFromPlayerAnimation receive = player.AddComponent<ScriptReciveCommandFromPlayerAnimation>();
			receive.player = control;
			receive.cast = player.AddComponent<ScriptCasting>();
			ScriptSwordChange sword = player.AddComponent<ScriptSwordChange>();
			sword.renSword = new Renderer[9];
			for (int i = 0; i < 9; i++)
			{
				// Nine renderers, each on its own child half a unit to the player's right.
				sword.renSword[i] = Make("Sword" + i, player.transform.position + Vector3.right * 0.5f, player.transform).AddComponent<MeshRenderer>();
			}
			return player;
		}

		static GameObject Monster(string name, float hp, GameObject text, GameObject coin)
		{
			// Built at the origin and then turned into a prefab.
			GameObject monster = Trigger(name, Vector3.zero, new Vector3(1, 1.8f, 1));
			monster.tag = "Monster";
			monster.AddComponent<MeshRenderer>();
			ScriptMonster script = monster.AddComponent<ScriptMonster>();
			script.hp = hp;
			script.textDamage = text;
			script.coin = coin;
			EngineHost.MakePrefab(monster);
			return monster;
		}

		/// <summary>
		/// The boss, with a hit part on its arm that hands hits to the boss, and an NGUI damage text.
		/// </summary>
		static GameObject Boss(GameObject coin)
		{
			UILabel text = Label("DamageTextNGUI", Vector3.zero, string.Empty);
			text.gameObject.AddComponent<ScriptTextShowDamageNGUI>().iText = text;
			EngineHost.MakePrefab(text.gameObject);
			GameObject boss = Monster("Boss", 200, text.gameObject, coin);
			GameObject arm = Trigger("BossArm", new Vector3(1.5f, 0.5f, 0), new Vector3(1, 0.5f, 1), boss.transform);
			arm.tag = "Monster";
			arm.AddComponent<ScriptAI3_3Bound>().goScript = boss.GetComponent<ScriptMonster>();
			// The arm is made after Monster has already turned the boss into a prefab, so
			// MakePrefab runs once more to take the new child out of the scene too.
			EngineHost.MakePrefab(boss);
			return boss;
		}

		static Transform CheckPoint(float x, int setWinBefore)
		{
			GameObject point = Trigger("CheckPoint" + setWinBefore, new Vector3(x, 1.5f, 0), new Vector3(1, 3, 4));
			point.AddComponent<ScriptCheckPoint>().setWinBefore = setWinBefore;
			return point.transform;
		}

		/// <summary>
		/// The arena's result screen, away from the fight, seen through its own camera.
		/// </summary>
		static void ResultArena()
		{
			// The result screen sits at y -300, apart from the level and from GUI_Main at -500;
			// its camera is 8 in front of it.
			Vector3 at = new Vector3(0, -300, 0);
			Camera cam = Cam("ResultCamera", at + new Vector3(0, 0, -8), false);
			ScriptResultArena result = Make("ResultArena", at).AddComponent<ScriptResultArena>();
			result.cam = cam;
			result.lighting = new Renderer[3];
			for (int i = 0; i < 3; i++)
			{
				result.lighting[i] = Make("Light" + i, at + new Vector3(-3 + 3 * i, 3, 2)).AddComponent<MeshRenderer>();
			}
			result.groundRenderer = Make("ResultGround", at + new Vector3(0, -3, 2)).AddComponent<MeshRenderer>();
			Button("btRetry", at + new Vector3(-1.5f, -1, 0), "Retry");
			Button("btQuit", at + new Vector3(1.5f, -1, 0), "Quit");
			Label("TextResult", at + new Vector3(0, 1.5f, 0), "Arena result");
			result.sf_btRetry = Clip("retry");
			result.sf_btQuit = Clip("quit");
		}
	}
}
