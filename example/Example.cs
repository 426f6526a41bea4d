// Unity's part: creates the GameObjects, adds the components and sends them their frames.
using System;
using System.IO;
using com.ElicitIce.Plugin;
using UnityEngine;

/// <summary>
/// Builds a rotating cube and an Android image picker by hand, drives their frames and events
/// itself and prints what each does.
/// </summary>
public static class Example
{
    public static void Main(string[] args)
    {
        GameObject cube = new GameObject("Cube");
        CubeRotator rotator = cube.AddComponent<CubeRotator>();
        // Every Update below then covers half a second of play.
        Time.deltaTime = 0.5f;
        // Start has to be sent by hand, since AddComponent here runs only Awake.
        cube.SendMessage("Start");
        for (int frame = 1; frame <= 4; ++frame)
        {
            cube.SendMessage("Update");
            Console.WriteLine("frame " + frame + ": " + cube.transform.localEulerAngles.z + " degrees about z");
        }
        // Pauses the rotation, so the next Update shows whether the angle still moves.
        rotator.togglePauseRotation();
        cube.SendMessage("Update");
        Console.WriteLine("paused frame: " + cube.transform.localEulerAngles.z + " degrees about z");

        ImagePickerAndroid picker = new GameObject("Picker").AddComponent<ImagePickerAndroid>();
        // On success the photo is read back from the answered path into a texture and saved
        // through the picker, then the gallery is printed to show what the save added.
        picker.onSuccessfulPhoto += path =>
        {
            Console.WriteLine("onSuccessfulPhoto " + path);
            Texture2D photo = new Texture2D(1, 1);
            photo.LoadImage(File.ReadAllBytes(path));
            picker.SaveImage(photo);
            Console.WriteLine("saved; the gallery holds: " + string.Join(", ", ImagePicker.gallery));
        };
        picker.onCancel += msg => Console.WriteLine("onCancel " + msg);
        picker.onNull += msg => Console.WriteLine("onNull " + msg);
        picker.onError += msg => Console.WriteLine("onError " + msg);
        // The person at the device picks the file named on the command line, or cancels.
        ImagePicker.pick = args.Length > 0 ? Path.GetFullPath(args[0]) : null;
        // With no argument pick is null, which ImagePicker.selectImage treats as a cancel.
        picker.GetImageFromCamera("photo", 1024, 1024);
    }
}
