/*
 * NGUI damage text that rises 1 unit per second, fades toward clear and is destroyed after 0.5
 * seconds. The UILabel is assigned in the inspector.
 */
using UnityEngine;

public class ScriptTextShowDamageNGUI : MonoBehaviour 
{
	private Transform iTransform;
	public UILabel iText = null;
	void Awake () 
	{
		iTransform = gameObject.transform;
		Destroy (gameObject,0.5f);
	}
	
	void setText (string txt)
	{
		iText.text = txt;
	}
	
	void setColor (Color col)
	{
		iText.color = col;
	}
	
	void Update () 
	{
		iTransform.position += Vector3.up*Time.deltaTime;
		iText.color = Color.Lerp (iText.color,Color.clear,Time.deltaTime*0.5f);
	}
}
