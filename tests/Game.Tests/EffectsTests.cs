/*
 * Drives single effect components frame by frame and checks what each one changes: sprite alpha,
 * transform scale and position, mesh vertex colours, camera rect and target frame rate. Each test
 * builds its own objects with Make and advances time with Engine.Step or Engine.Run. Frames
 * records a reading after every frame, so minimum, maximum and distinct counts can be asserted.
 * The tests that swap shared statics (BoxBase.Ac, Debug.Writer) save the old value and put it
 * back.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The small effect scripts, each on the objects it needs.
public class EffectsTests
{
    /// <summary>
    /// A null parent leaves the object at the root, where its local position is also its world
    /// position; the BoxInfo test relies on that for its expected coordinates.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = position;
        return go;
    }

    // A reading taken after each of the next frames.
    static float[] Frames(int frames, Func<float> read)
    {
        // Steps once before each read, so element 0 is the state after the first frame rather than
        // before it; ToArray forces the reads in order and gives exactly frames entries.
        return Enumerable.Range(0, frames).Select(i =>
        {
            Engine.Step();
            return read();
        }).ToArray();
    }

    [Fact]
    public void FlashBlinksTheCenterMarkersPulseAndTheColorChangersCycleTheMeshColours()
    {
        Engine.Reset();
        GameObject go = Make("Flash");
        UISprite a = Make("A", go.transform).AddComponent<UISprite>(), b = Make("B", go.transform).AddComponent<UISprite>();
        Flash flash = go.AddComponent<Flash>();
        flash.FlashOn = true;
        float[] alphas = Frames(8, () => a.alpha);
        // Over 8 frames the alpha must sweep from below 0.2 to above 0.8, and the two child
        // sprites must end with the same alpha.
        Assert.True(alphas.Min() < 0.2f && alphas.Max() > 0.8f && a.alpha == b.alpha);
        flash.FlashOn = false;
        // With FlashOn false the alpha must hold still, so all 8 readings reduce to one distinct
        // value.
        Assert.Single(Frames(8, () => a.alpha).Distinct());

        Transform child = Make("Cube", Make("Control").transform).transform;
        // The control sits on the Cube's parent, and the marker is a separate root object that is
        // expected to copy the child's scale while the child's x scale pulses between 0.6 and 0.8
        // within 120 frames.
        child.parent.gameObject.AddComponent<centerCubeClickControl>();
        CenterCubeClick marker = Make("Marker").AddComponent<CenterCubeClick>();
        float[] scales = Frames(120, () => child.localScale.x);
        Assert.Equal(0.6f, scales.Min(), 3);
        Assert.Equal(0.8f, scales.Max(), 3);
        Assert.Equal(child.localScale, marker.transform.localScale);

        // ColorChanger gives the whole mesh one colour, ColorChangerVertex one by each vertex's distance.
        Vector3[] vertices = { Vector3.zero, Vector3.one, new Vector3(0, 0, 2) };
        // Two separate meshes with the same vertices keep the two scripts apart; the vertex
        // lengths differ (0, about 1.73 and 2), so the per-vertex script must produce three
        // distinct colours.
        Mesh whole = new Mesh { vertices = vertices }, each = new Mesh { vertices = vertices };
        GameObject one = Make("Whole"), two = Make("Each");
        one.AddComponent<MeshFilter>().mesh = whole;
        one.AddComponent<ColorChanger>();
        two.AddComponent<MeshFilter>().mesh = each;
        two.AddComponent<ColorChangerVertex>();
        Engine.Step();
        // Snapshot of all six colours after the first frame, three from whole then three from
        // each, paired by position with the later colours.
        Color[] first = whole.colors.Concat(each.colors).ToArray();
        Assert.Equal(3, whole.colors.Length);
        Assert.Single(whole.colors.Distinct());
        Assert.Equal(3, each.colors.Distinct().Count());
        Engine.Run(30);
        // After 30 more frames every one of the six colours must differ from its snapshot, so both
        // scripts keep changing colour over time.
        Assert.All(first.Zip(whole.colors.Concat(each.colors)), p => Assert.NotEqual(p.First, p.Second));
    }

    [Fact]
    public void BoxInfoPlacesItsLocMarker()
    {
        Engine.Reset();
        // BoxBase.Ac is static and other tests use it, so it is saved here and restored once the
        // frame has run.
        AnimationControl saved = BoxBase.Ac;
        GameObject holder = Make("AnimationControl");
        // Deactivated before the component is added; the component is only needed here to hold the
        // sphere prefab.
        holder.SetActive(false);
        BoxBase.Ac = holder.AddComponent<AnimationControl>();
        BoxBase.Ac.Prefabs_topCenter_Sphere = Engine.MakePrefab(GameObject.CreatePrimitive(PrimitiveType.Sphere)).transform;
        Transform cube = Make("Cube", null, new Vector3(1, 2, 3)).transform;
        // Cube at (1,2,3), Face at local (0,0,-1), Box at local (0.5,0,0) under Face: the Box's
        // world point is (1.5,2,2), where the Loc marker is expected.
        Make("Box", Make("Face", cube, new Vector3(0, 0, -1)).transform, new Vector3(0.5f, 0, 0)).AddComponent<BoxInfo>();
        Engine.Step();
        BoxBase.Ac = saved;
        // Face is the cube's child 0, so the marker that BoxInfo adds must be child 1.
        Assert.Equal("Loc", cube.GetChild(1).name);
        Assert.True(cube.GetChild(1).position == new Vector3(1.5f, 2, 2));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EachSceneAsksForSixtyFramesASecondAtStart()
    {
        foreach (string scene in new[] { "cube", "pop", "blocks" })
        {
            // Reset to -1 before each load, so a 60 seen afterwards can only come from that
            // scene's start.
            Application.targetFrameRate = -1;
            Host.Settings(CubeGame.NewSave(), "Android");
            Assert.True(Host.Load(scene));
            Assert.Equal(60, Application.targetFrameRate);
        }
    }

    // On the picture cube C: a tap on the picker's background, beside its buttons, closes it (HelpClick), and only
    // then may another face open its own.
    [Fact]
    public void ATapBesideThePickersButtonsClosesItSoAnotherFaceCanOpenItsOwn()
    {
        CubeGame.Start(CubeGame.NewSave());
        CubeGame.Enter("C");
        CubeGame.Click("Face2", 1);
        // The picker opened by Face2 is kept; a click on Face3 must leave that same picker in
        // place.
        Transform picker = BoxBase.NowSelectPhoneTran;
        CubeGame.Click("Face3", 1);
        Assert.Same(picker, BoxBase.NowSelectPhoneTran);
        // A point 200 local units to the picker's right, projected through the GUI camera into
        // screen pixels, lands on the background beside the buttons.
        Vector3 beside = BoxBase.Ac.GuiCamera.WorldToScreenPoint(picker.TransformPoint(new Vector3(200, 0, 0)));
        // The host reports the object that the tap hit, which must be the picker clone itself and
        // not one of its buttons.
        Assert.Equal("tapped CubeScene/UI Root/openPhone(Clone)", Host.Execute("tap " + beside.x + " " + beside.y).Trim());
        Engine.Step();
        // Unity's overloaded == makes a destroyed object compare equal to null; one step after the
        // tap both the picker and the static reference must be gone.
        Assert.True(picker == null && BoxBase.NowSelectPhoneTran == null);
        CubeGame.Click("Face3", 1);
        Assert.Equal(3, BoxBase.NowSideId);
        Assert.NotNull(Engine.Find("openPhone(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NewBehaviourScriptSwingsAlongXAndReportsThePointerOverIt()
    {
        Engine.Reset();
        StringWriter log = new StringWriter();
        TextWriter saved = Debug.Writer;
        Debug.Writer = log;
        // The camera at z = -10 looks along +z, so the cube at z = 2 lies at the screen centre
        // where the pointer is later placed.
        Make("Main Camera", null, new Vector3(0, 0, -10)).AddComponent<Camera>();
        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.transform.position = new Vector3(0, 0, 2);
        cube.AddComponent<NewBehaviourScript>();
        float[] x = Frames(120, () => cube.transform.position.x);
        // Over 120 frames x must stay within -5..5 yet span more than 9.5 units, while z does not
        // move.
        Assert.True(x.Min() >= -5 && x.Max() <= 5 && x.Max() - x.Min() > 9.5f && cube.transform.position.z == 2);
        Assert.DoesNotContain("This is Cube", log.ToString());
        Input.SetMouse(new Vector3(Screen.width / 2, Screen.height / 2, 0), false);
        Engine.Run(60);
        // Restored before the final check, so a failing assertion cannot leave the shared writer
        // redirected.
        Debug.Writer = saved;
        Assert.Contains("This is Cube", log.ToString());
    }

    [Fact]
    public void CamControlOrbitsOnDragWithinItsHeightsAndUIViewportFitsItsCorners()
    {
        Engine.Reset();
        // Both halves of the test use this 800 x 1280 size, and the viewport numbers below depend
        // on it.
        Screen.width = 800;
        Screen.height = 1280;
        Transform cam = Make("Camera", null, new Vector3(0, 1, 0)).transform;
        CamControl control = cam.gameObject.AddComponent<CamControl>();
        Engine.Run(60);
        Vector3 before = cam.position;
        Host.Drag(300, 0);
        Engine.Run(60);
        Assert.NotEqual(before, cam.position);
        // After a horizontal drag the camera must stay control.radius away from the vertical axis
        // through the origin, and it must face control.center to within 1 degree.
        Assert.Equal(control.radius, new Vector2(cam.position.x, cam.position.z).magnitude, 3);
        Assert.Equal(0, Vector3.Angle(cam.forward, control.center - cam.position), 1);
        // A large negative vertical drag must clamp the height at maxHeight, and the opposite drag
        // must clamp it at minHeight.
        Host.Drag(0, -3000);
        Engine.Run(60);
        Assert.Equal(control.maxHeight, cam.position.y, 3);
        Host.Drag(0, 3000);
        Engine.Run(60);
        Assert.Equal(control.minHeight, cam.position.y, 3);

        // The source camera shows 10 units of height on the 800 x 1280 screen; the corners frame its middle half.
        Make("Main Camera", null, new Vector3(0, 0, -10)).AddComponent<Camera>().orthographic = true;
        GameObject go = Make("Viewport");
        Camera view = go.AddComponent<Camera>();
        UIViewport viewport = go.AddComponent<UIViewport>();
        // Worked numbers: 10 units high by 10 * 800 / 1280 = 6.25 wide, and the corners span 3.125
        // by 5, half of each and centred, which gives the rect (0.25, 0.25, 0.5, 0.5).
        viewport.topLeft = Make("TopLeft", null, new Vector3(-1.5625f, 2.5f, 0)).transform;
        viewport.bottomRight = Make("BottomRight", null, new Vector3(1.5625f, -2.5f, 0)).transform;
        Engine.Step();
        Assert.Equal(new[] { 0.25f, 0.25f, 0.5f, 0.5f }, new[] { view.rect.x, view.rect.y, view.rect.width, view.rect.height });
        Assert.Equal(0.5f, view.orthographicSize);
    }
}
