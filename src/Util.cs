/*
 * Static helpers for a touch UI built around a 960x640 reference layout. The documents path is
 * worked out once and cached, and the config file calls build on it. The line-based file read and
 * write log any exception instead of throwing it. The rectangle helpers work in screen pixels. The
 * 3D mapping turns one local unit into Screen.height/20 pixels. BlendTexture composites textures
 * by clipping each source through RectIntersect inside BlendARGB.
 */
using System;
using System.IO;
using UnityEngine;

public class Util : MonoBehaviour
{
	private static string strDocumentPath = null;
	
	public static void AccumulateScreenEnter(int screen)
	{
	}
		
	/// <summary>
	/// A read failure is logged and gives null, so a missing file also returns false. Any file with
	/// at least one line counts as present.
	/// </summary>
	public static bool LoadConfigFile(string fileName)
	{
		string iphoneAppPath = Util.GetiPhoneDocumentsPath();
		string path = iphoneAppPath + fileName;
		string[] text = Util.LoadTextLinesFromFile(path);
		if(text == null || text.Length == 0)
		{
			return false;
		}
		return true;
	}

	public static Rect ResetRectFitScreen(Rect rect, float scaleWidth, float scaleHeight) //从其他屏幕宽高比定义的尺寸转换为现在的尺寸，以rect的中心往两侧拉伸
	{
		// At unit scale the remap is skipped entirely.
		if(scaleWidth == 1f && scaleHeight == 1f)
		{
			return rect;
		}
		float x = rect.x+rect.width/2;
		float y = rect.y+rect.height/2;		
		// Centre offsets are taken from the reference centre (480,320). For example, with scale 2,
		// rect (470,310,20,20) has its centre at the reference centre, so it lands on the screen
		// centre as a 40x40 rect.
		x = (Screen.width/2)+(x-480f)*scaleWidth;
		y = (Screen.height/2)+(y-320f)*scaleHeight;
		rect.width*=scaleWidth;
		rect.height*=scaleHeight;
		rect.x = x-rect.width/2;
		rect.y = y-rect.height/2;				
		
		return rect;
	}

	public static Rect GetScaledRect(Rect rc)
	{
		// Each side moves out by 12.5%, so the rect grows by 25% about its centre. For example,
		// (0,0,100,40) becomes (-12.5,-5,125,50).
		rc.x -= rc.width * 0.125f;
		rc.y -= rc.height * 0.125f;
		rc.width *= 1.25f;
		rc.height *= 1.25f;
		return rc;
	}

	public static void SaveConfigFile(string fileName)
	{
		string iphoneAppPath = Util.GetiPhoneDocumentsPath();
		string path = iphoneAppPath + fileName;
		Debug.Log("path is"+path);
		// The single "1" line is enough to pass LoadConfigFile's non-empty check.
		Util.SaveTextLinesToFile(path, new[]{"1"});
	}

