/*
 * Rescales the GUI texture's position and size once at startup by the mean of the camera's width
 * and height ratios to a 320 by 480 reference.
 */
using UnityEngine;

public class AdjustUICrop : MonoBehaviour {
	
	private float refW = 320;
	private float refH = 480;
	
	void Start () {
		float x = (Camera.main.pixelRect.width / refW);
		float y = (Camera.main.pixelRect.height / refH);
		
		// For a 640 by 480 camera, x is 2 and y is 1, so scale is 1.5.
		float scale = (x+y)/2;
		float newH = guiTexture.pixelInset.height*scale;
		float newW = guiTexture.pixelInset.width*scale;
		float newX = guiTexture.pixelInset.x*scale;
		float newY = guiTexture.pixelInset.y*scale;
		
		guiTexture.pixelInset = new Rect(newX,newY,newW,newH);
	}
}
