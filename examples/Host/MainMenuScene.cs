// Builds the scene MainMenu: the menu control with its cameras and points, the GUI buttons, the
// mission map, the achievements screen, the credits and the menu music.
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
	public static class MainMenuScene
	{
		// The GUI camera looks at y 100; the main camera's points look elsewhere.
		static readonly Vector3 Gui = new Vector3(0, 100, 0);

		public static void Build()
		{
			// These three objects only carry their scripts; nothing else here refers to them.
			Make("StartGame", Vector3.zero).AddComponent<StartGame>();
			Make("SkySphere", Vector3.zero).AddComponent<ScriptSkySphereRotation>();
			Make("ShowFPS", Vector3.zero).AddComponent<ScriptShowFPS>();

			// The main camera is perspective; the GUI camera is orthographic and sits 10 in front
			// of Gui.
			Camera mainCam = Cam("Main Camera", Vector3.zero, false);
			mainCam.tag = "MainCamera";
			Camera guiCam = Cam("GUI Camera", Gui + new Vector3(0, 0, -10), true);

			// camPointMain and camPointUp are given a half turn by Back; the play, achievements
			// and credits points keep the default rotation.
			Transform camPointMain = Make("camPointMain", new Vector3(0, 1, -10)).transform;
			camPointMain.rotation = Back;
			Transform camPointUp = Make("camPointUp", new Vector3(0, 6, -10)).transform;
			camPointUp.rotation = Back;
			// camPointPlay sits at x 30, the middle of the map boxes at 26 to 34, and
			// camPointAchive sits at x 60, where Achivement is built.
			Transform camPointPlay = Make("camPointPlay", new Vector3(30, 1, -10)).transform;
			Transform camPointAchive = Make("camPointAchive", new Vector3(60, 1, -10)).transform;
			// camPointCredits lies near the credits text and its back button at z 3.7.
			Transform camPointCredits = Make("camPointCredits", new Vector3(0.2f, 3, -3)).transform;

			GameObject bg = Make("BG", Gui);
			bg.AddComponent<GUITexture>();
			bg.AddComponent<AdjustBG>();
			GameObject logo = Make("Logo", Gui + new Vector3(0, 3.5f, 1));
			logo.AddComponent<MeshRenderer>();
			logo.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 200, 100);
			logo.AddComponent<AdjustUICrop>();

			// Each button gets an English and a Chinese text through Localized; its own text
			// starts as the English one.
			UILabel play = Localized(Button("btPlay", Gui + new Vector3(0, 1.5f, 0), "Play"), "Play", "开始游戏");
			UILabel achive = Localized(Button("btAchive", Gui + new Vector3(0, 0.5f, 0), "Achievements"), "Achievements", "成就");
			UILabel credits = Localized(Button("btCredits", Gui + new Vector3(0, -0.5f, 0), "Credits"), "Credits", "制作人员");
			UILabel sound = Localized(Button("btSound", Gui + new Vector3(-6, -4, 0), "Sound"), "Sound", "声音");
			UILabel language = Localized(Button("btLanguage", Gui + new Vector3(6, -4, 0), "English"), "English", "中文");
			// Label adds no renderer, so SoundMark gets one here, as the achievement icons do
			// below.
			UILabel soundMark = Label("SoundMark", Gui + new Vector3(-6, -3.3f, 0), "muted");
			soundMark.gameObject.AddComponent<MeshRenderer>();
			UILabel version = Label("Version", Gui + new Vector3(6, -4.7f, 0), "v1.0");

			// The quit question lies at z -1, in front of the buttons, and is handed over as text,
			// Yes, No.
			UILabel askQuit = Localized(Label("TextAskQuit", Gui + new Vector3(0, 0.5f, -1), "Quit the game?"), "Quit the game?", "退出游戏?");
			UILabel askYes = Localized(Button("TextAskYes", Gui + new Vector3(-1.2f, -0.5f, -1), "Yes"), "Yes", "是");
			UILabel askNo = Localized(Button("TextAskNo", Gui + new Vector3(1.2f, -0.5f, -1), "No"), "No", "否");

			// At z 5 the fade screen lies behind the GUI items at z 0, as seen from the GUI camera
			// at z -10, which looks along +z.
			GameObject fade = Make("FadeScreen", Gui + new Vector3(0, 0, 5));
			fade.AddComponent<MeshRenderer>();
			FadeColor fadeColor = fade.AddComponent<FadeColor>();
			fadeColor.StartColor = Color.black;
			fadeColor.Loading = Make("LoadingIcon", Gui + new Vector3(0, -10, 0));

			// The mission map, seen from camPointPlay.
			string[] mapNames = {"btMapTu", "btMapM1", "btMapM2", "btMapM3", "btMapArena"};
			// Six slots: the five map boxes, then the back button at index 5. Map box i sits at x
			// 26 + 2i, with its tag 1.2 above it.
			Collider[] playCollider = new Collider[6];
			Transform[] tags = new Transform[5];
			for (int i = 0; i < 5; i++)
			{
				playCollider[i] = Box(mapNames[i], new Vector3(26 + 2 * i, 2, 0), new Vector3(1.5f, 1f, 0.2f)).collider;
				tags[i] = Make("Tag" + mapNames[i], new Vector3(26 + 2 * i, 3.2f, 0)).transform;
				tags[i].gameObject.AddComponent<MeshRenderer>();
			}
			// The label's collider is the box collider Button made, since both live on one object.
			playCollider[5] = Localized(Button("btMapBack", new Vector3(25, -3, 0), "Back"), "Back", "返回").collider;
			GameObject missionBar = Make("MissionBar", new Vector3(30, 1, 0.5f));
			missionBar.AddComponent<UITexture>();
			UILabel missionDetail = Label("TextMissionDetail", new Vector3(30, 4.5f, 0), string.Empty);
			UILabel textBtGO = Button("TextBtGO", new Vector3(34, -3, 0), string.Empty);
			// The continue question is built like the quit one, with its box at z -1 and its text
			// and buttons at -1.2.
			GameObject bgContinue = Box("BGContinue", new Vector3(30, -0.2f, -1), new Vector3(7, 2.2f, 0.2f));
			UILabel txtContinue = Localized(Label("TextContinue", new Vector3(30, 0.4f, -1.2f), "Continue the last mission?"), "Continue the last mission?", "继续上次的任务?");
			UILabel continueYes = Localized(Button("btContinueYes", new Vector3(28.8f, -0.6f, -1.2f), "Yes"), "Yes", "是");
			UILabel continueNo = Localized(Button("btContinueNo", new Vector3(31.2f, -0.6f, -1.2f), "No"), "No", "否");

			// The achievements screen, seen from camPointAchive; its icons show on activeAchivement.
			string[] achiveNames = {"Dodge Master", "Sword Master", "Dollar Man", "Destroyer", "Guardian", "Blade Dancer", "Wind Runner", "Templar"};
			GameObject achivement = Make("Achivement", new Vector3(60, 1, 0));
			ScriptAchivement achivementScreen = achivement.AddComponent<ScriptAchivement>();
			achivementScreen.icon = new GameObject[8];
			for (int i = 0; i < 8; i++)
			{
				// Four icons per row: the column, i % 4, steps 2 from x 57, and the row, i / 4,
				// steps 2 down from 2.5, so icon 5 lands at (59, 0.5).
				UILabel icon = Label("Achive" + i, new Vector3(57 + 2 * (i % 4), 2.5f - 2 * (i / 4), 0), achiveNames[i], achivement.transform);
				icon.gameObject.AddComponent<MeshRenderer>();
				// All eight icons start hidden.
				icon.gameObject.SetActive(false);
				achivementScreen.icon[i] = icon.gameObject;
			}

			UILabel creditsText = Label("Credits", new Vector3(0.2f, -2, 3.7f), "Made by the game's team");
			Button("btBackCredits", new Vector3(3.3f, 1, 3.7f), "Back");

			GameObject soundControl = Make("SoundControl", Vector3.zero);
			soundControl.AddComponent<AudioSource>().clip = Clip("menu music");
			// The music source and its script share SoundControl.
			soundControl.AddComponent<ScriptSoundBGMMainMenu>();

			ScriptMainMenuControl menu = Make("MainMenuControl", Vector3.zero).AddComponent<ScriptMainMenuControl>();
			menu.menuLogo = logo.transform;
			menu.menuPlay = play.transform;
			menu.menuAchive = achive.transform;
			menu.menuCredits = credits.transform;
			menu.menuSound = sound.transform;
			menu.menuSoundMark = soundMark.transform;
			menu.menuLanguage = language.transform;
			menu.mainCam = mainCam;
			menu.guiCam = guiCam;
			menu.camPointMain = camPointMain;
			menu.camPointUp = camPointUp;
			menu.camPointPlay = camPointPlay;
			menu.camPointAchive = camPointAchive;
			menu.camPointCredits = camPointCredits;
			menu.credits = creditsText.transform;
			menu.sf_backToMain = Clip("back to main");
			menu.sf_button = Clip("button");
			menu.sf_click = Clip("click");
			menu.sf_openMode = Clip("open mode");
			menu.sf_selectGoMission = Clip("go mission");
			menu.version = version.gameObject;
			menu.popupAskQuit = new Transform[] { askQuit.transform, askYes.transform, askNo.transform };
			// Only the five main buttons; the quit, map and continue buttons are kept apart in
			// their own fields.
			menu.mainColliderMenu = new Collider[] { play.collider, achive.collider, credits.collider, sound.collider, language.collider };
			menu.overScreenTexture = Blanks(2);
			menu.matMap = new Material();
			// Five textures each, as many as there are map entries.
			menu.textureMap = Blanks(5);
			menu.textureMapCN = Blanks(5);
			menu.playColliderMenu = playCollider;
			menu.missionTagName = tags;
			menu.missionBar = missionBar.transform;
			menu.textShowMissionDetail = missionDetail;
			menu.textBtGO = textBtGO;
			menu.bgContinue = bgContinue.transform;
			menu.showTxtContinue = txtContinue.transform;
			menu.btContinueYes = continueYes.transform;
			menu.btContinueNo = continueNo.transform;
		}

		/// <summary>
		/// Adds the two texts and hands back the same label, so it can wrap a Button or Label call
		/// in place.
		/// </summary>
		static UILabel Localized(UILabel label, string textEn, string textCn)
		{
			LocalizeObject localize = label.gameObject.AddComponent<LocalizeObject>();
			localize.textEn = textEn;
			localize.textCn = textCn;
			return label;
		}
	}
}
