using UnityEngine;

/// <summary>
/// A hit part of a large monster: hits on it are handed to goScript's object.
/// </summary>
public class ScriptAI3_3Bound : MonoBehaviour
{
	public MonoBehaviour goScript;
}
