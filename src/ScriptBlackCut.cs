/*
 * Plays a scripted dialogue cut scene. It fades in, then slides the letterbox bars and the camera
 * from offset poses back to their saved ones, and slides two name labels into place. Lines are
 * read from the DialogueCutSceneLocalize on "All Dialogue Cut Scene" and typed out one character
 * at a time into the top or bottom label, as each line's flag says. A line advances two seconds
 * after it is complete. After the last line, a tap, or a hit on the Skip collider, changeScene
 * fades out and loads the next scene. stepDialog, indexTxt, isEndLine, isLastLine and
 * isGoNextScene carry this progress between frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScriptBlackCut : MonoBehaviour 
{
	public Texture[] overScreenTexture;

	public Transform[] blackCut;
	private Vector3[] blackPosTmp;
	
	public Transform skip;
	private Transform mainCam;
	private Vector3 velocityCur = Vector3.zero;
	private Vector3 mainCamPosTmp;
	private Quaternion mainCamQuaTmp;
	
	private AudioSource audioBGM;
	
	public UILabel txtTopName;
	private Vector3 tmpPosTxtTopName;
	public UILabel txtTop;

	public UILabel txtUnderName;
	private Vector3 tmpPosTxtUnderName;
	public UILabel txtUnder;
	
	private bool[] showTop;
	private string[] dialogAll;
	
	private int stepDialog = 0;
	private bool showDialog = false;
	private bool isGoNextScene = false;
	private bool isShowName = false;
	
	private float countTimerPlus = 0;
	private int indexTxt = 0;
	
	private bool isEndLine = false;
	private float endLineCounter= 0;
	
	private bool isLastLine = false;
	
	void Start () 
	{
		// Movement and typing use Time.deltaTime, and WaitForSeconds runs on scaled time, so a
		// timeScale left at 0 by an earlier scene would freeze the whole cut scene.
		Time.timeScale = 1;
		// The language enum is used as an index, so overScreenTexture needs one texture for each
		// language value.
		iTween.CameraFadeAdd (overScreenTexture[(int)LocalizeManager.language] as Texture2D);
		iTween.CameraFadeFrom (1,1);

		// Only the first two bars are used. Each is pushed 2 units outward and then pulled back at
		// 1 unit per second by Update, so they settle after about 2 seconds.
		blackPosTmp = new Vector3[blackCut.Length];
		blackPosTmp[0] = blackCut[0].position;
		blackPosTmp[1] = blackCut[1].position;
		blackCut[0].position = blackPosTmp[0] + Vector3.up*2f;
		blackCut[1].position = blackPosTmp[1] - Vector3.up*2f;
		
		if (GameObject.Find ("Main Camera") != null)
		{
			mainCam = GameObject.Find ("Main Camera").transform;
			mainCamPosTmp = mainCam.position;
			mainCamQuaTmp = mainCam.rotation;
			// The camera starts one unit up, two units back and tilted by 45 degrees. Update eases
			// it back toward the saved pose.
			mainCam.position = mainCam.position + mainCam.up - mainCam.forward*2;
			mainCam.rotation = Quaternion.AngleAxis (45,mainCam.right);
		}
		
		audioBGM = GameObject.Find ("SoundBGM_CutScene").audio;
		audioBGM.volume = GlobalVar.soundVolume;
		
		audioBGM.Play ();
		
		initDialog ();
		
		// Hidden until waitStartDialog shows it, 3 seconds after start.
		skip.gameObject.active = false;
	}
	
	void Update () 
	{
		//==========update Cam Black Cut Up Down ==========//
		if (isGoNextScene == false)
		{
			blackCut[0].position = Vector3.MoveTowards (blackCut[0].position,blackPosTmp[0],Time.deltaTime);
			blackCut[1].position = Vector3.MoveTowards (blackCut[1].position,blackPosTmp[1],Time.deltaTime);
		}
		else
		{
			// During the exit the bars slide 4 units past their rest positions at 2 units per
			// second. The music loses 1 volume per second, so a volume of 1 is near silent when
			// the scene loads a second later.
			blackCut[0].position = Vector3.MoveTowards (blackCut[0].position,blackPosTmp[0] + Vector3.up*4,Time.deltaTime*2.0f);
			blackCut[1].position = Vector3.MoveTowards (blackCut[1].position,blackPosTmp[1] - Vector3.up*4,Time.deltaTime*2.0f);
			audioBGM.volume -= Time.deltaTime;
		}
		
		//==========update Cam Move ==========//
		if (mainCam != null)
		{
			mainCam.position = Vector3.SmoothDamp (mainCam.position,mainCamPosTmp,ref velocityCur,Time.deltaTime);
			mainCam.rotation = Quaternion.Lerp (mainCam.rotation,mainCamQuaTmp,Time.deltaTime);
		}
		
		//==========update Name==========//
		if (isShowName)
		{
			updateName ();
		}
		
		//==========update Dialog==========//
		if (showDialog)
		{
			updateDialog ();
		}
	}
	
	/// <summary>
	/// Clears all dialogue state and parks the name labels 10 units off to the left and right,
	/// where updateName pulls them back. showTop and dialogAll are both indexed by stepDialog, so
	/// they need the same length.
	/// </summary>
	void initDialog ()
	{
		isShowName = false;
		stepDialog = 0;
		showDialog = false;
		isLastLine = false;
		isGoNextScene = false;
		txtTopName.text = string.Empty;
		txtTop.text = string.Empty;
		txtUnderName.text = string.Empty;
		txtUnder.text = string.Empty;
		
		tmpPosTxtTopName = txtTopName.transform.position;
		tmpPosTxtUnderName = txtUnderName.transform.position;
		
		txtTopName.transform.position = txtTopName.transform.position + Vector3.left*10;
		txtUnderName.transform.position = txtUnderName.transform.position + Vector3.right*10;
		
		showTop = GameObject.Find ("All Dialogue Cut Scene").GetComponent <DialogueCutSceneLocalize> ().isShowOnTop;
		dialogAll = GameObject.Find ("All Dialogue Cut Scene").GetComponent <DialogueCutSceneLocalize> ().dialogAll;
		
		StartCoroutine (waitStartDialog ());
		
	}
	
	/// <summary>
	/// Timeline: after 2 seconds the names appear and start sliding, and after 1 more second the
	/// skip button and typing begin. Only En and Cn give the bottom name a text.
	/// </summary>
	IEnumerator waitStartDialog ()
	{
		yield return new WaitForSeconds (2);
		
		isShowName = true;
		txtTopName.text = GameObject.Find ("All Dialogue Cut Scene").GetComponent <DialogueCutSceneLocalize> ().saidName;
		if (LocalizeManager.language == Language.En)
		{
			txtUnderName.text = "Adventurer";
		}
		else if (LocalizeManager.language == Language.Cn)
		{
			txtUnderName.text = "探险者";
		}
		
		yield return new WaitForSeconds(1);
		
		skip.gameObject.active = true;
		
		showDialog = true;
	}
	
	void updateName ()
	{
		txtTopName.transform.position = Vector3.Lerp (txtTopName.transform.position,tmpPosTxtTopName,Time.deltaTime*5);
		txtUnderName.transform.position = Vector3.Lerp (txtUnderName.transform.position,tmpPosTxtUnderName,Time.deltaTime*5);
	}
	
	/// <summary>
	/// Adds one character whenever more than 0.075 seconds have built up, with at most one per
	/// frame. A 20-character line takes about 1.5 seconds. Spaces are shown without the typing
	/// sound. The timer resets only when a character is added, so after the line ends the
	/// end-of-line branch runs on every frame.
	/// </summary>
	void updateDialog ()
	{
		countTimerPlus += Time.deltaTime;
		if (countTimerPlus > 0.075f)
		{
			if (showTop[stepDialog])
			{
				if (indexTxt < dialogAll[stepDialog].Length)
				{
					if (dialogAll[stepDialog][indexTxt].ToString () != " ")
					{
						audio.volume = GlobalVar.soundVolume;
						audio.Play ();
					}
					txtTop.text += dialogAll[stepDialog][indexTxt].ToString ();
						indexTxt += 1;
					countTimerPlus = 0;
					isEndLine = false;
				}
				else
				{
					isEndLine = true;
				}
			}
			else
			{
				if (indexTxt < dialogAll[stepDialog].Length)
				{
					if (dialogAll[stepDialog][indexTxt].ToString () != " ")
					{
						audio.volume = GlobalVar.soundVolume;
						audio.Play ();
					}
					txtUnder.text += dialogAll[stepDialog][indexTxt].ToString ();
						indexTxt += 1;
					countTimerPlus = 0;
					isEndLine = false;
					
					audio.volume = GlobalVar.soundVolume;
					audio.Play ();
				}
				else
				{
					isEndLine = true;
				}
			}
		}
		
		// Holds a finished line for 2 seconds, then advances. On the last line nextLine only sets
		// isLastLine, and changeScene sets isGoNextScene before its first yield, so the scene
		// change starts just once.
		if (isEndLine)
		{
			endLineCounter += Time.deltaTime;
			if (endLineCounter > 2)
			{
					nextLine ();
					if ((isLastLine) && (isGoNextScene == false))
					{
						StartCoroutine (changeScene (GameObject.Find ("All Dialogue Cut Scene").GetComponent <DialogueCutSceneLocalize> ().nextSceneName));
					}
			}
		}
		else
		{
			// A click, or a single new touch, while a line is typing fills in the whole line at
			// once. Mouse input is used on the web player, in the editor and on macOS, and touch
			// input everywhere else.
			endLineCounter = 0;
			if (Application.isWebPlayer || Application.isEditor || Application.platform == RuntimePlatform.OSXPlayer)
			{
				if (Input.GetMouseButtonDown (0))
				{
					// The index moves to the line's end, so typing does not resume.
					indexTxt = dialogAll[stepDialog].Length;
					isEndLine = true;
					if (showTop[stepDialog])
					{
						txtTop.text = dialogAll[stepDialog];
					}
					else
					{
						txtUnder.text = dialogAll[stepDialog];
					}
				}
			}
			else
			{
				if (Input.touchCount == 1)
				{
					if (Input.touches[0].phase == TouchPhase.Began)
					{
						indexTxt = dialogAll[stepDialog].Length;
						isEndLine = true;
						if (showTop[stepDialog])
						{
							txtTop.text = dialogAll[stepDialog];
						}
						else
						{
							txtUnder.text = dialogAll[stepDialog];
						}
					}
				}
			}
			
			
		}
		
		// Once the last line is reached, any click or tap leaves the scene. The isGoNextScene
		// check keeps changeScene from being started twice.
		if (isLastLine)
		{
			if (Application.isWebPlayer || Application.isEditor || Application.platform == RuntimePlatform.OSXPlayer)
			{
				if (Input.GetMouseButtonDown (0))
				{
					if (isGoNextScene == false)
					{
						StartCoroutine (changeScene (GameObject.Find ("All Dialogue Cut Scene").GetComponent <DialogueCutSceneLocalize> ().nextSceneName));
					}
				}
			}
			else
			{
				if (Input.touchCount == 1)
				{
					if (Input.touches[0].phase == TouchPhase.Began)
					{
						if (isGoNextScene == false)
						{
							StartCoroutine (changeScene (GameObject.Find ("All Dialogue Cut Scene").GetComponent <DialogueCutSceneLocalize> ().nextSceneName));
						}
					}
				}
			}
		}
		
		// Moves right for 0.2 seconds and then left for 0.2 seconds at 0.5 units per second, so
		// the skip button sways by about 0.1 units.
		if (Time.time%0.4f < 0.2f)
		{
			skip.transform.position = skip.transform.position + Vector3.right*Time.deltaTime/2;
		}
		else
		{
			skip.transform.position = skip.transform.position + Vector3.left*Time.deltaTime/2;
		}
		
		// Skip is found by a 50-unit ray from this object's camera against a collider named
		// "Skip". changeScene turns that collider off, so later clicks miss it. This check only
		// runs once showDialog is on.
		if (Application.isWebPlayer || Application.isEditor || Application.platform == RuntimePlatform.OSXPlayer)
		{
			if (Input.GetMouseButtonDown(0))
			{
				RaycastHit hit;
				if (Physics.Raycast (camera.ScreenPointToRay (new Vector3(Input.mousePosition.x,Input.mousePosition.y,0)),out hit,50))
				{
					if (hit.collider.name == "Skip")
					{
						StartCoroutine (changeScene (GameObject.Find ("All Dialogue Cut Scene").GetComponent <DialogueCutSceneLocalize> ().nextSceneName));
					}
				}
			}
		}
		else
		{
			if (Input.touchCount == 1)
			{
				if (Input.touches[0].phase == TouchPhase.Began)
				{
					RaycastHit hit;
					if (Physics.Raycast (camera.ScreenPointToRay (new Vector3(Input.touches[0].position.x,Input.touches[0].position.y,0)),out hit,50))
					{
						if (hit.collider.name == "Skip")
						{
							StartCoroutine (changeScene (GameObject.Find ("All Dialogue Cut Scene").GetComponent <DialogueCutSceneLocalize> ().nextSceneName));
							UnityAnalyticsIntegration.EventSendOne ("ClickSkipCutScene  ","State",Application.loadedLevelName);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Moves to the next line and clears both labels while lines remain. At the final line it sets
	/// isLastLine and sends the analytics event only once.
	/// </summary>
	void nextLine ()
	{
		if (stepDialog < dialogAll.Length-1)
		{
			indexTxt = 0;
			txtTop.text = string.Empty;
			txtUnder.text = string.Empty;
			stepDialog += 1;
		}
		else if (!isLastLine)
		{
			isLastLine = true;
			UnityAnalyticsIntegration.EventSendOne ("seeAllCutScene  ","State",Application.loadedLevelName);
		}
	}
	
	/// <summary>
	/// Clears and hides the dialogue and the skip button, then sets isGoNextScene so Update slides
	/// the bars out and fades the music. It fades to the language's overlay texture and loads the
	/// scene after 1 second.
	/// </summary>
	IEnumerator changeScene (string nameScene)
	{
		
		skip.gameObject.active = false;
		skip.collider.enabled = false;
		txtTop.text = string.Empty;
		txtTop.gameObject.active = false;
		txtTopName.text = string.Empty;
		txtUnder.text = string.Empty;
		txtUnder.gameObject.active = false;
		txtUnderName.text = string.Empty;
		
		isGoNextScene = true;
		
		iTween.CameraFadeAdd (overScreenTexture[(int)LocalizeManager.language] as Texture2D);
		iTween.CameraFadeTo (1,1);
		
		yield return new WaitForSeconds (1);
		
		Application.LoadLevel (nameScene);
	}
}
