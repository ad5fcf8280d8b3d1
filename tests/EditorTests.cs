/*
 * These xUnit tests drive the art editor through a scripted Session: each Run string clicks, taps,
 * toggles or types into a named UI object, and the results are read back from "show" dumps,
 * Session.Rows() and component fields. A fresh Session starts from a one-shape list whose rows
 * read "createShape:1 changeColour:1". The tests cover starter mode, adding blocks under the right
 * shape, the colour and size panels, deletion and reset, samples, the settings box, screenshots,
 * help and quit dialogs, and code-window layout. Child 0 of listController is the loop row, so
 * "listController/n" addresses block rows from n = 1.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests
{
    [Fact]
    public void EditorBuildsTheChosenSampleAndStarterModeHidesSideItems()
    {
        Session s = new Session("loadinstart");
        // Starter mode with template 2 builds a first shape of type 10. In this mode the side menu
        // has no fade-out item and the add-more button is visible.
        s.Run("click startMenuController selectStartMode", "click startMenuController selectTemplate2", "frames 1");
        Assert.Equal(10, Session.Get<listController>().shapes[0].getShapeType());
        Assert.Contains("helpScreen2", s.Run("show helpMessageBox"));
        string side = s.Run("show sideMenu");
        Assert.DoesNotContain("sideMenuFadeOut", side);
        Assert.Contains("addMoreItemsButton", s.Run("show"));
        // Ending starter mode brings back the fade-out item, drops sideItem4 and hides the
        // add-more button.
        side = s.Run("click UIController endStarterMode", "show sideMenu");
        Assert.Contains("sideMenuFadeOut", side);
        Assert.DoesNotContain("sideItem4", side);
        Assert.DoesNotContain("addMoreItemsButton", s.Run("show"));

        // A plain Session is the baseline to compare against: shape type 1, first help screen,
        // full side menu.
        s = new Session();
        Assert.Equal(1, Session.Get<listController>().shapes[0].getShapeType());
        Assert.Contains("helpScreen1", s.Run("show helpMessageBox"));
        Assert.Contains("sideMenuFadeOut", s.Run("show sideMenu"));
    }

    [Fact]
    public void AddedBlocksGoInsideTheLoopUnderTheLatestShapeOrTheRowDroppedOn()
    {
        Session s = new Session();
        // Each side-menu tap after the new createShape attaches to shape 2, because that is the
        // latest shape. Those blocks land after the starter changeColour:1.
        s.Run("tap sideMenuShape", "tap sideMenuPosition", "tap sideMenuPositionSet", "tap sideMenuRotation",
            "tap sideMenuRotationPt", "tap sideMenuSize", "tap sideMenuTransparency", "tap sideMenuFadeOut",
            "click listController addChangeColour", "click listController addFadeIn", "click listController addSetColour");
        Assert.Equal("createShape:1 changeColour:1 createShape:2 changePosition:2 setPosition:2 changeRotation:2 setRotationPoint:2"
            + " changeSize:2 setTrans:2 setFadeOut:2 changeColour:2 setFadeIn:2 setColour:2", Session.Rows());
        Assert.Equal(1, Session.Get<listController>().sTrans[0].getListIndex());
        // The pointer over the second row: the block dropped there belongs to the first shape.
        s.Run("mouse 200 915", "tap sideMenuSize");
        // Dropped over the second row, the new size block goes straight after createShape:1 and
        // takes shape 1, not the latest shape 2.
        Assert.StartsWith("createShape:1 changeSize:1 changeColour:1 createShape:2", Session.Rows());
        Assert.Equal(2, Session.Get<listController>().cSize[1].getListIndex());
        Assert.Equal(1, Session.Get<listController>().cSize[1].getShapeRefNum());
    }

    [Fact]
    public void ColourPanelWritesRandomFixedOrPaletteIntoTheTappedBlock()
    {
        Session s = new Session();
        changeColour block = Session.Get<listController>().cColour[0];
        // Row 2 is the changeColour block, since row 0 is the loop row and row 1 is createShape.
        // Tapping it highlights the block and opens the colour panel with palette mode on.
        s.Run("tap listController/2");
        Assert.True(block.highlightEdge.activeSelf);
        Assert.Equal("colour", Session.Get<listController>().getSelectedType());
        Assert.Contains("palette (on)", s.Run("show ColourSettingsController"));
        // Fixed mode is chosen, and the picker value shows as the preview before OK writes it into
        // the block.
        Assert.Contains("preview #FF8000", s.Run("toggle fixed", "click ColourSettingsController showColourWindow", "picker #FF8000", "show colourWindow"));
        s.Run("click ColourSettingsController ok");
        Assert.Equal("fixed", block.getColourType());
        Assert.Equal("FF8000", ColorUtility.ToHtmlStringRGB(block.getColourVal()));
        // OK also closes the panel.
        Assert.False(Session.Get<ColourSettingsController>().gameObject.activeSelf);

        s.Run("tap listController/2", "click ColourSettingsController showPalettes");
        // The palette grid fills 44 entries; entry 5 is named "reds".
        Assert.Equal(44, Session.Get<PopulatePaletteGrid>().transform.childCount);
        Assert.Contains("palName \"reds\"", s.Run("show paletteGrid/5"));
        s.Run("click paletteGrid/5 selectPalette", "toggle order2", "click ColourSettingsController ok");
        Assert.Equal("palette", block.getColourType());
        Assert.Equal(5, block.getPaletteVal());
        Assert.Equal("order", block.getPaletteOrderType());
        // With order mode, successive reads of the position run 1, 2, 3, 4 and then wrap back to
        // 1.
        Assert.Equal(new[] { 1, 2, 3, 4, 1 }, Enumerable.Range(0, 5).Select(i => block.getPaletteOrderPos()));

        // Choosing random replaces the earlier palette setting on the same block.
        s.Run("tap listController/2", "toggle random", "click ColourSettingsController ok");
        Assert.Equal("random", block.getColourType());
    }

    [Fact]
    public void SizePanelStepsOrSetsRangesAndTheLabelFollows()
    {
        Session s = new Session();
        // Sample 2's rows are loop, createShape, changeRotation and changeSize, so row 3 is the
        // size block; its width field starts at 1.
        s.Run("click UIController showSample2", "tap listController/3");
        Assert.Contains("sizeInputW [1]", s.Run("show sizeSettingsController"));
        // Two width steps up from 1 give 3, and one height step down gives 0. The label therefore
        // reads "3,0".
        s.Run("click sizeSettingsController increaseHval", "click sizeSettingsController increaseHval", "click sizeSettingsController decreaseVval", "click sizeSettingsController ok");
        changeSize block = Session.Get<listController>().cSize[0];
        Assert.Equal("3,0", block.displayedVal.text);
        // A random width range shows as "rnd" in the width slot of the label.
        s.Run("tap listController/3", "click sizeSettingsController setRandomWidth", "type rndWidthStartVal 30", "type rndWidthEndVal 60", "click sizeSettingsController ok");
        Assert.Equal("rnd,0", block.displayedVal.text);
        Assert.Equal(("range", 30f, 60f), (block.randomTypeW, block.getRndVal1(), block.getRndVal2()));
        Assert.InRange(block.getSizeW(), 30, 60);
        // A step takes the width or height out of its range.
        s.Run("tap listController/3", "click sizeSettingsController increaseHval", "click sizeSettingsController increaseHval", "click sizeSettingsController ok");
        // Two width steps out of the range give width 2 with random type "none"; the label shows
        // "2,0".
        Assert.Equal(("none", "2,0"), (block.randomTypeW, block.displayedVal.text));
        // The random height is set and confirmed first, then stepped down once. This checks that a
        // step clears randomTypeH and leaves height -1.
        s.Run("tap listController/3", "click sizeSettingsController setRandomHeight", "click sizeSettingsController ok", "tap listController/3", "click sizeSettingsController decreaseVval", "click sizeSettingsController ok");
        Assert.Equal(("none", "2,-1"), (block.randomTypeH, block.displayedVal.text));
    }

    [Fact]
    public void DeleteRemovesABlockAShapeWithAllItsBlocksOrEverything()
    {
        Session s = new Session();
        s.Run("tap sideMenuShape", "tap sideMenuRotation", "tap sideMenuRotation", "tap sideMenuRotation", "tap sideMenuShape", "tap sideMenuSize");
        // Row 4 is the first of three changeRotation rows under shape 2, so only that block goes
        // and two rotations remain.
        s.Run("tap listController/4", "click UIController deleteButton");
        Assert.Equal("createShape:1 changeColour:1 createShape:2 changeRotation:2 changeRotation:2 createShape:3 changeSize:3", Session.Rows());
        // Row 3 is createShape:2. Deleting a shape first asks for confirmation.
        s.Run("tap listController/3", "click UIController deleteButton");
        Assert.Contains("deleteShapeMessageBox", s.Run("show UIController"));
        s.Run("click UIController deleteShapeCancel", "tap listController/3", "click UIController deleteButton", "click UIController deleteShapeDo");
        // After confirmation, shape 2 goes with both its rotations, and the old shape 3 is
        // renumbered to 2, so its row reads changeSize:2.
        Assert.Equal("createShape:1 changeColour:1 createShape:2 changeSize:2", Session.Rows());
        s.Run("click UIController playButton", "frames 1");
        // Playing the two-shape list for one frame fills four holders.
        Assert.Equal(4, Engine.FindAll<shapeHolder>().Count(h => h.shape != null));

        s.Run("click UIController stopButton", "click UIController resetButton");
        Assert.Contains("resetMessageBox", s.Run("show UIController"));
        // Confirming reset empties both the rows and the shape list.
        s.Run("click UIController resetDo");
        Assert.Equal("", Session.Rows());
        Assert.Empty(Session.Get<listController>().shapes);
    }

    [Fact]
    public void DeletingATransparencyBlockResetsItsOwnShape()
    {
        Session s = new Session();
        // Two transparency blocks join shape 1 at rows 3 and 4. Row 4 is deleted below.
        s.Run("tap sideMenuTransparency", "tap sideMenuTransparency");
        objectShape shape = Session.Get<listController>().shapes[0];
        shape.setTrans(0.3f);
        s.Run("tap listController/4", "click UIController deleteButton");
        // Removing a transparency block puts its shape back to 1 even though 0.3 was set directly.
        // The other transparency block stays.
        Assert.Equal(1f, shape.getTrans());
        Assert.Single(Session.Get<listController>().sTrans);
    }

    [Fact]
    public void SamplesBuildOverAClearedList()
    {
        Session s = new Session();
        // Sample 4 replaces the list, so the shape added just before it is gone.
        s.Run("tap sideMenuShape", "click UIController showSamplesMessageBox", "click UIController showSample4");
        Assert.Equal("createShape:1 changeRotation:1 changeSize:1 changeColour:1 setRotationPoint:1", Session.Rows());
        s.Run("click UIController showSample3");
        Assert.Equal("createShape:1 changePosition:1 changeRotation:1", Session.Rows());
        // Sample 3 also sets the loop count to 400 and tiling method 2.
        Assert.Equal((400, 2), (Session.Get<listController>().getLoopMax(), Session.Get<backgroundController>().tileMethodNum));
        Assert.Equal("createShape:1 changeRotation:1 changeSize:1", (s.Run("click UIController showSample2"), Session.Rows()).Item2);
        Assert.Equal("createShape:1 changeColour:1", (s.Run("click UIController showSample1"), Session.Rows()).Item2);
        // Sample 5 leaves an empty list and closes the samples box.
        s.Run("click UIController showSample5");
        Assert.Equal("", Session.Rows());
        Assert.DoesNotContain("samplesMessageBox", s.Run("show UIController"));
    }

    [Fact]
    public void SettingsBoxSetsBackgroundSpeedTilingAndLayering()
    {
        Session s = new Session();
        backgroundController back = Session.Get<backgroundController>();
        // Choosing background 2 puts images[2] on the background sprite and closes the settings
        // box.
        s.Run("click UIController showHideSettings", "click backgroundController setBackgroundColour 2");
        Assert.Same(back.images[2], back.back.GetComponent<SpriteRenderer>().sprite);
        Assert.DoesNotContain("settingsMsgBox", s.Run("show UIController"));
        // Speed option 3, tiling 2 and shapes-under-shapes are set together from the general
        // settings.
        s.Run("click UIController showHideSettings", "click backgroundController showGeneralSettings", "toggle speed3", "toggle tile2", "click backgroundController addShapesUnderShapes");
        Assert.Equal(2, back.tileMethodNum);
        Assert.True(Session.Get<displayLoop>().placeShapesUnder);
        s.Run("click UIController playButton");
        // Right after play, three holders are filled from the one-shape starting list.
        Assert.Equal(3, Engine.FindAll<shapeHolder>().Count(h => h.shape != null));
        s.Run("click backgroundController hideBackground");
        Assert.False(back.back.activeSelf);
        s.Run("click backgroundController showBackground");
        Assert.True(back.back.activeSelf);
    }

    [Fact]
    public void ScreenshotFlashesHidesTheUIAndSavesAPictureNamedByTime()
    {
        Session s = new Session();
        // GenerateImage hides the side menu at once and shows an all-white box before any frame
        // passes.
        Session.Get<UIController>().GenerateImage();
        Assert.False(Session.Get<UIController>().sideMenu.activeSelf);
        Assert.Equal("whiteBox #FFFFFF\n", s.Run("show whiteBox"));
        // After one frame the confirmation box appears, the UI returns, and exactly one file
        // exists in Pictures.
        Assert.Contains("screenshotMessageBox", s.Run("frames 1", "show UIController"));
        Assert.True(Session.Get<UIController>().sideMenu.activeSelf);
        string picture = Assert.Single(Directory.GetFiles(Path.Combine(s.folder, "Pictures")));
        // The file name is "endlessArt" followed by a date and a time with dashes, ending in .png.
        Assert.Matches(@"endlessArt\d{4}-\d\d-\d\d \d\d-\d\d-\d\d\.png$", picture);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(picture).Take(4));
        // 120 frames later the confirmation box is gone.
        Assert.DoesNotContain("screenshotMessageBox", s.Run("frames 120", "show UIController"));
        // While playing, the side menu stays hidden even a frame after a screenshot.
        s.Run("click UIController playButton", "click UIController GenerateImage", "frames 1");
        Assert.False(Session.Get<UIController>().sideMenu.activeSelf);

        s = new Session("loading", true);
        s.Run("click UIController GenerateImage");
        // In this session the picture lands at Pictures/endlessArt/"generative art.png".
        Assert.True(File.Exists(Path.Combine(s.folder, "Pictures", "endlessArt", "generative art.png")));
    }

    [Fact]
    public void HelpShowsTheSamplesPageAndSettingsAndQuitAsk()
    {
        Session s = new Session();
        // Help is open at start, so the first toggle closes it and the second reopens screen 1.
        Assert.DoesNotContain("helpMessageBox", s.Run("click UIController showHideHelp", "show UIController"));
        Assert.Contains("helpScreen1", s.Run("click UIController showHideHelp", "show helpMessageBox"));
        // Each entry point picks its own help page: sample 3 shows screen 3, and showHelp after a
        // reset shows screen 4.
        Assert.Contains("helpScreen3", s.Run("click UIController showSample3", "show helpMessageBox"));
        Assert.Contains("helpScreen4", s.Run("click UIController resetButton", "click UIController resetDo", "click UIController showHelp", "show helpMessageBox"));
        Assert.Contains("settingsMsgBox", s.Run("click UIController showHideSettings", "show UIController"));
        Assert.DoesNotContain("settingsMsgBox", s.Run("click UIController showHideSettings", "show UIController"));
        Assert.Contains("quitMessageBox", s.Run("click UIController closeApplication", "show UIController"));
        Assert.DoesNotContain("quitMessageBox", s.Run("click UIController closeApplicationCancel", "show UIController"));
        // Cancelling the quit box must not request quit. Only closeApplicationDo does.
        Assert.False(Application.quitRequested);
        Assert.Contains("the application has quit", s.Run("click UIController closeApplication", "click UIController closeApplicationDo"));
    }

    [Fact]
    public void CodeWindowPlacesEachItemFortyUnitsBelowTheLast()
    {
        Session s = new Session();
        s.Run("click codeWindowController addItem", "click codeWindowController addItem", "click codeWindowController addItem");
        Transform view = Session.Get<codeWindowController>().ScrollViewGameObject.transform;
        // Three added items sit at y = 0, -40 and -80, each 40 below the one before.
        Assert.Equal(new[] { 0f, -40f, -80f }, view.Cast<Transform>().Select(t => t.localPosition.y));
    }
}
