/*
 * Behaviour with an empty Start and no other code.
 */
using UnityEngine;

public class ScriptNoFlipRotate : MonoBehaviour 
{
	void Start () 
	{
	
	}

}
