/*
 * Runs the main-menu scene. It fades the menu buttons in and eases the camera between marker
 * transforms. It turns mouse clicks or single touches into button actions and drives the
 * mission-select, achievement and credits screens. Each frame, Update reads input, lerps the
 * camera toward camMovePos/camMoveRotation and fades the menu materials toward fadeColor. It then
 * lets fix() swap in the queued camMovePosNext target and animates the mission and credits panels.
 * Screen changes pass through camPointUp, and a delayed coroutine activates the new screen once
 * the camera has had time to arrive.
 */
using UnityEngine;
using System.Collections;

public class ScriptMainMenuControl : MonoBehaviour {
	/// <summary>
	/// Menu button transforms whose materials are faded together in updateRenderGui; menuLanguage
	/// is the only one checked for null, so it is the only one that may be left unassigned.
	/// </summary>
	public Transform menuLogo;
	public Transform menuPlay;
	public Transform menuAchive;
	public Transform menuCredits;
	public Transform menuSound;
	public Transform menuSoundMark;
	public Transform menuLanguage;
	
	/// <summary>
	/// guiCam is used for raycasts against the main menu buttons (range 20); mainCam is both the
	/// moving scene camera and the raycast source for the mission map and credits buttons (range
	/// 50).
	/// </summary>
	public Camera mainCam;
	public Camera guiCam;
	/// <summary>
	/// Marker transforms the camera eases toward; their position and rotation are copied into the
	/// move targets by setMoveTo and setMoveToNext.
	/// </summary>
	public Transform camPointMain;
	public Transform camPointUp;
	public Transform camPointPlay;
	public Transform camPointAchive;
	public Transform camPointCredits;
	
	
	[HideInInspector]public Transform credits;
	
	/// <summary>
	/// Current camera target that Update lerps toward each frame.
	/// </summary>
	private Vector3 camMovePos;
	private Quaternion camMoveRotation;
	/// <summary>
	/// Queued target that fix() copies into camMovePos once the camera is within 0.2 units of
	/// camPointUp. Comparing it with camPointMain.position is also how the code tells that the
	/// camera is heading back to the main menu.
	/// </summary>
	private Vector3 camMovePosNext;
	private Quaternion camMoveRotationNext;
	
	/// <summary>
	/// Arms fix(): while false, the queued target is not applied; fix() sets it once the camera has
	/// moved more than 1 unit away from camPointUp.
	/// </summary>
	private bool isMoveTo;
	
	
	/// <summary>
	/// True between a credits button press and a credits back press; the credits back button only
	/// acts while it is set.
	/// </summary>
	private bool isCreditsMode;
	
	private string tmpTouchName=string.Empty; // store touch maybe drag
	/// <summary>
	/// Lerp factor per second for the camera. Buttons set it to 7 when leaving the menu and 4 when
	/// returning, and fix() resets it to 4 on switching targets.
	/// </summary>
	private float speedCamMove = 0.5f;
	/// <summary>
	/// Target colour for every menu button material; only the alpha is changed (1 = shown, 0 =
	/// hidden), and the exact value 0 is what disables the menu colliders in updateRenderGui.
	/// </summary>
	private Color fadeColor = new Color(1,1,1,1);
	/// <summary>
	/// Lerp factor per second for the button fade: 1 for the slow fade-in on first load, 7 when
	/// leaving for another screen, 4 from SetUIUnEnable.
	/// </summary>
	private float speedFadeAlpha=1f;
	
	/// <summary>
	/// Collider name under the press for the mainCam raycast pass, kept separate from tmpTouchName
	/// so the two raycast passes in inputTouch each compare their own press and release.
	/// </summary>
	private string tmpTouchNameMain=string.Empty;
	
	public AudioClip sf_backToMain;
	public AudioClip sf_button;
	public AudioClip sf_click;
	public AudioClip sf_openMode;
	public AudioClip sf_selectGoMission;
	
	/// <summary>
	/// Static, so it is shared by every instance and keeps its value across scene loads; while
	/// false, updateRenderGui keeps every main menu collider disabled whatever the fade state.
	/// </summary>
	static public bool touchActive = true;
	public GameObject version;
	

	
	/// <summary>
	/// Static counter incremented in every Awake, so it keeps counting across scene loads rather
	/// than resetting with this component.
	/// </summary>
	static int toMainMenuCount = 0;
	
	
	/// <summary>
	/// Instance counter of sound button presses, reset to 0 whenever the scene loads a new
	/// instance; CheckHackStage acts only on specific values of it.
	/// </summary>
	int soundCount = 0;
	
	
	void Awake(){
		
		toMainMenuCount++;
		
		// Places the camera at the up point before the first frame, so Start and Update ease it
		// down from there to camPointMain.
		mainCam.transform.position = camPointUp.position;
		mainCam.transform.rotation = camPointUp.rotation;
	}
	
