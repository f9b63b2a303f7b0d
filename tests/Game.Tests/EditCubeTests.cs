/*
 * Plays the edit cube E, the picture cube C and the purchases through clicks on the GUI, and
 * checks the colours, prompts, saved prefs, files and SDK calls that result. Turned works out
 * which colour a sticker shows on a cube turned by given layers, so Paint can fill E as a solved
 * or turned cube by tapping stickers with the matching colour button picked. CheckedForCfop takes
 * a fresh game to the point where a two-step CFOP solution is found, for the purchase tests.
 * Photos writes small PNG files that the phone picker then serves to cube C.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The edit cube E (paint, check, learn, step play), the picture cube C and the purchases, played through the GUI.
public class EditCubeTests
{
    /// <summary>
    /// The index in this array is the colour number Turned returns.
    /// </summary>
    static readonly Vector3[] Normals = { Vector3.back, Vector3.forward, Vector3.left, Vector3.right, Vector3.up, Vector3.down };

    // The colour a sticker of E shows after quarter turns of the layers facing the given directions, in order.
    static int Turned(TextureControl tc, params Vector3[] turns)
    {
        // Both positions are scaled so that a dot product above 0.5 picks out the piece's layer
        // and the sticker's face.
        Vector3 p = tc.transform.parent.localPosition / 102, n = tc.transform.localPosition / 51;
        // Turns are undone from last to first with -90 about each axis, and only for pieces in
        // that layer, tracing the sticker back to where it sat before the turns; the normal there
        // gives its colour.
        for (int i = turns.Length - 1; i >= 0; i--)
        {
            Quaternion q = Quaternion.AngleAxis(Vector3.Dot(p, turns[i]) > 0.5f ? -90 : 0, turns[i]);
            p = q * p;
            n = q * n;
        }
        // Array.FindIndex gives -1 if no normal matches.
        return Array.FindIndex(Normals, v => Vector3.Dot(v, n) > 0.5f);
    }

    static TextureControl Tc(string name)
    {
        return BoxBase.Vb.AllTexture.Single(t => t.name == name);
    }

    static void Tap(string sticker)
    {
        // The click path is E, then the piece, then the sticker, with no frames run.
        CubeGame.Click("E/" + Tc(sticker).transform.parent.name + "/" + sticker, 0);
    }

    // Picks a colour button unless it is the active one (a second tap deselects it).
    static void Pick(int colour)
    {
        if (BoxBase.NowEditCB != BoxBase.allGT.AllCB[colour])
        {
            CubeGame.Click("Color" + colour, 0);
        }
    }

    // Picks each colour up to the last one given and taps the stickers that are to show it, unless the game filled them.
    static void Paint(Func<TextureControl, int> colour, int colours = 6)
    {
        for (int c = 0; c < colours; c++)
        {
            Pick(c);
            // Centres, whose InitId ends in 4, are never tapped; stickers the game has already
            // filled keep InitColor other than -1 and are skipped.
            foreach (TextureControl tc in BoxBase.Vb.AllTexture.Where(t => t.InitId % 10 != 4 && colour(t) == c).ToList())
            {
                if (tc.InitColor == -1)
                {
                    Tap(tc.name);
                }
            }
        }
    }

    // A fresh game on E, painted as the cube turned R then U, saved by "AI " and checked for a CFOP ("高级") solution.
    static void CheckedForCfop()
    {
        CubeGame.Start(CubeGame.NewSave());
        CubeGame.Enter("E");
        Paint(t => Turned(t, Vector3.right, Vector3.up));
        CubeGame.Click("AIButton");
        CubeGame.Click("Super", 0);
        CubeGame.Click("Start", 20);
        // Undoing R then U takes two steps.
        Assert.StartsWith("总计步骤:2 ", BoxBase.allGT.UL_Prompt.text);
    }

    // A folder of pictures of the given widths and heights: the PNG header the engine stand-in reads sizes from.
    static string Photos(params int[] sizes)
    {
        string folder = CubeGame.NewSave();
        for (int i = 0; i < sizes.Length; i += 2)
        {
            // Width and height go in as two bytes each, high byte first, so 600 is written as 2
            // and 88.
            byte[] png = { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, (byte)(sizes[i] >> 8), (byte)sizes[i], 0, 0, (byte)(sizes[i + 1] >> 8), (byte)sizes[i + 1], 8, 2, 0, 0, 0, 0, 0, 0, 0 };
            // Files are named by the index into sizes, so Photos(300, 300, 600, 450) writes 0.png
            // at 300 by 300 and 2.png at 600 by 450.
            File.WriteAllBytes(Path.Combine(folder, i + ".png"), png);
        }
        return folder;
    }

    [Fact]
    public void ColourButtonsCountDownDeselectAndTheColoursAreSavedLoadedAndErased()
    {
        CubeGame.Start(CubeGame.NewSave());
        CubeGame.Enter("E");
        // "复位" before any colours are saved leaves every sticker unpainted; "编辑" goes back to painting.
        CubeGame.Click("RePosToggle", 1);
        CubeGame.Click("RePosButton");
        // Only the centres show a colour, their face number; every other sticker is -1.
        Assert.All(BoxBase.Vb.AllTexture, t => Assert.Equal(t.InitId % 10 == 4 ? t.InitId / 10 : -1, t.InitColor));
        CubeGame.Click("ReButton");
        Assert.Equal(BoxesControl.GameState.Edit, BoxBase.Bc.gameState);
        UILabel count = BoxBase.allGT.AllCB[0].MyLabel;
        CubeGame.Click("Color0", 0);
        Tap("Tc0");
        // A colour starts with 8 stickers left, since each face has nine and its centre is preset,
        // so one tap leaves 7.
        Assert.Equal((0, "7"), (Tc("Tc0").InitColor, count.text));
        CubeGame.Click("Color0", 0); // deselects it
        Tap("Tc1");
        Assert.Equal((-1, "7"), (Tc("Tc1").InitColor, count.text));

        // Five colours painted by hand: the sixth fills itself, and "AI " saves every sticker's colour.
        Paint(t => t.InitId / 10, 5);
        // Once a colour is used up, its count shows 0 in red.
        Assert.Equal(("0", Color.red), (count.text, count.color));
        Assert.All(BoxBase.Vb.AllTexture, t => Assert.Equal(t.InitId / 10, t.InitColor));
        Assert.Equal("AI ", BoxBase.allGT.UL_AIButton.text);
        CubeGame.Click("AIButton");
        // Each colour is saved one higher than the colour number, under a key ending in the
        // sticker's InitId.
        Assert.All(BoxBase.Vb.AllTexture, t => Assert.Equal(t.InitId / 10 + 1, PlayerPrefs.GetInt("TcInitColor" + t.InitId)));
        CubeGame.Click("ReButton");
        Assert.All(BoxBase.Vb.AllTexture, t => Assert.Equal(t.InitId % 10 == 4 ? t.InitId / 10 : -1, t.InitColor));
        Assert.Equal("8", count.text);
        // The hint puts back the saved colours.
        CubeGame.Click("HintButton");
        Assert.All(BoxBase.Vb.AllTexture, t => Assert.Equal(t.InitId / 10, t.InitColor));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AStickerBreakingTheRulesIsRefusedWithTheErrorMarker()
    {
        CubeGame.Start(CubeGame.NewSave());
        CubeGame.Enter("E");
        Action<int, string, bool> paint = (colour, sticker, refused) =>
        {
            Pick(colour);
            Tap(sticker);
            Assert.Equal(refused ? -1 : colour, Tc(sticker).InitColor);
            // A refused tap leaves the sticker unpainted and adds an Error(Clone) marker under it.
            Assert.Equal(refused, Engine.Find(sticker + "/Error(Clone)") != null);
        };
        paint(0, "Tc0", false);
        paint(1, "Tc22", true); // F's opposite on the same corner
        paint(5, "Tc52", false); // the corner's third colour fills itself
        Assert.Equal(2, Tc("Tc22").InitColor);
        paint(0, "Tc2", false);
        paint(2, "Tc50", true); // a second front-left-down corner
        paint(0, "Tc6", false);
        paint(0, "Tc8", false);
        paint(0, "Tc10", true); // a fifth corner holding the front colour
        paint(0, "Tc1", false);
        paint(5, "Tc51", false);
        paint(0, "Tc3", false);
        paint(5, "Tc25", true); // a second front-down edge
        paint(0, "Tc5", false);
        paint(0, "Tc7", false);
        paint(0, "Tc11", true); // the front colour's eight are used up
        Engine.Run(31);
        // 31 frames later the marker has gone.
        Assert.Null(Engine.Find("Tc11/Error(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CheckSaysNoStepsAreNeededCountsThemOrFindsTheColoursWrong()
    {
        string save = CubeGame.NewSave();
        CubeGame.Start(save);
        CubeGame.Enter("E");
        Func<TextureControl, int>[] cubes =
        {
            t => t.InitId / 10,
            t => Turned(t, Vector3.right, Vector3.up),
            t => t.name == "Tc1" ? 5 : t.name == "Tc51" ? 0 : t.InitId / 10, // one edge flipped
        };
        string[] prompts = { "无需复位！", "总计步骤:2 \n [ffff00]继续?", "配置错误或步骤繁琐! \n 请检查! " };
        for (int i = 0; i < 3; i++)
        {
            CubeGame.Click("ReButton");
            Paint(cubes[i]);
            CubeGame.Click("AIButton");
            CubeGame.Click("Start", 200);
            Assert.Equal(prompts[i], BoxBase.allGT.UL_Prompt.text);
            // The flipped edge is wrong, yet the best count stays at 2.
            Assert.Equal(i == 0 ? "0" : "2", BoxBase.allGT.UL_Hight.text); // the first count becomes the best
            // After each check, the cube is no longer in check-only mode.
            Assert.False(BoxBase.IsOnlyCheckCube);
        }
        CubeGame.Start(save);
        CubeGame.Enter("E");
        // The best count survives the relaunch.
        Assert.Equal("2", BoxBase.allGT.UL_Hight.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LearningTheCfopSolutionNeedsTheUpgradeOrSpendsABoughtUse()
    {
        CheckedForCfop();
        CubeGame.Click("Start", 5);
        // With no upgrade and no uses left, Start opens the buy window.
        Assert.Equal(Vector3.zero, BoxBase.allGT.MenuBuyWindow.localPosition);
        Assert.Contains("你还可以使用0次", BoxBase.allGT.buyText.text);
        CubeGame.Click("UseBought", 5);
        // Using a bought step with none bought adds no step labels.
        Assert.Equal(0, BoxBase.allGT.StepLabels.childCount);
        // "5;1" grants five uses, and learning spends one, leaving 4 in BuyedStepNum.
        BoxBase.Ac.isBuySuccess("5;1");
        CubeGame.Click("Start", 5);
        Assert.Contains("你还可以使用5次", BoxBase.allGT.buyText.text);
        CubeGame.Click("UseBought", 30);
        Assert.Equal(4, PlayerPrefs.GetInt("BuyedStepNum"));
        Assert.False(BoxBase.isShowWindow);
        // Each step label's UILabel texts are joined; undoing R then U gives U first, then R.
        Assert.Equal(new[] { "-", "U!", "R!" }, BoxBase.allGT.StepLabels.Cast<Transform>().Select(t => string.Concat(t.GetComponentsInChildren<UILabel>().Select(l => l.text))));
        Assert.Equal(new[] { 0, 1 }, BoxBase.Vb.AllSc.Select(sc => sc.myId));
        // Every step control has a Step_<id>Data.xml file in the persistent data folder.
        Assert.All(BoxBase.Vb.AllSc, sc => Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Step_" + sc.myId + "Data.xml"))));
        Assert.Equal(BoxesControl.GameState.Play, BoxBase.Bc.gameState);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AStepLabelReplaysItsStepAndTheAutoToggleHoldsEachForTheSliderTime()
    {
        // The edit cube's "开始" (shown until "AI " is pressed) solves it with recorded steps and ends in Load.
        CubeGame.Start(CubeGame.NewSave());
        CubeGame.Enter("E");
        Paint(t => Turned(t, Vector3.right));
        CubeGame.Click("Start", 30);
        // One R turn gives two step controls, and the solve ends in Load.
        Assert.Equal((BoxesControl.GameState.Load, 2), (BoxBase.Bc.gameState, BoxBase.Vb.AllSc.Count));
        BoxBase.allGT.Ui_Sd1.value = 0.25f;
        CubeGame.Click("Checkbox", 0);
        Assert.Equal("0", BoxBase.allGT.UL_Step.text);
        Assert.All(BoxBase.Vb.AllEb, eb => Assert.Equal(eb.InitId, eb.id)); // Step_0: the cube as painted
        Engine.Run(160);
        Assert.Equal("0", BoxBase.allGT.UL_Step.text); // the turn, then 0.25 x 6 s held
        Engine.Run(10);
        // Ten more frames move the step counter to 1.
        Assert.Equal("1", BoxBase.allGT.UL_Step.text);
        int[] step1 = BoxBase.Vb.AllEb.Select(eb => eb.id).ToArray();
        Engine.Run(180);
        CubeGame.Click("Checkbox", 0);
        CubeGame.Click("AiStep(Clone)", 1);
        // Tapping a step label puts the pieces back in that step's state, marks it yellow and
        // starts a move.
        Assert.Equal(step1, BoxBase.Vb.AllEb.Select(eb => eb.id));
        Assert.Equal(Color.yellow, BoxBase.Vb.AllSc[1].GetComponentInChildren<UILabel>().color);
        Assert.Equal(BoxesControl.BoxesState.Moving, BoxBase.Bc.State);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OnThePhoneAFacesPictureComesFromThePickerCutIntoNineTiles()
    {
        PhotoPicker.Folder = Photos(300, 300, 600, 450);
        CubeGame.Start(CubeGame.NewSave());
        CubeGame.Enter("C");
        CubeGame.Click("Icon1", 1); // sliced pictures
        WapsUnitySDK.Calls.Clear();
        CubeGame.Click("Face2", 1);
        CubeGame.Click("Gallery", 2);
        // Face 2's pick is saved under the name image2.png before the photo is taken.
        Assert.Equal(new[] { "imageName image2.png", "TakePhoto takeSave" }, WapsUnitySDK.Calls);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "image2.png")));
        UIAtlas atlas = BoxBase.allGT.UI_atlas[2];
        Assert.Equal(300, atlas.spriteMaterial.mainTexture.width);
        // The 300-pixel picture is cut into 97-pixel tiles at 101-pixel steps, so the tiles start
        // at 0, 101 and 202, and the last ends at 299.
        Assert.Equal("BigTexture 0 0 300 300,Sprite00 0 0 97 97,Sprite01 101 0 97 97,Sprite02 202 0 97 97,Sprite10 0 101 97 97,Sprite11 101 101 97 97,Sprite12 202 101 97 97,Sprite20 0 202 97 97,Sprite21 101 202 97 97,Sprite22 202 202 97 97",
            string.Join(",", atlas.spriteList.Select(d => d.name + " " + d.x + " " + d.y + " " + d.width + " " + d.height)));
        // Rows are flipped: the sticker ending in 0 gets Sprite20, and the one ending in 8 gets
        // Sprite02.
        Assert.All(BoxBase.Vb.AllTexture.Where(t => t.InitId / 10 == 2), t => Assert.Equal((atlas, "Sprite" + (2 - t.InitId % 10 / 3) + t.InitId % 10 % 3), (t.MyUSS.atlas, t.MyUSS.spriteName)));
        CubeGame.Click("Icon0", 1); // whole pictures: the saved picture is loaded back and shown whole on each tile
        Assert.All(BoxBase.Vb.AllTexture.Where(t => t.InitId / 10 == 2), t => Assert.Equal("BigTexture", t.MyUSS.spriteName));
        CubeGame.Click("Face2", 1);
        CubeGame.Click("Camera", 2);
        // The camera serves the 600 by 450 picture, whose whole sprite keeps its full size.
        Assert.Equal(600, atlas.spriteMaterial.mainTexture.width);
        Assert.Equal(new[] { 600, 450 }, new[] { atlas.spriteList[0].width, atlas.spriteList[0].height });
        Assert.Null(Engine.Find("openPhone(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OffThePhoneEachFaceShowsItsBuiltInTextureAndThePickerIsNotAsked()
    {
        CubeGame.Start(CubeGame.NewSave(), "LinuxPlayer");
        // At launch the icon list asks every face for its picture while BoxBase.Vb is still cube M's (a slip left
        // alone); entering C asks again.
        Engine.Errors.Clear();
        CubeGame.Enter("C");
        // C's controls are the fourth entry, and each face's atlas shows that cube's own texture
        // for the face.
        BoxesControl c = BoxBase.allGT.AllBC[3];
        for (int side = 0; side < 6; side++)
        {
            Assert.Same(c.Textures[side], BoxBase.allGT.UI_atlas[side].spriteMaterial.mainTexture);
        }
        Assert.All(BoxBase.Vb.AllTexture, t => Assert.Same(BoxBase.allGT.UI_atlas[t.InitId / 10], t.MyUSS.atlas));
        WapsUnitySDK.Calls.Clear();
        CubeGame.Click("Face2", 1);
        CubeGame.Click("Gallery", 2);
        // Off the phone, the gallery button makes no SDK call.
        Assert.Empty(WapsUnitySDK.Calls);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheIconsSwitchCentresAndHomingAndTheChoiceIsRemembered()
    {
        string save = CubeGame.NewSave();
        CubeGame.Start(save);
        CubeGame.Enter("C");
        Func<int[]> saved = () => new[] { PlayerPrefs.GetInt("NowIconId"), PlayerPrefs.GetInt("IsBibTexture"), PlayerPrefs.GetInt("IsCenTerNull") };
        CubeGame.Click("Icon1", 1);
        // Icon1 saves 1, 1, 0 and turns on centre homing without the big texture.
        Assert.Equal(new[] { 1, 1, 0 }, saved());
        Assert.True(BoxBase.Bc.IsCenTerNeedhoming);
        Assert.False(BoxBase.Bc.isBigTexture);
        CubeGame.Click("Icon2", 1);
        Assert.Equal(new[] { 2, 0, 1 }, saved());
        // The same checks run before and after a relaunch, so Icon2's choice of hidden centres,
        // big texture and the third bound is restored from the save.
        for (int launch = 0; launch < 2; launch++)
        {
            BoxesControl c = BoxBase.allGT.AllBC[3];
            Assert.False(c.IsCenTerNeedhoming);
            Assert.True(c.isBigTexture);
            Assert.All(c.GetComponent<_Variables>().CenterBox, eb => Assert.Equal(0f, eb.myTcs[0].MyUSS.alpha));
            Assert.Equal(new[] { false, false, true }, BoxBase.NowIconList.Bounds.Select(b => b.gameObject.activeSelf));
            CubeGame.Start(save);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheBuyButtonsReachTheStoreWhichGrantsNothingUntilATestPlaysItsAnswer()
    {
        CubeGame.Start(CubeGame.NewSave());
        for (int i = 0; i < 2; i++)
        {
            // Two 600-pixel drags down reach the 4M area.
            Host.Execute("drag 0 600"); // down the map to the 4M area
            Engine.Run(60);
        }
        string m4 = Engine.Path(BoxBase.Ac.NowInscube.transform) + "/";
        // The first active sticker under 4M with both a textureBase and a collider is the one that
        // opens the buy window.
        GameObject sticker = Engine.Objects.First(g => Engine.Path(g.transform).StartsWith(m4) && g.activeInHierarchy && g.GetComponent<textureBase>() != null && g.GetComponent<BoxCollider>() != null);
        WapsUnitySDK.Calls.Clear();
        foreach (string button in new[] { "BuyM", "CloseBuyM" })
        {
            CubeGame.Click(Engine.Path(sticker.transform), 1);
            Assert.Equal(Vector3.zero, BoxBase.allGT.BuyMWindow.localPosition);
            CubeGame.Click(button, 1);
            Assert.False(BoxBase.isShowWindow);
        }
        // "10;4" marks 4M as bought, after which tapping the sticker enters the cube.
        BoxBase.Ac.isBuySuccess("10;4");
        Assert.Equal("T", PlayerPrefs.GetString("4MBUYED"));
        CubeGame.Click(Engine.Path(sticker.transform), 1);
        Assert.Equal(AnimationControl.SelectState.Normal, BoxBase.Ac.selectState);

        CheckedForCfop();
        foreach (string button in new[] { "BuyUpgrade", "BuyUses", "UseBought" })
        {
            CubeGame.Click("Start", 5);
            Assert.Contains("你还可以使用0次", BoxBase.allGT.buyText.text);
            CubeGame.Click(button, 5);
        }
        // BuyM asked for "10;4", and the three buttons here add only two more buy requests.
        Assert.Equal(new[] { "ShowBuy 10;4", "ShowBuy 30;0", "ShowBuy 5;1" }, WapsUnitySDK.Calls.Where(c => c.StartsWith("ShowBuy")));
        BoxBase.Ac.isBuySuccess("30;0");
        Assert.Equal(1, PlayerPrefs.GetInt("BuyedUpgrade"));
        CubeGame.Click("Start", 30);
        Assert.False(BoxBase.isShowWindow);
        // With the upgrade, Start skips the window and shows the three step labels.
        Assert.Equal(3, BoxBase.allGT.StepLabels.childCount);
        Assert.Empty(Engine.Errors);
    }
}
