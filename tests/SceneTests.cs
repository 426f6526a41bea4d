/*
 * Checks three scene pieces through GameObject messages: the cube rotator's turning and pausing,
 * ScreenCapture copying a screen rect into one shared texture, and ImagePickerIOS raising its
 * events only once handlers are attached. Each test sets the Screen and Time values it needs
 * itself.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the stand-ins' statics (Screen, Time, Application.dataPath, the picker's pick).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests
{
    [Fact]
    public void CubeTurnsAboutZByDeltaTimeTimesSpeedAndPauses()
    {
        GameObject cube = new GameObject("Cube");
        CubeRotator rotator = cube.AddComponent<CubeRotator>();
        Time.deltaTime = 0.5f;
        cube.SendMessage("Start");
        for (int i = 0; i < 4; ++i)
        {
            cube.SendMessage("Update");
        }
        // Four frames of 0.5 s reaching 30 degrees means 15 degrees per second.
        Assert.Equal(30f, cube.transform.localEulerAngles.z, 3);

        // Console output is captured only around the toggle, to check that it logs "toggle pause".
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        rotator.togglePauseRotation();
        Console.SetOut(console);
        cube.SendMessage("Update");
        Assert.Contains("toggle pause", log.ToString());
        Assert.Equal(30f, cube.transform.localEulerAngles.z, 3);

        rotator.togglePauseRotation();
        cube.SendMessage("Update");
        // One more 0.5 s frame after resuming adds 7.5 degrees.
        Assert.Equal(37.5f, cube.transform.localEulerAngles.z, 3);
    }

    [Fact]
    public void ScreenCapturePlacesTheRectAtDestInOneSharedTexture()
    {
        Screen.width = 4;
        Screen.height = 3;
        Screen.frame = new Color[12];
        for (int i = 0; i < 12; ++i)
        {
            Screen.frame[i] = new Color(i, 0f, 0f, 1f);
        }
        // A frame index is row times 4 plus column, rows from the bottom, so the 2 by 2 rect at
        // 1,1 covers frame 5, 6, 9 and 10; placed at destX 1 in a 3-wide texture they land at 1,
        // 2, 4 and 5.
        Texture2D part = ScreenCapture.Capture(new Rect(1, 1, 2, 2), 1, 0);
        Color[] pixels = part.GetPixels();
        Assert.Equal(3, part.width);
        Assert.Equal(2, part.height);
        Assert.Equal(new[] { Screen.frame[5], Screen.frame[6], Screen.frame[9], Screen.frame[10] },
            new[] { pixels[1], pixels[2], pixels[4], pixels[5] });

        Texture2D full = ScreenCapture.Capture();
        // The full capture is expected to reuse the same texture, resized to the whole 4 by 3
        // frame.
        Assert.Same(part, full);
        Assert.Equal(Screen.frame, full.GetPixels());
    }

    [Fact]
    public void IOSPickerRaisesItsEventsOnlyWithHandlers()
    {
        GameObject go = new GameObject("Picker");
        ImagePickerIOS picker = go.AddComponent<ImagePickerIOS>();
        Texture2D tex = new Texture2D(2, 2);
        // Sent before any handler is attached, these must not throw.
        go.SendMessage("ImagePickerFinished", tex);
        go.SendMessage("ImagePickerCancel");

        Texture2D finished = null;
        bool cancelled = false;
        picker.onFinishedImagePicker += t => finished = t;
        picker.onCancel += () => cancelled = true;
        picker.GetImageFromCamera("photo", 64, 64);
        picker.SaveImage(tex);
        go.SendMessage("ImagePickerFinished", tex);
        go.SendMessage("ImagePickerCancel");
        Assert.Same(tex, finished);
        Assert.True(cancelled);
    }
}
