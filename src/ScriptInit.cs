/*
 * Runs one mission scene: at load it links the player, camera and iTween path, and each frame it
 * handles slow motion and the monster fights. updateSpawnMonster compares the player's x with path
 * nodes, and when the current set's threshold is passed, messageStartSpawn enters fight mode and
 * calls the matching m<mission>s<set>w method by name. That method sets waveMax and waveCount and
 * spawns the wave. messageDie counts kills down, and updateWave sends the next wave when waveCount
 * reaches zero. Clearing the last wave raises inMissionMonsterSetWin, which selects the next set's
 * trigger.
 */
using UnityEngine;

public class ScriptInit : MonoBehaviour {

	/// <summary>
	/// Seconds of slow motion left. Update counts it down with Time.deltaTime, which is already
	/// scaled, so 0.5 at a timeScale of 0.5 lasts about one real second.
	/// </summary>
	float isSlowCounter;
	/// <summary>
	/// Time.timeScale applied while isSlowCounter is positive. The handlers set it to 0.5, 0.3 or a
	/// value given by the caller.
	/// </summary>
	float slowValue = 0.5f;

	/// <summary>
	/// Selects the mission branch in updateSpawnMonster and forms the first part of the wave method
	/// name built in messageStartSpawn; mission 2 dispatches to methods named m2s…w.
	/// </summary>
	public int missionNumber;
	/// <summary>
	/// Selects only the branch inside a mission; it is not part of the wave method name.
	/// </summary>
	public int subMissionNumber;
	/// <summary>
	/// Name of the iTween path shared by the player, the camera and the spawn logic; Awake copies
	/// it into GlobalVar.usePathName.
	/// </summary>
	public string pathName;
	/// <summary>
	/// Path nodes read in Start. Triggers compare the player's x with these nodes, so every xPath
	/// used below must have a node at xPath+1.
	/// </summary>
	Vector3[] path;

	/// <summary>
	/// Monster prefabs, addressed 1-based by spawnMonster, so type 1 is element 0; the boss sets
	/// instantiate element 3 directly.
	/// </summary>
	public GameObject[] monster;
	/// <summary>
	/// Number of monster sets cleared in this scene. updateSpawnMonster uses it to pick the single
	/// trigger it tests next, and messageSetInMissionWin can overwrite it.
	/// </summary>
	int inMissionMonsterSetWin;
	/// <summary>
	/// Set number passed to messageStartSpawn; it becomes the middle part of the wave method name,
	/// so set 7 in mission 1 calls m1s7w.
	/// </summary>
	int monsterSet = 0;
	/// <summary>
	/// waveIndex is the wave last sent, counted from 1. Each wave method writes waveMax when it
	/// runs, so the value is only meaningful after wave 1 of a set has been sent.
	/// </summary>
	int waveIndex = 0, waveMax;
	/// <summary>
	/// Monsters still alive in the current wave. The wave method sets it, messageDie decrements it
	/// and respawn zeroes it; zero lets updateWave send the next wave.
	/// </summary>
	int waveCount = 0;

	/// <summary>
	/// Respawn points. The scene needs at least one, because checkPointActiveIndex starts at 0 and
	/// messageRespawnPlayer indexes with it.
	/// </summary>
	public Transform[] checkPoint;
	/// <summary>
	/// Set by messsageSetCheckPointActive; it must stay within checkPoint's length.
	/// </summary>
	int checkPointActiveIndex = 0;

	/// <summary>
	/// Set by messageIsHit and messageIsUseSkill and never cleared here; messageToWarp reads both
	/// to decide the two achievements.
	/// </summary>
	bool isHit, isUseSkill;

	/// <summary>
	/// Unity calls every Awake before any Start, so the player and camera get the path name here
	/// before Start reads the nodes. The scene must contain an object named 0INIT and objects
	/// tagged Player and MainCamera, or these lookups fail.
	/// </summary>
	void Awake()
	{
		GlobalVar.init = GameObject.Find("0INIT").transform;
		GlobalVar.player = GameObject.FindGameObjectWithTag("Player").transform;
		GlobalVar.cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
		
		// Published globally so that other scripts and Start below use the same path as this
		// object.
		GlobalVar.usePathName = pathName;
		
		// SendMessage calls initPathMoveMessage on every component of the player and the camera,
		// passing the same path name so both follow the path used for triggers.
		GlobalVar.player.SendMessage("initPathMoveMessage", GlobalVar.usePathName);
		GlobalVar.cam.SendMessage("initPathMoveMessage", GlobalVar.usePathName);
	}

	// Use this for initialization
	void Start () {
		// The nodes are read here, after Awake has published the name; updateSpawnMonster indexes
		// into this array from the first Update on.
		path = iTweenPath.GetPath(GlobalVar.usePathName);
		GlobalVar.resetParamiterMission();
		// Every scene except the two named here records itself in PlayerPrefs as the mission to
		// continue.
		if(Application.loadedLevelName != "MissionTutorial" && Application.loadedLevelName != "MissionArena")
		{
			// The flag and the scene name are written together, so a stored continueMission always
			// comes with continue set to 1.
			PlayerPrefs.SetInt("continue", 1);
			PlayerPrefs.SetString("continueMission", Application.loadedLevelName);
		}
	}

