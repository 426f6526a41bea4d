/*
 * Relays the results of an image picker to subscribers and remembers the texture size and source
 * requested. GetImageFromCamera and GetImageFromAlbum set the size and choose between camera and
 * album. SaveImage acts only after a camera request. ImagePickerFinished and ImagePickerCancel
 * forward to their events and do nothing when no handler is attached.
 */
using UnityEngine;
using System;
using System.Collections;
using Object = UnityEngine.Object;

public class ImagePickerIOS : MonoBehaviour
{
	public bool bUseOriginalImageSize = false;
	
	public delegate void CancelImagePicker();
	public event CancelImagePicker onCancel;
	
	public delegate void FinishedImagePicker(Texture2D tex); 
	public event FinishedImagePicker onFinishedImagePicker;
	
	private int textureWidth = 512;
	private int textureHeight = 512;	
	private bool m_ShowCamera = false;
	
	public void GetImageFromCamera(string szCreateImageName, int mWidth, int mHeight)
	{
		textureWidth = mWidth;
		textureHeight = mHeight;
		
		m_ShowCamera = true;
	}
	
	public void GetImageFromAlbum(string szCreateImageName, int mWidth, int mHeight)
	{
		textureWidth = mWidth;
		textureHeight = mHeight;
		m_ShowCamera = false;
	}
	
	public void SaveImage(Texture2D showMe)
	{
		if(showMe == null)
			return;
		
		// The flag is cleared before the coroutine starts, so a second SaveImage call without a
		// new camera request does not save again.
		if(m_ShowCamera)
		{
			m_ShowCamera = false;
			
			StartCoroutine(SaveToPhotoLibrary(showMe));
		}
	}
	
	IEnumerator SaveToPhotoLibrary(Texture2D showMe)
	{		
		yield return new WaitForEndOfFrame();
	}
	
	void ImagePickerFinished(Texture2D tex)
	{
		if(onFinishedImagePicker != null)
			onFinishedImagePicker(tex);
	}
	
	void ImagePickerCancel()
	{
		if(onCancel != null)
			onCancel();
	}
}
