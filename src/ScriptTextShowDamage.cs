/*
 * Floating damage text on a tk2dTextMesh. It rises 1 unit per second, fades toward clear and is
 * destroyed after 0.5 seconds. setText and setColor change its content.
 */
using UnityEngine;

public class ScriptTextShowDamage : MonoBehaviour 
{
	private Transform iTransform;
	private tk2dTextMesh iText = null;

	void Awake () 
	{
		iTransform = gameObject.transform;
		iText = iTransform.GetComponent <tk2dTextMesh> ();
		Destroy (gameObject,0.5f);
	}
	
	void setText (string txt)
	{
		iText.text = txt;
		// A tk2dTextMesh rebuilds its mesh only on Commit, so every change is followed by one.
		iText.Commit ();
	}
	
	void setColor (Color col)
	{
		iText.color = col;
		iText.Commit ();
	}
	
	void Update () 
	{
		iTransform.position += Vector3.up*Time.deltaTime;
		iText.color = Color.Lerp (iText.color,Color.clear,Time.deltaTime*0.5f);
		iText.Commit ();
	}
}