	// Update is called once per frame
	void Update () {
		// While GlobalVar.isPause is set, the slow-motion countdown freezes and timeScale is left
		// untouched. Spawning and wave checks below still run every frame.
		if(!GlobalVar.isPause)
		{
			// Example: messageSlowTime(1) gives a timeScale of 0.5. Each frame subtracts the
			// scaled deltaTime, so the slow ends after about two real seconds. The else branch
			// then sets the scale back to 1 and clamps any negative leftover to 0.
			if(isSlowCounter > 0)
			{
				isSlowCounter -= Time.deltaTime;
				Time.timeScale = slowValue;
			}
			else
			{
				isSlowCounter = 0;
				Time.timeScale = 1;
			}
		}
	
		// Order matters here. The trigger check may start a set and send wave 1 in this frame
		// before updateWave checks waveCount and the monster count.
		updateSpawnMonster();
		updateWave();
	}

	/// <summary>
	/// Starts a 0.5 slow only when no slow is running (counter at or below 0.01), so repeated calls
	/// during an active slow neither extend it nor deepen it.
	/// </summary>
	void messageSlowTime(float t)
	{
		if(isSlowCounter <= 0.01f)
		{
			slowValue = 0.5f;
			isSlowCounter = t;
		}
	}

	/// <summary>
	/// Uses the same guard as messageSlowTime but a deeper 0.3 scale; whichever of the two arrives
	/// first while no slow is running takes effect.
	/// </summary>
	void messageSlowTimeMore(float t)
	{
		if(isSlowCounter <= 0.01f)
		{
			slowValue = 0.3f;
			isSlowCounter = t;
		}
	}

	/// <summary>
	/// Unlike the two message handlers, this overrides any running slow unconditionally; messageDie
	/// uses it for the effect at the end of a set.
	/// </summary>
	void slowMotion(float t, float val)
	{
		slowValue = val;
		isSlowCounter = t;
	}

	/// <summary>
	/// Starts a monster set: it turns on fight mode, resets the wave index and dispatches wave 1 to
	/// a method name built from missionNumber and the set number.
	/// </summary>
	void messageStartSpawn(int waveSetMonster)
	{
		GlobalVar.fightMode = true;
		// Set 100 is the boss set and does not get the 0.5 control counter; every other set does.
		if(waveSetMonster != 100)	GlobalVar.isCanControlCounter = 0.5f;
		monsterSet = waveSetMonster;
		waveIndex = 1;
		// For mission 3 and set 12 this sends to m3s12w(1). SendMessage finds the method by name
		// on this object's components, so a set number with no matching m…w method spawns nothing.
		this.SendMessage("m" + missionNumber + "s" + monsterSet + "w", waveIndex);
	}

	/// <summary>
	/// Called once per killed monster. A win needs both the last wave (waveIndex equal to waveMax)
	/// and waveCount at or below zero. Example: m1s1w has waveMax 2. Deaths in wave 1 take
	/// waveCount to 0 without a win, and the third death in wave 2 wins the set.
	/// </summary>
	void messageDie()
	{
		waveCount -= 1;
		if(waveIndex == waveMax && waveCount <= 0)
		{
			// Effect at the end of a set: quarter speed for 0.5 scaled seconds, replacing any
			// active slow.
			slowMotion(0.5f, 0.25f);
			GlobalVar.isCanControlCounter = 0.4f;
			// Raising this count is what moves updateSpawnMonster on to the next set's trigger.
			inMissionMonsterSetWin += 1;
			GlobalVar.fightMode = false;
		}
	}

