/*
 * Tests that drive the drawing app end to end through a Session, which replays text commands
 * (clicks on named controller buttons, taps on side-menu blocks, toggles, frame steps, pointer
 * moves and presses) and then read back the shape holders left in the scene. Plan builds a
 * one-shape loop with chosen blocks, and Play restarts playback for a given number of steps.
 * Drawn, Colour and Hex read positions and material colours from the result. Expected coordinates
 * are world units of the stub camera, orthographic size 5 on a 1920 by 1080 screen, so the view
 * spans ±8.8889 across and ±5 up and down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DrawTests
{
    /// <summary>
    /// Holders whose shape is null are left out, so only the shapes on show are counted.
    /// </summary>
    static List<shapeHolder> Drawn() => Engine.FindAll<shapeHolder>().Where(h => h.shape != null).ToList();

    /// <summary>
    /// Reading Renderer.material in the stub gives each renderer its own material on first use and
    /// keeps the colour, so the colour the app set is the one read back.
    /// </summary>
    static Color Colour(shapeHolder h) => h.shape.GetComponent<Renderer>().material.color;

    /// <summary>
    /// Alpha is dropped and each channel is rounded to a byte, so transparency has to be checked
    /// through Colour instead.
    /// </summary>
    static string Hex(shapeHolder h) => ColorUtility.ToHtmlStringRGB(Colour(h));

    /// <summary>An empty loop with one shape in the middle (start place 1), 100 by 50, plus the given blocks.</summary>
    static listController Plan(Session s, params string[] sideMenu)
    {
        // Loads sample 5 and adds one shape block. The blocks passed in are tapped after it, so
        // list indexes follow tap order, for example shapes[1] and cPosition[1] in the position
        // test.
        s.Run("click UIController showSamplesMessageBox", "click UIController showSample5", "tap sideMenuShape");
        s.Run(sideMenu.Select(b => "tap " + b).ToArray());
        listController list = Session.Get<listController>();
        // Applied after the taps, so the size and place override whatever the sample or new block
        // held.
        list.shapes[0].setData(1, 100, 50, 1);
        return list;
    }

    /// <summary>Plays from the start for the given number of steps (one a frame) and gives the shapes drawn.</summary>
    static List<shapeHolder> Play(Session s, int steps, string first = "frames 0")
    {
        // Stopping first makes each call start from step one. The extra command runs while stopped
        // (a tile toggle in the tile tests), and clicking play draws the first step itself, so
        // Play(s, 3) runs play plus two frames for three steps.
        s.Run("click UIController stopButton", first, "click UIController playButton", "frames " + (steps - 1));
        return Drawn();
    }

    [Fact]
    public void PlayDrawsTheSampleEachFrameUntilTheRepeatCountThenBakes()
    {
        Session s = new Session();
        s.Run("click UIController playButton", "frames 3");
        // Play drew one shape and each of the three frames one more, giving four, and every colour
        // comes from the sample's three-colour palette.
        Assert.Equal(4, Drawn().Count);
        Assert.All(Drawn(), h => Assert.Contains(Hex(h), new[] { "AB1F23", "045AA1", "D6BD2F" }));
        Assert.False(Session.Get<UIController>().sideMenu.activeSelf);
        // After 250 more frames the shapes are cleared and the shape block's index stops at 250.
        // The baked picture is as wide as the stub screen, and five further frames leave the index
        // unchanged.
        s.Run("frames 250");
        Assert.Empty(Drawn());
        Assert.Equal(250, Session.Get<listController>().shapes[0].displayIndex);
        Assert.Equal(1920, Session.Get<UIController>().camSR.sprite.texture.width);
        s.Run("frames 5");
        Assert.Equal(250, Session.Get<listController>().shapes[0].displayIndex);
    }

    [Fact]
    public void SpeedsPauseAndStop()
    {
        Session s = new Session();
        s.Run("click UIController showHideSettings", "toggle speed2", "click UIController playButton");
        Assert.Equal(2, Drawn().Count);
        s.Run("click UIController pauseButton");
        // Pausing clears the screen and extra frames add nothing; pausing again brings back the
        // two shapes that speed2 drew in its first step.
        Assert.Empty(Drawn());
        s.Run("frames 3");
        Assert.Empty(Drawn());
        s.Run("click UIController pauseButton");
        Assert.Equal(2, Drawn().Count);
        s.Run("click UIController stopButton");
        Assert.Empty(Drawn());
        Assert.True(Session.Get<UIController>().sideMenu.activeSelf);

        s.Run("toggle speed4", "click UIController playButton", "frames 58");
        Assert.Empty(Drawn());
        s.Run("frames 2");
        Assert.Empty(Drawn());
        // At speed4 the index ends at 249, and no shapes remain drawn once the run is over.
        Assert.Equal(249, Session.Get<listController>().shapes[0].displayIndex);
    }

    [Fact]
    public void CreateShapeStartsAtItsPlaceSizeAndARandomColourNewOnesOverOrUnder()
    {
        Session s = new Session();
        listController list = Plan(s);
        // Place 1 is the centre. The edge values come from the camera: 8.8889 is the half width (5
        // × 1920 / 1080) and 5 the half height.
        Vector3[] places = { new Vector3(0, 0), new Vector3(-7.8889f, 4.5f), new Vector3(-8.8889f, 0), new Vector3(-8.8889f, -5), new Vector3(0, -5), new Vector3(8.8889f, -5) };
        for (int place = 1; place <= 6; place++)
        {
            list.shapes[0].setData(1, 100, 50, place);
            shapeHolder h = Play(s, 1)[0];
            Assert.Equal(places[place - 1].x, h.transform.position.x, 3);
            Assert.Equal(places[place - 1].y, h.transform.position.y, 3);
        }
        list.shapes[0].setData(1, 100, 50, 0);
        // Place 0 puts each shape at a random x, which the next check keeps inside the view's
        // ±8.8889.
        List<shapeHolder> drawn = Play(s, 5);
        Assert.All(drawn, h => Assert.InRange(h.transform.position.x, -8.8889f, 8.8889f));
        // 100 by 50 pixels gives a scale of 1 by 0.5, which is 100 pixels to a unit.
        Assert.All(drawn, h => Assert.Equal((1f, 0.5f), (h.transform.localScale.x, h.transform.localScale.y)));
        Assert.All(drawn, h => Assert.Equal(0, Math.Min(Colour(h).r, Math.Min(Colour(h).g, Colour(h).b))));
        // Each new shape sits 0.001 nearer the camera than the last, starting from -1.001. After
        // addShapesUnderShapes they move away instead: -0.999, then -0.998.
        Assert.Equal(new[] { -1.001, -1.002 }, drawn.Take(2).Select(h => Math.Round(h.transform.position.z, 3)));
        s.Run("click UIController stopButton", "click backgroundController addShapesUnderShapes");
        Assert.Equal(new[] { -0.999, -0.998 }, Play(s, 2).Select(h => Math.Round(h.transform.position.z, 3)));
    }

    [Fact]
    public void RotationAddsAFixedAngleOrSetsOneFromARangeOrTheData()
    {
        Session s = new Session();
        changeRotation rotation = Plan(s, "sideMenuRotation").cRotation[0];
        rotation.setData(10, "none");
        // A fixed step of 10 adds up from the first step: 10, 20, 30.
        Assert.Equal(new[] { 10f, 20f, 30f }, Play(s, 3).Select(h => h.transform.rotation.eulerAngles.z));
        rotation.setData(0, "range");
        rotation.setRotationValues(new List<float> { 5, 15 });
        Assert.All(Play(s, 10), h => Assert.InRange(h.transform.rotation.eulerAngles.z, 5, 15));
        rotation.setData(0, "data");
        rotation.setRotationValues(new List<float> { 45, 90 });
        List<shapeHolder> drawn = Play(s, 20);
        Assert.All(drawn, h => Assert.Contains(h.transform.rotation.eulerAngles.z, new[] { 45f, 90f }));
        // Both listed angles have to appear across 20 draws, so the data mode does not stick to
        // one value.
        Assert.Equal(2, drawn.Select(h => h.transform.rotation.eulerAngles.z).Distinct().Count());
    }

    [Fact]
    public void ColourBlocksSetRandomFixedPaletteImageColoursAndAlpha()
    {
        Session s = new Session();
        listController list = Plan(s);
        s.Run("click listController addChangeColour", "tap sideMenuTransparency");
        changeColour colour = list.cColour[0];
        // A transparency value of 1 keeps the palette checks opaque; 0.5 later shows up as the
        // alpha of the fixed red.
        list.sTrans[0].transVal = 1;
        colour.setChangeColour("palette", Color.white, 1, true, "order", 4);
        // The fourth colour repeats the first, so in order mode the three-colour palette wraps
        // around.
        Assert.Equal(new[] { "AB1F23", "045AA1", "D6BD2F", "AB1F23" }, Play(s, 4).Select(Hex));
        colour.setChangeColour("fixed", new Color(1, 0, 0), 0, true, "random", 3);
        list.sTrans[0].transVal = 0.5f;
        Assert.Equal((1f, 0f, 0f, 0.5f), Play(s, 1).Select(h => (Colour(h).r, Colour(h).g, Colour(h).b, Colour(h).a)).Single());
        list.sTrans[0].transVal = 1;
        colour.setChangeColour("palette", Color.white, 5, true, "random", 3);
        List<shapeHolder> drawn = Play(s, 20);
        // Palette 5 holds the four listed colours; random mode has to pick more than one of them
        // in 20 steps.
        Assert.All(drawn, h => Assert.Contains(Hex(h), new[] { "8A0000", "BB1100", "D51E00", "FF5024" }));
        Assert.True(drawn.Select(Hex).Distinct().Count() > 1);
        colour.setChangeColour("random", Color.white, 0, true, "random", 3);
        Assert.All(Play(s, 5), h => Assert.Equal(0, Math.Min(Colour(h).r, Math.Min(Colour(h).g, Colour(h).b))));

        // A set-colour block under them wins: a fixed colour, or the image's colour under the shape.
        s.Run("click listController addSetColour");
        // A set-colour block wins over the change-colour block above it, so the fixed green is
        // what is drawn.
        list.sColour[0].setDataFromXML(new List<string> { "fixed", "00FF00", "" });
        Assert.Equal("00FF00", Hex(Play(s, 1)[0]));
        string image = Path.Combine(s.folder, "halves.png");
        using (FileStream file = File.Create(image))
            new StbImageWriteSharp.ImageWriter().WritePng(new byte[] { 255, 0, 0, 255, 0, 0, 255, 255 }, 2, 1, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, file);
        list.sColour[0].setDataFromXML(new List<string> { "image", "FFFFFF", image });
        list.sColour[0].selectedImageNum = list.setColourSettings.addToImageLibrary(image);
        list.shapes[0].setData(1, 10, 10, 0);
        // The 10 by 10 shape takes the image colour under its place, so shapes left of centre are
        // red and the rest blue.
        Assert.All(Play(s, 20), h => Assert.Equal(h.transform.position.x < 0 ? "FF0000" : "0000FF", Hex(h)));
    }

    [Fact]
    public void FadesRunTheAlphaUpOrDownOverTime()
    {
        Session s = new Session();
        listController list = Plan(s);
        s.Run("click listController addFadeIn");
        // With a half-second fade and the stub's 1/60 s frames, alpha goes from 0 on the first
        // step to 0.5 after 15 frames and to 1 after 30.
        list.sFadeIn[0].fadeTime = 0.5f;
        shapeHolder first = Play(s, 1)[0];
        Assert.Equal(0, Colour(first).a);
        s.Run("frames 15");
        Assert.Equal(0.5f, Colour(first).a, 2);
        s.Run("frames 15");
        Assert.Equal(1, Colour(first).a);

        // Running Plan again in the same session swaps the blocks for a fade-out block.
        Plan(s, "sideMenuFadeOut");
        first = Play(s, 1)[0];
        // Going by the three readings, alpha stays at 1 through frame 60 and then falls linearly
        // to 0 by frame 120 (0.5 at frame 90).
        s.Run("frames 60");
        Assert.Equal(1, Colour(first).a);
        s.Run("frames 30");
        Assert.Equal(0.5f, Colour(first).a, 2);
        s.Run("frames 30");
        Assert.Equal(0, Colour(first).a, 3);
    }

    /// <summary>
    /// Rounds to three places so that float sums compare exactly.
    /// </summary>
    static (double, double) Place(Transform t) => (Math.Round(t.position.x, 3), Math.Round(t.position.y, 3));

    [Fact]
    public void RotationPointAndSetPositionPlaceTheShape()
    {
        Session s = new Session();
        listController list = Plan(s, "sideMenuRotationPt", "sideMenuPositionSet");
        list.sRotationPt[0].setData("custom", 1, 2);
        list.sPosition[0].setDataFromXML(new List<string> { "fixed", "2", "-1" });
        shapeHolder h = Play(s, 1)[0];
        // The custom rotation point becomes the child shape's local offset, while the set position
        // moves the holder itself.
        Assert.Equal((1f, 2f), (h.shape.transform.localPosition.x, h.shape.transform.localPosition.y));
        Assert.Equal((2.0, -1.0), Place(h.transform));
        Assert.Equal(-1.001, Math.Round(h.transform.position.z, 3));
        list.sRotationPt[0].setData("topLeft", 0, 0);
        list.sPosition[0].setDataFromXML(new List<string> { "mouse", "0", "0" });
        // ScreenToWorldPoint turns (1440, 810) into world units at 10 / 1080 per pixel: (1440 -
        // 960) × 0.009259 = 4.444 and (810 - 540) × 0.009259 = 2.5.
        s.Run("mouse 1440 810", "press");
        h = Play(s, 1)[0];
        Assert.Equal((-1f, 1f), (h.shape.transform.localPosition.x, h.shape.transform.localPosition.y));
        Assert.Equal((4.444, 2.5), Place(h.transform));
        Assert.Equal(-1.001, Math.Round(h.transform.position.z, 3));
        // After release, with the pointer moved to the corner, the next shape still lands at the
        // last pressed point.
        s.Run("release", "mouse 0 0", "frames 1");
        Assert.Equal((4.444, 2.5), Place(Drawn().Last().transform));
    }

    [Fact]
    public void SizeGrowsByFixedStepsOrTakesASizeFromItsRange()
    {
        Session s = new Session();
        changeSize size = Plan(s, "sideMenuSize").cSize[0];
        size.setData(5, 10);
        // Steps of 5 and 10 pixels add 0.05 and 0.1 to the 1 by 0.5 scale from the first step on.
        Assert.Equal(new[] { (1.05f, 0.6f), (1.1f, 0.7f) }, Play(s, 2).Select(h => (h.transform.localScale.x, h.transform.localScale.y)));
        size.randomTypeW = "range";
        size.setRndValsWidth(20, 40);
        List<shapeHolder> drawn = Play(s, 10);
        Assert.All(drawn, h => Assert.InRange(h.transform.localScale.x, 0.2f, 0.4f));
        // Only the width switches to its range of 20 to 40 pixels (scale 0.2 to 0.4); the height
        // keeps its fixed step, so the first draw is 0.6 high.
        Assert.Equal(0.6f, drawn[0].transform.localScale.y);
    }

    [Fact]
    public void ChangePositionMovesByOffsetsOrAtRandomOrTiles()
    {
        Session s = new Session();
        listController list = Plan(s, "sideMenuPosition", "sideMenuShape", "sideMenuPosition");
        list.shapes[1].setData(1, 100, 50, 1);
        // The two shapes draw in turn, so even indexes belong to shapes[0] and odd ones to
        // shapes[1].
        list.cPosition[0].setData(50, -20, "none");
        list.cPosition[1].setData(-999, 0, "none");
        List<shapeHolder> drawn = Play(s, 3);
        // The 50 and -20 pixel offsets add 0.5 and -0.2 units on each step of the first shape.
        Assert.Equal(new[] { (0.0, 0.0), (0.5, -0.2), (1.0, -0.4) }, new[] { 0, 2, 4 }.Select(i => Place(drawn[i].transform)));
        Assert.Equal(-1.003, Math.Round(drawn[2].transform.position.z, 3));
        // For the second shape x changes between its steps while y stays at 0.
        Assert.Equal(2, new[] { 3, 5 }.Select(i => drawn[i].transform.position.x).Distinct().Count());
        Assert.All(new[] { 3, 5 }, i => Assert.Equal(0, drawn[i].transform.position.y));

        foreach (objectShape shape in list.shapes) shape.setData(1, 40, 40, 2);
        foreach (changePosition tile in list.cPosition) tile.setData(0, 0, "horiz");
        // Tile toggles are set while stopped, before play. With tile2 each x appears twice before
        // stepping 0.8, and with tile1 it steps on every draw.
        drawn = Play(s, 24, "toggle tile2");
        Assert.Equal(new[] { -8.489, -8.489, -7.689, -7.689 }, drawn.Take(4).Select(h => Place(h.transform).Item1));
        Assert.Equal((-8.489, 3.8), Place(drawn[46].transform));
        Assert.Equal(new[] { -8.489, -8.489, -7.689, -6.889 }, Play(s, 2, "toggle tile1").Select(h => Place(h.transform).Item1));
        list.shapes[0].setData(1, 40, 40, 6);
        drawn = Play(s, 24);
        // Place 6 starts at the right edge and moves left by 0.8, alternating with the second
        // shape, which starts from the left.
        Assert.Equal(new[] { 8.889, -8.489, 8.089, -7.689 }, drawn.Take(4).Select(h => Place(h.transform).Item1));
        // Past the left edge the right-to-left tiles start again at the right edge, one row up.
        Assert.Equal((8.889, -4.2), Place(drawn[46].transform));
    }
}
