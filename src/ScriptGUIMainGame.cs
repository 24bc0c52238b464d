/*
 * Runs the in-game pause panel and its stat-tier shop, and reads clicks or taps through its own
 * GUI camera. OnGUI keeps a background panel in step with GlobalVar.isPause, and while paused it
 * runs updateRay. updateRay acts only when a press and its release land on the same collider name,
 * dispatching to unpause, the cash panel, tier popups, buy/activate actions or the main-menu
 * confirm. Tier state is shared through GlobalVar.statMode, statReqPoint and statPrice, indexed by
 * a row (atk, def, combo, agi, skill) and a tier 0 to 4 parsed from the button name.
 * popupActiveIndex and tmpPoint carry the open popup's row, tier and refundable points from
 * checkMode to the BTActive and BTBuy handlers. Purchase and warning feedback arrive through
 * message callbacks that set countdowns, and OnGUI decrements those countdowns on every call.
 */
using System.Collections;
using UnityEngine;

using System.Collections.Generic;

public class ScriptGUIMainGame : MonoBehaviour
{
	public Camera CamGUIMain;
	/// <summary>
	/// Indexed by (int)LocalizeManager.language at every fade, so it needs an entry for each
	/// language value the game can be set to.
	/// </summary>
	public Texture[] overScreenTexture;
	
	/// <summary>
	/// While true, released taps go only to the popup's own buttons (ExitPopupIcon, BTActive,
	/// BTBuy, BTCash2, ExitCash), and Escape closes the popup instead of unpausing.
	/// </summary>
	private bool popupActive;
	public Transform popup;
	/// <summary>
	/// The scene-authored popup position captured in Start; the popup is hidden by moving it to y =
	/// 1000 and shown again by restoring this value.
	/// </summary>
	private Vector3 popupPosition;
	
	/// <summary>
	/// Original background transform values, saved in Start before the background is collapsed, so
	/// updatePauseBG can restore them when the game pauses.
	/// </summary>
	private Vector3 posBgOri;
	private Vector3 scaleBgOri;
	/// <summary>
	/// Where the background is parked, at zero scale, while the game is not paused.
	/// </summary>
	private Vector3 posBgOut = new Vector3(0,0,7.5f);
	public Transform bg;
	/// <summary>
	/// Taken from GlobalVar.cam in Start; it is switched off while the pause panel is shown and
	/// back on when play resumes.
	/// </summary>
	Camera GlobalCam;

	Collider bgCollider;
	
	public tk2dTextMesh textShowLevel;
	public tk2dTextMesh textShowExp;
	public tk2dTextMesh textShowMoney;
	public UILabel textShowPoint;
	
	public Transform[] showCashAll;
	public Transform[] showConfirmMainmenu;
	
	public AudioClip sf_openUI;
	public AudioClip sf_closeUI;
	public AudioClip sf_buySkill;
	public AudioClip sf_activeSkill;
	
	/// <summary>
	/// Button name of the popup opened last, for example "def2"; activeStat reads it to decide
	/// which stat level to apply.
	/// </summary>
	string nameActive = string.Empty;
	/// <summary>
	/// [row, tier] of the open popup, filled by checkMode(string): "combo3" gives [2, 3] and "atk0"
	/// gives [0, 0].
	/// </summary>
	int[] popupActiveIndex = new int[2];
	/// <summary>
	/// Collider name under the press; a release acts only if it hits a collider with the same name,
	/// so sliding off a button cancels it.
	/// </summary>
	string tmpTouchName;
	/// <summary>
	/// Grows by 0.05 on each updateRay call, and unpause and Escape require it above 1.0, so at
	/// least 21 calls must pass after each reset before they respond.
	/// </summary>
	float tCoolDown = 0.0f;
	
	//Buy Cash
	float warningTime = 0.0f;
	public tk2dTextMesh warningInternet;
	public Transform[] btCash;
	public GameObject BGWarning;
	/// <summary>
	/// Set to 1 when a cash button fires and lowered by 0.1 per OnGUI call, so CanClickBuyCash
	/// comes back after about 10 calls.
	/// </summary>
	private float countimeCanBuy = 0.0f;
	private float countTimeBuyInApp = 0.0f;
	private bool CanClickBuyCash = true;
	private bool CanClickBuyInApp = true;
	
	//Loading
	public GameObject Loading;
	/// <summary>
	/// Set together with the Loading overlay when a cash button fires; it blocks further cash
	/// presses until CloseLoading clears it.
	/// </summary>
	bool isLoading = false;

	public tk2dTextMesh textProductDescribe;
	/// <summary>
	/// Set to 1 by the purchase callbacks and lowered by 0.01 per OnGUI call while the message is
	/// visible, which hides the message after about 100 calls.
	/// </summary>
	float CountProducDescript;
	
