// Stand-in for the image-picker plugin's Java class, with the device's gallery and camera behind
// it; AndroidJavaClass reaches it by its full name. The host's part sets what the person at the
// device picks and the folder that stands for the device's Pictures.
using System.Collections.Generic;
using System.IO;
using ElicitIce;

namespace com.ElicitIce.Plugin
{
    public class ImagePicker
    {
        public static int debug;

        // The file that the person at the device picks, or null for a cancel.
        public static string pick;

        public static string picturesDir = Path.Combine(Path.GetTempPath(), "Pictures");

        // The device's gallery: the paths of the images added to it.
        public static readonly List<string> gallery = new List<string>();

        public static void selectImage(ImagePickerData setting)
        {
            if (pick == null)
            {
                setting.callbackOnCancel("Cancelled");
                return;
            }
            openFile(setting, pick);
        }

        // Answers the path, or null for a file that can't be read as an image.
        public static void openFile(ImagePickerData setting, string path)
        {
            bool loaded = File.Exists(path) && setting.loadImage.LoadImage(File.ReadAllBytes(path));
            setting.callback?.Invoke(loaded ? path : null);
        }

        public static string getPicturesDir()
        {
            return picturesDir;
        }

        public static string addImageToGallery(string path, string title, string description)
        {
            gallery.Add(path);
            return path;
        }
    }
}