	/// <summary>
	/// Runs only outside fight mode. Each mission and sub-mission branch is an if/else chain on
	/// inMissionMonsterSetWin, so at most one threshold is tested per frame: the first set not yet
	/// cleared. Once the count is past the last entry in a chain, nothing more spawns in that
	/// scene.
	/// </summary>
	void updateSpawnMonster()
	{
		if(GlobalVar.fightMode == false)
		{
			if(missionNumber == 1)
			{
				if(subMissionNumber == 1)
				{
					if(inMissionMonsterSetWin < 1)
					{
						int xPath = 1;
						// The threshold is the x midpoint between node xPath and node xPath+1.
						// Example: nodes at x 10 and 20 give 10 + (20-10)/2 = 15, so the set
						// starts on the first frame the player's x is above 15. Only x is
						// compared.
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							// Records the pair of nodes around the trigger; spawnMonster and the
							// boss wave methods place monsters relative to these two nodes.
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							// Sub-missions of one mission use separate set numbers (here 1–5, then
							// 6–10 and 11–14 below), so each maps to its own m1s…w method.
							messageStartSpawn(1);
						}
					}
					else if(inMissionMonsterSetWin < 2)
					{
						int xPath = 6;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(2);
						}
					}
					else if(inMissionMonsterSetWin < 3)
					{
						int xPath = 9;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(3);
						}
					}
					else if(inMissionMonsterSetWin < 4)
					{
						int xPath = 14;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(4);
						}
					}
					else if(inMissionMonsterSetWin < 5)
					{
						int xPath = 16;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(5);
						}
					}
				}
				else if(subMissionNumber == 2)
				{
					if(inMissionMonsterSetWin < 1)
					{
						int xPath = 5;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(6);
						}
					}
					else if(inMissionMonsterSetWin < 2)
					{
						int xPath = 7;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(7);
						}
					}
					else if(inMissionMonsterSetWin < 3)
					{
						int xPath = 11;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(8);
						}
					}
					else if(inMissionMonsterSetWin < 4)
					{
						int xPath = 13;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(9);
						}
					}
					else if(inMissionMonsterSetWin < 5)
					{
						int xPath = 16;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(10);
						}
					}
				}
				else if(subMissionNumber == 3)
				{
					if(inMissionMonsterSetWin < 1)
					{
						int xPath = 5;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(11);
						}
					}
					else if(inMissionMonsterSetWin < 2)
					{
						int xPath = 7;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(12);
						}
					}
					else if(inMissionMonsterSetWin < 3)
					{
						int xPath = 11;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(13);
						}
					}
					else if(inMissionMonsterSetWin < 4)
					{
						int xPath = 16;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(14);
						}
					}
				}
				else if(subMissionNumber == 4)
				{
					if(inMissionMonsterSetWin < 1)
					{
						int xPath = 4;
						// The boss trigger uses a fixed 2 units past node xPath instead of the
						// midpoint. Example: node 4 at x 30 fires once the player's x goes above
						// 32.
						if(GlobalVar.player.position.x > path[xPath].x + 2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							// Set 100 dispatches to m1s100w, the boss wave.
							messageStartSpawn(100);
						}
					}
				}
			}
			else if(missionNumber == 2)
			{
				// Mission 2 follows the same pattern: sets 1–5, 6–11 and 12–17 across sub-missions
				// 1–3, then boss set 100 in sub-mission 4.
				if(subMissionNumber == 1)
				{
					if(inMissionMonsterSetWin < 1)
					{
						int xPath = 3;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(1);
						}
					}
					else if(inMissionMonsterSetWin < 2)
					{
						int xPath = 6;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(2);
						}
					}
					else if(inMissionMonsterSetWin < 3)
					{
						int xPath = 9;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(3);
						}
					}
					else if(inMissionMonsterSetWin < 4)
					{
						int xPath = 12;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(4);
						}
					}
					else if(inMissionMonsterSetWin < 5)
					{
						int xPath = 14;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(5);
						}
					}
				}
				else if(subMissionNumber == 2)
				{
					if(inMissionMonsterSetWin < 1)
					{
						int xPath = 2;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(6);
						}
					}
					else if(inMissionMonsterSetWin < 2)
					{
						int xPath = 4;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(7);
						}
					}
					else if(inMissionMonsterSetWin < 3)
					{
						int xPath = 7;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(8);
						}
					}
					else if(inMissionMonsterSetWin < 4)
					{
						int xPath = 10;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(9);
						}
					}
					else if(inMissionMonsterSetWin < 5)
					{
						int xPath = 13;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(10);
						}
					}
					else if(inMissionMonsterSetWin < 6)
					{
						int xPath = 15;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(11);
						}
					}
				}
				else if(subMissionNumber == 3)
				{
					if(inMissionMonsterSetWin < 1)
					{
						int xPath = 1;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(12);
						}
					}
					else if(inMissionMonsterSetWin < 2)
					{
						int xPath = 3;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(13);
						}
					}
					else if(inMissionMonsterSetWin < 3)
					{
						int xPath = 10;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(14);
						}
					}
					else if(inMissionMonsterSetWin < 4)
					{
						int xPath = 13;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(15);
						}
					}
					else if(inMissionMonsterSetWin < 5)
					{
						int xPath = 17;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(16);
						}
					}
					else if(inMissionMonsterSetWin < 6)
					{
						int xPath = 20;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(17);
						}
					}
				}
				else if(subMissionNumber == 4)
				{
					if(inMissionMonsterSetWin < 1)
					{
						int xPath = 1;
						if(GlobalVar.player.position.x > path[xPath].x + 2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(100);
						}
					}
				}
			}
			else if(missionNumber == 3)
			{
				// Mission 3 uses sets 1–3, 4–11 and 12–19 across sub-missions 1–3, then boss set
				// 100.
				if(subMissionNumber == 1)
				{
					if(inMissionMonsterSetWin < 1)
					{
						int xPath = 1;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(1);
						}
					}
					else if(inMissionMonsterSetWin < 2)
					{
						int xPath = 4;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(2);
						}
					}
					else if(inMissionMonsterSetWin < 3)
					{
						int xPath = 6;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(3);
						}
					}
				}
				else if(subMissionNumber == 2)
				{
					if(inMissionMonsterSetWin < 1)
					{
						int xPath = 1;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(4);
						}
					}
					else if(inMissionMonsterSetWin < 2)
					{
						int xPath = 3;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(5);
						}
					}
					else if(inMissionMonsterSetWin < 3)
					{
						int xPath = 5;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(6);
						}
					}
					else if(inMissionMonsterSetWin < 4)
					{
						int xPath = 14;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(7);
						}
					}
					else if(inMissionMonsterSetWin < 5)
					{
						int xPath = 16;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(8);
						}
					}
					else if(inMissionMonsterSetWin < 6)
					{
						int xPath = 18;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(9);
						}
					}
					else if(inMissionMonsterSetWin < 7)
					{
						int xPath = 30;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(10);
						}
					}
					else if(inMissionMonsterSetWin < 8)
					{
						// Node 49 and the node after it must exist, so this path needs at least 51
						// nodes.
						int xPath = 49;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(11);
						}
					}
				}
				else if(subMissionNumber == 3)
				{
					if(inMissionMonsterSetWin < 1)
					{
						int xPath = 1;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(12);
						}
					}
					else if(inMissionMonsterSetWin < 2)
					{
						int xPath = 3;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(13);
						}
					}
					else if(inMissionMonsterSetWin < 3)
					{
						int xPath = 10;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(14);
						}
					}
					else if(inMissionMonsterSetWin < 4)
					{
						int xPath = 15;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(15);
						}
					}
					else if(inMissionMonsterSetWin < 5)
					{
						int xPath = 17;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(16);
						}
					}
					else if(inMissionMonsterSetWin < 6)
					{
						int xPath = 21;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(17);
						}
					}
					else if(inMissionMonsterSetWin < 7)
					{
						int xPath = 32;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(18);
						}
					}
					else if(inMissionMonsterSetWin < 8)
					{
						int xPath = 34;
						if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(19);
						}
					}
				}
				else if(subMissionNumber == 4)
				{
					if(inMissionMonsterSetWin < 1)
					{
						int xPath = 1;
						if(GlobalVar.player.position.x > path[xPath].x + 2)
						{
							GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
							messageStartSpawn(100);
						}
					}
				}
			}
			else if(missionNumber == 0 && subMissionNumber == 0)
			{
				// A scene set to mission 0 and sub-mission 0 has two single-wave sets, dispatched
				// to m0s1w and m0s2w.
				if(inMissionMonsterSetWin < 1)
				{
					int xPath = 8;
					if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
					{
						GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
						messageStartSpawn(1);
					}
				}
				else if(inMissionMonsterSetWin < 2)
				{
					int xPath = 10;
					if(GlobalVar.player.position.x > path[xPath].x + (path[xPath+1].x - path[xPath].x)/2)
					{
						GlobalVar.indexPathFightMode[0] = xPath;	GlobalVar.indexPathFightMode[1] = xPath+1;
						messageStartSpawn(2);
					}
				}
			}
		}
	}

	/// <summary>
	/// Advances the waves during a fight. When every monster of the current wave has died
	/// (waveCount 0) and waves remain, it sends the next wave number to the same m…w method.
	/// </summary>
	void updateWave()
	{
		if(GlobalVar.fightMode)
		{
			if(waveCount == 0)
			{
				// No wave is sent after waveMax; messageDie handles the win, not this method.
				if(waveIndex < waveMax)
				{
					waveIndex++;
					this.SendMessage("m" + missionNumber + "s" + monsterSet + "w", waveIndex);
				}
			}
		}

		// A second way out of fight mode, taken once no object tagged Monster remains. This path
		// does not raise inMissionMonsterSetWin, so updateSpawnMonster tests the same set's
		// trigger again.
		if(GameObject.FindGameObjectsWithTag("Monster").Length <= 0 && GlobalVar.fightMode)
		{
			GlobalVar.fightMode = false;
		}
	}

	/// <summary>
	/// Each m…w method sets waveMax for its set. For the requested wave it sets waveCount to the
	/// number of monsters it spawns, and the two must match for messageDie and updateWave to stay
	/// in step. A wave number with no case spawns nothing and leaves waveCount unchanged.
	/// </summary>
	void m0s1w(int wave)
	{
		waveMax = 1;
		switch(wave)
		{
		case 1:	waveCount = 1;
			spawnMonster(1);
			break;
		}
	}

	void m0s2w(int wave)
	{
		waveMax = 1;
		switch(wave)
		{
		case 1:	waveCount = 1;
			spawnMonster(2);
			break;
		}
	}
	
	/// <summary>
	/// Two waves of three type-1 monsters, each from prefab element 0, with waveCount 3 for each
	/// wave.
	/// </summary>
	void m1s1w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 1, 1);
			break;
		case 2:	waveCount = 3;
			spawnMonster(1, 1, 1);
			break;
		}
	}

	void m1s2w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 1, 1, 1);
			break;
		case 2:	waveCount = 2;
			spawnMonster(2, 2);
			break;
		}
	}

	void m1s3w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 1, 2, 2);
			break;
		case 2:	waveCount = 3;
			spawnMonster(1, 1, 2);
			break;
		}
	}

	void m1s4w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 1, 1, 2);
			break;
		case 2:	waveCount = 3;
			spawnMonster(1, 2, 2);
			break;
		}
	}

	void m1s5w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 1, 1, 1);
			break;
		case 2:	waveCount = 2;
			spawnMonster(2, 2);
			break;
		case 3:	waveCount = 3;
			spawnMonster(1, 1, 1);
			break;
		}
	}

	void m1s6w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 1, 1);
			break;
		case 2:	waveCount = 4;
			spawnMonster(1, 2, 2, 2);
			break;
		}
	}

	void m1s7w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 2;
			spawnMonster(3, 3);
			break;
		case 2:	waveCount = 2;
			spawnMonster(2, 2);
			break;
		case 3:	waveCount = 4;
			spawnMonster(2, 2, 3, 3);
			break;
		}
	}

	void m1s8w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(2, 2, 3, 3);
			break;
		case 2:	waveCount = 3;
			spawnMonster(1, 1, 3);
			break;
		case 3:	waveCount = 4;
			spawnMonster(1, 2, 3, 3);
			break;
		}
	}

	void m1s9w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 1, 1);
			break;
		case 2:	waveCount = 4;
			spawnMonster(2, 2, 3, 3);
			break;
		case 3:	waveCount = 4;
			spawnMonster(2, 2, 2, 2);
			break;
		}
	}

	/// <summary>
	/// Four waves here; wave 3 spawns four type-3 monsters from prefab element 2.
	/// </summary>
	void m1s10w(int wave)
	{
		waveMax = 4;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 2, 2);
			break;
		case 2:	waveCount = 2;
			spawnMonster(2, 2);
			break;
		case 3:	waveCount = 4;
			spawnMonster(3, 3, 3, 3);
			break;
		case 4:	waveCount = 4;
			spawnMonster(1, 1, 2, 2);
			break;
		}
	}

	void m1s11w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 1, 3, 3);
			break;
		case 2:	waveCount = 4;
			spawnMonster(2, 2, 3, 3);
			break;
		case 3:	waveCount = 4;
			spawnMonster(1, 2, 3, 3);
			break;
		}
	}

	void m1s12w(int wave)
	{
		waveMax = 4;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 1, 1);
			break;
		case 2:	waveCount = 4;
			spawnMonster(3, 3, 3, 3);
			break;
		case 3:	waveCount = 4;
			spawnMonster(1, 1, 1, 2);
			break;
		case 4:	waveCount = 3;
			spawnMonster(1, 3, 3);
			break;
		}
	}

	void m1s13w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 1;
			spawnMonster(2);
			break;
		case 2:	waveCount = 3;
			spawnMonster(1, 1, 2);
			break;
		case 3:	waveCount = 3;
			spawnMonster(3, 3, 3);
			break;
		}
	}

	void m1s14w(int wave)
	{
		waveMax = 5;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 3, 3);
			break;
		case 2:	waveCount = 4;
			spawnMonster(1, 3, 3, 3);
			break;
		case 3:	waveCount = 4;
			spawnMonster(1, 1, 2, 2);
			break;
		case 4:	waveCount = 4;
			spawnMonster(1, 1, 1, 2);
			break;
		case 5:	waveCount = 4;
			spawnMonster(1, 2, 3, 3);
			break;
		}
	}

	/// <summary>
	/// Boss set: waveMax is far above 1, so the single boss death cannot meet messageDie's
	/// waveIndex == waveMax test. Only wave 1 spawns anything.
	/// </summary>
	void m1s100w(int wave)
	{
		waveMax = 10000;
		switch(wave)
		{
		case 1:	waveCount = 1;
			// Sets the cut-scene and boss-fight flags in GlobalVar for other scripts. The boss is
			// then placed 5 units left of the right-hand trigger node, at that node's height and
			// at the left node's z.
			GlobalVar.isCutScene = true;
			GlobalVar.fightModeBoss = true;
			Instantiate(monster[3], new Vector3(path[GlobalVar.indexPathFightMode[1]].x-5, path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z), Quaternion.identity);
			break;
		}
	}
	
	void m2s1w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 1, 1);
			break;
		case 2:	waveCount = 4;
			spawnMonster(1, 1, 2, 2);
			break;
		}
	}

	void m2s2w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 1;
			spawnMonster(2);
			break;
		case 2:	waveCount = 4;
			spawnMonster(1, 1, 1, 1);
			break;
		}
	}

	void m2s3w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 1, 1, 3);
			break;
		case 2:	waveCount = 3;
			spawnMonster(2, 2, 2);
			break;
		}
	}

	void m2s4w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 1, 1, 1);
			break;
		case 2:	waveCount = 4;
			spawnMonster(1, 1, 1, 3);
			break;
		}
	}

	void m2s5w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 1, 2, 3);
			break;
		case 2:	waveCount = 4;
			spawnMonster(1, 1, 2, 2);
			break;
		// A five-monster wave that uses the five-argument overload; waveCount 5 matches the five
		// spawns.
		case 3:	waveCount = 5;
			spawnMonster(1, 1, 2, 3, 3);
			break;
		}
	}

	void m2s6w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 1, 2, 2);
			break;
		case 2:	waveCount = 4;
			spawnMonster(1, 1, 2, 3);
			break;
		case 3:	waveCount = 4;
			spawnMonster(1, 1, 3, 3);
			break;
		}
	}

	void m2s7w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(2, 2, 2);
			break;
		case 2:	waveCount = 4;
			spawnMonster(1, 1, 3, 3);
			break;
		case 3:	waveCount = 3;
			spawnMonster(3, 3, 3);
			break;
		}
	}

	void m2s8w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 5;
			spawnMonster(1, 1, 2, 2, 2);
			break;
		case 2:	waveCount = 4;
			spawnMonster(1, 1, 3, 3);
			break;
		}
	}

	void m2s9w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 2, 2, 3);
			break;
		case 2:	waveCount = 3;
			spawnMonster(2, 2, 3);
			break;
		}
	}

	void m2s10w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 1, 1);
			break;
		case 2:	waveCount = 4;
			spawnMonster(2, 3, 3, 3);
			break;
		}
	}

	void m2s11w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 1, 3);
			break;
		case 2:	waveCount = 4;
			spawnMonster(1, 1, 2, 3);
			break;
		case 3:	waveCount = 3;
			spawnMonster(3, 3, 3);
			break;
		}
	}

	void m2s12w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 2;
			spawnMonster(3, 3);
			break;
		case 2:	waveCount = 3;
			spawnMonster(1, 1, 2);
			break;
		}
	}

	void m2s13w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 2;
			spawnMonster(2, 2);
			break;
		case 2:	waveCount = 1;
			spawnMonster(3);
			break;
		}
	}

	void m2s14w(int wave)
	{
		waveMax = 4;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 1, 1);
			break;
		case 2:	waveCount = 3;
			spawnMonster(2, 2, 2);
			break;
		case 3:	waveCount = 4;
			spawnMonster(1, 1, 2, 3);
			break;
		case 4:	waveCount = 4;
			spawnMonster(1, 1, 1, 3);
			break;
		}
	}

	void m2s15w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(2, 3, 3);
			break;
		case 2:	waveCount = 3;
			spawnMonster(1, 1, 3);
			break;
		case 3:	waveCount = 3;
			spawnMonster(2, 2, 3);
			break;
		}
	}

	void m2s16w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 2;
			spawnMonster(3, 3);
			break;
		case 2:	waveCount = 3;
			spawnMonster(2, 2, 2);
			break;
		}
	}

	void m2s17w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 3, 3);
			break;
		case 2:	waveCount = 2;
			spawnMonster(3, 3);
			break;
		case 3:	waveCount = 4;
			spawnMonster(1, 1, 2, 2);
			break;
		}
	}

	void m2s100w(int wave)
	{
		waveMax = 10000;
		switch(wave)
		{
		case 1:	waveCount = 1;
			GlobalVar.isCutScene = true;
			GlobalVar.fightModeBoss = true;
			Instantiate(monster[3], new Vector3(path[GlobalVar.indexPathFightMode[1]].x-5, path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z), Quaternion.identity);
			break;
		}
	}

	/// <summary>
	/// Mission 3 sets 1–19 use the same layout, with up to six waves in m3s3w.
	/// </summary>
	void m3s1w(int wave)
	{
		waveMax = 4;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 1, 1);
			break;
		case 2:	waveCount = 3;
			spawnMonster(2, 2, 2);
			break;
		case 3:	waveCount = 4;
			spawnMonster(1, 1, 2, 2);
			break;
		case 4:	waveCount = 4;
			spawnMonster(2, 3, 3, 3);
			break;
		}
	}

	void m3s2w(int wave)
	{
		waveMax = 5;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 1, 3, 3);
			break;
		case 2:	waveCount = 4;
			spawnMonster(1, 1, 2, 2);
			break;
		case 3:	waveCount = 5;
			spawnMonster(2, 2, 3, 3, 3);
			break;
		case 4:	waveCount = 4;
			spawnMonster(1, 1, 1, 2);
			break;
		case 5:	waveCount = 4;
			spawnMonster(1, 1, 3, 3);
			break;
		}
	}

	void m3s3w(int wave)
	{
		waveMax = 6;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 1, 2, 3);
			break;
		case 2:	waveCount = 4;
			spawnMonster(1, 1, 1, 2);
			break;
		case 3:	waveCount = 4;
			spawnMonster(2, 2, 3, 3);
			break;
		case 4:	waveCount = 4;
			spawnMonster(1, 1, 2, 2);
			break;
		case 5:	waveCount = 4;
			spawnMonster(1, 2, 3, 3);
			break;
		case 6:	waveCount = 5;
			spawnMonster(1, 1, 1, 2, 2);
			break;
		}
	}

	void m3s4w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 1, 1, 1);
			break;
		case 2:	waveCount = 2;
			spawnMonster(2, 2);
			break;
		}
	}

	void m3s5w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(1, 1, 1, 2);
			break;
		case 2:	waveCount = 4;
			spawnMonster(1, 1, 3, 3);
			break;
		case 3:	waveCount = 2;
			spawnMonster(1, 1);
			break;
		}
	}

	void m3s6w(int wave)
	{
		waveMax = 1;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(2, 2, 2);
			break;
		}
	}

	void m3s7w(int wave)
	{
		waveMax = 1;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(2, 2, 2);
			break;
		}
	}

	void m3s8w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 1, 3);
			break;
		case 2:	waveCount = 3;
			spawnMonster(1, 3, 3);
			break;
		case 3:	waveCount = 3;
			spawnMonster(1, 1, 3);
			break;
		}
	}

	void m3s9w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 2;
			spawnMonster(1, 1);
			break;
		case 2:	waveCount = 4;
			spawnMonster(2, 2, 3, 3);
			break;
		}
	}

	void m3s10w(int wave)
	{
		waveMax = 1;
		switch(wave)
		{
		case 1:	waveCount = 2;
			spawnMonster(2, 2);
			break;
		}
	}

	void m3s11w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 3, 3);
			break;
		case 2:	waveCount = 3;
			spawnMonster(1, 2, 2);
			break;
		}
	}

	void m3s12w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 2;
			spawnMonster(3, 3);
			break;
		case 2:	waveCount = 3;
			spawnMonster(3, 3, 3);
			break;
		}
	}

	void m3s13w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 2;
			spawnMonster(2, 2);
			break;
		case 2:	waveCount = 3;
			spawnMonster(3, 3, 3);
			break;
		case 3:	waveCount = 3;
			spawnMonster(2, 3, 3);
			break;
		}
	}

	void m3s14w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 1, 2);
			break;
		case 2:	waveCount = 2;
			spawnMonster(2, 2);
			break;
		}
	}

	void m3s15w(int wave)
	{
		waveMax = 1;
		switch(wave)
		{
		case 1:	waveCount = 4;
			spawnMonster(2, 3, 3, 3);
			break;
		}
	}

	void m3s16w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(3, 3, 3);
			break;
		case 2:	waveCount = 3;
			spawnMonster(3, 3, 3);
			break;
		}
	}

	void m3s17w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 3;
			spawnMonster(1, 1, 2);
			break;
		case 2:	waveCount = 3;
			spawnMonster(1, 2, 2);
			break;
		}
	}

	void m3s18w(int wave)
	{
		waveMax = 2;
		switch(wave)
		{
		case 1:	waveCount = 2;
			spawnMonster(3, 3);
			break;
		case 2:	waveCount = 2;
			spawnMonster(2, 2);
			break;
		}
	}

	void m3s19w(int wave)
	{
		waveMax = 3;
		switch(wave)
		{
		case 1:	waveCount = 2;
			spawnMonster(3, 3);
			break;
		case 2:	waveCount = 3;
			spawnMonster(2, 2, 2);
			break;
		case 3:	waveCount = 2;
			spawnMonster(3, 3);
			break;
		}
	}

	void m3s100w(int wave)
	{
		waveMax = 10000;
		switch(wave)
		{
		case 1:	waveCount = 1;
			GlobalVar.isCutScene = true;
			GlobalVar.fightModeBoss = true;
			// Same as the other boss sets, except the boss is placed 3 units below the node's
			// height.
			Instantiate(monster[3], new Vector3(path[GlobalVar.indexPathFightMode[1]].x-5, path[GlobalVar.indexPathFightMode[1]].y-3, path[GlobalVar.indexPathFightMode[0]].z), Quaternion.identity);
			break;
		}
	}

	/// <summary>
	/// Spawns one monster of a 1-based type, which must be 1 to monster.Length. Random.Range(1, 3)
	/// returns 1 or 2, so half the time x is 1 to 3.5 units left of the left node and otherwise 1
	/// to 3.5 units right of the right node. y is the right node's height, and z is the left node's
	/// z shifted by up to 0.75 either way.
	/// </summary>
	void spawnMonster(int MonsterNumber1)
	{
		// Example: with nodes at x 10 and 20 and an offset of 2, the left side gives x = 8 and the
		// right side gives x = 22.
		Instantiate(monster[MonsterNumber1-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
	}
	
	/// <summary>
	/// The overloads with more arguments repeat the same placement for each type and draw fresh
	/// random values for every monster, so one wave can land on both sides.
	/// </summary>
	void spawnMonster(int MonsterNumber1, int MonsterNumber2)
	{
		Instantiate(monster[MonsterNumber1-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
		Instantiate(monster[MonsterNumber2-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
	}

	void spawnMonster(int MonsterNumber1, int MonsterNumber2, int MonsterNumber3)
	{
		Instantiate(monster[MonsterNumber1-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
		Instantiate(monster[MonsterNumber2-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
		Instantiate(monster[MonsterNumber3-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
	}

	void spawnMonster(int MonsterNumber1, int MonsterNumber2, int MonsterNumber3, int MonsterNumber4)
	{
		Instantiate(monster[MonsterNumber1-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
		Instantiate(monster[MonsterNumber2-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
		Instantiate(monster[MonsterNumber3-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
		Instantiate(monster[MonsterNumber4-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
	}
	
	/// <summary>
	/// Arguments map to prefabs in the same 1-based way; spawnMonster(1, 1, 2, 3, 3) uses elements
	/// 0, 0, 1, 2, 2.
	/// </summary>
	void spawnMonster(int MonsterNumber1, int MonsterNumber2, int MonsterNumber3, int MonsterNumber4, int MonsterNumber5)
	{
		Instantiate(monster[MonsterNumber1-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
		Instantiate(monster[MonsterNumber2-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
		Instantiate(monster[MonsterNumber3-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
		Instantiate(monster[MonsterNumber4-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
		Instantiate(monster[MonsterNumber5-1], new Vector3((Random.Range(1, 3) == 1) ? path[GlobalVar.indexPathFightMode[0]].x-Random.Range(1f, 3.5f) : path[GlobalVar.indexPathFightMode[1]].x+Random.Range(1f, 3.5f), path[GlobalVar.indexPathFightMode[1]].y, path[GlobalVar.indexPathFightMode[0]].z+Random.Range(-.75f, .75f)), Quaternion.identity);
	}

	/// <summary>
	/// Resets the current fight after the player dies: it removes every Monster-tagged object,
	/// restores control, and puts the player 2.5 units above the active checkpoint with hp 1 and sp
	/// 0.
	/// </summary>
	void messageRespawnPlayer()
	{
		GameObject[] monsterObj = GameObject.FindGameObjectsWithTag("Monster");
		for(int i=0; i<monsterObj.Length; i++)
		{
			Destroy(monsterObj[i]);
		}
		GlobalVar.isCanControl = true;
		GlobalVar.player.position = checkPoint[checkPointActiveIndex].position + Vector3.up * 2.5f;
		GlobalVar.hp = 1;
		GlobalVar.sp = 0;
		// Tells the active checkpoint by SendMessage; what it does in response is handled by the
		// checkpoint's own script.
		checkPoint[checkPointActiveIndex].SendMessage("messageIsLastCheckPoint");
		GlobalVar.fightMode = false;
		// fightMode and waveCount are cleared and inMissionMonsterSetWin is left unchanged, so the
		// interrupted set restarts from wave 1 when the player next crosses its trigger.
		waveCount = 0;
		// When the object exists, it moves up by 3 units on every respawn, and the offset adds up.
		if(GameObject.Find("HP_boss") != null)	GameObject.Find("HP_boss").transform.position += Vector3.up * 3;
	}
	
	/// <summary>
	/// Overrides the cleared-set count. updateSpawnMonster picks its trigger from this number, so a
	/// value of 2 goes straight to the third set's trigger.
	/// </summary>
	void messageSetInMissionWin(int _value)
	{
		inMissionMonsterSetWin = _value;
	}

	void messsageSetCheckPointActive(int _index)
	{
		checkPointActiveIndex = _index;
	}

	/// <summary>
	/// Latches for the rest of the scene, because nothing in this script resets it.
	/// </summary>
	void messageIsHit()
	{
		isHit = true;
	}

	void messageIsUseSkill()
	{
		isUseSkill = true;
	}

	/// <summary>
	/// Awards two achievements, each guarded by a PlayerPrefs flag so it is granted only once. The
	/// dodge award needs no hit in this scene and excludes the tutorial scene. The sword award
	/// needs no skill use and applies in any scene.
	/// </summary>
	void messageToWarp()
	{
		if(!isHit && Application.loadedLevelName != "MissionTutorial" && PlayerPrefs.GetInt("aDodgeMaster") < 1)
		{
			PlayerPrefs.SetInt("aDodgeMaster", 1);
			// Only English and Chinese names are queued. For any other language the PlayerPrefs
			// flag is still set, so the achievement is recorded but no name is added.
			if(LocalizeManager.language == Language.En)			GlobalVar.achiveUnlock.Add("Fly Like a Butterfly");
			else if(LocalizeManager.language == Language.Cn)	GlobalVar.achiveUnlock.Add("身轻如燕");
		}
		// Checked separately from the dodge branch, so one call can unlock both achievements.
		if(!isUseSkill && PlayerPrefs.GetInt("aSwordMaster") < 1)
		{
			PlayerPrefs.SetInt("aSwordMaster", 1);
			if(LocalizeManager.language == Language.En)			GlobalVar.achiveUnlock.Add("Sword Master");
			else if(LocalizeManager.language == Language.Cn)	GlobalVar.achiveUnlock.Add("剑圣");
		}
	}
}
