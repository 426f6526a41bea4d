using UnityEngine;

public class ScreenCapture {
	
	/// <summary>
	/// One texture is shared by every call, so each capture overwrites the texture returned
	/// earlier.
	/// </summary>
	private static Texture2D tex;
	
	// Capture the full screen
	public static Texture2D Capture () {		
		return Capture(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
	}
	
	// Capture a portion of the screen
	public static Texture2D Capture (Rect source, int destX, int destY) {
		
		// The texture must hold the destination offset plus the captured area.
		int w = destX + Mathf.RoundToInt(source.width);
		int h = destY + Mathf.RoundToInt(source.height);		

		// make sure the texture is large enought for the captured area
		if (tex == null) {
			tex = new Texture2D(w, h, TextureFormat.RGB24, false);
		} else if (tex.width != w || tex.height != h) {
			tex.Resize(w, h);
		}

		// read screen contents into the texture
		tex.ReadPixels(source, destX, destY, false);
		tex.Apply();
		return tex;
	}
}
