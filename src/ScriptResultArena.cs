/*
 * Runs the arena result screen. Start disables the result camera and parks it one unit back,
 * tilted straight down. After activeResult, each frame eases the camera to its saved pose, fades
 * the ground to white and pulses the lighting alphas. It also answers taps on btQuit and btRetry.
 * deactiveResult eases everything back out and turns the camera off a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScriptResultArena : MonoBehaviour 
{
	public Camera cam;
	private Vector3 camTmpPos;
	private Quaternion camTmpQua;
	
	public Renderer[] lighting;
	public Renderer groundRenderer;
	private bool isActiveResult;
	/// <summary>
	/// There is one speed per lighting renderer, so lighting can hold at most six entries. The sign
	/// flips at the alpha limits, so 0.35 takes about 2.9 seconds per sweep.
	/// </summary>
	private float[] lightingSpeed = new float[] {0.35f,0.34f,0.43f,0.49f,0.21f,0.27f};
	
	public AudioClip sf_btRetry;
	public AudioClip sf_btQuit;
	
	void Start () 
	{
		isActiveResult = false;
		cam.enabled = false;
		camTmpPos = cam.transform.position;
		camTmpQua = cam.transform.rotation;
		cam.transform.position += Vector3.back;
		cam.transform.rotation = Quaternion.AngleAxis (90,Vector3.right);
	}
	
	void Update () 
	{
		if (isActiveResult)
		{
			groundRenderer.material.color = Color.Lerp (groundRenderer.material.color,Color.white,Time.deltaTime * 3);
			cam.transform.position = Vector3.Lerp (cam.transform.position,camTmpPos,Time.deltaTime);
			cam.transform.rotation = Quaternion.Lerp (cam.transform.rotation,camTmpQua,Time.deltaTime);
			
			for (int i=0; i<lighting.Length; i++)
			{
				// The check runs before the step is added, so alpha can pass 0 or 1 by one frame's
				// step before it turns back.
				if (lighting[i].renderer.material.color.a >= 1)
				{
					if (lightingSpeed[i] > 0) 
					{
						lightingSpeed[i] *= -1;
					}
				}
				else if (lighting[i].renderer.material.color.a <= 0)
				{
					if (lightingSpeed[i] < 0) 
					{
						lightingSpeed[i] *= -1;
					}
				}
				lighting[i].renderer.material.color = new Color (lighting[i].renderer.material.color.r,lighting[i].renderer.material.color.g,lighting[i].renderer.material.color.b,lighting[i].renderer.material.color.a+(lightingSpeed[i]*Time.deltaTime));
			}
			
			if (Application.isEditor || Application.isWebPlayer || Application.platform == RuntimePlatform.OSXPlayer)
			{
				// Mouse input acts on release and uses a 10-unit ray from the result camera.
				if (Input.GetMouseButtonUp(0))
				{
					RaycastHit hit;
					Ray rayTouch = cam.ScreenPointToRay (new Vector3 (Input.mousePosition.x,Input.mousePosition.y,0));
					
					if (Physics.Raycast (rayTouch,out hit,10))
					{
						if (hit.collider.name == "btQuit")
						{
							// Asks GUI_Main to fade out and sends the play time to analytics.
							GameObject.Find ("GUI_Main").SendMessage ("mesageFadeOutExit");
							AudioSource.PlayClipAtPoint (sf_btQuit,Vector3.zero,GlobalVar.soundVolume);
							UnityAnalyticsIntegration.EventSendOne ("timePlayToExit  " + Application.loadedLevelName,"time",PlaytomicManager.getTimer ());
						}
						else if (hit.collider.name == "btRetry")
						{
							deactiveResult ();
							AudioSource.PlayClipAtPoint (sf_btRetry,Vector3.zero,GlobalVar.soundVolume);
							UnityAnalyticsIntegration.EventSendOne ("Replay  ","State",Application.loadedLevelName);
						}
					}
				}
			}
			else
			{
				foreach (Touch itouch in Input.touches)
				{
					RaycastHit hit;
					Ray rayTouch = cam.ScreenPointToRay (new Vector3 (itouch.position.x,itouch.position.y,0));
					
					// Acts when the finger lifts, and ignores taps while more than one finger is down.
					if ((Physics.Raycast (rayTouch,out hit,10)) && (Input.touchCount == 1) && (itouch.phase == TouchPhase.Ended))
					{
						if (hit.collider.name == "btQuit")
						{
							GameObject.Find ("GUI_Main").SendMessage ("mesageFadeOutExit");
							AudioSource.PlayClipAtPoint (sf_btQuit,Vector3.zero,GlobalVar.soundVolume);
							UnityAnalyticsIntegration.EventSendOne ("timePlayToExit  " + Application.loadedLevelName,"time",PlaytomicManager.getTimer ());
						}
						else if (hit.collider.name == "btRetry")
						{
							deactiveResult ();
							AudioSource.PlayClipAtPoint (sf_btRetry,Vector3.zero,GlobalVar.soundVolume);
							UnityAnalyticsIntegration.EventSendOne ("Replay  ","State",Application.loadedLevelName);
						}
					}
				}
			}
		}
		else
		{
			groundRenderer.material.color = Color.Lerp (groundRenderer.material.color,Color.clear,Time.deltaTime * 3);
			cam.transform.position = Vector3.Lerp (cam.transform.position,camTmpPos+Vector3.back,Time.deltaTime);
			cam.transform.rotation = Quaternion.Lerp (cam.transform.rotation,Quaternion.AngleAxis (90,Vector3.right),Time.deltaTime*3);
		}
	}
	
	void activeResult ()
	{
		cam.enabled = true;
		isActiveResult = true;
	}
	
	/// <summary>
	/// The flag clears at once so Update starts easing out. The camera is disabled one second later
	/// in waitDeactive.
	/// </summary>
	void deactiveResult ()
	{
		StartCoroutine (waitDeactive ());
		isActiveResult = false;
	}
	
	IEnumerator waitDeactive ()
	{
		yield return new WaitForSeconds (1);
		cam.enabled = false;
	}
}