	void Start () {
		
		// Rest position for the GO label; updateMissionMode wiggles the label around this point,
		// so it must be captured before anything moves the label.
		textBtGOTmpPos = textBtGO.transform.position;
		
		// Runs before the first-run defaults below are written. On a first launch the
		// missionUnlock key is still missing, PlayerPrefs.GetInt returns 0 and map texture 0 is
		// chosen.
		initMissionMode();
		
		
		// Time.timeScale of 1 is needed for Time.deltaTime-driven lerps and WaitForSeconds delays
		// in this scene to advance at real speed.
		Time.timeScale = 1;
		// Sets the first target to the main point while the camera sits at camPointUp, so it
		// drifts down; the next target is set to the same point, so fix() swapping it in changes
		// nothing.
		camMovePos = camPointMain.transform.position;
		camMoveRotation = camPointMain.transform.rotation;
		
		mainCam.transform.position = camPointUp.position;
		mainCam.transform.rotation = camPointUp.rotation;
		
		camMovePosNext  = camMovePos;
		camMoveRotationNext  = camMoveRotation;
		
		
		
		// Buttons start fully transparent and fade toward fadeColor (opaque white) at
		// speedFadeAlpha 1 in updateRenderGui.
		menuLogo.renderer.material.color = Color.clear;
		menuPlay.renderer.material.color = Color.clear;
		menuAchive.renderer.material.color = Color.clear;
		menuCredits.renderer.material.color = Color.clear;
		menuSound.renderer.material.color = Color.clear;
		menuSoundMark.renderer.material.color = Color.clear;
		if(menuLanguage != null) {
			menuLanguage.renderer.material.color = Color.clear;
		}
		
		// The quit confirmation pieces start hidden; Escape on the main screen toggles them.
		for(int i=0;i<popupAskQuit.Length;i++) {
			popupAskQuit[i].gameObject.SetActive(false);
		}
		
		
		// Any volume other than exactly 1 counts as muted and shows the sound mark.
		if(GlobalVar.soundVolume==1){
			menuSoundMark.renderer.enabled = false;
		} else {
			menuSoundMark.renderer.enabled = true;
		}
		
		
		
		// GetInt returns 0 for a missing key, so this block runs only until FirstSave has been
		// written once; it seeds the progress, money and per-stat level keys that other scenes
		// read.
		if(PlayerPrefs.GetInt("FirstSave")==0)
		{
			PlayerPrefs.SetInt("continue",0);
			
			PlayerPrefs.SetInt("FirstSave",1);
			PlayerPrefs.SetInt("level",0);
			PlayerPrefs.SetInt("exp",0);
			PlayerPrefs.SetInt("money",100);
			PlayerPrefs.SetInt("atkLevel",0);
			PlayerPrefs.SetInt("defLevel",0);
			PlayerPrefs.SetInt("comboLevel",0);
			PlayerPrefs.SetInt("agiLevel",0);
			PlayerPrefs.SetInt("skillLevel",0);
			PlayerPrefs.SetInt("statPoint",0);
			PlayerPrefs.SetInt("missionUnlock",0);
			
			// Each stat has five level slots L0 to L4; only L0 and L1 get nonzero starting values.
			PlayerPrefs.SetInt("statModeAtkL0",2);
			PlayerPrefs.SetInt("statModeAtkL1",3);
			PlayerPrefs.SetInt("statModeAtkL2",0);
			PlayerPrefs.SetInt("statModeAtkL3",0);
			PlayerPrefs.SetInt("statModeAtkL4",0);
			
			PlayerPrefs.SetInt("statModeDefL0",2);
			PlayerPrefs.SetInt("statModeDefL1",3);
			PlayerPrefs.SetInt("statModeDefL2",0);
			PlayerPrefs.SetInt("statModeDefL3",0);
			PlayerPrefs.SetInt("statModeDefL4",0);
			
			PlayerPrefs.SetInt("statModeComboL0",2);
			PlayerPrefs.SetInt("statModeComboL1",3);
			PlayerPrefs.SetInt("statModeComboL2",0);
			PlayerPrefs.SetInt("statModeComboL3",0);
			PlayerPrefs.SetInt("statModeComboL4",0);
			
			PlayerPrefs.SetInt("statModeAgiL0",2);
			PlayerPrefs.SetInt("statModeAgiL1",3);
			PlayerPrefs.SetInt("statModeAgiL2",0);
			PlayerPrefs.SetInt("statModeAgiL3",0);
			PlayerPrefs.SetInt("statModeAgiL4",0);
			
			PlayerPrefs.SetInt("statModeSkillL0",2);
			PlayerPrefs.SetInt("statModeSkillL1",3);
			PlayerPrefs.SetInt("statModeSkillL2",0);
			PlayerPrefs.SetInt("statModeSkillL3",0);
			PlayerPrefs.SetInt("statModeSkillL4",0);
		}
		
	}
	
	
	void Update () {
		
		// Input is handled before the camera and fade updates, so a target or fade change made by
		// a click takes effect in the same frame.
		inputTouch();
		
		
		//update Camere
		mainCam.transform.position = Vector3.Lerp(mainCam.transform.position,camMovePos,Time.deltaTime*speedCamMove);
		// Lerping by Time.deltaTime*speed covers a fixed fraction of the remaining gap each frame.
		// At speed 4 and 60 frames per second that is about 6.7 percent, so the camera slows as it
		// nears its target rather than stopping at a set time.
		mainCam.transform.rotation = Quaternion.Lerp(mainCam.transform.rotation,camMoveRotation,Time.deltaTime*speedCamMove);
		
		updateRenderGui();
		
		// Runs after the camera step, so the distance checks in fix() see this frame's camera
		// position.
		fix();
		
		// force back to main screen
		if(Input.GetKeyDown(KeyCode.Backspace)){
			// Goes up first and queues the main point, the same two-step route used for every
			// return to the main menu.
			setMoveTo(camPointUp);
			setMoveToNext(camPointMain);
			speedCamMove = 4;
			
			
		}
		
		
		
		// Mission and credits animation run last and only act while their screens are active.
		updateMissionMode();
		
		updateCredits();
	}
	
	/// <summary>
	/// Counts sound button presses. Presses 31 to 42 each write the next continueMission name and
	/// set continue to 1. For example, the 31st press stores Mission1_1, the 35th Mission2_1 and
	/// the 42nd Mission3_4; other counts do nothing. The continue prompt in activeMissionMode then
	/// offers that scene.
	/// </summary>
	void CheckHackStage()
	{
		soundCount++;
		if(soundCount==31)
		{
			PlayerPrefs.SetString("continueMission","Mission1_1");
			PlayerPrefs.SetInt("continue",1);
		}
		else if(soundCount==32)
		{
			PlayerPrefs.SetString("continueMission","Mission1_2");
			PlayerPrefs.SetInt("continue",1);
		}
		else if(soundCount==33)
		{
			PlayerPrefs.SetString("continueMission","Mission1_3");
			PlayerPrefs.SetInt("continue",1);
		}
		else if(soundCount==34)
		{
			PlayerPrefs.SetString("continueMission","Mission1_4");
			PlayerPrefs.SetInt("continue",1);
		}
		else if(soundCount==35)
		{
			PlayerPrefs.SetString("continueMission","Mission2_1");
			PlayerPrefs.SetInt("continue",1);
		}
		else if(soundCount==36)
		{
			PlayerPrefs.SetString("continueMission","Mission2_2");
			PlayerPrefs.SetInt("continue",1);
		}
		else if(soundCount==37)
		{
			PlayerPrefs.SetString("continueMission","Mission2_3");
			PlayerPrefs.SetInt("continue",1);
		}
		else if(soundCount==38)
		{
			PlayerPrefs.SetString("continueMission","Mission2_4");
			PlayerPrefs.SetInt("continue",1);
		}
		else if(soundCount==39)
		{
			PlayerPrefs.SetString("continueMission","Mission3_1");
			PlayerPrefs.SetInt("continue",1);
		}
		else if(soundCount==40)
		{
			PlayerPrefs.SetString("continueMission","Mission3_2");
			PlayerPrefs.SetInt("continue",1);
		}
		else if(soundCount==41)
		{
			PlayerPrefs.SetString("continueMission","Mission3_3");
			PlayerPrefs.SetInt("continue",1);
		}
		else if(soundCount==42)
		{
			PlayerPrefs.SetString("continueMission","Mission3_4");
			PlayerPrefs.SetInt("continue",1);
		}
	}
	
