using System;
using System.IO;
using UnityEngine;

#if UNITY_ANDROID
public class ImagePickerAndroid : MonoBehaviour
{
    public delegate void ReceiveString(string pathToFile);
    public event ReceiveString onSuccessfulPhoto;
    public event ReceiveString onCancel;
    public event ReceiveString onNull;
    public event ReceiveString onError;
    public event ReceiveString onWarning;
    public event ReceiveString onVerbose;

    AndroidJavaClass imagePicker = null;
    ElicitIce.ImagePickerData data = null;
    bool initialized = false;

    static AndroidJavaObject _pluginMemoryUtils;

    private int debug = 3;

    private bool m_ShowCamera = false;
    string lastFilename = "NoBlues";

    private void Awake()
    {
        Initialize();
    }

    public bool Initialize()
    {
        if (initialized)
        {
            return false;
        }

        if (AndroidJNI.AttachCurrentThread() != 0)
        {
            Debug.LogError("No Java VM to JNI with");
            return true;
        }

        try
        {
            imagePicker = new AndroidJavaClass("com.ElicitIce.Plugin.ImagePicker");
        }
        catch (Exception e)
        {
            OnError("Error loading plugin: " + e.ToString());
        }

        if (imagePicker == null)
        {
            string msg = "JNI seems to be non-functional, check the manifest and the editor log if it included the ImagePicker.jar file.";
            Debug.LogError(msg);
            OnError(msg);
            return true;
        }

        imagePicker.SetStatic("debug", debug);

        data = new ElicitIce.ImagePickerData();
        initialized = true;
        return false;
    }
    public void GetImageFromApp(string szCreateImageName, int iMaxWidth, int iMaxHeight)
    {
        SetParameters(szCreateImageName, null, iMaxWidth, iMaxHeight, true, true, false);
        StartImagePicker();
    }

    public void GetImageFromCamera(string szCreateImageName, int iMaxWidth, int iMaxHeight)
    {
        SetParameters(null, null, iMaxWidth, iMaxHeight, true, true, true);
        StartImagePicker();
    }

    public void GetImageFromAlbum(string szCreateImageName, int iMaxWidth, int iMaxHeight)
    {
        SetParameters(null, null, iMaxWidth, iMaxHeight, true, false, false);
        StartImagePicker();
    }

    private void StartImagePicker()
    {
        if (imagePicker == null || data == null)
        {
            return;
        }

        if (data.imageSetter == null && data.loadImage == null)
        {
            data.loadImage = new Texture2D(1, 1);
        }

        imagePicker.CallStatic("selectImage", data.setting);
    }

    public void ManualLoad(string rawpath)
    {
        if (imagePicker == null || data == null)
        {
            return;
        }

        if (data.imageSetter == null && data.loadImage == null)
        {
            data.loadImage = new Texture2D(1, 1);
        }

        data.cropRect = null;

        imagePicker.CallStatic("openFile", data.setting, rawpath);
    }

    private void LiteCallback(string result)
    {
        if (string.IsNullOrEmpty(result))
        {
            OnNull("Invalid file selected or something went wrong, please try again.");
            return;
        }
        OnSuccess(result);
    }

    private string GetPicturesDirectory()
    {
        if (imagePicker == null || data == null)
        {
            return null;
        }

        return imagePicker.CallStatic<string>("getPicturesDir");
    }

    public string AddToGallery(string path, string title, string description)
    {
        if (imagePicker == null || data == null)
        {
            return null;
        }

        return imagePicker.CallStatic<string>("addImageToGallery", path, title, description);
    }

    private void SetParameters(string fileName, string subDir, int maxWidth, int maxHeight, bool bestFit, bool showCamera, bool useDefault)
    {
        if (imagePicker == null || data == null)
        {
            return;
        }

        data.bestFit = bestFit;

        data.showCamera = showCamera;
        m_ShowCamera = showCamera;
        data.useDefault = useDefault;

        data.fileName = fileName;
        data.fileSubDir = subDir;
        data.maxWidth = maxWidth;
        data.maxHeight = maxHeight;
        data.gameObject = this.name;
        data.callback = (result) => { LiteCallback(result); };
        data.callbackOnCancel = (result) => { OnCancel(result); };
        data.debugError = (result) => { OnError(result); };
        data.debugWarning = (result) => { OnWarning(result); };
        data.debugVerbose = (result) => { OnVerbose(result); };
    }

    private void GenericEvent(ReceiveString func, string msg)
    {
        if (func != null)
        {
            func(msg);
        }
    }
    private void OnCancel(string msg) { GenericEvent(onCancel, msg); }
    private void OnNull(string msg) { GenericEvent(onNull, msg); }
    private void OnError(string msg) { GenericEvent(onError, msg); }
    private void OnWarning(string msg) { GenericEvent(onWarning, msg); }
    private void OnVerbose(string msg) { GenericEvent(onVerbose, msg); }
    private void OnSuccess(string msg)
    {
        if (m_ShowCamera)
        {
            lastFilename = Path.GetFileNameWithoutExtension(msg);
        }
        GenericEvent(onSuccessfulPhoto, msg);
    }

    public void SaveImage(Texture2D showMe)
    {
        if (imagePicker == null || data == null || showMe == null)
        {
            return;
        }

        if (m_ShowCamera)
        {
            m_ShowCamera = false;
            byte[] to_save = showMe.EncodeToPNG();
            var path = imagePicker.CallStatic<string>("getPicturesDir") + "/Audition/";

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            path += lastFilename + ".png";

            File.WriteAllBytes(path, to_save);

            AddToGallery(path, lastFilename, lastFilename);
        }
    }
}
#endif
