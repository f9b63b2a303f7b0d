/*
 * Plays the N×N cubes through the cube scene's select map. Pan drags the map to an order's area,
 * Enter clicks that cube and checks that it opened, Faces reads the visible material names face by
 * face, and Scramble presses the scramble button with a fixed seed. Progress is kept in
 * PlayerPrefs keys prefixed by the order (3MSTATE, 3MSTEPS, 3MHIGHT, 3MINITSTATE), so starting
 * again from the same save shows what the last session left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The N×N cubes, played from the select map: entered (the larger ones once unlocked), turned, solved and scrambled.
public class NxNCubeTests
{
    // Pans the map down to the N×N row, then across to the area of that order, as a player's drags do.
    static inscube Pan(int order)
    {
        // Order 2 needs only a short pan down and other orders a long one; then order 2 pans left,
        // order 3 pans right, and any other order sends an empty command.
        Host.Execute(order == 2 ? "drag 0 25" : "drag 0 1000");
        Engine.Run(60);
        Host.Execute(order == 2 ? "drag -300 0" : order == 3 ? "drag 1000 0" : "");
        Engine.Run(60);
        // The map's current cube must be the one named after the order, such as 3M, before it can
        // be clicked.
        Assert.Equal(order + "M", BoxBase.Ac.NowInscube.name);
        return BoxBase.Ac.NowInscube;
    }

    static inscube Enter(int order)
    {
        inscube cube = Pan(order);
        CubeGame.Click("Map/" + order + "M/" + order + "M");
        // Normal means the cube opened; a locked cube instead leaves the state at Selelct and
        // shows the buy window, as the 4M test checks.
        Assert.Equal(AnimationControl.SelectState.Normal, BoxBase.Ac.selectState);
        return cube;
    }

    // The colours the player sees, face by face.
    static string[] Faces(inscube cube)
    {
        // Tiles without a renderer give an empty entry, so the strings still line up tile by tile
        // between two readings.
        return cube.allSideArray.Select(face => string.Join(",", face.Select(t => t.myRend == null ? "" : t.myRend.material.name))).ToArray();
    }

    // Taps the scramble button (seeded, so the 50 turns are the same each run).
    static void Scramble(int frames)
    {
        // Seeding before every scramble makes the turn sequence, and so the scrambled faces,
        // repeat from run to run.
        Random.InitState(7);
        CubeGame.Click("reStart", frames);
    }

    [Fact]
    public void ACubeIsEnteredWithItsSavedStateAndOffersTheScrambleOnlyWhenSolved()
    {
        string save = CubeGame.NewSave();
        CubeGame.Start(save);
        inscube cube = Enter(2);
        // A new save shows a best of 0, the scramble button at full scale and its prompt.
        Assert.Equal("0", BoxBase.allGT.UL_Hight.text);
        Assert.Equal(Vector3.one, BoxBase.allGT.button_reStart.localScale);
        Assert.Contains("确定打乱", BoxBase.allGT.Ex_reStart.text);
        Scramble(120);
        string[] scrambled = Faces(cube);
        // Starting again from the same save string checks that the scrambled faces were saved and
        // are shown again.
        CubeGame.Start(save);
        cube = Enter(2);
        Assert.Equal(scrambled, Faces(cube));
        Assert.Equal(inscube.BoxStatu.normal, cube.boxStatu);
        // A cube entered while scrambled hides the scramble button and clears its prompt.
        Assert.Equal(Vector3.zero, BoxBase.allGT.button_reStart.localScale);
        Assert.Equal("", BoxBase.allGT.Ex_reStart.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TurningALayerBackToSolvedLogsAndSavesTheMoveKeepsTheBestAndOpensTheNextSize()
    {
        string save = CubeGame.NewSave();
        CubeGame.Start(save);
        inscube cube = Enter(3);
        string[] solved = Faces(cube);
        // Given: the cube a quarter turn of its left layer away from solved (the game's own turn, as a replay plays it).
        cube.demo("x.0.'");
        Engine.Run(30);
        // State saved after the demo turn, kept to show that the solving move writes a different
        // state.
        string turned = PlayerPrefs.GetString("3MSTATE");
        // Selecting a layer brings the arrow buttons to full scale and whitens nine tile
        // renderers.
        CubeGame.Click("3M/Matrix/3/before", 1);
        Assert.Equal(Vector3.one, BoxBase.allGT.ArrowButons[0].localScale);
        Assert.Equal(9, cube.cubesRenderer.Count(r => r.material == cube.matWhite));
        CubeGame.Click("ArrowButtons/Clockwise", 30);
        Assert.Equal(solved, Faces(cube));
        // The solving turn is logged with a backtick where the demo string used an apostrophe, and
        // each move ends with a semicolon.
        Assert.Equal("x.0.`;", PlayerPrefs.GetString("3MSTEPS"));
        Assert.NotEqual(turned, PlayerPrefs.GetString("3MSTATE"));
        // One logged move gives a best of 1, and the result window is moved to the origin to show
        // that score.
        Assert.Equal(1, PlayerPrefs.GetInt("3MHIGHT"));
        Assert.Equal(Vector3.zero, BoxBase.allGT.RWC.transform.localPosition);
        Assert.Equal("1", BoxBase.allGT.RWC.score.text);
        CubeGame.Click("CloseRand");
        CubeGame.Click("Back", 120);
        CubeGame.Click("Map/3M/3M");
        Assert.Equal("1", BoxBase.allGT.UL_Hight.text);
        Assert.Equal(Vector3.one, BoxBase.allGT.button_reStart.localScale);
        Assert.Equal("", BoxBase.allGT.Ex_reStart.text);

        // A later solve in 3 moves keeps the best of 1.
        cube.demo("x.0.'");
        Engine.Run(30);
        // Two moves are logged beforehand, so the solving turn makes 3; the saved best of 1 is
        // kept.
        PlayerPrefs.SetString("3MSTEPS", "x.0.`;x.0.`;");
        CubeGame.Click("3M/Matrix/3/before", 1);
        CubeGame.Click("ArrowButtons/Clockwise", 30);
        Assert.Equal("3", BoxBase.allGT.RWC.score.text);
        CubeGame.Click("CloseRand");
        CubeGame.Click("Back", 120);
        CubeGame.Click("Map/3M/3M");
        Assert.Equal("1", BoxBase.allGT.UL_Hight.text);
        // A fresh start from the same save must let the 4M cube open at once, unlocked by the 3M
        // solve.
        CubeGame.Start(save);
        Pan(4);
        CubeGame.Click("Map/4M/4M");
        Assert.Equal(AnimationControl.SelectState.Normal, BoxBase.Ac.selectState);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheScrambleTurnsFiftyLayersThenEmptiesTheLogAndKeepsTheScrambleAsTheStart()
    {
        CubeGame.Start(CubeGame.NewSave());
        // Given: a solved cube whose log still holds the move that solved it.
        PlayerPrefs.SetString("3MSTEPS", "x.0.`;");
        inscube cube = Enter(3);
        string[] solved = Faces(cube);
        // Two frames are enough to see the button hidden and the status set to reStart while the
        // turns are still running.
        Scramble(2);
        Assert.Equal(Vector3.zero, BoxBase.allGT.button_reStart.localScale);
        Assert.Equal(inscube.BoxStatu.reStart, cube.boxStatu);
        Engine.Run(120);
        // RotateNode back at 0 after 120 frames, with no turn pending.
        Assert.Equal(0, cube.RotateNode);
        Assert.NotEqual(solved, Faces(cube));
        // The scramble empties the step log and stores its result as both the current state and
        // the initial state.
        Assert.Equal("", PlayerPrefs.GetString("3MSTEPS"));
        Assert.NotEqual("", PlayerPrefs.GetString("3MINITSTATE"));
        Assert.Equal(PlayerPrefs.GetString("3MSTATE"), PlayerPrefs.GetString("3MINITSTATE"));
        Assert.Equal(inscube.BoxStatu.normal, cube.boxStatu);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void The4MCubeAsksToBuyItUntilThePurchaseIsRecorded()
    {
        CubeGame.Start(CubeGame.NewSave());
        Pan(4);
        // Cleared so that only this test's purchase requests are counted.
        WapsUnitySDK.Calls.Clear();
        for (int i = 0; i < 2; i++)
        {
            CubeGame.Click("Map/4M/4M");
            Assert.Equal(Vector3.zero, BoxBase.allGT.BuyMWindow.localPosition);
            Assert.Contains("3M魔方", BoxBase.allGT.BuyMex.text);
            Assert.Equal(AnimationControl.SelectState.Selelct, BoxBase.Ac.selectState);
            CubeGame.Click("BuyM");
        }
        // Each BuyM tap sends one identical ShowBuy request while the purchase is not recorded.
        Assert.Equal(new[] { "ShowBuy 10;4", "ShowBuy 10;4" }, WapsUnitySDK.Calls);
        // Reporting success with the same code records the purchase, so Enter then finds the state
        // Normal.
        BoxBase.Ac.isBuySuccess("10;4");
        Enter(4);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheStepLogStopsAtItsCapOf80MovesForThe2MCube()
    {
        CubeGame.Start(CubeGame.NewSave());
        Enter(2);
        Scramble(120);
        // Given: 79 moves logged since the scramble.
        PlayerPrefs.SetString("2MSTEPS", string.Concat(Enumerable.Repeat("y.0.`;", 79)));
        for (int i = 0; i < 2; i++)
        {
            CubeGame.Click("2M/Matrix/3/before", 1);
            CubeGame.Click("ArrowButtons/Clockwise", 30);
            // 79 logged moves plus the first turn make 80; the second turn is not added, and the
            // step label reads Max both times.
            Assert.Equal(80, PlayerPrefs.GetString("2MSTEPS").Split(';').Length - 1);
            Assert.Equal("Max", BoxBase.allGT.UL_Step.text);
        }
        Assert.Empty(Engine.Errors);
    }
}