	void Start()
	{
		// Saved data has to load first, because the level indices and stat tables read below come
		// from it.
		GlobalVar.loadGame();
		
    	GlobalCam = GlobalVar.cam.camera;
		bgCollider = bg.collider;

        // The main-menu confirm dialog starts hidden; MainMenuIcon turns it on.
        foreach (Transform t in showConfirmMainmenu)
            t.gameObject.active = false;

        // The cash panel starts hidden. The null checks let entries without a renderer or collider
        // sit in the array.
        foreach (Transform t in showCashAll)
        {
            if (t.renderer != null)
                t.renderer.enabled = false;

            if (t.collider != null)
                t.collider.enabled = false;
        }
		
		// Alpha 0 keeps OnGUI's warning fade branch idle until activeWarning sets the text back to
		// opaque white.
		warningInternet.color = Color.clear;
		warningInternet.Commit();
		// A zero-length iTween fade hides the warning background at once, and ignoretimescale lets
		// it run whatever Time.timeScale is.
		iTween.FadeTo(BGWarning,iTween.Hash ("alpha", 0, "time", 0,"ignoretimescale", true));
		
		CamGUIMain.enabled = true;
		// Adds a full-screen overlay using the current language's texture and fades it away over
		// one second.
		iTween.CameraFadeAdd(overScreenTexture[(int)LocalizeManager.language] as Texture2D);
		iTween.CameraFadeFrom(1.0f,1.0f);
		// Removes the overlay object iTween created once the one-second fade has finished, so it
		// does not stay over the scene.
		Destroy(GameObject.Find("iTween Camera Fade"),1.0f);
		
		// The original position has to be stored before the popup is moved away, because
		// popupActiveMode restores exactly this value.
		popupPosition = popup.position;
		popup.position = new Vector3(0,1000,0);
		// The background starts collapsed and its collider off. Its scale and position are saved
		// first so the first pause can bring them back.
		bgCollider.enabled = false;
		scaleBgOri = bg.localScale;
		posBgOri = bg.localPosition;
		
		bg.localScale = Vector3.zero;
		bg.localPosition = posBgOut;

		// OnGUI here uses no GUILayout calls, so the layout pass is turned off.
		useGUILayout = false;
		
		// Pushes each tier button's saved mode to its object before the panel is first shown.
		updateStat();
		
		// Rebuilds the derived combat values from the saved level indices. Each index must fall
		// inside its value table, or this throws.
		GlobalVar.atkDamage = GlobalVar.atkDamageValue[GlobalVar.atkLevel];
		GlobalVar.defPercent = GlobalVar.defPercentValue[GlobalVar.defLevel];
		GlobalVar.maxCombo = GlobalVar.maxComboValue[GlobalVar.comboLevel];
		GlobalVar.agility = GlobalVar.agilityValue[GlobalVar.agiLevel];
		GlobalVar.skillDamage = GlobalVar.skillDamageValue[GlobalVar.skillLevel];
		
		// Fills the level, exp, money and points labels from the freshly loaded data.
		updateText();

        // The purchase message and loading overlay start hidden; the purchase callbacks and cash
        // buttons turn them on.
        textProductDescribe.gameObject.SetActiveRecursively(false);
		
		Loading.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Order per call: sync the background with the pause flag, handle input and labels only while
	/// paused, then advance the timers. All timers count OnGUI calls, not seconds, and Unity may
	/// call OnGUI several times per frame.
	/// </summary>
	void OnGUI()
	{
		
		// This runs before the isPause check, so the panel is also hidden on the call where
		// another script clears the pause.
		updatePauseBG();
		if(GlobalVar.isPause)
		{
			updateRay();
			updateText();
		}
		
		// Each entry needs both a renderer and a collider, since neither is null-checked. Any of
		// these buttons found enabled is switched off again on the next call.
		foreach (Transform btc in btCash)
		{
			if(btc.renderer.enabled)
			{
				btc.renderer.enabled = false;
				btc.collider.enabled = false;
			}
		}
		
		// Cooldown after a cash button press: 1 / 0.1 gives about 10 calls before another press is
		// accepted.
		if (!CanClickBuyCash)
		{
			countimeCanBuy -= 0.1f;
			if (countimeCanBuy <= 0)
			{
				CanClickBuyCash = true;
			}
		}
		if (!CanClickBuyInApp)
		{
			countTimeBuyInApp -= 0.1f;
			if (countTimeBuyInApp <= 0)
			{
				CanClickBuyInApp = true;
			}
		}

        #region textAlert
        // The purchase message counts down from 1 in 0.01 steps and then hides itself.
        if (textProductDescribe.gameObject.active)
        {
            if (CountProducDescript > 0)
            {
                CountProducDescript -= 0.01f;
            }
            else
            {
                textProductDescribe.gameObject.SetActiveRecursively(false);
            }
        }

		// The warning holds for warningTime (1.0 / 0.01 is about 100 calls) before it fades.
		if(warningTime > 0)
		{
			warningTime -= 0.01f;
		}
		else if(warningInternet.color.a > 0)
		{
			// Subtracting Color.white * 0.03 lowers all four channels at once. The text's alpha
			// falls from 1 to 0 in about 34 calls, and the background is dimmed in the same steps
			// for as long as the text alpha is above 0.
			warningInternet.color -= Color.white * 0.03f;
			warningInternet.Commit();
			BGWarning.renderer.material.color -= Color.white * 0.03f;
		}
        #endregion
	}
	
	/// <summary>
	/// Uses GlobalCam.enabled as the record of which state the panel is in. Each branch therefore
	/// runs once per change of GlobalVar.isPause, so the open and close sounds play only on
	/// transitions.
	/// </summary>
	void updatePauseBG()
	{
		if(GlobalVar.isPause)
		{
			if(GlobalCam.enabled == true)
			{
				// Restores the background saved in Start and turns off the global camera while the
				// pause panel is up.
				bgCollider.enabled = true;
				bg.localScale = scaleBgOri;
				bg.localPosition = posBgOri;
				GlobalCam.enabled = false;
                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);

			}
		}
		else
		{
			if(GlobalCam.enabled == false)
			{
				// Re-enables the global camera and collapses the background back to posBgOut with
				// its collider off.
				GlobalCam.enabled = true;
				bg.localScale = Vector3.zero;
				bg.localPosition = posBgOut;
				bgCollider.enabled = false;
                AudioSource.PlayClipAtPoint(sf_closeUI, Vector3.zero, GlobalVar.soundVolume);

			}
		}
	}
	
