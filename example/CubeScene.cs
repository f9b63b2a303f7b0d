// The cube game's scene as the host builds it (engine scenes are not written): the GUI root, the object with the
// animation control and its prefabs, the cameras, and the select map with one area per puzzle. Art is blank.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the cube game's whole object tree in code; every other member is a helper that Build
/// reaches, directly or through GuiRoot, Prefabs and Windows, and Make is also used by ClassicCube
/// and BlocksScene to lay out their own objects.
/// </summary>
public static class CubeScene
{
    /// <summary>
    /// Layer numbers. Gui is the UI root's layer and the only bit in the GUI camera's masks, Window
    /// is given to the popup windows, and Cubes to the arrow prefab; ClassicCube puts its cube
    /// parents on the same layer 8 by number, which is in the main and Iv cameras' masks.
    /// </summary>
    const int Gui = 15, Window = 16, Cubes = 8;

    public static GameObject Build()
    {
        GameObject root = new GameObject("CubeScene");
        // The root is deactivated before anything is added, so every object below it stays
        // inactive while it is built; Host.Load activates it only after Engine.Loaded.
        root.SetActive(false);
        root.AddComponent<Set60Fps>();
        Transform r = root.transform;

        // One object carries AnimationControl, DragRotate and InputController; Prefabs fills the
        // AnimationControl's prefab, arrow, icon and sound fields before any camera or area is
        // made.
        GameObject control = Make("AnimationControl", r);
        AnimationControl ac = control.AddComponent<AnimationControl>();
        control.AddComponent<DragRotate>();
        control.AddComponent<InputController>();
        Prefabs(ac);

        // The select map: a 3 x 3 grid of areas, 800 apart across and 1200 down, as small in the world as the game
        // assumes (the map's rays start 5 units in front of every cube; CubeEdit's corner probe reaches 0.2 units).
        Transform map = Make("Map", r, Vector3.zero).transform;
        // At this scale a cell 800 local units across is 2 world units and a row 1200 down is 3; a
        // classic piece 102 local units from its cube's centre sits 0.255 world units away, since
        // Make gives every object between piece and map a scale of one.
        map.localScale = Vector3.one * 0.0025f;
        ac.MyCenter = Make("MyCenter", map, Vector3.zero).transform;
        // Both cube cameras hang under MyCenter 1000 local units back, which is 2.5 world units at
        // the map's scale; the main camera's mask, 1 << 8 | 1 << 9 | 1 << 13 = 8960, covers the
        // cube layer and two more, while IvCamera's covers the cube layer only.
        ac.MainCamera = Camera("Main Camera", ac.MyCenter, new Vector3(0, 0, -1000), 1 << Cubes | 1 << 9 | 1 << 13);
        ac.IvCamera = Camera("IvCamera", ac.MyCenter, new Vector3(0, 0, -1000), 1 << Cubes);
        ac.IvCamera.gameObject.SetActive(false);
        // IconCamera is on the unscaled root, 10 units back, and draws and takes events for layer
        // 9 only; the icon parent sits 50 units ahead of the root's origin at a twentieth of full
        // scale.
        ac.IconCamera = Camera("IconCamera", r, new Vector3(0, 0, -10), 1 << 9);
        // Cameries holds the main camera first and IvCamera second; only the first is marked as
        // the main one, and IvCamera starts inactive.
        ac.Cameries = new CameraControl[] { Control(ac.MainCamera, true), Control(ac.IvCamera, false) };
        ac.BoxIconParent = Make("Icons", r, new Vector3(0, 0, 50)).transform;
        ac.BoxIconParent.localScale = Vector3.one * 0.05f;

        AllGuiTran gt = GuiRoot(r, ac);
        // The five classic cubes are paired by index with a map cell: M at (0, 0), E at (-800, 0),
        // T at (800, 0), C at (-800, -1200) and P at (0, -1200); AllBC keeps their BoxesControls
        // in this order, so AllBC[0] is the M cube.
        string[] classic = { "M", "E", "T", "C", "P" };
        gt.AllBC = new BoxesControl[classic.Length];
        Vector2[] cells = { new Vector2(0, 0), new Vector2(-800, 0), new Vector2(800, 0), new Vector2(-800, -1200), new Vector2(0, -1200) };
        for (int i = 0; i < classic.Length; i++)
        {
            // The area is named by the letter alone, while the cube name passed to Area is the
            // letter after a fixed prefix; ClassicCube then names the cube by the letter and its
            // parent by the letter plus Cube.
            Transform area = Area(map, classic[i], cells[i], "经典" + classic[i]);
            gt.AllBC[i] = ClassicCube.Build(classic[i], area);
        }
        for (int order = 2; order <= 4; order++)
        {
            // The NxN cubes fill three more cells: order 2 at (800, -1200), order 3 at (-800,
            // -2400) and order 4 at (0, -2400), in areas named 2M, 3M and 4M, which leaves the
            // (800, -2400) cell empty.
            Vector2 cell = new Vector2(order == 2 ? 800 : order == 3 ? -800 : 0, order == 2 ? -1200 : -2400);
            NxNCube.Build(order, Area(map, order + "M", cell, order + "阶"));
        }
        // The picture modes' icons, started after the picture cube has laid out its stickers. Each icon's highlight
        // frame (IconListControl.Bounds, shown for the chosen mode only) is a sprite under the icon's button.
        Transform icons = Add<IconListControl>("IconList", gt.transform).transform;
        // The three icon buttons get ids 0 to 2; each Bound sprite goes under icons.GetChild(i),
        // which is the button made just before it, because the buttons are the only direct
        // children of the list.
        for (int i = 0; i < 3; i++)
        {
            Button<IconListClick>("Icon" + i, icons, "").GetComponent<IconListClick>().id = i;
            Add<UISprite>("Bound", icons.GetChild(i));
        }
        // AllBC[0] is the M cube; its parent is the MCube object, and that object's parent is the
        // M area, which carries the SceneBoundsControl that Area added.
        ac.NowMegecCube = gt.AllBC[0].transform.parent.parent.GetComponent<SceneBoundsControl>();
        return root;
    }