	/// <summary>
	/// Handles input in two passes per frame. The first raycasts through guiCam for the main menu
	/// buttons, the second through mainCam for the mission map, credits back and continue buttons.
	/// A press stores the hit collider's name, and a release acts only if the collider under it has
	/// the same name, so dragging off a button cancels it.
	/// </summary>
	void inputTouch(){
		
		
		
		//for test multi platform
		
		if(Application.isEditor || Application.isWebPlayer || Application.platform == RuntimePlatform.OSXPlayer){
		
		// The editor, the web player and the OS X player use the mouse; every other platform uses
		// the touch branch below.
		if(Input.GetMouseButtonDown(0)){
			
			
			RaycastHit hit;
			if(Physics.Raycast(guiCam.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0)),out hit,20))
			{
				// A press on empty space clears the stored name, so the following release cannot
				// match any button.
				tmpTouchName  = hit.collider.name;
			} else
				tmpTouchName = string.Empty;
			
			
		}else if(Input.GetMouseButtonUp(0)){
			
			RaycastHit hit;
			
			if(Physics.Raycast(guiCam.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0)),out hit,20))
			{
				Collider touchCollider = hit.collider;
				
				if(tmpTouchName == touchCollider.name) // doo if point up and point down is the same object
				{
					if(tmpTouchName=="btPlay")
					{
						// Leaving for the play screen: the camera goes to the up point and then
						// the play point, with camera and fade speeds both set to 7 and the menu
						// fading out. activeMissionMode enables the mission UI after 1.5 s.
						setMoveTo(camPointUp);
						setMoveToNext(camPointPlay);
						speedCamMove = speedFadeAlpha = 7;
						fadeColor.a = 0;
						isMoveTo = true;
						StartCoroutine(activeMissionMode());
						
						AudioSource.PlayClipAtPoint(sf_click,Vector3.zero,GlobalVar.soundVolume);
						
						
						
						UnityAnalyticsIntegration.EventSendOne( "Click Play", "State", Application.loadedLevelName );
																
						
						version.SetActive(false);
						
						// Reloads missionUnlock and the map texture and hides all mission UI, so
						// activeMissionMode starts from a reset state.
						initMissionMode();
					}
					else if(tmpTouchName=="btLanguage")
					{
						
						// Only En and Cn swap with each other; any other language value is left as
						// it is, although the click still plays and the labels are still
						// refreshed.
						if(LocalizeManager.language == Language.En)
						{
						
							// save language
							PlayerPrefs.SetInt("Language" , (int)Language.Cn);
						
							LocalizeManager.language = Language.Cn;
						
						}
						else if(LocalizeManager.language == Language.Cn)
						{
						
							// save language
							PlayerPrefs.SetInt("Language" , (int)Language.En);
						
							LocalizeManager.language = Language.En;
						}

						AudioSource.PlayClipAtPoint(sf_click,Vector3.zero,GlobalVar.soundVolume);
						
						// update localize text
						LocalizeObject[] AllTextObject = (LocalizeObject[]) FindObjectsOfType(typeof(LocalizeObject));
			        	// Every LocalizeObject in the scene re-reads its text, so already visible
			        	// labels switch language without a reload.
			        	foreach(LocalizeObject item in AllTextObject)
						{
							item.Set();
						}
					}
					else if(tmpTouchName=="btAchive")
					{
						setMoveTo(camPointUp);
						setMoveToNext(camPointAchive);
						speedCamMove = speedFadeAlpha = 7;
						fadeColor.a = 0;
						isMoveTo = true;
						// activeAchivementMode waits 1.5 s and then messages the object named
						// Achivement.
						StartCoroutine(activeAchivementMode());
						
						AudioSource.PlayClipAtPoint(sf_click,Vector3.zero,GlobalVar.soundVolume);
												
						UnityAnalyticsIntegration.EventSendOne( "ClickAchievement", "State", Application.loadedLevelName );
						
						PlaytomicManager.ClickAchievement();
						
						version.SetActive(false);
						
					}
					else if(tmpTouchName=="btCredits")
					{
						setMoveTo(camPointUp);
						setMoveToNext(camPointCredits);
						speedCamMove = speedFadeAlpha = 7;
						fadeColor.a = 0;
						isMoveTo = true;
						isCreditsMode = true;
						
						// Coroutines started by name can be stopped by name, so stopping first
						// keeps a repeated click from running two credit activations.
						StopCoroutine("activeCreditsMode");
						StartCoroutine("activeCreditsMode");
						
						AudioSource.PlayClipAtPoint(sf_click,Vector3.zero,GlobalVar.soundVolume);
						
						UnityAnalyticsIntegration.EventSendOne( "ClickCredit", "State", Application.loadedLevelName );
						
						version.SetActive(false);
					}
					else if(tmpTouchName=="btSound")
					{
						
						// Counted before the toggle, so every press of the sound button advances
						// soundCount.
						CheckHackStage();
						
						
						// Flips between exactly 0 and 1; a volume other than 1 becomes 1.
						if(GlobalVar.soundVolume == 1){
							GlobalVar.soundVolume = 0;
							menuSoundMark.renderer.enabled = true;
						} else {
							GlobalVar.soundVolume = 1;
							menuSoundMark.renderer.enabled = false;
						}
						// Called without a volume argument, so the click plays at full volume
						// whichever way the setting was just toggled.
						AudioSource.PlayClipAtPoint(sf_click,Vector3.zero);
						
						UnityAnalyticsIntegration.EventSendOne( "ClickSoundOnOff", "State", Application.loadedLevelName );
					}
					
					
					else if(tmpTouchName=="TextAskYes"){
						
						Application.Quit();
						
					}
					
					else if(tmpTouchName=="TextAskNo"){
						
						
						
						// Clearing the flag keeps it in step with the hidden popup, so the next
						// Escape on the main screen opens it again.
						popupAskQuitActive=false;
						
						for(int i=0;i<popupAskQuit.Length;i++) {
							popupAskQuit[i].gameObject.SetActive(false);
						}
					}
					
					else if(tmpTouchName=="MoreGameBT"){
						
					}
					
					
				}
			}
		}
		
		} else {
		
		
		// The touch branch acts only while exactly one finger is down; with two or more touches
		// every phase is ignored.
		if(Input.touchCount==1){
			
			foreach(Touch touch in Input.touches){
				// Began and Ended touches do what mouse down and mouse up do in the branch above.
				if(touch.phase==TouchPhase.Began){
			
					
					RaycastHit hit;
			
					if(Physics.Raycast(guiCam.ScreenPointToRay(new Vector3(touch.position.x,touch.position.y,0)),out hit,20))
					{
						tmpTouchName  = hit.collider.name;
					} else
						tmpTouchName = string.Empty;
			
				}else if(touch.phase==TouchPhase.Ended){
			
					RaycastHit hit;
				
					if(Physics.Raycast(guiCam.ScreenPointToRay(new Vector3(touch.position.x,touch.position.y,0)),out hit,20))
					{
						Collider touchCollider = hit.collider;
						if(tmpTouchName == touchCollider.name) // doo if point up and point down is the same object
						{
							if(tmpTouchName=="btPlay")
							{
								setMoveTo(camPointUp);
								setMoveToNext(camPointPlay);
								speedCamMove = speedFadeAlpha = 7;
								fadeColor.a = 0;
								isMoveTo = true;
								StartCoroutine(activeMissionMode());
								
								AudioSource.PlayClipAtPoint(sf_click,Vector3.zero,GlobalVar.soundVolume);
								
								UnityAnalyticsIntegration.EventSendOne( "ClickPlayGame", "State", Application.loadedLevelName );
									
								initMissionMode();
							}
							else if(tmpTouchName=="btAchive")
							{
								setMoveTo(camPointUp);
								setMoveToNext(camPointAchive);
								speedCamMove = speedFadeAlpha = 7;
								fadeColor.a = 0;
								isMoveTo = true;
								StartCoroutine(activeAchivementMode());
								
								AudioSource.PlayClipAtPoint(sf_click,Vector3.zero,GlobalVar.soundVolume);
								
								UnityAnalyticsIntegration.EventSendOne( "ClickAchievement", "State", Application.loadedLevelName );
									
								PlaytomicManager.ClickAchievement();
							}
							else if(tmpTouchName=="btLanguage")
							{
								
								if(LocalizeManager.language == Language.En)
								{
								
									// save language
									PlayerPrefs.SetInt("Language" , (int)Language.Cn);
								
									LocalizeManager.language = Language.Cn;
								
								}
								else if(LocalizeManager.language == Language.Cn)
								{
								
									// save language
									PlayerPrefs.SetInt("Language" , (int)Language.En);
								
									LocalizeManager.language = Language.En;
								}

								AudioSource.PlayClipAtPoint(sf_click,Vector3.zero,GlobalVar.soundVolume);
								
								// update localize text
								LocalizeObject[] AllTextObject = (LocalizeObject[]) FindObjectsOfType(typeof(LocalizeObject));
					        	foreach(LocalizeObject item in AllTextObject)
								{
									item.Set();
								}
								
							}
							else if(tmpTouchName=="btCredits")
							{
								setMoveTo(camPointUp);
								setMoveToNext(camPointCredits);
								speedCamMove = speedFadeAlpha = 7;
								fadeColor.a = 0;
								isMoveTo = true;
								isCreditsMode = true;
								
								StopCoroutine("activeCreditsMode");
								StartCoroutine("activeCreditsMode");
								
								AudioSource.PlayClipAtPoint(sf_click,Vector3.zero,GlobalVar.soundVolume);
								
								UnityAnalyticsIntegration.EventSendOne( "ClickCredit", "State", Application.loadedLevelName );
									
								PlaytomicManager.ClickCredit();
							}
							
							else if(tmpTouchName=="btSound")
							{
								
								CheckHackStage();
								
								if(GlobalVar.soundVolume == 1){
									GlobalVar.soundVolume = 0;
									menuSoundMark.renderer.enabled = true;
								} else {
									GlobalVar.soundVolume = 1;
									menuSoundMark.renderer.enabled = false;
								}
								AudioSource.PlayClipAtPoint(sf_click,Vector3.zero);
								
								UnityAnalyticsIntegration.EventSendOne( "ClickSoundOnOff", "State", Application.loadedLevelName );
									
								PlaytomicManager.ClickSoundOnOff();	
							}
							
							else if(tmpTouchName=="TextAskYes")
							{
								Application.Quit();								
							}
							
							else if(tmpTouchName=="TextAskNo")
							{
								popupAskQuitActive=false;	
								for(int i=0;i<popupAskQuit.Length;i++) {
									popupAskQuit[i].gameObject.SetActive(false);
								}
							}
							
							else if(tmpTouchName=="MoreGameBT"){
								
							}
							
							
							
						}
						
					}
				}
			}
		}
		
		
		}
		
		
		
		// for mission menu
		if(Application.isEditor || Application.isWebPlayer || Application.platform == RuntimePlatform.OSXPlayer){
		
		// Second pass, for buttons seen through the moving scene camera, with a longer ray range
		// (50) than the main menu pass.
		if(Input.GetMouseButtonDown(0)){
			
			
			RaycastHit hit;
			if(Physics.Raycast(mainCam.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0)),out hit,50))
			{
				tmpTouchNameMain  = hit.collider.name;
			} else
				tmpTouchNameMain = string.Empty;
			
			
		}else if(Input.GetMouseButtonUp(0)){
			
			RaycastHit hit;
			
			if(Physics.Raycast(mainCam.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0)),out hit,50))
			{
				Collider touchCollider = hit.collider;
				
				if(tmpTouchNameMain == touchCollider.name) // doo if point up and point down is the same object
				{
					// Selecting a map only sets missionActiveIndex; updateMissionMode then shows
					// the title, the tag and the GO label on the next frames.
					if(tmpTouchNameMain=="btMapTu"){
						missionActiveIndex = 0;
						
						AudioSource.PlayClipAtPoint(sf_openMode,Vector3.zero,GlobalVar.soundVolume);
						
					}
					
					else if(tmpTouchNameMain=="btMapM1"){
						
						// Each map needs missionUnlock at least its own index. With missionUnlock
						// 2, maps 1 and 2 can be selected while map 3 and the arena ignore clicks;
						// the tutorial has no check.
						if(missionUnlock>=1){
							missionActiveIndex = 1;
							
							AudioSource.PlayClipAtPoint(sf_openMode,Vector3.zero,GlobalVar.soundVolume);
							
						}
					}
					
					else if(tmpTouchNameMain=="btMapM2"){
						
						if(missionUnlock>=2){
							missionActiveIndex = 2;
							
							AudioSource.PlayClipAtPoint(sf_openMode,Vector3.zero,GlobalVar.soundVolume);
							
						}
					}
					
					else if(tmpTouchNameMain=="btMapM3"){
						
						if(missionUnlock>=3){
							missionActiveIndex = 3;
							
							AudioSource.PlayClipAtPoint(sf_openMode,Vector3.zero,GlobalVar.soundVolume);
							
						}
					}
					
					else if(tmpTouchNameMain=="btMapArena"){
					
						if(missionUnlock>=4){
							missionActiveIndex = 4;
							
							AudioSource.PlayClipAtPoint(sf_openMode,Vector3.zero,GlobalVar.soundVolume);
							
						}
					}
					
					else if(tmpTouchNameMain=="btMapBack"){
						// Same two-step return as Backspace, and the mission UI is torn down
						// straight away rather than after a delay.
						setMoveTo(camPointUp);
						setMoveToNext(camPointMain);
						speedCamMove = 4;
						deactiveMissionMode();

								
						AudioSource.PlayClipAtPoint(sf_backToMain,Vector3.zero,GlobalVar.soundVolume);
						
					}
					
					else if(tmpTouchNameMain=="btBackCredits"){
						// The check keeps a stray hit on this collider from moving the camera
						// while credits are not shown.
						if(isCreditsMode){
							setMoveTo(camPointUp);
							setMoveToNext(camPointMain);
							speedCamMove = 4;
							isCreditsMode = false;
							
							// Stops a credits activation that is still in its 1 s wait, so it
							// cannot start scrolling after the return.
							StopCoroutine("activeCreditsMode");
							deactiveCreditsMode();

							AudioSource.PlayClipAtPoint(sf_backToMain,Vector3.zero,GlobalVar.soundVolume);
						}
					}
					
					else if(tmpTouchNameMain=="TextBtGO"){
						
						// The GO label collider is enabled only after a map has been chosen, so
						// the index here is 0 to 4. Each value loads its own scene and clears the
						// continue flag, so the saved point is not offered after a fresh start.
						if(missionActiveIndex == 0){
							StartCoroutine(changeScene("MissionTutorial"));
							PlayerPrefs.SetInt("continue",0);
							
							UnityAnalyticsIntegration.EventSendOne( "ClickPlayTutorail", "State", Application.loadedLevelName );
								
							PlaytomicManager.ClickPlayTutorail();	
						}
						else if(missionActiveIndex == 1){
							StartCoroutine(changeScene("CutSceneMission1"));
							PlayerPrefs.SetInt("continue",0);
							
							UnityAnalyticsIntegration.EventSendOne( "ClickPlayMission1", "State", Application.loadedLevelName );
								
							PlaytomicManager.ClickPlayMission1();
						}
						else if(missionActiveIndex == 2){
							StartCoroutine(changeScene("CutSceneMission2"));
							PlayerPrefs.SetInt("continue",0);
							
							UnityAnalyticsIntegration.EventSendOne( "ClickPlayMission2", "State", Application.loadedLevelName );
								
							PlaytomicManager.ClickPlayMission2();
						}
						else if(missionActiveIndex == 3){
							StartCoroutine(changeScene("CutSceneMission3"));
							PlayerPrefs.SetInt("continue",0);
							
							UnityAnalyticsIntegration.EventSendOne( "ClickPlayMission3", "State", Application.loadedLevelName );
								
							PlaytomicManager.ClickPlayMission3();
						}
						else if(missionActiveIndex == 4){
							StartCoroutine(changeScene("MissionArena"));
							PlayerPrefs.SetInt("continue",0);
							
							UnityAnalyticsIntegration.EventSendOne( "ClickPlayArena", "State", Application.loadedLevelName );
								
							PlaytomicManager.ClickPlayArena();
						}



                        // The button sound plays for any GO release, including one where no branch
                        // above matched.
                        AudioSource.PlayClipAtPoint(sf_button, Vector3.zero, GlobalVar.soundVolume);
						
						
					}
					else if(tmpTouchNameMain=="btContinueYes"){
						
						
						
						// The continue flag is cleared before the load starts, so returning to
						// this menu later does not offer the same saved mission again.
						if(PlayerPrefs.GetInt("continue")==1){
							
							PlayerPrefs.SetInt("continue",0);
							StartCoroutine(changeScene(PlayerPrefs.GetString("continueMission")));
							
							UnityAnalyticsIntegration.EventSendOne( "ClickContinue", "State", Application.loadedLevelName );
								
							PlaytomicManager.ClickContinue();
						}
						
						AudioSource.PlayClipAtPoint(sf_click,Vector3.zero,GlobalVar.soundVolume);
						
						
					}
					
					else if(tmpTouchNameMain=="btContinueNo"){
						// Hides the continue prompt without clearing the saved flag, so the prompt
						// comes back the next time activeMissionMode runs.
						if(PlayerPrefs.GetInt("continue")==1){
							bgContinue.renderer.enabled = false;
							bgContinue.collider.enabled = false;
							showTxtContinue.gameObject.SetActive(false);
							btContinueYes.gameObject.SetActive(false);
							btContinueNo.gameObject.SetActive(false);
						
						}
						
						AudioSource.PlayClipAtPoint(sf_click,Vector3.zero,GlobalVar.soundVolume);
						
					}
				}
			}
		}
		
		} else {
		
		
		// Single-touch version of the mission map pass above, with the same index checks and scene
		// choices.
		if(Input.touchCount==1){
			
			foreach(Touch touch in Input.touches){
				if(touch.phase==TouchPhase.Began){
			
					
					RaycastHit hit;
			
					if(Physics.Raycast(mainCam.ScreenPointToRay(new Vector3(touch.position.x,touch.position.y,0)),out hit,50))
					{
						tmpTouchNameMain  = hit.collider.name;
					} else
						tmpTouchNameMain = string.Empty;
			
				}else if(touch.phase==TouchPhase.Ended){
			
					RaycastHit hit;
				
					if(Physics.Raycast(mainCam.ScreenPointToRay(new Vector3(touch.position.x,touch.position.y,0)),out hit,50))
					{
						Collider touchCollider = hit.collider;
						if(tmpTouchNameMain == touchCollider.name) // doo if point up and point down is the same object
						{
							
							if(tmpTouchNameMain=="btMapTu"){
								missionActiveIndex = 0;
								
								AudioSource.PlayClipAtPoint(sf_openMode,Vector3.zero,GlobalVar.soundVolume);
								
							}
					
							else if(tmpTouchNameMain=="btMapM1"){
								// Same missionUnlock threshold as the mouse branch: map n needs
								// missionUnlock at least n.
								if(missionUnlock>=1){
									missionActiveIndex = 1;
									
									AudioSource.PlayClipAtPoint(sf_openMode,Vector3.zero,GlobalVar.soundVolume);
									
								}
							}
							
							else if(tmpTouchNameMain=="btMapM2"){
							
								if(missionUnlock>=2){
									missionActiveIndex = 2;
									
									AudioSource.PlayClipAtPoint(sf_openMode,Vector3.zero,GlobalVar.soundVolume);
									
								}
							}
							
							else if(tmpTouchNameMain=="btMapM3"){
								if(missionUnlock>=3){
									missionActiveIndex = 3;
									
									AudioSource.PlayClipAtPoint(sf_openMode,Vector3.zero,GlobalVar.soundVolume);
									
								}
							}
							
							else if(tmpTouchNameMain=="btMapArena"){
								if(missionUnlock>=4){
									missionActiveIndex = 4;
									
									AudioSource.PlayClipAtPoint(sf_openMode,Vector3.zero,GlobalVar.soundVolume);
									
								}
							}
							
							else if(tmpTouchNameMain=="btMapBack"){
								
								setMoveTo(camPointUp);
								setMoveToNext(camPointMain);
								speedCamMove = 4;
								deactiveMissionMode();

								
								AudioSource.PlayClipAtPoint(sf_backToMain,Vector3.zero,GlobalVar.soundVolume);
								
							}
							
							else if(tmpTouchNameMain=="btBackCredits"){
								if(isCreditsMode){
									setMoveTo(camPointUp);
									setMoveToNext(camPointMain);
									speedCamMove = 4;
									isCreditsMode = false;
							
									StopCoroutine("activeCreditsMode");
									deactiveCreditsMode();

									AudioSource.PlayClipAtPoint(sf_backToMain,Vector3.zero,GlobalVar.soundVolume);
								}
							}
							
							else if(tmpTouchNameMain=="TextBtGO"){
								
								// Scene choice by index, as in the mouse branch: 0 tutorial, 1 to
								// 3 the mission cut scenes, 4 the arena.
								if(missionActiveIndex == 0){
									StartCoroutine(changeScene("MissionTutorial"));
									
									PlayerPrefs.SetInt("continue",0);
									
									UnityAnalyticsIntegration.EventSendOne( "ClickPlayTutorail", "State", Application.loadedLevelName );
										
								}
								else if(missionActiveIndex == 1){
									StartCoroutine(changeScene("CutSceneMission1"));
									
									PlayerPrefs.SetInt("continue",0);
									
									UnityAnalyticsIntegration.EventSendOne( "ClickPlayMission1", "State", Application.loadedLevelName );
										
								}
								else if(missionActiveIndex == 2){
									StartCoroutine(changeScene("CutSceneMission2"));
									
									PlayerPrefs.SetInt("continue",0);
									
									UnityAnalyticsIntegration.EventSendOne( "ClickPlayMission2", "State", Application.loadedLevelName );
										
								}
								else if(missionActiveIndex == 3){
									StartCoroutine(changeScene("CutSceneMission3"));
									
									PlayerPrefs.SetInt("continue",0);
									
									UnityAnalyticsIntegration.EventSendOne( "ClickPlayMission3", "State", Application.loadedLevelName );
										
								}
								else if(missionActiveIndex == 4){
									StartCoroutine(changeScene("MissionArena"));
									
									PlayerPrefs.SetInt("continue",0);
									
									UnityAnalyticsIntegration.EventSendOne( "ClickPlayArena", "State", Application.loadedLevelName );
										
								}
								
								AudioSource.PlayClipAtPoint(sf_button,Vector3.zero,GlobalVar.soundVolume);
							}
							
							else if(tmpTouchNameMain=="btContinueYes"){
						
						
						
								// Here the click sound plays only when a saved mission is actually
								// loaded.
								if(PlayerPrefs.GetInt("continue")==1){
									PlayerPrefs.SetInt("continue",0);
									StartCoroutine(changeScene(PlayerPrefs.GetString("continueMission")));
									
									AudioSource.PlayClipAtPoint(sf_click,Vector3.zero,GlobalVar.soundVolume);
									
									UnityAnalyticsIntegration.EventSendOne( "ClickContinue", "State", Application.loadedLevelName );
								}
							}
							
							else if(tmpTouchNameMain=="btContinueNo"){
								if(PlayerPrefs.GetInt("continue")==1){
									bgContinue.renderer.enabled = false;
									bgContinue.collider.enabled = false;
									showTxtContinue.gameObject.SetActive(false);
									btContinueYes.gameObject.SetActive(false);
									btContinueNo.gameObject.SetActive(false);
								
									AudioSource.PlayClipAtPoint(sf_click,Vector3.zero,GlobalVar.soundVolume);
								}
							}
						
							
						}
					}
				}
			}
		}
		
		
		}
		
		
		// Once a scene change has started, Escape is ignored so the load goes on.
		if(Input.GetKeyDown(KeyCode.Escape) && !isChangeScene){
			
			
			// Vector3.Equals compares components exactly. This works because camMovePosNext is
			// copied from camPointMain.position, so it is true only while the main menu is the
			// queued destination.
			if(camMovePosNext.Equals(camPointMain.position)){
				
				
				
				
				// On the main screen each Escape flips the quit popup. With the popup open, the
				// block below is skipped; when it closes, the back logic below runs in the same
				// press.
				if(!popupAskQuitActive)
				{
					popupAskQuitActive = true;
					for(int i=0;i<popupAskQuit.Length;i++) {
						popupAskQuit[i].gameObject.SetActive(true);
					}
				} else {
					popupAskQuitActive = false;
					for(int i=0;i<popupAskQuit.Length;i++) {
						popupAskQuit[i].gameObject.SetActive(false);
					}
				}
			}
			
			
			
			// Back logic: the camera is re-routed only when it is not already bound for the main
			// point, then mission and credits screens are closed and the achievement screen is
			// told to go back.
			if(!popupAskQuitActive)
			{
				
				if(!camPointMain.position.Equals(camMovePosNext)){
					setMoveTo(camPointUp);
					setMoveToNext(camPointMain);
				}
				
				
							
				speedCamMove = 4;
				deactiveMissionMode();
				deactiveCreditsMode();
				
				GameObject.Find("Achivement").SendMessage("mesBack");
				
				// This stops every coroutine on this object, including a pending
				// activeMissionMode, activeAchivementMode or activeCreditsMode. A screen that is
				// still fading in therefore never activates after Escape.
				StopAllCoroutines();
			}
			
			// The back sound plays on every accepted Escape, including the one that opens the quit
			// popup.
			AudioSource.PlayClipAtPoint(sf_backToMain,Vector3.zero,GlobalVar.soundVolume);
		}
	}
	
	/// <summary>
	/// Same camera return as Escape, without closing the mission, credits or achievement screens
	/// and without stopping coroutines.
	/// </summary>
	void messageBack(){
		
		
		
		if(!camPointMain.position.Equals(camMovePosNext)){
			setMoveTo(camPointUp);
			setMoveToNext(camPointMain);
		}
		
		speedCamMove = 4;
	}
	
	
	/// <summary>
	/// Sets the target the camera lerps toward right away.
	/// </summary>
	void setMoveTo(Transform _transform){
		
		camMovePos = _transform.position;
		camMoveRotation = _transform.rotation;
		
	}
	
	/// <summary>
	/// Sets the target that fix() applies once the camera reaches the up point.
	/// </summary>
	void setMoveToNext(Transform _transform){
		
		camMovePosNext = _transform.position;
		camMoveRotationNext = _transform.rotation;
		
	}
	
	/// <summary>
	/// Second half of the two-step camera move. Once armed, reaching within 0.2 units of camPointUp
	/// swaps in the queued target at speed 4. The swap repeats each frame while the camera stays
	/// that close, which is harmless because the same values are copied.
	/// </summary>
	void fix(){
		
		
		if(isMoveTo) // run next when main point start move to up point
		{
			if(Vector3.Distance(mainCam.transform.position,camPointUp.position) < .2f){
			
				camMovePos = camMovePosNext;
				camMoveRotation = camMoveRotationNext;
			
				speedCamMove = 4;
				
				// Buttons fade back in only when the swap sends the camera to the main point; for
				// play, achievements and credits they stay hidden.
				if(camMovePosNext.Equals(camPointMain.position)){
					fadeColor.a = 1;
				}
				
			}	
		} else {
			
			// Arms the swap once the camera has moved more than 1 unit away from the up point, so
			// the first descent from camPointUp at scene start does not trigger the swap too
			// early.
			if(Vector3.Distance(mainCam.transform.position,camPointUp.position) > 1f)
			{
				isMoveTo = true;
			}
			
		}
	}
	
	/// <summary>
	/// Public hooks that show or hide the main menu buttons through the fade; hiding uses a fade
	/// speed of 4.
	/// </summary>
	public void SetUIEnable(){
		fadeColor.a = 1;
	}
	
	public void SetUIUnEnable(){
		fadeColor.a = 0;
		speedFadeAlpha = 4f;
	}
	
	/// <summary>
	/// Each button material moves a fraction Time.deltaTime*speedFadeAlpha of the way to fadeColor
	/// each frame. At speed 7 and 60 frames per second that is about 12 percent, so the buttons are
	/// nearly gone within the 1.5 s before a new screen activates.
	/// </summary>
	void updateRenderGui(){
		menuLogo.renderer.material.color = Color.Lerp( menuLogo.renderer.material.color, fadeColor, Time.deltaTime * speedFadeAlpha ); 
		menuPlay.renderer.material.color = Color.Lerp( menuPlay.renderer.material.color, fadeColor, Time.deltaTime * speedFadeAlpha ); 
		menuAchive.renderer.material.color = Color.Lerp( menuAchive.renderer.material.color, fadeColor, Time.deltaTime * speedFadeAlpha ); 
		menuCredits.renderer.material.color = Color.Lerp( menuCredits.renderer.material.color, fadeColor, Time.deltaTime * speedFadeAlpha ); 
		menuSound.renderer.material.color = Color.Lerp( menuSound.renderer.material.color, fadeColor, Time.deltaTime * speedFadeAlpha ); 
		menuSoundMark.renderer.material.color = Color.Lerp( menuSoundMark.renderer.material.color, fadeColor, Time.deltaTime * speedFadeAlpha );
		
		if(menuLanguage != null) {
			menuLanguage.renderer.material.color = Color.Lerp( menuLanguage.renderer.material.color, fadeColor, Time.deltaTime * speedFadeAlpha );
		}
		
		
		if(touchActive){
			// Colliders switch on the exact target alpha rather than the current material alpha,
			// so buttons stop accepting clicks as soon as a fade-out starts, and accept them again
			// as soon as a fade-in starts.
			if(fadeColor.a == 0){
				foreach(Collider menu in mainColliderMenu){
					menu.enabled  = false;
				}
			}else {
				foreach(Collider menu in mainColliderMenu){
					menu.enabled = true;
					// The version object is shown again whenever the menu is targeted visible and
					// mainColliderMenu has at least one entry.
					version.SetActive(true);
				}
			}
		} else {
			foreach(Collider menu in mainColliderMenu){
				menu.enabled  = false;
			}
		}
	}
	
	IEnumerator activeAchivementMode(){
		
		// The delay gives the camera time to reach the achievement point before that screen is
		// activated.
		yield return new WaitForSeconds(1.5f);
		
		GameObject.Find("Achivement").SendMessage("activeAchivement");
	}
	

	
	/// <summary>
	/// Quit confirmation objects; popupAskQuitActive records whether they are shown and is flipped
	/// only together with their active state.
	/// </summary>
	public Transform[] popupAskQuit;
	bool popupAskQuitActive=false;
	
	/// <summary>
	/// Main menu button colliders, enabled and disabled each frame by updateRenderGui.
	/// </summary>
	public Collider[] mainColliderMenu;

	/// <summary>
	/// overScreenTexture is indexed by the integer value of the current language in changeScene.
	/// textureMap and textureMapCN are indexed by missionUnlock, so each needs missionUnlock+1
	/// entries.
	/// </summary>
	public Texture[] overScreenTexture;
	public Material matMap;
	public Texture[] textureMap;
	public Texture[] textureMapCN;
	/// <summary>
	/// Mission screen colliders. Element 5 also has its renderer shown and hidden, so the array
	/// needs at least six entries.
	/// </summary>
	public Collider[] playColliderMenu;
	/// <summary>
	/// -1 means no map selected; 0 to 4 select tutorial, missions 1 to 3 and arena, and also index
	/// missionTagName.
	/// </summary>
	int missionActiveIndex = -1;
	public Transform[] missionTagName;
	public Transform missionBar;
	Vector3 posMissionBarOrigin;
	Vector3 scaleTagOrigin;
	bool isActiveMissionMode;
	/// <summary>
	/// Copied from the missionUnlock key by initMissionMode; the map buttons compare against it.
	/// </summary>
	public int missionUnlock;
	
	public UILabel textShowMissionDetail;
	public UILabel textBtGO;
	Vector3 textBtGOTmpPos;
	
	public Transform bgContinue;
	public Transform showTxtContinue;
	public Transform btContinueYes;
	public Transform btContinueNo;
	
	/// <summary>
	/// Set once a scene load begins and not cleared in this class, so Escape stays ignored until
	/// the new scene replaces this one.
	/// </summary>
	bool isChangeScene;
	/// <summary>
	/// Disables the mission colliders so no second selection can start, fades the camera to a
	/// language-specific cover texture over 1 s, and tells the object named SoundControl to fade
	/// its sound. After the same 1 s wait, the scene is loaded by name.
	/// </summary>
	IEnumerator changeScene(string nameScene){
		
		isChangeScene = true;
		
		// fade
		foreach(Collider menu in playColliderMenu){
			menu.enabled  = false;
		}
		
		iTween.CameraFadeAdd(overScreenTexture[(int)LocalizeManager.language] as Texture2D);
		
		iTween.CameraFadeTo(1,1);
		
		GameObject.Find("SoundControl").SendMessage("fadeOutSound");
		
		yield return new WaitForSeconds(1f);
		
		Application.LoadLevel(nameScene);
	}
	
	void initMissionMode(){
		
		// This is the saved progress value that both the map buttons and the map texture choice
		// depend on.
		missionUnlock = PlayerPrefs.GetInt("missionUnlock");
		
		if(LocalizeManager.language == Language.En)
		{
			// Shows the map image for the unlocked progress, for example textureMap[3] when
			// missionUnlock is 3.
			matMap.mainTexture = textureMap[PlayerPrefs.GetInt("missionUnlock")];
		}
		else if(LocalizeManager.language == Language.Cn)
		{
			matMap.mainTexture = textureMapCN[PlayerPrefs.GetInt("missionUnlock")];
		}
				
		foreach(Transform tag in missionTagName){
			tag.renderer.enabled = false;
		}
		
		foreach(Collider playMenu in playColliderMenu){
			playMenu.enabled = false;
		}
		
		// Base scale that the pulsing tag animation in updateMissionMode is built on.
		scaleTagOrigin = Vector3.one;
		
		playColliderMenu[5].enabled = false;
		playColliderMenu[5].renderer.enabled = false;
		
		missionBar.GetComponent<UITexture>().enabled = false;
		
		textShowMissionDetail.text = string.Empty;
		
		textBtGO.collider.enabled = false;
		textBtGO.text = string.Empty;
		
		bgContinue.renderer.enabled = false;
		bgContinue.collider.enabled = false;
		showTxtContinue.gameObject.SetActive(false);
		btContinueYes.gameObject.SetActive(false);
		btContinueNo.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Runs 1.5 s after the play button, once the camera has reached the play point. It clears any
	/// selection and enables the mission colliders, map bar and prompt text. It shows the continue
	/// prompt only while the saved continue flag is 1.
	/// </summary>
	IEnumerator activeMissionMode(){
		
		yield return new WaitForSeconds(1.5f);
		
		isActiveMissionMode = true;
		
		missionActiveIndex = -1;
		
		playColliderMenu[5].enabled = true;
		playColliderMenu[5].renderer.enabled = true;
		
		missionBar.GetComponent<UITexture>().enabled = true;
		
		foreach(Collider playMenu in playColliderMenu){
			playMenu.enabled = true;
		}
		
		if(LocalizeManager.language == Language.En)
		{
			textShowMissionDetail.text = "Select Mission Map";
		}
		else if(LocalizeManager.language == Language.Cn)
		{
			textShowMissionDetail.text = "选择任务地图";
		}
		
		// GO stays unclickable and blank until a map is chosen.
		textBtGO.collider.enabled = false;
		textBtGO.text = string.Empty;
		
		if(PlayerPrefs.GetInt("continue")==1){
			bgContinue.renderer.enabled = true;
			bgContinue.collider.enabled = true;
			showTxtContinue.gameObject.SetActive(true);
			btContinueYes.gameObject.SetActive(true);
			btContinueNo.gameObject.SetActive(true);
		}
	}
	
	void updateMissionMode(){
		
		if(isActiveMissionMode){
			
			// Splits time into 0.4 s cycles: for the first 0.2 s the GO label eases toward a point
			// 1/40 of its right vector away, and for the second 0.2 s it eases back to its rest
			// position, giving a small repeated nudge.
			if(Time.time%0.4f < 0.2f){
				textBtGO.transform.position = Vector3.Lerp(textBtGO.transform.position,textBtGOTmpPos+textBtGO.transform.right/40,Time.deltaTime*5);
			} else {
				textBtGO.transform.position = Vector3.Lerp(textBtGO.transform.position,textBtGOTmpPos,Time.deltaTime*2);
			}
			
			// Title and GO label are rewritten every frame for the selected map, so a language
			// change is picked up on the next frame.
			if(missionActiveIndex != -1){
				
				if(missionActiveIndex == 0){
					if(LocalizeManager.language == Language.En)
					{
						textShowMissionDetail.text = "Mission Tutorial";
					}
					else if(LocalizeManager.language == Language.Cn)
					{
						textShowMissionDetail.text = "任务指导";
					}
					textBtGO.collider.enabled = true;
					textBtGO.text = "GO>";
				}
				else if(missionActiveIndex == 1){
					if(LocalizeManager.language == Language.En)
					{
						textShowMissionDetail.text = "Mission 1 Forest";
					}
					else if(LocalizeManager.language == Language.Cn)
					{
						textShowMissionDetail.text = " 任务1  丛林";
					}
					textBtGO.collider.enabled = true;
					textBtGO.text = "GO>";
				}
				else if(missionActiveIndex == 2){
					if(LocalizeManager.language == Language.En)
					{
						textShowMissionDetail.text = "Mission 2 Snow Valley";
					}
					else if(LocalizeManager.language == Language.Cn)
					{
						textShowMissionDetail.text = "任务2 雪谷";
					}
					textBtGO.collider.enabled = true;
					textBtGO.text = "GO>";
				}
				else if(missionActiveIndex == 3){
					if(LocalizeManager.language == Language.En)
					{
						textShowMissionDetail.text = "Mission 3 Graveyard";
					}
					else if(LocalizeManager.language == Language.Cn)
					{
						textShowMissionDetail.text = "任务3  墓地";
					}
					textBtGO.collider.enabled = true;
					textBtGO.text = "GO>";
				}
				else if(missionActiveIndex == 4){
					if(LocalizeManager.language == Language.En)
					{
						textShowMissionDetail.text = "Mission Arena";
					}
					else if(LocalizeManager.language == Language.Cn)
					{
						textShowMissionDetail.text = "任务 竞技场";
					}
					textBtGO.collider.enabled = true;
					textBtGO.text = "GO>";
				}
				
				
				
				// Hides every tag, then shows only the selected one, so switching maps leaves a
				// single tag visible.
				foreach(Transform tag in missionTagName){
					tag.renderer.enabled = false;
				}
				
				
				missionTagName[missionActiveIndex].renderer.enabled = true;
				
				// Per axis this is 1 + 0.5 + sin(15t)/10, so the tag scale pulses between 1.4 and
				// 1.6 about every 0.42 s.
				missionTagName[missionActiveIndex].localScale = scaleTagOrigin+(scaleTagOrigin/2 + Vector3.one*(Mathf.Sin(Time.time*15)/10));
			}
		}
	}
	
	/// <summary>
	/// Mirror of activeMissionMode plus the reset in initMissionMode: clears the active flag and
	/// selection, and hides all mission colliders, tags, text and the continue prompt.
	/// </summary>
	void deactiveMissionMode(){
		
		
		isActiveMissionMode = false;
		
		missionActiveIndex = -1;
		
		playColliderMenu[5].enabled = false;
		playColliderMenu[5].renderer.enabled = false;
		
		foreach(Transform tag in missionTagName){
			tag.renderer.enabled = false;
		}
		
		foreach(Collider playMenu in playColliderMenu){
			playMenu.enabled = false;
		}
		
		missionBar.GetComponent<UITexture>().enabled = false;
		
		textShowMissionDetail.text = string.Empty;
		
		textBtGO.collider.enabled = false;
		textBtGO.text = string.Empty;
		
		bgContinue.renderer.enabled = false;
		bgContinue.collider.enabled = false;
		showTxtContinue.gameObject.SetActive(false);
		btContinueYes.gameObject.SetActive(false);
		btContinueNo.gameObject.SetActive(false);
	}
	
	bool isActiveCredits;
	
	/// <summary>
	/// After 1 s, once the camera has reached the credits point, places the credits at their start
	/// position and turns on scrolling.
	/// </summary>
	IEnumerator activeCreditsMode(){
		
		yield return new WaitForSeconds(1f);
		
		isActiveCredits = true;
		credits.transform.position = new Vector3(0.2f,0,3.7f);
		
		
	}
	
	void updateCredits(){
		if(isActiveCredits){
			
			// Moves the credits one unit per second along their own up axis.
			credits.transform.localPosition+=credits.transform.up*Time.deltaTime;
			
			// Past local height 38 the credits jump back to their low start position, so the list
			// loops for as long as credits stay active.
			if(credits.transform.localPosition.y > 38){
				credits.transform.position = new Vector3(0.2f,-2,3.7f);
			}
		}
		
	}
	
	/// <summary>
	/// Parks the credits at the low position and stops scrolling; Escape and the credits back
	/// button both call it.
	/// </summary>
	void deactiveCreditsMode(){
		credits.transform.position = new Vector3(0.2f,-2,3.7f);
		
		isActiveCredits = false;
	}
}