	/// <summary>
	/// Mouse input is used in the editor, the web player and OS X builds; every other platform uses
	/// single-touch input. Both paths share the press-then-release-on-the-same-name rule and the
	/// same button table, and Escape is checked last on every platform.
	/// </summary>
	void updateRay()
	{
		// The counter grows even on calls with no input, so the unpause and Escape delay runs out
		// while the player is idle.
		tCoolDown += 0.05f;
		if(Application.isEditor || Application.isWebPlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			if (Input.GetMouseButtonDown(0))
			{
				
				RaycastHit hit;
				// Casts from the GUI camera with a 10-unit range, so only colliders close to that
				// camera can be hit. A press that hits nothing clears the recorded name.
				if (Physics.Raycast( CamGUIMain.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0)), out hit, 10.0f)) 
				{
					tmpTouchName = hit.collider.name;
				}
				else
					tmpTouchName = string.Empty;
			}
			else if (Input.GetMouseButtonUp(0))
			{
				RaycastHit hit;
				if (Physics.Raycast( CamGUIMain.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0)), out hit, 10.0f))
				{
					Collider collider = hit.collider;
					// Pressing on one button and releasing on another does nothing.
					if (tmpTouchName == collider.name)
					{
						// With no popup open, only the panel's buttons respond.
						if(!popupActive)
						{
                            #region ButtonName
                            if (collider.name == "UnPause")
                            {
                                // The cooldown stops the tap that opened the pause from also
                                // closing it. Unpausing sets timeScale back to 1 and resets the
                                // counter.
                                if (tCoolDown > 1.0f)
                                {
                                    GlobalVar.isPause = false;
                                    Time.timeScale = 1;
                                    tCoolDown = 0.0f;

                                    // In the tutorial level, unpausing also sends icon step 10 to
                                    // the tutorial controller.
                                    if (Application.loadedLevelName == "MissionTutorial")
                                    {
                                        GameObject.Find("TutorIconControl").SendMessage("activeIcon", 10);
                                    }
                                }
                            }
                            else if (collider.name == "BTCash1")
                            {
                                // Ignored while the cooldown is running or the loading overlay is
                                // up. SendMessage delivers OpenBuy to the components on this
                                // GameObject, and the overlay stays on until CloseLoading runs.
                                if (CanClickBuyCash && !isLoading)
                                {
                                    AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                                    SendMessage("OpenBuy");
                                    CanClickBuyCash = false;
                                    countimeCanBuy = 1;
                                    Loading.SetActiveRecursively(true);
                                    isLoading = true;
                                }
                            }
                            else if (collider.name == "ExitCash")
                            {
                                // Closes the loading overlay and hides every part of the cash
                                // panel.
                                CloseLoading();
                                foreach (Transform t in showCashAll)
                                {
                                    if (t.renderer != null)
                                        t.renderer.enabled = false;

                                    if (t.collider != null)
                                        t.collider.enabled = false;
                                }
                                AudioSource.PlayClipAtPoint(sf_closeUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "atk0")
                            {
                                // Each tier button opens its popup. popupActiveMode parses the row
                                // and tier from the collider name, so the name must keep that
                                // form.
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "atk1")
                            {
                                popupActiveMode(collider.name);
                                // On the tier-1 buttons the tutorial moves on only when its state
                                // is 1, which sends icon step 3.
                                if (Application.loadedLevelName == "MissionTutorial" && ScriptTutorialIconControl.stateTu == 1)
                                {
                                    GameObject.Find("TutorIconControl").SendMessage("activeIcon", 3);
                                }
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "atk2")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "atk3")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "atk4")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "def0")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "def1")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                                if (Application.loadedLevelName == "MissionTutorial" && ScriptTutorialIconControl.stateTu == 1)
                                {
                                    GameObject.Find("TutorIconControl").SendMessage("activeIcon", 3);
                                }
                            }
                            else if (collider.name == "def2")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "def3")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "def4")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "combo0")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "combo1")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                                if (Application.loadedLevelName == "MissionTutorial" && ScriptTutorialIconControl.stateTu == 1)
                                {
                                    GameObject.Find("TutorIconControl").SendMessage("activeIcon", 3);
                                }
                            }
                            else if (collider.name == "combo2")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "combo3")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "combo4")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "agi0")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "agi1")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                                if (Application.loadedLevelName == "MissionTutorial" && ScriptTutorialIconControl.stateTu == 1)
                                {
                                    GameObject.Find("TutorIconControl").SendMessage("activeIcon", 3);
                                }
                            }
                            else if (collider.name == "agi2")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "agi3")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "agi4")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "skill0")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "skill1")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                                if (Application.loadedLevelName == "MissionTutorial" && ScriptTutorialIconControl.stateTu == 1)
                                {
                                    GameObject.Find("TutorIconControl").SendMessage("activeIcon", 3);
                                }
                            }
                            else if (collider.name == "skill2")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "skill3")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "skill4")
                            {
                                popupActiveMode(collider.name);
                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "MainMenuIcon")
                            {
                                // Saves progress before showing the confirm dialog, so the save
                                // happens even if the player then picks No.
                                GlobalVar.saveGame();
                                foreach (Transform t in showConfirmMainmenu)
                                    t.gameObject.active = true;

                                AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            else if (collider.name == "btShowYes")
                            {
                                // Hides the dialog but re-enables the first entry's renderer and
                                // collider, which stay up while the exit fade runs.
                                foreach (Transform t in showConfirmMainmenu)
                                    t.gameObject.active = false;

                                showConfirmMainmenu[0].renderer.enabled = true;
                                showConfirmMainmenu[0].collider.enabled = true;

                                // The coroutine fades out over one second and then loads the
                                // MainMenu scene.
                                StartCoroutine(fadeOutExit());

                                // Tutorial and arena levels are never stored as the level to
                                // continue; any other level name is stored with the continue flag
                                // set to 1.
                                if (Application.loadedLevelName != "MissionTutorial" && Application.loadedLevelName != "MissionArena")
                                {
                                    PlayerPrefs.SetInt("continue", 1);
                                    PlayerPrefs.SetString("continueMission", Application.loadedLevelName);
                                }

                                AudioSource.PlayClipAtPoint(sf_activeSkill, Vector3.zero, GlobalVar.soundVolume);

                                // Notifies the scene's sound controller object, which must exist
                                // under that name or Find returns null and this call throws.
                                GameObject.Find("XSoundSceneControl").SendMessage("changeSceneMusicDown");
                            }
                            else if (collider.name == "btShowNo")
                            {
                                foreach (Transform t in showConfirmMainmenu)
                                    t.gameObject.active = false;
                                AudioSource.PlayClipAtPoint(sf_closeUI, Vector3.zero, GlobalVar.soundVolume);
                            }
                            #endregion

                            // Refreshes every tier button after any panel action, even when the
                            // release hit no known button.
                            updateStat();
						}
						else
						{
							// While the popup is open, only its own buttons act, and they use the
							// row and tier in popupActiveIndex.
							if(collider.name == "ExitPopupIcon")
							{
								CloseLoading();
								popupDeactiveMode();
								tCoolDown = 0.0f;
								AudioSource.PlayClipAtPoint(sf_closeUI, Vector3.zero, GlobalVar.soundVolume);
							}
							else if(collider.name == "BTActive")
							{
								// Activation costs the target tier's points minus tmpPoint, the
								// points of the row's active tier that will be refunded. Example:
								// active tier needs 3, target needs 5, statPoint is 2; the
								// requirement is 5 - 3 = 2, so it passes, the refund brings
								// statPoint to 5, and paying 5 leaves 0.
								if(GlobalVar.statPoint >= GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]] - tmpPoint)
								{
									// Turns any active tier in the row back to mode 2 and refunds
									// its points, so after this the row has exactly one active
									// tier.
									for(int i = 0; i < 5; i++)
									{
										if(GlobalVar.statMode[popupActiveIndex[0],i] == 3)
										{
											GlobalVar.statMode[popupActiveIndex[0],i] = 2;
											GlobalVar.statPoint += GlobalVar.statReqPoint[popupActiveIndex[0],i];
										}
									}
									
									// Marks the target active and charges its full requirement.
									// checkMode then redraws the popup as active, and activeStat
									// applies the level and saves.
									GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] = 3;
									GlobalVar.statPoint -= GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]];
									checkMode();
									activeStat();
									
									// The tutorial state is set here in every level, but
									// popupDeactiveMode acts on it only in the tutorial level,
									// where state 3 sends icon step 6.
									ScriptTutorialIconControl.stateTu = 3;
									
									popupDeactiveMode();
									
									AudioSource.PlayClipAtPoint(sf_activeSkill, Vector3.zero, GlobalVar.soundVolume);
								}
							}
							else if(collider.name == "BTBuy")
							{
								// Buying spends money, moves the tier to mode 2, and opens the
								// next tier for sale as mode 4. Example: buying atk2 sets atk2 to
								// 2 and atk3 to 4. Tier 4 is the last, so nothing follows it.
								if(GlobalVar.money >= GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]])
								{
									GlobalVar.money -= GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]];
									
									GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] = 2;
									
									if(popupActiveIndex[1] != 4)
									{
										GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1] + 1] = 4;
									}
									
									// Redraws the popup for the same tier, which now shows its
									// activation cost in points instead of a price.
									checkMode();
									
									// In the tutorial, the first purchase sends icon step 4 and
									// moves the tutorial state from 1 to 2.
									if(Application.loadedLevelName == "MissionTutorial" && ScriptTutorialIconControl.stateTu == 1)
									{
										GameObject.Find("TutorIconControl").SendMessage("activeIcon", 4);
										ScriptTutorialIconControl.stateTu = 2;
									}
									
									AudioSource.PlayClipAtPoint(sf_buySkill, Vector3.zero, GlobalVar.soundVolume);
								}
							}
                            else if (collider.name == "BTCash2")
							{
								// Same gating and effect as BTCash1, but reached from inside the
								// popup.
								if (CanClickBuyCash && !isLoading)
								{
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
									SendMessage("OpenBuy");
									CanClickBuyCash = false;
									countimeCanBuy = 1;
									Loading.SetActiveRecursively(true);
									isLoading = true;
								}
							}
                            else if (collider.name == "ExitCash")
                            {
                                // Same as the panel's ExitCash, so the cash panel can be closed
                                // whether or not a popup is open.
                                CloseLoading();
                                foreach (Transform t in showCashAll)
                                {
                                    if (t.renderer != null)
                                        t.renderer.enabled = false;

                                    if (t.collider != null)
                                        t.collider.enabled = false;
                                }
                                AudioSource.PlayClipAtPoint(sf_closeUI, Vector3.zero, GlobalVar.soundVolume);
                            }
						}
					}
				}
				else
				{
					// A release that hits nothing clears the recorded name, so the next release
					// needs a new press.
					tmpTouchName = string.Empty;
				}
			}
		}
		else if(Input.touchCount == 1)
		{
			// This path runs only when exactly one finger is down, so the loop handles that single
			// touch.
			foreach(Touch touch in Input.touches)
			{
				// A touch start records the hit name in the same way as a mouse press.
				if (touch.phase == TouchPhase.Began)
				{
					
					RaycastHit hit;
					if (Physics.Raycast( CamGUIMain.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0)), out hit, 10.0f)) 
					{
						tmpTouchName = hit.collider.name;
					}
					else
						tmpTouchName = string.Empty;
				}
				else if (touch.phase == TouchPhase.Ended)
				{
					RaycastHit hit;
					if (Physics.Raycast( CamGUIMain.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0)), out hit, 10.0f))
					{
						Collider collider = hit.collider;
						if (tmpTouchName == collider.name)
						{
							if(!popupActive)
							{
								// The touch path repeats the mouse path's panel buttons, except
								// for when saving and the music change happen around the main-menu
								// confirm.
								if(collider.name == "UnPause")
								{
									if(tCoolDown > 1.0f)
									{
										GlobalVar.isPause = false;
										Time.timeScale = 1;
										tCoolDown = 0.0f;
										
										if(Application.loadedLevelName == "MissionTutorial")
										{
											GameObject.Find("TutorIconControl").SendMessage("activeIcon", 10);
										}
									}
								}
								else if(hit.collider.name == "BTCash1")
								{
									// Same cooldown and loading gate as in the mouse path.
									if (CanClickBuyCash && !isLoading)
									{
										AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
										SendMessage("OpenBuy");
										CanClickBuyCash = false;
										countimeCanBuy = 1;
										Loading.SetActiveRecursively(true);
										isLoading = true;
									}
								}
								else if(collider.name == "ExitCash")
								{
									// Closes the loading overlay and hides the cash panel.
									CloseLoading();
									foreach(Transform t in showCashAll)
									{
										if(t.renderer != null)
											t.renderer.enabled = false;
										
										if(t.collider != null)
											t.collider.enabled = false;
									}
									AudioSource.PlayClipAtPoint(sf_closeUI, Vector3.zero, GlobalVar.soundVolume);
								}
								#region checkButton
								else if(collider.name == "atk0")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "atk1")
								{
									popupActiveMode(collider.name);
									// Tier 1 in each row moves the tutorial on only while its
									// state is 1.
									if(Application.loadedLevelName == "MissionTutorial" && ScriptTutorialIconControl.stateTu == 1)
									{
										GameObject.Find("TutorIconControl").SendMessage("activeIcon", 3);
									}
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "atk2")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "atk3")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "atk4")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "def0")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "def1")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
									if(Application.loadedLevelName == "MissionTutorial" && ScriptTutorialIconControl.stateTu == 1)
									{
										GameObject.Find("TutorIconControl").SendMessage("activeIcon", 3);
									}
								}
								else if(collider.name == "def2")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "def3")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "def4")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "combo0")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "combo1")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
									if(Application.loadedLevelName == "MissionTutorial" && ScriptTutorialIconControl.stateTu == 1)
									{
										GameObject.Find("TutorIconControl").SendMessage("activeIcon", 3);
									}
								}
								else if(collider.name == "combo2")
								{
									
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "combo3")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "combo4")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "agi0")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "agi1")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
									if(Application.loadedLevelName == "MissionTutorial" && ScriptTutorialIconControl.stateTu == 1)
									{
										GameObject.Find("TutorIconControl").SendMessage("activeIcon", 3);
									}
								}
								else if(collider.name == "agi2")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "agi3")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "agi4")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "skill0")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "skill1")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
									if(Application.loadedLevelName == "MissionTutorial" && ScriptTutorialIconControl.stateTu == 1)
									{
										GameObject.Find("TutorIconControl").SendMessage("activeIcon", 3);
									}
								}
								else if(collider.name == "skill2")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "skill3")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "skill4")
								{
									popupActiveMode(collider.name);
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								#endregion
								else if(collider.name == "MainMenuIcon")
								{
									// On touch devices this only shows the dialog; the save
									// happens when the player confirms.
									foreach(Transform t in showConfirmMainmenu)
										t.gameObject.active = true;
									
									AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "btShowYes")
								{
									// Saves before the exit fade starts, so progress is on disk
									// before MainMenu loads.
									GlobalVar.saveGame();
									foreach(Transform t in showConfirmMainmenu)
										t.gameObject.active = false;

									// Keeps the first confirm entry's renderer and collider on
									// while the fade runs.
									showConfirmMainmenu[0].renderer.enabled = true;
									showConfirmMainmenu[0].collider.enabled = true;


									StartCoroutine(fadeOutExit());
									
									// Stores the current level as the one to continue, unless it
									// is the tutorial or the arena.
									if(Application.loadedLevelName != "MissionTutorial" && Application.loadedLevelName != "MissionArena")
									{
										PlayerPrefs.SetInt("continue", 1);
										PlayerPrefs.SetString("continueMission", Application.loadedLevelName);
									}
									AudioSource.PlayClipAtPoint(sf_activeSkill, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "btShowNo")
								{
									foreach(Transform t in showConfirmMainmenu)
										t.gameObject.active = false;
									AudioSource.PlayClipAtPoint(sf_closeUI, Vector3.zero, GlobalVar.soundVolume);
								}
								
								// Refreshes every tier button after any panel action.
								updateStat();
							}
							else
							{
								if(collider.name == "ExitPopupIcon")
								{
									// Closing the popup also clears any loading overlay and
									// restarts the unpause and Escape cooldown.
									CloseLoading();
									popupDeactiveMode();
									tCoolDown = 0.0f;
									AudioSource.PlayClipAtPoint(sf_closeUI, Vector3.zero, GlobalVar.soundVolume);
								}
								else if(collider.name == "BTActive")
								{
									// Same refund-then-charge rule as the mouse path. tmpPoint
									// must still hold the value checkMode computed for this popup.
									if(GlobalVar.statPoint >= GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]] - tmpPoint)
									{
										for(int i = 0; i < 5; i++)
										{
											if(GlobalVar.statMode[popupActiveIndex[0],i] == 3)
											{
												GlobalVar.statMode[popupActiveIndex[0],i] = 2;
												GlobalVar.statPoint += GlobalVar.statReqPoint[popupActiveIndex[0],i];
											}
										}
										
										GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] = 3;
										GlobalVar.statPoint -= GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]];
										checkMode();
										activeStat();
										
										ScriptTutorialIconControl.stateTu = 3;
										
										popupDeactiveMode();
										
										AudioSource.PlayClipAtPoint(sf_activeSkill, Vector3.zero, GlobalVar.soundVolume);
									}
								}
								else if(collider.name == "BTBuy")
								{
									// Same purchase rule as the mouse path: pay the price, mark
									// the tier owned, and open the next tier unless this is tier
									// 4.
									if(GlobalVar.money >= GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]])
									{
										GlobalVar.money -= GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]];
										
										GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] = 2;
										
										if(popupActiveIndex[1] != 4)
										{
											GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1] + 1] = 4;
										}
										
										checkMode();
										
										if(Application.loadedLevelName == "MissionTutorial" && ScriptTutorialIconControl.stateTu == 1)
										{
											GameObject.Find("TutorIconControl").SendMessage("activeIcon", 4);
											ScriptTutorialIconControl.stateTu = 2;
										}
										
										AudioSource.PlayClipAtPoint(sf_buySkill, Vector3.zero, GlobalVar.soundVolume);
									}
								}
								else if(hit.collider.name == "BTCash2")
								{
									// Cash purchase from inside the popup, with the same cooldown
									// and loading gate.
									if (CanClickBuyCash && !isLoading)
									{
										AudioSource.PlayClipAtPoint(sf_openUI, Vector3.zero, GlobalVar.soundVolume);
										SendMessage("OpenBuy");
										CanClickBuyCash = false;
										countimeCanBuy = 1;
										Loading.SetActiveRecursively(true);
										isLoading = true;
									}
								}
                                else if (collider.name == "ExitCash")
                                {
                                    // Closes the loading overlay and hides the cash panel.
                                    CloseLoading();
                                    foreach (Transform t in showCashAll)
                                    {
                                        if (t.renderer != null)
                                            t.renderer.enabled = false;

                                        if (t.collider != null)
                                            t.collider.enabled = false;
                                    }
                                    AudioSource.PlayClipAtPoint(sf_closeUI, Vector3.zero, GlobalVar.soundVolume);
                                }
							}
						}
					}
					else
					{
						// An unmatched touch end clears the recorded name.
						tmpTouchName = string.Empty;
					}
				}
				else if (touch.phase == TouchPhase.Stationary)
				{
					RaycastHit hit;
					if (Physics.Raycast( CamGUIMain.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0)), out hit, 10.0f)) 
					{
						if(hit.collider.name == "UnPause")
						{
							CloseLoading();
						}
					}
				}
			}
		}
		
		// Escape is read only on the calls where updateRay runs, which is while paused. It needs
		// the same cooldown as UnPause, closes an open popup first, and otherwise unpauses.
		if (Input.GetKeyDown(KeyCode.Escape) && tCoolDown > 1.0f)
		{
			if(popupActive)
			{
				popupDeactiveMode();
				tCoolDown = 0.0f;
				AudioSource.PlayClipAtPoint(sf_closeUI, Vector3.zero, GlobalVar.soundVolume);
			}
			else
			{
				GlobalVar.isPause = false;
				Time.timeScale = 1;
				tCoolDown = 0.0f;
				
				if(Application.loadedLevelName == "MissionTutorial")
				{
					GameObject.Find("TutorIconControl").SendMessage("activeIcon", 10);
				}
			}
		}
		
	}
	/// <summary>
	/// Clears the loading flag and hides its overlay, so the cash buttons can fire again once their
	/// own cooldown has also passed.
	/// </summary>
	void CloseLoading()
	{
		isLoading = false;
		Loading.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Applies the tier named in nameActive. It sets the row's level index, recomputes the derived
	/// value from that row's table, and sends an analytics event with the tier number. Reaching
	/// tier 4 in a row unlocks that row's achievement once. Every call then sets isChangeSword and
	/// saves, even when the name matches no branch.
	/// </summary>
	void activeStat()
	{
		if(nameActive == "atk0")
		{
			GlobalVar.atkLevel = 0;
			GlobalVar.atkDamage = GlobalVar.atkDamageValue[GlobalVar.atkLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveAtk", "LV  =", 0);
		}
		else if(nameActive == "atk1")
		{
			GlobalVar.atkLevel = 1;
			GlobalVar.atkDamage = GlobalVar.atkDamageValue[GlobalVar.atkLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveAtk", "LV  =", 1);
		}
		else if(nameActive == "atk2")
		{
			GlobalVar.atkLevel = 2;
			GlobalVar.atkDamage = GlobalVar.atkDamageValue[GlobalVar.atkLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveAtk", "LV  =", 2);
		}
		else if(nameActive == "atk3")
		{
			GlobalVar.atkLevel = 3;
			GlobalVar.atkDamage = GlobalVar.atkDamageValue[GlobalVar.atkLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveAtk", "LV  =", 3);
		}
		else if(nameActive == "atk4")
		{
			GlobalVar.atkLevel = 4;
			GlobalVar.atkDamage = GlobalVar.atkDamageValue[GlobalVar.atkLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveAtk", "LV  =", 4);

            // PlayerPrefs.GetInt returns 0 for a missing key, so the first activation of tier 4
            // unlocks the achievement and setting the key to 1 prevents repeats. Only English and
            // Chinese add a name to the unlock list; other languages set the flag but add nothing.
            if (PlayerPrefs.GetInt("aDestroyer") < 1)
            {
                PlayerPrefs.SetInt("aDestroyer", 1);

                if (LocalizeManager.language == Language.En)
                {
                    GlobalVar.achiveUnlock.Add("Destroyer");
                }
                else if (LocalizeManager.language == Language.Cn)
                {
                    GlobalVar.achiveUnlock.Add("毁灭者");
                }

            }
		}
		else if(nameActive == "def0")
		{
			GlobalVar.defLevel = 0;
			GlobalVar.defPercent = GlobalVar.defPercentValue[GlobalVar.defLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveDef", "LV  =", 0);
		}
		else if(nameActive == "def1")
		{
			GlobalVar.defLevel = 1;
			GlobalVar.defPercent = GlobalVar.defPercentValue[GlobalVar.defLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveDef", "LV  =", 1);
		}
		else if(nameActive == "def2")
		{
			GlobalVar.defLevel = 2;
			GlobalVar.defPercent = GlobalVar.defPercentValue[GlobalVar.defLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveDef", "LV  =", 2);
		}
		else if(nameActive == "def3")
		{
			GlobalVar.defLevel = 3;
			GlobalVar.defPercent = GlobalVar.defPercentValue[GlobalVar.defLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveDef", "LV  =", 3);
		}
		else if(nameActive == "def4")
		{
			GlobalVar.defLevel = 4;
			GlobalVar.defPercent = GlobalVar.defPercentValue[GlobalVar.defLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveDef", "LV  =", 4);

            // One-time unlock for defense tier 4, on the same PlayerPrefs flag rule as attack.
            if (PlayerPrefs.GetInt("aGuardian") < 1)
            {
                PlayerPrefs.SetInt("aGuardian", 1);



                if (LocalizeManager.language == Language.En)
                {
                    GlobalVar.achiveUnlock.Add("Guardian");
                }
                else if (LocalizeManager.language == Language.Cn)
                {
                    GlobalVar.achiveUnlock.Add("守卫者");
                }
            }
		}
		else if(nameActive == "combo0")
		{
			GlobalVar.comboLevel = 0;
			GlobalVar.maxCombo = GlobalVar.maxComboValue[GlobalVar.comboLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveCombo", "LV  =", 0);
		}
		else if(nameActive == "combo1")
		{
			GlobalVar.comboLevel = 1;
			GlobalVar.maxCombo = GlobalVar.maxComboValue[GlobalVar.comboLevel];
            // Combo tier 1 also reports to the Playtomic manager, in addition to the analytics
            // event.
            PlaytomicManager.ClickActiveComboLv2();
            UnityAnalyticsIntegration.EventSendOne("ClickActiveCombo", "LV  =", 1);
		}
		else if(nameActive == "combo2")
		{
			GlobalVar.comboLevel = 2;
			GlobalVar.maxCombo = GlobalVar.maxComboValue[GlobalVar.comboLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveCombo", "LV  =", 2);
		}
		else if(nameActive == "combo3")
		{
			GlobalVar.comboLevel = 3;
			GlobalVar.maxCombo = GlobalVar.maxComboValue[GlobalVar.comboLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveCombo", "LV  =", 3);
		}
		else if(nameActive == "combo4")
		{
			GlobalVar.comboLevel = 4;
			GlobalVar.maxCombo = GlobalVar.maxComboValue[GlobalVar.comboLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveCombo", "LV  =", 4);
            // One-time unlock for combo tier 4, guarded by its own PlayerPrefs key.
            if (PlayerPrefs.GetInt("aBladeDancer") < 1)
            {
                PlayerPrefs.SetInt("aBladeDancer", 1);

                if (LocalizeManager.language == Language.En)
                {
                    GlobalVar.achiveUnlock.Add("Blade Dancer");
                }
                else if (LocalizeManager.language == Language.Cn)
                {
                    GlobalVar.achiveUnlock.Add("剑舞者");
                }
            }
		}
		else if(nameActive == "agi0")
		{
			GlobalVar.agiLevel = 0;
			GlobalVar.agility = GlobalVar.agilityValue[GlobalVar.agiLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveAgi", "LV  =", 0);
		}
		else if(nameActive == "agi1")
		{
			GlobalVar.agiLevel = 1;
			GlobalVar.agility = GlobalVar.agilityValue[GlobalVar.agiLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveAgi", "LV  =", 1);
		}
		else if(nameActive == "agi2")
		{
			GlobalVar.agiLevel = 2;
			GlobalVar.agility = GlobalVar.agilityValue[GlobalVar.agiLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveAgi", "LV  =", 2);
		}
		else if(nameActive == "agi3")
		{
			GlobalVar.agiLevel = 3;
			GlobalVar.agility = GlobalVar.agilityValue[GlobalVar.agiLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveAgi", "LV  =", 3);
		}
		else if(nameActive == "agi4")
		{
			GlobalVar.agiLevel = 4;
			GlobalVar.agility = GlobalVar.agilityValue[GlobalVar.agiLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveAgi", "LV  =", 4);
            // One-time unlock for agility tier 4; the name added depends on the current language.
            if (PlayerPrefs.GetInt("aWindRunner") < 1)
            {
                PlayerPrefs.SetInt("aWindRunner", 1);

                if (LocalizeManager.language == Language.En)
                {
                    GlobalVar.achiveUnlock.Add("Wind Runner");

                }
                else if (LocalizeManager.language == Language.Cn)
                {
                    GlobalVar.achiveUnlock.Add("风行者");
                }
            }
		}
		else if(nameActive == "skill0")
		{
			GlobalVar.skillLevel = 0;
			GlobalVar.skillDamage = GlobalVar.skillDamageValue[GlobalVar.skillLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveSkill", "LV  =", 0);
		}
		else if(nameActive == "skill1")
		{
			GlobalVar.skillLevel = 1;
			GlobalVar.skillDamage = GlobalVar.skillDamageValue[GlobalVar.skillLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveSkill", "LV  =", 1);
		}
		else if(nameActive == "skill2")
		{
			GlobalVar.skillLevel = 2;
			GlobalVar.skillDamage = GlobalVar.skillDamageValue[GlobalVar.skillLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveSkill", "LV  =", 2);
		}
		else if(nameActive == "skill3")
		{
			GlobalVar.skillLevel = 3;
			GlobalVar.skillDamage = GlobalVar.skillDamageValue[GlobalVar.skillLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveSkill", "LV  =", 3);
		}
		else if(nameActive == "skill4")
		{
			GlobalVar.skillLevel = 4;
			GlobalVar.skillDamage = GlobalVar.skillDamageValue[GlobalVar.skillLevel];
            UnityAnalyticsIntegration.EventSendOne("ClickActiveSkill", "LV  =", 4);

            // One-time unlock for skill tier 4. As with the other rows, the PlayerPrefs flag is
            // set before the name is added.
            if (PlayerPrefs.GetInt("aTemplar") < 1)
            {
                PlayerPrefs.SetInt("aTemplar", 1);

                if (LocalizeManager.language == Language.En)
                {
                    GlobalVar.achiveUnlock.Add("Templar");
                }
                else if (LocalizeManager.language == Language.Cn)
                {
                    GlobalVar.achiveUnlock.Add("圣堂武士");
                }
            }
		}
		
		// Set on every call and persisted right away, so other code that reads isChangeSword sees
		// the new levels.
		GlobalVar.isChangeSword = true;
		GlobalVar.saveGame();
	}
	
	
	/// <summary>
	/// Swaps the loading overlay for the cash panel, turning on each entry's renderer and collider
	/// where present. isLoading stays set until CloseLoading runs.
	/// </summary>
	void OpenBuyTable()
	{
		Loading.SetActiveRecursively(false);
		Debug.Log("ShowBuyTable");
		foreach (Transform t in showCashAll)
		{
            if (t.renderer != null)
                t.renderer.enabled = true;

            if (t.collider != null)
                t.collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Shows the warning text at full opacity and the dark background at alpha 0.7, then starts the
	/// 1.0 hold that OnGUI counts down before fading both.
	/// </summary>
	void activeWarning()
	{
		warningInternet.color = Color.white;
		warningInternet.Commit();
		warningTime = 1.0f;
		BGWarning.renderer.material.color = new Color(0,0,0,0.7f);
	}
	
	
	/// <summary>
	/// Stores the name for activeStat and resolves the row, tier and popup text before the popup is
	/// moved into view, so popupActiveIndex is always set before any popup button can be pressed.
	/// </summary>
	void popupActiveMode(string _name)
	{
		nameActive = _name;
		
		checkMode(_name);
		popup.SendMessage("messageShowDes", _name);
		
		popupActive = true;
		popup.position = popupPosition;
	}
	
	/// <summary>
	/// Sum of statReqPoint over the row's tiers in mode 3 (active). It is recomputed only when the
	/// selected tier is in mode 2, and BTActive reads it as the refund.
	/// </summary>
	int tmpPoint;
	/// <summary>
	/// Redraws the popup for the tier already in popupActiveIndex, without parsing a name, after a
	/// buy or activate has changed statMode. Mode 2 shows the net point cost, mode 3 shows that the
	/// tier is active, and mode 4 shows the price. It then refreshes every tier button.
	/// </summary>
	void checkMode()
	{	
		if(GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] == 2)
		{
			popup.SendMessage("messageMode",2);
			
			tmpPoint = 0;
			for(int i = 0; i < 5; i++)
			{
				if(GlobalVar.statMode[popupActiveIndex[0],i] == 3)
				{
					tmpPoint += GlobalVar.statReqPoint[popupActiveIndex[0],i];
				}
			}
			
			// Net cost = required points minus the refund. Example: required 5, refund 3 gives
			// "(-2Point)"; required 2, refund 3 gives -1, which falls to the else branch and shows
			// "(+1Point)" through Mathf.Abs. A net cost of 0 also shows as "+0".
			if(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]]-tmpPoint > 0)
			{
                if (LocalizeManager.language == Language.En)
                {
                    popup.SendMessage("messageShow", "(-" + (GlobalVar.statReqPoint[popupActiveIndex[0], popupActiveIndex[1]] - tmpPoint).ToString() + "Point)");
                }
                else if (LocalizeManager.language == Language.Cn)
                {
                    popup.SendMessage("messageShow", "(-" + (GlobalVar.statReqPoint[popupActiveIndex[0], popupActiveIndex[1]] - tmpPoint).ToString() + "点数)");
                }
			}
			else
			{
                if (LocalizeManager.language == Language.En)
                {
                    popup.SendMessage("messageShow", "(+" + Mathf.Abs(GlobalVar.statReqPoint[popupActiveIndex[0], popupActiveIndex[1]] - tmpPoint).ToString() + "Point)");
                }
                else if (LocalizeManager.language == Language.Cn)
                {
                    popup.SendMessage("messageShow", "(+" + Mathf.Abs(GlobalVar.statReqPoint[popupActiveIndex[0], popupActiveIndex[1]] - tmpPoint).ToString() + "点数)");
                }
			}
			
			// Too few points turns the message red and sends popup mode 4.
			if(GlobalVar.statPoint < GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]] - tmpPoint)
			{
				popup.SendMessage("messageColor", Color.red);
				popup.SendMessage("messageMode",4);
			}
		}
		else if(GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] == 3)
		{
			popup.SendMessage("messageMode",1);
            if (LocalizeManager.language == Language.En)
            {
                popup.SendMessage("messageShow", "(Is Active)");
            }
            else if (LocalizeManager.language == Language.Cn)
            {
                popup.SendMessage("messageShow", "(已激活)");
            }
		}
		else if(GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] == 4)
		{
			popup.SendMessage("messageMode",3);
			// This version shows only "$" and the price, with no check against money.
			popup.SendMessage("messageShow", "$" + GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]].ToString());
		}
		updateStat();
	}
		
	/// <summary>
	/// Turns a button name into a row and tier and redraws the popup to match. The row comes from
	/// the second character: 't' atk 0, 'e' def 1, 'o' combo 2, 'g' agi 3, 'k' skill 4, and any
	/// other character leaves row 0. The tier is the last character, so "skill3" gives [4, 3];
	/// int.Parse throws if that character is not a digit.
	/// </summary>
	void checkMode(string _name)
	{
		int _classTemp = 0;
		if(_name[1] == 't')
		{
			_classTemp = 0;
		}
		else if(_name[1] == 'e')
		{
			_classTemp = 1;
		}
		else if(_name[1] == 'o')
		{
			_classTemp = 2;
		}
		else if(_name[1] == 'g')
		{
			_classTemp = 3;
		}
		else if(_name[1] == 'k')
		{
			_classTemp = 4;
		}
		popupActiveIndex[0] = _classTemp;
		popupActiveIndex[1] = int.Parse(_name[_name.Length - 1].ToString());
		
		
		
		// Same mode 2 handling as checkMode(): it recomputes tmpPoint for this row and shows the
		// signed point cost.
		if(GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] == 2)
		{
			popup.SendMessage("messageMode",2);
			
			tmpPoint = 0;
			for(int i = 0; i < 5; i++)
			{
				if(GlobalVar.statMode[popupActiveIndex[0],i] == 3)
				{
					tmpPoint += GlobalVar.statReqPoint[popupActiveIndex[0],i];
				}
			}
			
			// Example: agi tier 2 needs 4 with nothing active, so tmpPoint is 0 and the popup
			// shows "(-4Point)".
			if(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]]-tmpPoint > 0)
			{
                if (LocalizeManager.language == Language.En)
                {
                    popup.SendMessage("messageShow", "(-" + (GlobalVar.statReqPoint[popupActiveIndex[0], popupActiveIndex[1]] - tmpPoint).ToString() + "Point)");
                }
                else if (LocalizeManager.language == Language.Cn)
                {
                    popup.SendMessage("messageShow", "(-" + (GlobalVar.statReqPoint[popupActiveIndex[0], popupActiveIndex[1]] - tmpPoint).ToString() + "点数)");
                }
			}
			else
			{
                if (LocalizeManager.language == Language.En)
                {
                    popup.SendMessage("messageShow", "(+" + Mathf.Abs(GlobalVar.statReqPoint[popupActiveIndex[0], popupActiveIndex[1]] - tmpPoint).ToString() + "Point)");
                }
                else if (LocalizeManager.language == Language.Cn)
                {
                    popup.SendMessage("messageShow", "(+" + Mathf.Abs(GlobalVar.statReqPoint[popupActiveIndex[0], popupActiveIndex[1]] - tmpPoint).ToString() + "点数)");
                }
			}
			
			// Turns red when the current points cannot cover the net cost; BTActive uses the same
			// comparison.
			if(GlobalVar.statPoint < GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]] - tmpPoint)
			{
				popup.SendMessage("messageColor", Color.red);
				popup.SendMessage("messageMode",4);
			}
		}
		else if(GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] == 3)
		{
			popup.SendMessage("messageMode",1);
            if (LocalizeManager.language == Language.En)
            {
                popup.SendMessage("messageShow", "(Is Active)");
            }
            else if (LocalizeManager.language == Language.Cn)
            {
                popup.SendMessage("messageShow", "(已激活)");
            }
		}
		else if(GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] == 4)
		{
			popup.SendMessage("messageMode",3);
			// For a tier on sale, this shows the price as a deduction and turns red when money is
			// short, the same test BTBuy applies.
			popup.SendMessage("messageShow", "(-$" + GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]].ToString() + ")");
			if(GlobalVar.money < GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]])
			{
				popup.SendMessage("messageColor", Color.red);
				popup.SendMessage("messageMode",4);
			}
		}
	}
	
	/// <summary>
	/// Hides the popup by moving it away, refreshes the tier buttons, and in the tutorial level
	/// sends a step chosen by the tutorial state. State 3 advances to 4, so icon step 6 is sent
	/// only once.
	/// </summary>
	void popupDeactiveMode()
	{
		popupActive = false;
		popup.position = new Vector3(0,1000,0);
		
		updateStat();
		if (Application.loadedLevelName == "MissionTutorial")
		{
			if(ScriptTutorialIconControl.stateTu == 1)
			{
				GameObject.Find("TutorIconControl").SendMessage("activeIcon", 2);
			}
			else if(ScriptTutorialIconControl.stateTu == 2)
			{
				GameObject.Find("TutorIconControl").SendMessage("activeIcon", 10);
			}
			else if(ScriptTutorialIconControl.stateTu == 3)
			{
				GameObject.Find("TutorIconControl").SendMessage("activeIcon", 6);
				ScriptTutorialIconControl.stateTu = 4;
			}
		}
	}
    #region InApp
    /// <summary>
    /// Purchase callbacks each show a fixed message and reset its countdown to 1. OnGUI hides the
    /// message after about 100 calls, and a new callback restarts the count.
    /// </summary>
    void PurchaseSuccessful()
    {
        textProductDescribe.gameObject.SetActiveRecursively(true);
        textProductDescribe.text = "purchase successful";
        textProductDescribe.Commit();
        CountProducDescript = 1f;
    }
    /// <summary>
    /// Shown when the product list request fails.
    /// </summary>
    void ProductListRequestFailed()
    {
        textProductDescribe.gameObject.SetActiveRecursively(true);
        textProductDescribe.text = "productList requestFailed";
        textProductDescribe.Commit();
        CountProducDescript = 1f;
    }
    /// <summary>
    /// Shown when a purchase fails.
    /// </summary>
    void PurchaseFailed()
    {
        textProductDescribe.gameObject.SetActiveRecursively(true);
        textProductDescribe.text = "purchase failed";
        textProductDescribe.Commit();
        CountProducDescript = 1f;
    }
    /// <summary>
    /// Shown when the player cancels a purchase.
    /// </summary>
    void PurchaseCancelled()
    {
        textProductDescribe.gameObject.SetActiveRecursively(true);
        textProductDescribe.text = "purchase cancelled";
        textProductDescribe.Commit();
        CountProducDescript = 1f;
    }
    /// <summary>
    /// Shown when the store cannot be reached; the text runs over two lines.
    /// </summary>
    void CantAccessAppStore()
    {
        textProductDescribe.gameObject.SetActiveRecursively(true);
        textProductDescribe.text = "Can't connect to the App Store. \n Please Try Again Later";
        textProductDescribe.Commit();
        CountProducDescript = 1f;
    }
    IEnumerator ResetCanClickBuyCash()
    {
        yield return new WaitForSeconds(0.1f);
        CanClickBuyCash = true;
    }
    #endregion
	/// <summary>
	/// Sends each of the 25 tier buttons its current statMode. Every object named atk0 to skill4
	/// must exist in the scene; otherwise GameObject.Find returns null and SendMessage throws.
	/// </summary>
	void updateStat()
	{
		for(int i = 0; i < 5; i++)
		{
			GameObject.Find("atk"+i.ToString()).SendMessage("messageMode", GlobalVar.statMode[0,i]);
			GameObject.Find("def"+i.ToString()).SendMessage("messageMode", GlobalVar.statMode[1,i]);
			GameObject.Find("combo"+i.ToString()).SendMessage("messageMode", GlobalVar.statMode[2,i]);
			GameObject.Find("agi"+i.ToString()).SendMessage("messageMode", GlobalVar.statMode[3,i]);
			GameObject.Find("skill"+i.ToString()).SendMessage("messageMode", GlobalVar.statMode[4,i]);
		}
	}
	
	/// <summary>
	/// Labels are rebuilt and committed on every call, which is every OnGUI call while paused.
	/// </summary>
	void updateText()
	{
		textShowLevel.text = "LV." + GlobalVar.level.ToString();
		textShowLevel.Commit();
        // Below level 25 the label shows exp over the threshold expLevelGage[level], so that table
        // needs entries up to index 24. From level 25 on it shows MAX.
        if (GlobalVar.level < 25)
        {
            textShowExp.text = "EXP." + GlobalVar.exp.ToString() + "/" + GlobalVar.expLevelGage[GlobalVar.level];
        }
        else
        {
            textShowExp.text = "EXP. MAX";
        }
		textShowExp.Commit();
		textShowMoney.text = GlobalVar.money.ToString();
		textShowMoney.Commit();
        // Only English and Chinese update the points label; any other language leaves the previous
        // text.
        if (LocalizeManager.language == Language.En)
        {
            textShowPoint.text = "Points  :  " + GlobalVar.statPoint.ToString();
        }
        else if (LocalizeManager.language == Language.Cn)
        {
            textShowPoint.text = "点数  :  " + GlobalVar.statPoint.ToString();
        }

	}

    #region FadeBG
    /// <summary>
    /// Message entry point that starts the same exit fade as btShowYes.
    /// </summary>
    void mesageFadeOutExit()
    {
        StartCoroutine(fadeOutExit());
    }

    /// <summary>
    /// timeScale is forced to 1 first because WaitForSeconds counts scaled time and would never
    /// finish while the game is frozen. The overlay fades in over one second and then MainMenu
    /// loads.
    /// </summary>
    IEnumerator fadeOutExit()
    {
        Time.timeScale = 1;

        iTween.CameraFadeAdd(overScreenTexture[(int)LocalizeManager.language] as Texture2D);
        iTween.CameraFadeTo(1.0f, 1.0f);

        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Fades an overlay out from amount 0.5 over one second, then removes iTween's overlay object
    /// as Start does.
    /// </summary>
    void messageFade()
    {
        iTween.CameraFadeAdd(overScreenTexture[(int)LocalizeManager.language] as Texture2D);
        iTween.CameraFadeFrom(0.5f, 1.0f);
        Destroy(GameObject.Find("iTween Camera Fade"), 1.0f);
    }

    /// <summary>
    /// Fades the overlay fully in over one second and leaves it in place; nothing here removes it.
    /// </summary>
    void messageFadeOut()
    {
        iTween.CameraFadeAdd(overScreenTexture[(int)LocalizeManager.language] as Texture2D);
        iTween.CameraFadeTo(1.0f, 1.0f);
    }

    #endregion
}
