/*
 * Exercises ImagePickerAndroid against the ImagePicker class in com.ElicitIce.Plugin: each test
 * sets ImagePicker.pick to a file or to null, starts a pick and checks the order of the cancel,
 * null and success events gathered in events. ImagePicker's fields are static, so the constructor
 * points picturesDir into the test's own folder before the picker is made. The tests also expect a
 * camera photo to be saved at Pictures/Audition/photo.png and listed in the gallery, and nothing
 * to be saved after an album pick.
 */
using System.Collections.Generic;
using System.IO;
using com.ElicitIce.Plugin;
using UnityEngine;
using Xunit;

public class ImagePickerAndroidTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh folder.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;
    private readonly List<string> events = new List<string>();
    private readonly ImagePickerAndroid picker;

    public ImagePickerAndroidTests()
    {
        ImagePicker.picturesDir = folder + "/Pictures";
        picker = new GameObject("Picker").AddComponent<ImagePickerAndroid>();
        picker.onSuccessfulPhoto += path => events.Add("success " + path);
        picker.onCancel += msg => events.Add("cancel");
        picker.onNull += msg => events.Add("null");
    }

    private string Png(string name, int width, int height)
    {
        string path = folder + "/" + name;
        // A new Texture2D holds all-zero pixels, so this PNG is blank; only its size is checked
        // later.
        File.WriteAllBytes(path, new Texture2D(width, height).EncodeToPNG());
        return path;
    }

    [Fact]
    public void CameraPhotoIsReportedAndSavedToTheGallery()
    {
        ImagePicker.pick = Png("photo.png", 3, 2);
        picker.GetImageFromCamera("photo", 64, 64);
        Assert.Equal(new[] { "success " + ImagePicker.pick }, events);

        Texture2D shown = new Texture2D(1, 1);
        Assert.True(shown.LoadImage(File.ReadAllBytes(ImagePicker.pick)));
        picker.SaveImage(shown);
        string saved = folder + "/Pictures/Audition/photo.png";
        Texture2D back = new Texture2D(1, 1);
        Assert.True(back.LoadImage(File.ReadAllBytes(saved)));
        Assert.Equal((3, 2), (back.width, back.height));
        Assert.Contains(saved, ImagePicker.gallery);
    }

    [Fact]
    public void CancelNoImageAndAlbumSaveAreReported()
    {
        ImagePicker.pick = null;
        picker.GetImageFromApp("photo", 64, 64);
        File.WriteAllText(folder + "/note.txt", "no image");
        ImagePicker.pick = folder + "/note.txt";
        picker.GetImageFromAlbum("photo", 64, 64);
        picker.ManualLoad(folder + "/missing.png");
        // The null pick is expected to cancel, and both the text file and the missing file to
        // report null.
        Assert.Equal(new[] { "cancel", "null", "null" }, events);

        ImagePicker.pick = Png("album.png", 2, 2);
        picker.GetImageFromAlbum("photo", 64, 64);
        picker.SaveImage(new Texture2D(2, 2));
        Assert.False(Directory.Exists(folder + "/Pictures/Audition"));
    }
}
