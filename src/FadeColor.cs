/*
 * Fades the renderer's material alpha from StartColor toward zero each frame, or back toward
 * StartColor's alpha once FadeOutSetup is called, and can destroy the object when a countdown
 * ends. Start parks Loading at a fixed position and SetBlack turns the material black and puts
 * Loading back.
 */
using UnityEngine;

public class FadeColor : MonoBehaviour {
	
	private bool fadeining = false, fadeouting = false;
	public Color StartColor;
	private Color _startColor;
	public float speed = 2f;
	public bool DestroySelf = false;
	public float HoldTimeDestroy = 2f;
	public GameObject Loading;
	private Vector3 startPosLoading;

	// Use this for initialization
	void Start () {
		startPosLoading = Loading.transform.position;
		Loading.transform.position = new Vector3(0,100,-8.5f);
		FadeInSetup();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(fadeining)
		{
			// Lerp by speed times frame time moves a share of the remaining gap each frame, so
			// alpha nears zero but never reaches it; at speed 2 and 60 fps each frame removes
			// about 3.3%.
			_startColor.a = Mathf.Lerp(_startColor.a, 0f, speed * Time.deltaTime); 
			renderer.material.color = _startColor;
		}
		
		if(fadeouting)
		{
			_startColor.a = Mathf.Lerp(_startColor.a, StartColor.a, speed * Time.deltaTime); 
			renderer.material.color = _startColor;
		}
		
		if(DestroySelf)
		{
			HoldTimeDestroy -= Time.deltaTime;
			
			if(HoldTimeDestroy < 0f)
			{
				// This runs on every frame once the countdown goes below zero, until the object is
				// gone 0.5 seconds later.
				DestroyObject(gameObject,0.5f);
			}
		}
	}
	
	void FadeInSetup()
	{
		_startColor = StartColor;
		renderer.material.color = _startColor;
		fadeining = true;
	}
	
	void FadeOutSetup()
	{
		fadeining = false;
		fadeouting = true;
	}
	
	void SetBlack()
	{
		print("SetBlackUpdate");
		renderer.material.color = Color.black;
		Loading.transform.position = startPosLoading;
	}
}
