// Stand-in for the image-picker plugin's C# request, which can't be had: only the members that
// ImagePickerAndroid uses.
using System;
using UnityEngine;

namespace ElicitIce
{
    public class ImagePickerData
    {
        public Action<Texture2D> imageSetter;
        public Texture2D loadImage;
        public Rect? cropRect;
        public bool bestFit;
        public bool showCamera;
        public bool useDefault;
        public string fileName;
        public string fileSubDir;
        public int maxWidth;
        public int maxHeight;
        public string gameObject;
        public Action<string> callback;
        public Action<string> callbackOnCancel;
        public Action<string> debugError;
        public Action<string> debugWarning;
        public Action<string> debugVerbose;

        // What is handed to the Java side: the request itself.
        public ImagePickerData setting
        {
            get { return this; }
        }
    }
}
