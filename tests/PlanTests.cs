/*
 * These tests write a plan to data/<title>.xml through the save box and load it back through the
 * side panel's plan list. They check that every block kind, shape reference, loop count,
 * background and tiling survives the round trip, and that an older file without background or
 * tiling still loads. They also run the slideshow of saved plans with titles, hold times, pausing,
 * restarting and stopping. Plan() flattens the list into one comparable string, and Shapes()
 * counts filled holders on screen.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlanTests
{
    /// <summary>
    /// The steps to save the current list as "Waves" by "Ann". The first step opens the save box,
    /// so callers that opened it already skip it.
    /// </summary>
    static readonly string[] save = { "click UIController saveButton", "type artTitle Waves", "type artAuthor Ann", "click saveArtController save" };
    /// <summary>
    /// The steps to load the first saved plan from the side panel and give it ten frames to build.
    /// </summary>
    static readonly string[] load = { "click UIController sidePanelButton", "click planListController/entries/0", "click planListController loadPlan", "frames 10" };

    /// <summary>Each row as type, list number, values and the values of the shape it acts on.</summary>
    static string Plan()
    {
        listController l = Session.Get<listController>();
        // Loop rows are left out; each other row becomes type, list index, ":" and its data, then
        // ">" and its shape's data. The starting list, for example, gives
        // "createShape1:1,100,100,0>1,100,100,0".
        return string.Join(" | ", l.transform.Cast<Transform>().Where(t => !t.GetComponent<codeItemData>().codeItemType.StartsWith("repeat")).Select(t =>
        {
            // The block is read through dynamic, so getListIndex, getData and getShapeRefNum bind
            // at run time to whichever block component the row holds.
            dynamic b = t.GetComponent<MonoBehaviour>();
            // Shape reference numbers start at 1, hence the minus 1 when indexing shapes.
            return t.GetComponent<codeItemData>().codeItemType + b.getListIndex() + ":" + string.Join(",", b.getData()) + ">" + string.Join(",", l.shapes[b.getShapeRefNum() - 1].getData());
        }));
    }

    static int Shapes() => Engine.FindAll<shapeHolder>().Count(h => h.shape != null);

    [Fact]
    public void SaveWritesTheListUnderTheTitle()
    {
        Session s = new Session();
        Assert.Contains("artTitle []", s.Run("click UIController saveButton", "show saveArtController"));
        s.Run(save.Skip(1).ToArray());
        Assert.False(Session.Get<saveArtController>().gameObject.activeSelf);
        string xml = File.ReadAllText(Path.Combine(s.folder, "data", "Waves.xml"));
        // Without changes, the saved header records background 0 and tiling method 1.
        Assert.StartsWith("<art title=\"Waves\" artist=\"Ann\" backNum=\"0\" tileMethod=\"1\">", xml);
        // numLoops carries the list's loop count (250 by default) on each code element.
        Assert.Contains("<code type=\"createShape\" shapeNum=\"1\" listNum=\"1\" numLoops=\"250\"><Data d0=\"1\" d1=\"100\" d2=\"100\" d3=\"0\" /></code>", xml);
    }

    [Fact]
    public void PlanListLoadsTheListLoopBackgroundAndName()
    {
        Session s = new Session();
        s.Run(save);
        // After saving, the list, name and background are all changed, so that loading must
        // restore every one of them.
        s.Run("click UIController showSample3", "click saveArtController resetName", "click backgroundController setBackgroundColour 3");
        Assert.Contains("planEntry(Clone) \"Waves\"", s.Run("click UIController sidePanelButton", "show planListController"));
        Assert.Contains("popupName \"Waves\"", s.Run("click planListController/entries/0", "show planListController"));
        s.Run("click planListController loadPlan", "frames 10");
        Assert.Equal("createShape1:1,100,100,0>1,100,100,0 | changeColour1:palette,1,FFFFFF,random>1,100,100,0", Plan());
        // Loop 250, background 0 and tiling 1 are the saved values, not the ones set after saving.
        Assert.Equal((250, 0, 1), (Session.Get<listController>().getLoopMax(), Session.Get<backgroundController>().currentBackgroundNum, Session.Get<backgroundController>().tileMethodNum));
        Assert.Contains("artTitle [Waves]\n  artAuthor [Ann]", s.Run("show saveArtController"));
        Assert.False(Session.Get<planListController>().isVisible());
    }

    [Fact]
    public void EveryBlockKindKeepsItsValuesAndShapeThroughSaveAndLoad()
    {
        Session s = new Session();
        // The new shape drops above the sample's shape, so the file lists shape 2 first.
        s.Run("mouse 200 1000", "tap sideMenuShape", "mouse 0 0", "tap sideMenuRotation", "tap sideMenuRotation", "tap sideMenuPosition", "tap sideMenuSize",
            "click listController addSetColour", "tap sideMenuRotationPt", "tap sideMenuTransparency", "tap sideMenuPositionSet",
            "click listController addFadeIn", "tap sideMenuFadeOut", "tap sideMenuShape", "click listController addChangeColour");
        listController l = Session.Get<listController>();
        string image = Path.Combine(s.folder, "picture.png");
        File.WriteAllBytes(image, new Texture2D(4, 4).EncodeToPNG());
        l.shapes[0].setData(5, 40, 60, 3);
        l.shapes[2].setData(12, 70, 30, 6);
        l.cRotation[0].setData(0, "range");
        l.cRotation[0].setRotationValues(new List<float> { 10, 80 });
        l.cRotation[1].setData(0, "data");
        l.cRotation[1].setRotationValues(new List<float> { 15, 45, 90.5f });
        l.cPosition[0].setData(3, -999, "none");
        (l.cSize[0].randomTypeW, l.cSize[0].rndVal1, l.cSize[0].rndVal2, l.cSize[0].rndVal3) = ("range", 30, 60, 5);
        l.cSize[0].setData(3, -2);
        (l.sColour[0].type, l.sColour[0].colVal, l.sColour[0].imagePath) = ("image", new Color(1, 0.5f, 0, 1), image);
        l.sRotationPt[0].setData("custom", 0.5f, -0.25f);
        l.sTrans[0].transVal = 0.3f;
        (l.sPosition[0].type, l.sPosition[0].setPosX, l.sPosition[0].setPosY) = ("mouse", 2, -1.5f);
        l.sFadeIn[0].fadeTime = 2.5f;
        (l.sFadeOut[0].fadeTime, l.sFadeOut[0].waitTime) = (3, 0.5f);
        l.cColour[0].setData("fixed", new Color(0, 1, 0, 1), 0, "random");
        l.cColour[1].setData("palette", Color.white, 5, "order");
        // Loop 120, background 2 and tiling 2 are the values the load must restore.
        s.Run("click listController/0 setLoopMax 120", "click backgroundController setBackgroundColour 2", "toggle tile2");
        string rows = Session.Rows(), plan = Plan();

        s.Run(save);
        // Sample 3, tiling 1 and background 1 overwrite the state before loading.
        s.Run("click UIController showSample3", "toggle tile1", "click backgroundController setBackgroundColour 1");
        s.Run(load);
        Assert.Equal(rows, Session.Rows());
        Assert.Equal(plan, Plan());
        Assert.Equal((120, 2, 2), (l.getLoopMax(), Session.Get<backgroundController>().currentBackgroundNum, Session.Get<backgroundController>().tileMethodNum));
        // The random width range shows as "rnd" even though setData gave width 3; height -2 is
        // kept.
        Assert.Equal("rnd,-2", l.cSize[0].displayedVal.text);
        Assert.Equal(0, l.sColour[0].selectedImageNum);
        // A loaded palette block in order mode restarts its position at 1 and wraps after 4.
        Assert.Equal(new[] { 1, 2, 3, 4, 1 }, Enumerable.Range(0, 5).Select(i => l.cColour[1].getPaletteOrderPos()));
        s.Run("click UIController playButton", "frames 5");
        Assert.Equal(18, Shapes());
    }

    [Fact]
    public void APlanWithoutBackgroundAndTileMethodLoadsBackgroundZero()
    {
        Session s = new Session();
        Directory.CreateDirectory(Path.Combine(s.folder, "data"));
        // The file has no backNum or tileMethod attributes, and its loop count comes from the
        // repeat element's numLoops of 90.
        File.WriteAllText(Path.Combine(s.folder, "data", "old.xml"), "<art title=\"old\" artist=\"Bo\"><code type=\"repeat\" shapeNum=\"0\" listNum=\"1\" numLoops=\"90\" />"
            + "<code type=\"createShape\" shapeNum=\"1\" listNum=\"1\" numLoops=\"90\"><Data d0=\"3\" d1=\"50\" d2=\"50\" d3=\"1\" /></code></art>");
        s.Run("click UIController showSample3", "click backgroundController setBackgroundColour 2");
        s.Run(load);
        // The background falls back to 0, while the tiling method 2 set by sample 3 is left as it
        // was.
        Assert.Equal((90, 0, 2), (Session.Get<listController>().getLoopMax(), Session.Get<backgroundController>().currentBackgroundNum, Session.Get<backgroundController>().tileMethodNum));
        Assert.Equal("createShape1:3,50,50,1>3,50,50,1", Plan());
    }

    [Fact]
    public void SlideshowPlaysEachPlanAfterItsTitleHoldsItAndPausesToTheMenu()
    {
        Session s = new Session();
        s.Run("click listController/0 setLoopMax 20", "tap sideMenuShape", "tap sideMenuShape");
        s.Run(save);
        s.Run("click UIController showSample2", "click listController/0 setLoopMax 20", "click UIController saveButton", "type artTitle Zoo", "type artAuthor Bo", "click saveArtController save");
        // Each plan is held 2 seconds, and titles are turned on before the show starts.
        s.Run("click UIController showFilmFestivalMsg", "type waitTime 2", "click filmFestivalSettings changeShowTitles", "click UIController startFilmFestival");
        // The title card shows the plan's title, a line break, then "by" and the author.
        Assert.Contains("artName \"Waves\\nby Ann\"", s.Run("show filmFestivalIntro"));
        // Title card 2 s, 21 steps of 3 shapes, then the picture is held for 2 s.
        Assert.DoesNotContain("introDisplay", s.Run("frames 250", "show filmFestivalIntro"));
        Assert.Equal(63, Shapes());
        // The second plan's title card follows once the first plan's hold ends.
        Assert.Contains("artName \"Zoo\\nby Bo\"", s.Run("frames 20", "show filmFestivalIntro"));
        // After the last plan the show returns to the editor's side menu.
        Assert.Contains("sideMenu", s.Run("frames 300", "show UIController"));

        // This run goes without titles, and a press and release during play opens the pause menu.
        s.Run("click filmFestivalSettings changeShowTitles", "click UIController startFilmFestival", "frames 10", "press", "release");
        Assert.Contains("pauseMenu", s.Run("show filmFestivalSettings"));
        Assert.DoesNotContain("filmFestivalSettings", s.Run("click displayLoop resumePlayingFilmFestival", "frames 2", "show UIController"));
        // Resuming hides the settings again and play goes on, with 9 filled holders two frames
        // later.
        Assert.Equal(9, Shapes());
        // Restart plays the first plan from its first step: 14 steps (3 shapes each) later.
        s.Run("press", "release", "click displayLoop restartPlayingFilmFestival", "frames 14");
        Assert.Equal(42, Shapes());
        s.Run("frames 200", "press", "release");
        // Stopping after the second plan leaves that plan's rows in the list.
        Assert.Equal("createShape:1 changeRotation:1 changeSize:1", Session.Rows());
        // Stop brings back the top and side menus and closes the pause menu.
        string shown = s.Run("click displayLoop stopPlayingFilmFestival", "show UIController");
        Assert.Contains("topMenu", shown);
        Assert.Contains("sideMenu", shown);
        Assert.DoesNotContain("pauseMenu", shown);
    }

    [Fact]
    public void AnEmptyWaitHoldsThreeSecondsAndStopOrRestartCancelTheHold()
    {
        Session s = new Session();
        s.Run("click listController/0 setLoopMax 20");
        s.Run(save);
        s.Run("click UIController showSample2", "click listController/0 setLoopMax 20", "click UIController saveButton", "type artTitle Zoo", "type artAuthor Bo", "click saveArtController save");
        const string waves = "createShape:1 changeColour:1", zoo = "createShape:1 changeRotation:1 changeSize:1";
        // 21 steps from the frame after the start, then the first picture is held for 3 s.
        s.Run("click UIController showFilmFestivalMsg", "type waitTime", "click UIController startFilmFestival", "frames 190");
        Assert.Equal(waves, Session.Rows());
        // Twenty frames more moves the show on to the second plan.
        Assert.Equal(zoo, (s.Run("frames 20"), Session.Rows()).Item2);

        // Stopping while paused cancels the hold: after 200 more frames the first plan is still
        // listed and the editor is showing.
        s.Run("click displayLoop stopPlayingFilmFestival", "click UIController showFilmFestivalMsg", "click UIController startFilmFestival", "frames 30", "press", "release", "click displayLoop stopPlayingFilmFestival", "frames 200");
        Assert.Equal(waves, Session.Rows());
        Assert.Contains("sideMenu", s.Run("show UIController"));
        // A restart plays the first plan again and holds it for the whole wait.
        s.Run("click UIController showFilmFestivalMsg", "click UIController startFilmFestival", "frames 30", "press", "release", "click displayLoop restartPlayingFilmFestival", "frames 185");
        Assert.Equal(waves, Session.Rows());
        Assert.Equal(zoo, (s.Run("frames 30"), Session.Rows()).Item2);

        // Here titles are turned on and the show is stopped while paused, which leaves no filled
        // holders 150 frames later.
        s.Run("click displayLoop stopPlayingFilmFestival", "click filmFestivalSettings changeShowTitles", "click UIController startFilmFestival", "frames 30", "press", "release", "click displayLoop stopPlayingFilmFestival", "frames 150");
        Assert.Equal(0, Shapes());
        Assert.Contains("sideMenu", s.Run("show UIController"));
    }
}