    public static GameObject Make(string name, Transform parent, Vector3 position = default(Vector3), int layer = -1)
    {
        // Creates a named object under parent at the given local position with scale one. It takes
        // the parent's layer, so a whole subtree follows the layer of the object it is built
        // under, unless layer is 0 or more, which overrides it; with the default -1 and no parent,
        // the object keeps the layer a new GameObject has. The parent is set before the position,
        // so the position is local to it.
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent;
            go.layer = parent.gameObject.layer;
        }
        go.transform.localPosition = position;
        go.transform.localScale = Vector3.one;
        if (layer >= 0)
        {
            go.layer = layer;
        }
        return go;
    }

    public static T Add<T>(string name, Transform parent, Vector3 position = default(Vector3)) where T : Component
    {
        // Make plus one component, returned so that callers can set its fields in the same
        // expression.
        return Make(name, parent, position).AddComponent<T>();
    }

    public static UILabel Label(string name, Transform parent, string text = "", Vector3 position = default(Vector3))
    {
        // The default text is empty, and the host's labels command skips labels with empty text.
        UILabel label = Add<UILabel>(name, parent, position);
        label.text = text;
        return label;
    }

    // A clickable NGUI button: a collider, the script, and its label as the first child.
    public static Transform Button<T>(string name, Transform parent, string text, Vector3 position = default(Vector3)) where T : Component
    {
        // Every button gets the same 100 by 40 collider, whatever its text; the label is made
        // right after the script, so it is child 0 and any children a caller adds afterwards
        // follow it.
        GameObject go = Make(name, parent, position);
        go.AddComponent<BoxCollider>().size = new Vector3(100, 40, 1);
        go.AddComponent<T>();
        Label("Label", go.transform, text);
        return go.transform;
    }

    static Transform Click(int id, Transform parent, string name)
    {
        // The ClickControl button is labelled with its own name; across GuiRoot and Windows, each
        // id from 0 to 17 is used exactly once.
        Transform t = Button<ClickControl>(name, parent, name);
        t.GetComponent<ClickControl>().id = id;
        return t;
    }

    static Camera Camera(string name, Transform parent, Vector3 position, int mask)
    {
        Camera c = Add<Camera>(name, parent, position);
        // The culling mask and the UICamera's event mask are given the same value, so each camera
        // takes events on exactly the layers it draws.
        c.cullingMask = mask;
        c.gameObject.AddComponent<UICamera>().eventReceiverMask = mask;
        return c;
    }

    static CameraControl Control(Camera camera, bool main)
    {
        // IsMainCamera is true only for the camera passed with main set, which Build does for the
        // main camera alone.
        CameraControl cc = camera.gameObject.AddComponent<CameraControl>();
        cc.myCamera = camera;
        cc.IsMainCamera = main;
        return cc;
    }

    static Transform Area(Transform map, string name, Vector2 cell, string cubeName)
    {
        GameObject area = Make(name, map, new Vector3(cell.x, cell.y, 0));
        // Every area gets the same bounds, Up 350, Down -2750, Left -1150 and Right 1150, with
        // both moves allowed; ex wraps the area's name in brackets, so the M area's is (M) and the
        // order-3 area's is (3M).
        SceneBoundsControl sbc = area.AddComponent<SceneBoundsControl>();
        sbc.Up = 350;
        sbc.Down = -2750;
        sbc.Left = -1150;
        sbc.Right = 1150;
        sbc.isLrMove = sbc.isUdMove = true;
        sbc.CubeName = cubeName;
        sbc.ex = "(" + name + ")";
        area.AddComponent<RotationControl>();
        return area.transform;
    }

    static Transform Prefab(string name, params Type[] components)
    {
        // The object is handed to Engine.MakePrefab before its components are added, and the
        // components are then added in the order given.
        GameObject go = Engine.MakePrefab(new GameObject(name));
        foreach (Type t in components)
        {
            go.AddComponent(t);
        }
        return go.transform;
    }

    static void Prefabs(AnimationControl ac)
    {
        ac.Prefabs_Error = Prefab("Error", typeof(ExDestroy));
        ac.Prefabs_Dipper = Prefab("Dipper"); // a bare marker: a collider around the probe's origin would answer every probe
        ac.Prefabs_showLabel = Prefab("showLabel", typeof(UILabel), typeof(ShowText));
        ac.Prefabs_topCenter_Sphere = Prefab("Sphere", typeof(Renderer));
        ac.Prefabs_parent = Prefab("parent");
        ac.Prefabs_center = Prefab("center", typeof(Renderer));
        ac.SpheretoPrefabs = Prefab("Sphereto", typeof(Renderer));
        ac.Prefabs_AiStep = Prefab("AiStep", typeof(BoxCollider), typeof(StepClick));
        // The AiStep prefab's two labels are its only children: Name at index 0 and Sign at index
        // 1.
        Label("Name", ac.Prefabs_AiStep);
        Label("Sign", ac.Prefabs_AiStep);
        ac.arrowPrefabs = Prefab("Arrow");
        // The arrow prefab is put on the cube layer before its children are made, so Arrows and
        // the three arrow buttons inherit layer 8 through Make.
        ac.arrowPrefabs.gameObject.layer = Cubes;
        Transform arrows = Make("Arrows", ac.arrowPrefabs).transform;
        // Each arrow's signed angle gives its direction and size: Clockwise 90 becomes
        // IsCounterclock false and Angle 90, Counterclockwise -90 becomes true and 90, and Half
        // 180 becomes false and 180 and is raised 40 units above the other two.
        foreach (KeyValuePair<string, int> a in new Dictionary<string, int> { { "Clockwise", 90 }, { "Counterclockwise", -90 }, { "Half", 180 } })
        {
            Transform arrow = Button<ArrowOnClick>(a.Key, arrows, "", new Vector3(0, a.Value == 180 ? 40 : 0, 0));
            arrow.GetComponent<ArrowOnClick>().IsCounterclock = a.Value < 0;
            arrow.GetComponent<ArrowOnClick>().Angle = Math.Abs(a.Value);
        }
        ac.IconPerject = Prefab("Icon", typeof(IconControl));
        IconControl icon = ac.IconPerject.GetComponent<IconControl>();
        // IconControl's top, right and before renderers are children made under the icon prefab
        // itself, in that order, and all three are set before SetEnable(false) is called.
        icon.top = Add<Renderer>("top", ac.IconPerject);
        icon.right = Add<Renderer>("right", ac.IconPerject);
        icon.before = Add<Renderer>("before", ac.IconPerject);
        icon.SetEnable(false);
        // The picker's background, behind its two buttons: a tap beside them closes it (HelpClick).
        ac.Prefabs_openPhone = Prefab("openPhone", typeof(BoxCollider), typeof(HelpClick));
        // The background's layer is set before its two buttons are made, so they inherit the GUI
        // layer; its 600 by 400 collider is centred 1 unit behind the buttons' plane at depth 0,
        // farther from the cameras, which sit at negative z.
        ac.Prefabs_openPhone.gameObject.layer = Gui;
        ac.Prefabs_openPhone.GetComponent<BoxCollider>().size = new Vector3(600, 400, 1);
        ac.Prefabs_openPhone.GetComponent<BoxCollider>().center = new Vector3(0, 0, 1);
        Button<LoadPhoneTextrue>("Gallery", ac.Prefabs_openPhone, "选取相片");
        Button<LoadPhoneTextrue>("Camera", ac.Prefabs_openPhone, "打开相机");
        // The sound fields get empty clips that carry only a name, like the scene's blank art.
        ac.S_notify = new AudioClip { name = "notify" };
        ac.S_Error = new AudioClip { name = "error" };
        ac.S_Restore = new AudioClip { name = "restore" };
        ac.S_Click = new AudioClip { name = "click" };
        ac.S_Rotation = new AudioClip { name = "rotation" };
    }

    static AllGuiTran GuiRoot(Transform r, AnimationControl ac)
    {
        // The GUI stands apart from the map, behind the map's rays, with its camera in front of it.
        GameObject ui = Make("UI Root", r, new Vector3(0, 0, -100), Gui);
        Transform u = ui.transform;
        AllGuiTran gt = ui.AddComponent<AllGuiTran>();
        // The GUI camera sits 10 units in front of the UI root; an orthographic size of 640 shows
        // 640 units above and below its centre, and depth 10 draws it after any camera of lower
        // depth.
        ac.GuiCamera = Camera("GuiCamera", u, new Vector3(0, 0, -10), 1 << Gui);
        ac.GuiCamera.orthographic = true;
        ac.GuiCamera.orthographicSize = 640;
        ac.GuiCamera.depth = 10;
        gt.GuimyCamera = ac.GuiCamera.GetComponent<UICamera>();

        gt.StartScreen = Add<UISprite>("StartScreen", u).transform;
        gt.StartIcon = Add<UISprite>("StartIcon", u).transform;
        gt.StartsLabel = Label("StartsLabel", u, "Loading").transform;
        gt.CubeName = Label("CubeName", u).transform;
        gt.UL_demoText = Label("demoText", u);
        gt.Prompt = Label("Prompt", u).transform;
        gt.UL_StepName = Label("StepName", u);
        gt.L_super = Label("super", u);
        // Each Pair is a title followed by a value label; the six step-name pairs under StepNames
        // use the face letters as titles and fill LabelStepName in the order F, B, L, R, U, D.
        gt.Hight = Pair("Hight", u, "最佳");
        gt.Tran_Step = Pair("Step", u, "步数");
        gt.LabelStepName = new Transform[6];
        Transform names = Make("StepNames", u).transform;
        string[] letters = { "F", "B", "L", "R", "U", "D" };
        for (int i = 0; i < 6; i++)
        {
            gt.LabelStepName[i] = Pair(letters[i], names, letters[i]);
        }

        // The three menus: MenuList[0] holds the game buttons, [1] the step panel's, [2] the top bar.
        Transform menu = Menu("Menu", u, new Vector3(0, -300, 0), new Vector3(0, -600, 0));
        // Each menu is made at its first position, with the second stored as TargetPos: Menu at y
        // -300 with -600, Menu1 at -600 with -400, and Menu2 at 600 with 400.
        Transform menu1 = Menu("Menu1", u, new Vector3(0, -600, 0), new Vector3(0, -400, 0));
        Transform menu2 = Menu("Menu2", u, new Vector3(0, 600, 0), new Vector3(0, 400, 0));
        gt.Menus = new Transform[] { menu, menu1, menu2 };
        MenuControl mc = menu.GetComponent<MenuControl>();
        // Start, Stop, ReButton, AIButton and HintButton go under aiTran and ReStep under
        // handTran, while the demo and reset buttons sit directly under the menu at y -1060 and
        // -1000.
        mc.aiTran = Make("AI", menu).transform;
        mc.handTran = Make("Hand", menu).transform;
        gt.StartTran = Button<CubeGui>("Start", mc.aiTran, "开始");
        gt.StopTran = Button<CubeGui>("Stop", mc.aiTran, "停止");
        gt.ReButton = Button<CubeGui>("ReButton", mc.aiTran, "重新开始");
        gt.AIButton = Button<CubeGui>("AIButton", mc.aiTran, "AI");
        gt.HintButton = Button<CubeGui>("HintButton", mc.aiTran, "步进");
        gt.DemoButton = Button<CubeGui>("DemoButton", menu, "演示", new Vector3(0, -1060, 0));
        gt.RePosButton = Button<CubeGui>("RePosButton", menu, "复位", new Vector3(0, -1000, 0));
        gt.TranReStep = Button<CubeGui>("ReStep", mc.handTran, "ReStep");
        gt.TranReStep.gameObject.AddComponent<ReStepControl>();
        gt.SelectTran = Button<CubeGui>("Back", menu2, "||");
        gt.QuitButtom = Button<ShowHelp>("Quit", u, "退出");
        // The Quit and Back buttons start with their colliders off, so neither takes a click until
        // something turns its collider on.
        gt.QuitButtom.collider.enabled = gt.SelectTran.collider.enabled = false;
        gt.more = Button<OpenMyApp>("More", u, "更多").gameObject;
        Button<adClick>("AdWall", u, "推荐");
        Button<GameQuit>("GameQuit", u, "离开");
        gt.Labels = Make("Labels", u).transform;
        gt.LabelsParent = Make("LabelsParent", u).transform;
        gt.ButtonsTextures = Make("ButtonsTextures", u).transform;
        gt.alphaTexture = Make("alphaTexture", u).transform;
        gt.ActivationButtom = Make("Activation", u).transform;
        gt.button_reStart = Click(15, u, "reStart");
        gt.Ex_reStart = Label("reStartEx", u);
        gt.ArrowButons = NxNCube.ArrowButtons(u);
        gt.LocatorTextures = new Transform[4];
        // Each locator button gets the target angles at its own index in this table.
        Vector3[] angles = { new Vector3(334, 43, 339), new Vector3(26, 223, 21), new Vector3(334, 313, 21), new Vector3(26, 133, 339) };
        for (int i = 0; i < 4; i++)
        {
            gt.LocatorTextures[i] = Button<LocatorOnClick>("Locator" + i, u, "");
            gt.LocatorTextures[i].GetComponent<LocatorOnClick>().targetV = angles[i];
        }

        // Both sliders are SaveSliderValue buttons with a UISlider, starting at 0.5 and 0.2;
        // Slider1 is a ThumbPress button whose UISlider keeps its default value.
        gt.Slider = Slider("Slider", u, 0.5f);
        gt.SliderSpeed = Slider("SliderSpeed", u, 0.2f);
        gt.Slider1 = Button<ThumbPress>("Slider1", u, "");
        gt.Slider1.gameObject.AddComponent<UISlider>();
        // Each toggle is a Button whose script is the UIToggle itself, labelled with the given
        // text; the Option toggle has no text, and only RePosToggle also gets CheckBoxClick.
        gt.Checkbox = Button<UIToggle>("Checkbox", u, "自动");
        gt.Checkbox_r = Button<UIToggle>("Checkbox_r", u, "旋转");
        gt.UI_cb_super = Button<UIToggle>("Super", u, "高级").GetComponent<UIToggle>();
        gt.RotateLock = Button<UIToggle>("RotateLock", u, "锁定").GetComponent<UIToggle>();
        Transform options = Make("Options", u).transform;
        Button<UIToggle>("Option", options, "");
        Button<UIToggle>("RePosToggle", options, "复位按钮").gameObject.AddComponent<CheckBoxClick>();

        gt.UL_stepPan = Add<UIPanel>("StepPanel", u);
        // The step panel starts fully transparent, and StepLabels, with its StepsPlay, is built
        // inside it.
        gt.UL_stepPan.alpha = 0;
        gt.StepLabels = Add<StepsPlay>("StepLabels", gt.UL_stepPan.transform).transform;
        gt.StepBackTran = Add<UISprite>("StepBack", u).transform;
        gt.flash = new Flash[] { Flashing("Flash0", u), Flashing("Flash1", u) };

        gt.AllColorButton = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            // Six colour buttons under ButtonsTextures, all labelled 8, with ColorId 0 to 5 by
            // index.
            gt.AllColorButton[i] = Button<ColorButton>("Color" + i, gt.ButtonsTextures, "8");
            gt.AllColorButton[i].GetComponent<ColorButton>().ColorId = i;
        }
        gt.UI_atlas = new UIAtlas[6];
        gt.AllMC = new MapsClick[6];
        for (int i = 0; i < 6; i++)
        {
            gt.UI_atlas[i] = Add<UIAtlas>("Atlas" + i, u);
            gt.UI_atlas[i].spriteMaterial = new Material("Atlas" + i);
            // The face buttons reuse the letters table, so SideId 0 is labelled F and SideId 5 is
            // labelled D; each atlas gets its own material named by the same index.
            gt.AllMC[i] = Button<MapsClick>("Face" + i, u, letters[i]).GetComponent<MapsClick>();
            gt.AllMC[i].SideId = i;
        }
        Add<LoadPhone>("PhotoReceiver", u);
        Windows(u, gt);
        return gt;
    }

    // A title and a value label: AllGuiTran reads the value at child 1.
    static Transform Pair(string name, Transform parent, string title)
    {
        Transform t = Make(name, parent).transform;
        // Title is added first and Value second, which is what puts the value at child 1.
        Label("Title", t, title);
        Label("Value", t);
        return t;
    }

    static Transform Menu(string name, Transform parent, Vector3 position, Vector3 target)
    {
        MenuControl mc = Add<MenuControl>(name, parent, position);
        mc.TargetPos = target;
        return mc.transform;
    }

    static Transform Slider(string name, Transform parent, float value)
    {
        Transform t = Button<SaveSliderValue>(name, parent, "");
        // The UISlider goes on the button's own object, so the slider, its collider and
        // SaveSliderValue share one GameObject.
        t.gameObject.AddComponent<UISlider>().value = value;
        return t;
    }

    // A scrolled list: its panel, and the wrap content that holds the rows.
    static UIWrapContent Rows(Transform window, out UIScrollView list)
    {
        // The UIPanel goes on the List object beside its UIScrollView, and the rows' UIWrapContent
        // is a child of it; list is assigned before the return, as an out parameter must be.
        list = Add<UIScrollView>("List", window);
        list.gameObject.AddComponent<UIPanel>();
        return Add<UIWrapContent>("Rows", list.transform);
    }

    static Flash Flashing(string name, Transform parent)
    {
        Flash f = Add<Flash>(name, parent);
        Add<UISprite>("Sprite", f.transform);
        return f;
    }

    static void Windows(Transform u, AllGuiTran gt)
    {
        // The y-5000 windows lie well past the 640 units the GUI camera shows above its centre,
        // and BuyMWindow is 5000 units to the left; each window is made on the window layer, which
        // its children inherit.
        gt.MenuBuyWindow = Make("MenuBuyWindow", u, new Vector3(0, 5000, 0), Window).transform;
        gt.buyText = Label("buyText", gt.MenuBuyWindow);
        // The buy window's three ClickControl buttons take ids 0, 1 and 2, and the BuyM window's
        // CloseBuyM and BuyM take 16 and 17.
        Click(0, gt.MenuBuyWindow, "UseBought");
        Click(1, gt.MenuBuyWindow, "BuyUpgrade");
        Click(2, gt.MenuBuyWindow, "BuyUses");
        gt.BuyMWindow = Make("BuyMWindow", u, new Vector3(-5000, 0, 0), Window).transform;
        gt.BuyMex = Label("BuyMex", gt.BuyMWindow);
        Click(16, gt.BuyMWindow, "CloseBuyM");
        Click(17, gt.BuyMWindow, "BuyM");
        gt.Hwindow = Make("Hwindow", u, new Vector3(0, 5000, 0), Window).transform;
        Click(8, gt.Hwindow, "CloseHelp");
        // Help (9), MoreApps (7), RankList (6), AskHelp (10) and HelpList (14) are placed on the
        // UI root rather than in a window, so they keep the GUI layer, while the other ids sit on
        // window-layer objects.
        Click(9, u, "Help");
        Click(7, u, "MoreApps");

        // The online windows, on the window layer, with their rows under a UIWrapContent named 0, -1, -2 ...
        gt.RWC = Make("RandWindow", u, new Vector3(0, 5000, 0), Window).AddComponent<RandWindowControl>();
        gt.RWC.name = Label("Name", gt.RWC.transform);
        gt.RWC.score = Label("Score", gt.RWC.transform);
        gt.RWC.message = Label("Message", gt.RWC.transform);
        gt.RWC.ex1 = Label("Ex", gt.RWC.transform);
        // The rand window keeps its Upload button (id 4) as rand, beside its close button (id 3);
        // the help-rand window repeats this with SendHelp (12) and CloseHelpRand (11).
        gt.RWC.rand = Click(4, gt.RWC.transform, "Upload");
        Click(3, gt.RWC.transform, "CloseRand");
        gt.RankWC = Make("RankWindow", u, new Vector3(0, 5000, 0), Window).AddComponent<RankingWindowControl>();
        gt.RankWC.ex1 = Label("Ex", gt.RankWC.transform);
        // Rows returns the wrap content and fills uisv through the out parameter, so each list
        // window ends up with a List child that holds a Rows child.
        gt.RankWC.UIWC = Rows(gt.RankWC.transform, out gt.RankWC.uisv);
        Click(5, gt.RankWC.transform, "CloseRank");
        Click(6, u, "RankList");
        gt.HRW = Make("HelpRandWindow", u, new Vector3(0, 5000, 0), Window).AddComponent<HelpRandWindowControl>();
        gt.HRW.name = Label("Name", gt.HRW.transform);
        gt.HRW.message = Label("Message", gt.HRW.transform);
        gt.HRW.ex1 = Label("Ex", gt.HRW.transform);
        gt.HRW.rand = Click(12, gt.HRW.transform, "SendHelp");
        Click(11, gt.HRW.transform, "CloseHelpRand");
        Click(10, u, "AskHelp");
        gt.HRWC = Make("HelpWindow", u, new Vector3(0, 5000, 0), Window).AddComponent<HelpRankingWindowControl>();
        gt.HRWC.ex1 = Label("Ex", gt.HRWC.transform);
        gt.HRWC.UIWC = Rows(gt.HRWC.transform, out gt.HRWC.uisv);
        Click(13, gt.HRWC.transform, "CloseHelpList");
        Click(14, u, "HelpList");
        // i runs 0, -1, -2, -3, -4, which makes five rows per list, named by i and placed from y 0
        // down to -400 in 100-unit steps; each pass adds one ranking row and one help row.
        for (int i = 0; i > -5; i--)
        {
            RankingItemCntrol row = Button<RankingItemCntrol>(i.ToString(), gt.RankWC.UIWC.transform, "", new Vector3(0, i * 100, 0)).GetComponent<RankingItemCntrol>();
            // Each row is a button, so its own empty Label is child 0: a ranking row then has
            // Ranking, Name, Score, Message and Demo at children 1 to 5, and a help row has Name,
            // Message and Demo at 1 to 3.
            row.Ranking = Label("Ranking", row.transform);
            row.name = Label("Name", row.transform);
            row.score = Label("Score", row.transform);
            row.message = Label("Message", row.transform);
            row.demo = Label("Demo", row.transform);
            HelpRankingItemCntrol help = Button<HelpRankingItemCntrol>(i.ToString(), gt.HRWC.UIWC.transform, "", new Vector3(0, i * 100, 0)).GetComponent<HelpRankingItemCntrol>();
            help.name = Label("Name", help.transform);
            help.message = Label("Message", help.transform);
            help.demo = Label("Demo", help.transform);
        }
    }
}
