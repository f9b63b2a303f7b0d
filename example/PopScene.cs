// The pop-block game's scene as the host builds it (engine scenes are not written): the board (`test`) with its box,
// popup, burst and game-over prefabs, the level banner, the score labels and the burst container. Art is blank.
using UnityEngine;

public static class PopScene
{
    public static GameObject Build(int gameMode = 0)
    {
        GameObject root = new GameObject("PopScene");
        root.SetActive(false);
        root.AddComponent<Set60Fps>();
        UiCamera(root.transform, new Vector3(270, 400, -100));
        Transform panel = CubeScene.Make("Panel", root.transform, Vector3.zero).transform;

        // Bursts and popups take a box's Recycle-local position under the board's parent, so Recycle sits at the
        // board's origin; popups fly to the score label's position, so its z is 0.
        test board = CubeScene.Make("Board", panel, Vector3.zero).AddComponent<test>();
        board.GameMode = gameMode;
        board.Recycle = CubeScene.Make("Recycle", panel, Vector3.zero).transform;
        board.Hub = CubeScene.Make("Hub", panel, Vector3.zero).transform;
        board.TargtShowLabel = CubeScene.Label("Score", panel, "0", new Vector3(270, 660, 0)).transform;
        board.TargtShowLabel.gameObject.AddComponent<ShowTargetText>();
        board.LaberNumber = CubeScene.Label("LaberNumber", panel, "", new Vector3(0, 660, 0)).transform;
        board.ShowLaber = CubeScene.Label("ShowLaber", panel, "", new Vector3(540, 660, 0)).transform;

        // The banner slides down to y 300 at the x it starts with; the board puts it back at x 0 for each level.
        board.TopMuen = CubeScene.Make("TopMuen", panel, new Vector3(0, 600, 0)).transform;
        board.TopMuen.gameObject.AddComponent<ShowTop>().T = board.transform;
        CubeScene.Label("Level", board.TopMuen, "", Vector3.zero);
        CubeScene.Label("Target", board.TopMuen, "", new Vector3(0, -60, 0));

        GameObject box = Prefab("Box");
        box.AddComponent<StartMove>();
        box.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
        box.AddComponent<AudioSource>();
        CubeScene.Make("Sprite", box.transform, Vector3.zero).AddComponent<UISprite>().spriteName = "box";
        board.Box = box.transform;
        GameObject text = Prefab("TextLabel");
        text.AddComponent<UILabel>();
        text.AddComponent<ShowText>();
        board.TextLabel = text.transform;
        board.Ex = Prefab("Ex").transform;
        board.Ex.gameObject.AddComponent<ExDestroy>();
        GameObject over = Prefab("overLabel");
        over.AddComponent<UILabel>();
        over.AddComponent<ShowGameOver>();
        board.overLabel = over.transform;
        board.SwapSound = new AudioClip { name = "swap", length = 0.2f };
        board.SwipeSound = new AudioClip { name = "swipe", length = 0.2f };
        board.Boom = new AudioClip { name = "boom", length = 0.5f };
        return root;
    }

    // The NGUI camera that takes the clicks (every layer), one unit to a pixel of the 1280-high screen.
    public static void UiCamera(Transform root, Vector3 position)
    {
        Camera camera = CubeScene.Make("Main Camera", root, position).AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 640;
        camera.gameObject.AddComponent<UICamera>();
    }

    static GameObject Prefab(string name)
    {
        return Engine.MakePrefab(new GameObject(name));
    }
}