	public static void SaveTextLinesToFile(string path, string[] text)
	{
		try
		{
			File.WriteAllLines(path, text);
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex.ToString());
		}
	}
	
	public static bool IsNetworkAvailable()
	{
		return true;
	}

	/// <returns>The iphone documents path.</returns>
	public static string GetiPhoneDocumentsPath()
	{
		if(strDocumentPath == null)
		{
			// Drops the last five characters, then the last path segment, and appends Documents.
			// For example, "/a/b/App.app/Data" becomes "/a/b/App.app", then "/a/b", then
			// "/a/b/Documents/".
			string dataPath = Application.dataPath.Substring(0, Application.dataPath.Length-5);		
			dataPath = dataPath.Substring(0, dataPath.LastIndexOf("/"));
			strDocumentPath = dataPath+"/Documents/";
		}
		return strDocumentPath;
	}

	public static string[] LoadTextLinesFromFile(string path)
	{
		string[] text = null;
		try
		{
			text = File.ReadAllLines(path);
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex.ToString());
		}
		return text;
	}
	
	// The method is to go over regions from back to front to find out
	// whether any hit.
	public static int HitTest (Vector2 pos, Rect[] regions)
	{
		int result = -1;
		if (regions != null) {
			// Scans from the end, so when regions overlap the highest index wins. A null array or
			// a miss returns -1.
			for (int i = regions.Length - 1; i >= 0; --i) {
				if (regions[i].Contains(pos)) {
					result = i;
					break;
				}
			}
		}
		return result;
	}

	public static bool IsRectIntersect (Rect rc1, Rect rc2)
	{
		float x0 = Mathf.Min (rc1.xMin, rc2.xMin);
		float x1 = Mathf.Max (rc1.xMax, rc2.xMax);
		float y0 = Mathf.Min (rc1.yMin, rc2.yMin);
		float y1 = Mathf.Max (rc1.yMax, rc2.yMax);
		// Rects overlap when, on both axes, the combined extent is no wider than their summed
		// sizes; touching edges count. For example, widths 10 and 10 at x 0 and 20 span 30, which
		// exceeds 20, so they do not overlap.
		return (x1 - x0 <= rc1.width + rc2.width && y1 - y0 <= rc1.height + rc2.height);
	}
	
	public static float Lerp (float from, float to, float cur)
	{
		return from + (to - from) * cur;
	}

	public static Rect RectIntersect (Rect r1, Rect r2)
	{
		float x0 = Mathf.Max(r1.x, r2.x);
		float y0 = Mathf.Max(r1.y, r2.y);
		// With no overlap the width or height comes out zero or negative, which BlendARGB checks.
		float x1 = Mathf.Min(r1.x+r1.width, r2.x+r2.width)-x0;
		float y1 = Mathf.Min(r1.y+r1.height, r2.y+r2.height)-y0;
		return new Rect(x0, y0, x1, y1);
	}
	
	public static Rect Map3DPlaneTo2D (GameObject go, float w, float h)
	{
		return Map3DPlaneTo2D(go, null, w, h);
	}

	public static Rect Map3DPlaneTo2D (GameObject go, GameObject parent, float w, float h)
	{	
		if (go == null) {
			return new Rect();
		}
		// Local x is mirrored about the screen centre and local z becomes screen y. A parent's
		// local position is added when one is given.
		float x = Screen.width * 0.5f - (go.transform.localPosition.x+(parent==null?0:parent.transform.localPosition.x)) * Screen.height / 20;
		float y = Screen.height * 0.5f + (go.transform.localPosition.z+(parent==null?0:parent.transform.localPosition.z)) * Screen.height / 20;
		return new Rect(x - w * 0.5f, y - h * 0.5f, w, h);
	}

	public static Vector2 Map3DCoorTo2D (Vector2 p3d)
	{
		float x = Screen.width * 0.5f - p3d.x * Screen.height / 20;
		float y = Screen.height * 0.5f + p3d.y * Screen.height / 20;
		return new Vector2(x, y);
	}

	public static Texture BlendTexture (Texture2D[] src, Texture2D dest, Vector2[] pos)
	{
		Color[] tm = dest.GetPixels ();
		// Sources are drawn in array order, so later ones cover earlier ones. Each position is
		// truncated to whole pixels.
		for (int i = 0; i < src.Length; ++i) {
			if (src[i] == null) {
				continue;
			}
			Color[] st = src[i].GetPixels();
			Util.BlendARGB(st, 0, 0, src[i].width, src[i].height, src[i].width, 
				tm, (int)pos[i].x, (int)pos[i].y, dest.width, dest.height, dest.width);
		}
		Texture2D texm = new Texture2D(dest.width, dest.height,
		                               TextureFormat.ARGB32, false);
		texm.SetPixels(tm);
		// The result is a new texture that can no longer be read back from the CPU.
		texm.Apply(false, true);
		return texm;	
	}

	private static void BlendARGB (
	                        Color[] src, int sx, int sy, int sw, int sh, int sscan,
	                        Color[] dest, int dx, int dy, int dw, int dh, int dscan
	                    ) {
		Rect rcr = Util.RectIntersect(new Rect(dx, dy, sw, sh), new Rect(0, 0, dw, dh));
		if (rcr.width <= 0 || rcr.height <= 0) {
			return;
		}
		// Skips the source pixels clipped off. For example, dx=-3 gives rcr.x=0 and sx+=3.
		sx += (int)(rcr.x - dx);
		sy += (int)(rcr.y - dy);
		dx = (int)(rcr.x);
		dy = (int)(rcr.y);
		sw = (int)(rcr.width);
		sh = (int)(rcr.height);
		for (int i = 0; i < sh; ++i) {
			int idxsrc = (sy + i) * sscan + sx;
			int idxdst = (dy + i) * dscan + dx;
			for (int j = 0; j < sw; ++j) {
				if (src[idxsrc+j].a == 0.0f) {
					continue;
				}
				Color dc = dest[idxdst+j];
				Color sc = src[idxsrc+j];
				// Source-over compositing in which colours are weighted by alpha and not divided
				// back. For example, sa=0.5, da=1, sr=1, dr=0 gives a=1, r=0.5.
				float a = sc.a+dc.a*(1.0f-sc.a);
				float r = sc.r*sc.a+dc.r*dc.a*(1.0f-sc.a);
				float g = sc.g*sc.a+dc.g*dc.a*(1.0f-sc.a);
				float b = sc.b*sc.a+dc.b*dc.a*(1.0f-sc.a);
				dest[idxdst+j] = new Color(r, g, b, a);
			}
		}
	}

    /// <summary>
    /// Returns a fixed value whatever the device.
    /// </summary>
    public static string GetPhoneTimezone()
	{
		return "US/Pacific";
	}

	public static string GetPhoneModel()
	{
		return "Emulator";
	}
}
