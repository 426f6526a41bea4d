/*
 * Pins the MyInt and Util helpers with worked cases: digit access, a config marker file, rect
 * fitting, scaling, hit tests and intersection, mapping plane positions to screen rects, and alpha
 * blending of textures. Tests that depend on the screen size set Screen.width and Screen.height
 * first.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class UtilTests
{
    [Fact]
    public void DigitsOfAnIntAndSign()
    {
        // Positions count from the ones digit as 1: in 4567 position 2 is 6, so setting it to 9
        // gives 4597, and position 0 holds no digit and reads 0.
        Assert.Equal(4597, MyInt.ChangeInt(4567, 2, 9));
        Assert.Equal(6, MyInt.GetInt(4567, 2));
        Assert.Equal(0, MyInt.GetInt(4567, 0));
        Assert.Equal(-1, MyInt.GetNegative(-2.5f));
        Assert.Equal(1, MyInt.GetNegative(0.1f));
        Assert.Equal(0, MyInt.GetNegative(float.NaN));
    }

    [Fact]
    public void ConfigMarkerIsSavedInDocumentsAndLoadsBack()
    {
        string sandbox = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(sandbox + "/Documents");
        // The marker is expected in the Documents folder two levels above this dataPath.
        Application.dataPath = sandbox + "/App.app/Data";
        StringWriter errors = new StringWriter();
        TextWriter console = Console.Error;
        Console.SetError(errors);
        bool before = Util.LoadConfigFile("x");
        Console.SetError(console);
        Assert.False(before);
        Assert.NotEmpty(errors.ToString());

        Util.SaveConfigFile("x");
        Assert.True(Util.LoadConfigFile("x"));
        Assert.Equal(new[] { "1" }, File.ReadAllLines(sandbox + "/Documents/x"));
    }

    [Fact]
    public void RectsFitScaleAndIntersect()
    {
        Screen.width = 1920;
        Screen.height = 1280;
        Rect centred = new Rect(430, 270, 100, 100);
        Assert.Equal(centred, Util.ResetRectFitScreen(centred, 1f, 1f));
        Assert.Equal(new Rect(860, 540, 200, 200), Util.ResetRectFitScreen(centred, 2f, 2f));
        // Scaling grows the rect by a quarter about its centre: 100 becomes 125 wide and the
        // corner at 0 moves to -12.5.
        Assert.Equal(new Rect(-12.5f, -12.5f, 125, 125), Util.GetScaledRect(new Rect(0, 0, 100, 100)));

        Rect[] regions = { new Rect(0, 0, 10, 10), new Rect(5, 5, 10, 10) };
        // The point 6,6 lies in both rects and 1 is expected, so the later rect wins.
        Assert.Equal(1, Util.HitTest(new Vector2(6, 6), regions));
        Assert.Equal(0, Util.HitTest(new Vector2(1, 1), regions));
        Assert.Equal(-1, Util.HitTest(new Vector2(50, 50), regions));
        Assert.Equal(-1, Util.HitTest(new Vector2(1, 1), null));

        // Rects that only touch at x = 10 count as intersecting.
        Assert.True(Util.IsRectIntersect(new Rect(0, 0, 10, 10), new Rect(10, 0, 10, 10)));
        Assert.False(Util.IsRectIntersect(new Rect(0, 0, 10, 10), new Rect(11, 0, 10, 10)));
        Assert.Equal(new Rect(5, 5, 5, 5), Util.RectIntersect(regions[0], regions[1]));
        Assert.True(Util.RectIntersect(regions[0], new Rect(20, 0, 10, 10)).width <= 0);
        Assert.Equal(3f, Util.Lerp(2f, 4f, 0.5f));
    }

    [Fact]
    public void PlanesMapToTheScreen()
    {
        Screen.width = 960;
        Screen.height = 640;
        GameObject go = new GameObject("Plane");
        GameObject parent = new GameObject("Parent");
        go.transform.localPosition = new Vector3(1, 0, 2);
        parent.transform.localPosition = new Vector3(1, 0, 0);
        // The plane's x and z, 1 and 2, map to the point 448, 384, and the 10 by 20 rect is
        // centred there at 443, 374; adding the parent's x of 1 moves the centre 32 pixels left,
        // to 416.
        Assert.Equal(new Rect(443, 374, 10, 20), Util.Map3DPlaneTo2D(go, 10, 20));
        Assert.Equal(new Rect(411, 374, 10, 20), Util.Map3DPlaneTo2D(go, parent, 10, 20));
        Assert.Equal(new Rect(), Util.Map3DPlaneTo2D(null, 10, 20));
        Assert.Equal(new Vector2(448, 384), Util.Map3DCoorTo2D(new Vector2(1, 2)));
    }

    [Fact]
    public void BlendSkipsNullAndTransparentSourcesAndClips()
    {
        Color red = new Color(1, 0, 0, 1);
        Texture2D dest = new Texture2D(2, 2);
        dest.SetPixels(new[] { red, red, red, red });
        Texture2D half = new Texture2D(2, 2);
        Color green = new Color(0, 1, 0, 1);
        half.SetPixels(new[] { new Color(0, 0, 1, 0.5f), green, green, green });
        Texture2D clear = new Texture2D(1, 1);
        clear.SetPixels(new[] { new Color(0, 1, 0, 0) });

        Texture2D result = (Texture2D)Util.BlendTexture(new[] { half, null, clear },
            dest, new[] { new Vector2(1, 1), new Vector2(0, 0), new Vector2(0, 0) });
        // At offset 1,1 only the half texture's first pixel, blue at alpha 0.5, lands on dest's
        // top-right pixel, giving 0.5, 0, 0.5; its other pixels fall outside, the null is skipped
        // and the fully transparent pixel leaves pixel 0 red.
        Assert.Equal(new[] { red, red, red, new Color(0.5f, 0, 0.5f, 1) }, result.GetPixels());
        // dest itself is left unchanged, so the result is a separate texture.
        Assert.Equal(red, dest.GetPixels()[3]);
    }
}
