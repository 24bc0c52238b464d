// Builds the scenes CutSceneMission1 to 3: the cut-scene driver with its own camera and typing
// sound, the letterbox bars, Skip, the four labels, "Main Camera", the music and the dialogue.
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
	public static class CutSceneScene
	{
		/// <summary>
		/// The cut-scene camera and everything it shows are placed as offsets from View, at y 200,
		/// apart from "Main Camera" near the origin.
		/// </summary>
		static readonly Vector3 View = new Vector3(0, 200, 0);

		/// <summary>
		/// speaker, lines and onTop share one index, mission - 1: mission 1 gives "Elder" and the
		/// first row of lines. A mission outside 1 to 3 makes the array index throw.
		/// </summary>
		static readonly string[] speaker = {"Elder", "Ranger", "Priest"};
		static readonly string[][] lines = {
			new[] {"Monsters came out of the forest.", "I will clear the way.", "Go on, the village is counting on you."},
			new[] {"The snow valley is full of beasts.", "Then I will cut through them.", "Mind the falling ice."},
			new[] {"The dead walk in the graveyard.", "I will put them back to rest.", "End it at the old chapel."}};
		/// <summary>
		/// Three flags, one for each entry in a row of lines; every mission gets the same array.
		/// </summary>
		static readonly bool[] onTop = {true, false, true};

		public static void Build(int mission)
		{
			Cam("Main Camera", new Vector3(0, 1, -10), false).tag = "MainCamera";
			Sound("SoundBGM_CutScene", Vector3.zero).clip = Clip("cut-scene music");

			GameObject dialogue = Make("All Dialogue Cut Scene", Vector3.zero);
			DialogueCutSceneLocalize dialog = dialogue.AddComponent<DialogueCutSceneLocalize>();
			dialog.saidName = speaker[mission - 1];
			dialog.dialogAll = lines[mission - 1];
			dialog.isShowOnTop = onTop;
			// Each cut scene leads to the first part of its mission, such as Mission2_1 for
			// mission 2, a name MissionScene.Build accepts.
			dialog.nextSceneName = "Mission" + mission + "_1";

			Camera cam = Cam("CutSceneControl", View + new Vector3(0, 0, -10), true);
			cam.gameObject.AddComponent<AudioSource>().clip = Clip("typing");
			ScriptBlackCut cut = cam.gameObject.AddComponent<ScriptBlackCut>();
			cut.overScreenTexture = Blanks(2);
			// The bars are 16 wide, sit 4.5 above and below View, and lie one unit behind the
			// labels at z 0.
			cut.blackCut = new Transform[] {
				Box("BlackTop", View + new Vector3(0, 4.5f, 1), new Vector3(16, 1, 0.1f)).transform,
				Box("BlackBottom", View + new Vector3(0, -4.5f, 1), new Vector3(16, 1, 0.1f)).transform};
			cut.skip = Button("Skip", View + new Vector3(6, -4.5f, 0), "Skip").transform;
			cut.txtTopName = Label("TextTopName", View + new Vector3(-4, 3.5f, 0), string.Empty);
			cut.txtTop = Label("TextTop", View + new Vector3(0, 2.5f, 0), string.Empty);
			cut.txtUnderName = Label("TextUnderName", View + new Vector3(4, -2.5f, 0), string.Empty);
			cut.txtUnder = Label("TextUnder", View + new Vector3(0, -3.5f, 0), string.Empty);
		}
	}
}
