// Builds GUI_Main, the pause screen of every mission: its camera, the background that holds the
// texts and the 25 stat buttons, the stat popup, the main-menu question, the coin shop, the
// warning, the loading sign and the app store stand-in. Also the tutorial's hint icons.
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
	public static class GuiMainScene
	{
		/// <summary>
		/// Every part of the pause screen is placed as an offset from At, at y -500, so it stays
		/// apart from the level near y 0 and from the arena result at y -300.
		/// </summary>
		static readonly Vector3 At = new Vector3(0, -500, 0);

		public static void Build()
		{
			GameObject main = Make("GUI_Main", At);
			Camera cam = Cam("CamGUIMain", At + new Vector3(0, 0, -10), true);
			// Most parts hang under bg and the rest under main, so the whole screen is one
			// hierarchy under GUI_Main.
			GameObject bg = Box("bg", At + new Vector3(0, 0, 1), new Vector3(15, 10, 0.1f), main.transform);
			Transform b = bg.transform;

			string[] stats = {"atk", "def", "combo", "agi", "skill"};
			// Row i is a stat and column j a tier, giving the names atk0 to skill4. Columns step
			// 1.5 from x -5 and rows step 1.2 down from y 2.5, so skill4 lands at (1, -2.3) from
			// At.
			for (int i = 0; i < 5; i++)
			{
				for (int j = 0; j < 5; j++)
				{
					GameObject button = Box(stats[i] + j, At + new Vector3(-5 + 1.5f * j, 2.5f - 1.2f * i, 0), new Vector3(1.2f, 1, 0.2f), b);
					button.AddComponent<ScriptStatButton>();
				}
			}

			// Both scripts go on GUI_Main itself; the fields that follow hand ScriptGUIMainGame
			// the parts built here.
			ScriptGUIMainGame gui = main.AddComponent<ScriptGUIMainGame>();
			main.AddComponent<InAppStore>();
			gui.CamGUIMain = cam;
			gui.overScreenTexture = Blanks(2);
			gui.bg = b;
			gui.textShowLevel = Text("TextLevel", At + new Vector3(-6, 4, 0), "LV.", b);
			gui.textShowExp = Text("TextExp", At + new Vector3(-3, 4, 0), "EXP.", b);
			gui.textShowMoney = Text("TextMoney", At + new Vector3(1, 4, 0), "0", b);
			gui.textShowPoint = Label("TextPoint", At + new Vector3(4, 4, 0), string.Empty, b);
			// These three buttons are not handed to gui; they exist only as named children of bg.
			Button("UnPause", At + new Vector3(5.5f, 2.5f, 0), "Resume", b);
			Button("MainMenuIcon", At + new Vector3(5.5f, 1.2f, 0), "Main Menu", b);
			Button("BTCash1", At + new Vector3(5.5f, -0.1f, 0), "Get Coins", b);

			// The question box sits at z -1 and its text and buttons at z -1.2, nearer the camera
			// at z -10. The array keeps box, text, Yes and No in that order.
			GameObject confirmBG = Box("ConfirmBG", At + new Vector3(0, 0, -1), new Vector3(7, 3, 0.1f), b);
			gui.showConfirmMainmenu = new Transform[] {
				confirmBG.transform,
				Label("TextConfirm", At + new Vector3(0, 0.6f, -1.2f), "Back to the main menu?", b).transform,
				Button("btShowYes", At + new Vector3(-1.5f, -0.6f, -1.2f), "Yes", b).transform,
				Button("btShowNo", At + new Vector3(1.5f, -0.6f, -1.2f), "No", b).transform};

			// The coin shop is built the same way, box first, below the centre at y -3.
			gui.showCashAll = new Transform[] {
				Box("CashBG", At + new Vector3(0, -3, -1), new Vector3(8, 2.5f, 0.1f), b).transform,
				Button("BTCash2", At + new Vector3(-1.5f, -3, -1.2f), "Buy 1000 coins", b).transform,
				Button("ExitCash", At + new Vector3(2.5f, -3, -1.2f), "Close", b).transform};
			// A one-element array, unlike the other groups.
			gui.btCash = new Transform[] {Box("btCash", At + new Vector3(5.5f, -1.4f, 0), new Vector3(1, 1, 0.2f), b).transform};
			gui.warningInternet = Text("TextWarning", At + new Vector3(0, -2, -1.5f), "No connection to the store", main.transform);
			// BGWarning gets only a renderer and no collider, unlike the boxes.
			gui.BGWarning = Make("BGWarning", At + new Vector3(0, -2, -1.4f), main.transform);
			gui.BGWarning.AddComponent<MeshRenderer>();
			// Loading and the warning hang under main, not bg, and sit in front of the boxes at z
			// -1.5.
			gui.Loading = Label("Loading", At + new Vector3(0, -4, -1.5f), "Loading...", main.transform).gameObject;
			gui.textProductDescribe = Text("TextProductDescribe", At + new Vector3(0, -1, -1.5f), string.Empty, main.transform);
			gui.sf_openUI = Clip("open ui");
			gui.sf_closeUI = Clip("close ui");
			gui.sf_buySkill = Clip("buy skill");
			gui.sf_activeSkill = Clip("activate skill");

			// The popup lies at z -2, in front of both boxes; ExitPopupIcon is not stored on its
			// script.
			GameObject popup = Make("Popup", At + new Vector3(0, 0, -2), main.transform);
			ScriptPopupStat stat = popup.AddComponent<ScriptPopupStat>();
			stat.textDes = Label("TextDes", At + new Vector3(0, 1, -2), string.Empty, popup.transform);
			stat.textCost = Label("TextCost", At + new Vector3(0, 0.2f, -2), string.Empty, popup.transform);
			stat.btActive = Button("BTActive", At + new Vector3(-1.5f, -1, -2), "Activate", popup.transform).gameObject;
			stat.btBuy = Button("BTBuy", At + new Vector3(1.5f, -1, -2), "Buy", popup.transform).gameObject;
			Button("ExitPopupIcon", At + new Vector3(3, 1.5f, -2), "X", popup.transform);
			gui.popup = popup.transform;
		}

		/// <summary>
		/// TutorialIcons makes one icon per entry, so icon[i] carries hint[i].
		/// </summary>
		static readonly string[] hint = {
			"Walk with the arrow keys", "Press Escape to see your stats", "Tap a tier of a stat", "Tap Buy to buy it",
			"Tap Activate to use it", "Close the popup", "Tap Resume to fight on"};

		public static void TutorialIcons()
		{
			// All icons share one spot near the bottom edge, at z -3 in front of the popup. They
			// start inactive, so none shows until one is activated.
			ScriptTutorialIconControl control = Make("TutorIconControl", At).AddComponent<ScriptTutorialIconControl>();
			control.icon = new GameObject[hint.Length];
			for (int i = 0; i < hint.Length; i++)
			{
				control.icon[i] = Label("TutorIcon" + i, At + new Vector3(0, -4.6f, -3), hint[i], control.transform).gameObject;
				control.icon[i].SetActive(false);
			}
		}
	}
}
