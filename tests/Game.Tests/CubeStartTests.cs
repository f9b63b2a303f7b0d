/*
 * Drives the cube scene the way a player would, through Host commands and Engine frames, and
 * checks what the map, the cube view, the settings and the SDK calls do. CubeGame holds the shared
 * steps: a new empty save folder, a start that loads the scene and runs it past the start screen,
 * clicks that must be accepted before frames run, and entering a cube from the map. Tests that
 * call Start twice on one save folder check what a relaunch keeps. BoxBase, WapsUnitySDK.Calls,
 * Engine.Errors and Application.HasQuit are static state that these tests read or clear.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Starts the cube scene as example/ does, on a fresh save folder, and drives it like a player.
public static class CubeGame
{
    public static string NewSave()
    {
        // The random name gives each test its own empty folder, so no save carries over between
        // tests.
        string dir = Path.Combine(Path.GetTempPath(), "cube-test-" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static void Start(string save, string platform = "Android")
    {
        Debug.Writer = TextWriter.Null;
        Host.Settings(save, platform);
        Host.Load("cube");
        // 215 frames is the 150 plus 65 that the start-screen test shows are needed before the
        // start screen has faded and the map takes clicks.
        Engine.Run(215);
    }

    public static void Click(string name, int frames = 60)
    {
        // Host.Execute answers with text; a refused click answers "not reachable" instead, which
        // fails this check.
        Assert.StartsWith("clicked", Host.Execute("click " + name));
        Engine.Run(frames);
    }

    public static void RunUntil(System.Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Engine.Step();
        }
    }

    public static void Enter(string cube)
    {
        // Entering waits 120 frames, and the cube controlled afterwards must carry the clicked
        // cube's name.
        Click(cube + "Cube", 120);
        Assert.Equal(cube, BoxBase.Bc.name);
    }
}

public class CubeStartTests
{
    [Fact]
    public void StartScreenFadesThenOpensTheMapAndShowsMoreFromTheSecondLaunch()
    {
        string save = CubeGame.NewSave();
        Debug.Writer = TextWriter.Null;
        Host.Settings(save, "Android");
        Host.Load("cube");
        Engine.Run(150);
        Assert.StartsWith("not reachable", Host.Execute("click MCube"));
        Engine.Run(65);
        Assert.Equal(0f, BoxBase.allGT.US_StartScreen.alpha);
        foreach (BoxesControl bc in BoxBase.allGT.AllBC)
        {
            Assert.Equal(BoxesControl.GameState.Select, bc.gameState);
            Assert.True(bc.transform.parent.collider.enabled);
        }
        // "more" stays hidden on the first launch and shows once the same save is started again.
        Assert.False(BoxBase.allGT.more.activeSelf);
        CubeGame.Start(save);
        Assert.True(BoxBase.allGT.more.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DragPansTheMapToTheNextAreaAndLightsOnlyItsIcon()
    {
        CubeGame.Start(CubeGame.NewSave());
        Host.Execute("drag -300 0");
        Engine.Run(60);
        // A 300-pixel drag to the left moves the map centre to x 800 and makes T the current cube.
        Assert.Equal(new Vector3(800, 0, 0), BoxBase.Ac.MyCenter.localPosition);
        Assert.Equal("T", BoxBase.Ac.NowMegecCube.name);
        Assert.Equal("经典T", BoxBase.allGT.UL_CublName.text);
        foreach (IconControl icon in BoxBase.Ac.IconArray)
        {
            // Only the T area's icon has its top enabled.
            Assert.Equal(icon.name == "Ticon", icon.top.enabled);
        }
    }

    [Fact]
    public void AClassicCubeIsEnteredFromTheMapAndLeftWithTheBackButton()
    {
        CubeGame.Start(CubeGame.NewSave());
        CubeGame.Enter("M");
        Assert.Equal(AnimationControl.SelectState.Normal, BoxBase.Ac.selectState);
        Assert.Equal(BoxesControl.GameState.Init, BoxBase.Bc.gameState);
        // The first menu is back at its starting place on entry.
        Assert.Equal(BoxBase.allGT.MenuList[0].InitPos, BoxBase.allGT.Menus[0].localPosition);
        Assert.Equal("0", BoxBase.allGT.UL_Step.text);
        Assert.Equal("0", BoxBase.allGT.UL_Hight.text);
        CubeGame.Click("Back", 120);
        // Leaving the cube returns to map selection and re-enables its collider.
        Assert.Equal(AnimationControl.SelectState.Selelct, BoxBase.Ac.selectState);
        Assert.True(BoxBase.Bc.MyBoxCollider.enabled);
        Assert.Equal(BoxesControl.GameState.Select, BoxBase.Bc.gameState);
    }

    [Fact]
    public void ACubesScrambledPiecesSurviveARestart()
    {
        string save = CubeGame.NewSave();
        CubeGame.Start(save);
        CubeGame.Enter("M");
        CubeGame.Click("ReButton");
        // After ReButton, Start runs for 600 frames and Stop ends it, leaving the pieces away from
        // where they began.
        CubeGame.Click("Start", 600);
        CubeGame.Click("Stop");
        Vector3[] poses = Poses();
        // Comparing the live positions with each piece's initPos shows that the pieces really
        // moved before the restart.
        Assert.NotEqual(Poses(), System.Array.ConvertAll(BoxBase.Vb.AllEb.ToArray(), eb => eb.initPos.pos));
        CubeGame.Start(save);
        CubeGame.Enter("M");
        // After a restart on the same save, every piece is where it was left and the cube opens in
        // Normal.
        Assert.Equal(poses, Poses());
        Assert.Equal(BoxesControl.GameState.Normal, BoxBase.Bc.gameState);
        Assert.Empty(Engine.Errors);
    }

    static Vector3[] Poses()
    {
        return System.Array.ConvertAll(BoxBase.Vb.AllEb.ToArray(), eb => eb.transform.localPosition);
    }

    [Fact]
    public void AdWallMoreAppsAndQuitReachTheSdkAndQuitNeedsTheUpgrade()
    {
        CubeGame.Start(CubeGame.NewSave());
        // Clearing drops the SDK calls made during start, so only these clicks are counted.
        WapsUnitySDK.Calls.Clear();
        CubeGame.Click("AdWall", 1);
        CubeGame.Click("MoreApps", 1);
        CubeGame.Click("GameQuit", 1);
        CubeGame.Click("Quit", 1);
        // GameQuit and Quit both show the quit ad, and Quit alone does not end the game.
        Assert.Equal(new[] { "AppWallShowAction", "showMoreAction", "quitAdShowAdAction", "quitAdShowAdAction" }, WapsUnitySDK.Calls);
        Assert.False(Application.HasQuit);
        // "30;0" is the answer the upgrade purchase reports back; after it, Quit ends the game.
        BoxBase.Ac.isBuySuccess("30;0");
        CubeGame.Click("Quit", 1);
        Assert.True(Application.HasQuit);
    }
}

public class CubeViewTests
{
    [Fact]
    public void DragTurnsTheCubeLocatorsSnapItAndTheLockStopsBoth()
    {
        CubeGame.Start(CubeGame.NewSave());
        CubeGame.Enter("M");
        Transform view = BoxBase.Ac.NowMegecCube.transform;
        // The rotation is checked with no frame run, so the drag turns the cube at once.
        Host.Execute("drag 100 0");
        Assert.NotEqual(Quaternion.identity, view.localRotation);
        CubeGame.Click("Locator1", 120);
        // Quaternion's == allows for small float error, which Assert.Equal would not.
        Assert.True(Quaternion.Euler(26, 223, 21) == view.localRotation);
        CubeGame.Click("RotateLock", 1);
        Quaternion locked = view.localRotation;
        Host.Execute("drag 100 50");
        CubeGame.Click("Locator0", 120);
        Assert.Equal(locked, view.localRotation);
    }

    [Fact]
    public void SpinTurnsTheCubeAtTheSpeedSlidersRateAndWaitsTwoSecondsAfterATouch()
    {
        CubeGame.Start(CubeGame.NewSave());
        CubeGame.Enter("M");
        Transform view = BoxBase.Ac.NowMegecCube.transform;
        BoxBase.allGT.Ui_Sd_speed.value = 0f;
        CubeGame.Click("Checkbox_r", 60);
        // With the speed slider at 0, the spin turns about 30 degrees in 60 frames.
        Assert.InRange(view.localEulerAngles.y, 29f, 32f);
        Host.Execute("tap 400 100");
        float y = view.localEulerAngles.y;
        Engine.Run(110);
        // 110 frames after the tap fall inside the pause; at 180 the spin has run long enough to
        // add the same 29 to 32 degrees again.
        Assert.Equal(y, view.localEulerAngles.y);
        Engine.Run(70);
        Assert.InRange(view.localEulerAngles.y, y + 29f, y + 32f);
    }

    [Fact]
    public void ADoubleTapInTheTopLeftCornerSwapsTheMainAndInsetCameras()
    {
        CubeGame.Start(CubeGame.NewSave());
        Host.Execute("tap 40 1200");
        Host.Execute("tap 40 1200");
        Assert.False(BoxBase.Ac.Cameries[0].IsMainCamera);
        Assert.True(BoxBase.Ac.Cameries[1].IsMainCamera);
        Assert.Equal(256, BoxBase.Ac.MainCamera.cullingMask);
    }

    [Fact]
    public void SlidersKeepTheirValuesAcrossARestartAndTheToggleMovesTheRepositionButton()
    {
        string save = CubeGame.NewSave();
        CubeGame.Start(save);
        // Each slider is pressed, dragged to its new value and released, as NGUI delivers a drag.
        GameObject speed = Engine.Find("SliderSpeed"), thumb = Engine.Find("Slider1");
        speed.SendMessage("OnPress", true);
        thumb.SendMessage("OnPress", true);
        BoxBase.allGT.Ui_Sd_speed.value = 0.7f;
        BoxBase.allGT.Ui_Sd1.value = 0.3f;
        speed.SendMessage("OnPress", false);
        thumb.SendMessage("OnPress", false);
        // Releasing the sliders leaves BoxBase.Dr enabled.
        Assert.True(BoxBase.Dr.enabled);
        CubeGame.Click("RePosToggle", 1);
        // Each click of the toggle moves the reposition button between y -175 and y -1000.
        Assert.Equal(new Vector3(0, -175, 0), BoxBase.allGT.RePosButton.localPosition);
        CubeGame.Click("RePosToggle", 1);
        Assert.Equal(new Vector3(0, -1000, 0), BoxBase.allGT.RePosButton.localPosition);
        CubeGame.Start(save);
        // The slider values are read back from the save on relaunch.
        Assert.Equal(0.7f, BoxBase.allGT.Ui_Sd_speed.value);
        Assert.Equal(0.3f, BoxBase.allGT.Ui_Sd1.value);
    }
}
