/*
 * Starts the program through Session in the intro or start-menu scene and checks that the intro
 * hands over to the start menu, that menu choices reach the editor through gameStatsController,
 * and that closing quits or is hidden on iOS.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void IntroDrawsTheLinesFadesInThenOpensTheStartMenu()
    {
        Session s = new Session("intro");
        // After 179 frames there are 360 line clones; 30 more frames bring the white canvas to
        // half alpha, and 40 after that the start menu exists with no line objects left.
        Assert.Contains("lineImage(Clone) x360", s.Run("frames 179", "show"));
        Assert.Contains("white #FFFFFF a=0.5", s.Run("frames 30", "show Canvas"));
        s.Run("frames 40");
        Assert.Equal("startMenuController", Session.Get<startMenuController>().name);
        Assert.DoesNotContain(Engine.roots, o => o.name.StartsWith("lineImage"));
    }

    [Fact]
    public void StartMenuKeepsTheModeAndTemplateForTheEditor()
    {
        Session s = new Session("loadinstart");
        Assert.Contains("menu2", s.Run("click startMenuController selectStartMode", "show startMenuController"));
        Assert.Contains("menu1", s.Run("click startMenuController backToMenu1", "show startMenuController"));
        // One frame after choosing template 3, the list's first shape is type 28, and only one
        // gameStatsController exists.
        s.Run("click startMenuController selectStartMode", "click startMenuController selectTemplate3", "frames 1");
        Assert.True(gameStatsController.Instance.starterMode);
        Assert.Equal(3, gameStatsController.Instance.templateNum);
        Assert.Equal(28, Session.Get<listController>().shapes[0].getShapeType());
        Assert.Single(Engine.FindAll<gameStatsController>());
    }

    [Fact]
    public void CloseQuitsAndIsHiddenOnIOS()
    {
        Session s = new Session("loadinstart");
        Assert.Contains("the application has quit", s.Run("click startMenuController closeApplicationDo"));
        // A second session built with isIOS true shows no close button.
        Assert.DoesNotContain("closeBtn", new Session("loadinstart", true).Run("show"));
    }
}
