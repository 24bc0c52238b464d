using UnityEngine;

/// <summary>
/// One stat tier's button on the pause screen; its colour shows the tier's state.
/// </summary>
public class ScriptStatButton : MonoBehaviour
{
	/// <summary>
	/// By mode: 1 locked, 2 owned, 3 active, 4 buyable.
	/// </summary>
	public Color[] modeColor = {Color.gray, Color.white, Color.green, Color.yellow};

	void messageMode(int mode)
	{
		renderer.material.color = modeColor[mode - 1];
	}
}
