/*
 * Stretches the GUI texture at startup to fill the main camera's pixel area.
 */
using UnityEngine;

public class AdjustBG : MonoBehaviour {
	
	void Start() {
		guiTexture.pixelInset = new Rect(0,0,Camera.main.pixelRect.width,Camera.main.pixelRect.height);	
	}
}
