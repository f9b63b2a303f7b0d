// The trigger-block prototype's scene as the host builds it (engine scenes are not written): columns of boxes held in
// the air above a floor, with a wall on the left. Art is blank.
//
// A sensor takes what it touches as the touched collider's parent, so each box's body collider is its child 0 (the
// sprite), and the floor and wall colliders are children of objects named "Bound". The sensors are 2-unit strips
// 1 unit outside their box (bottom: 40 wide; left: 20 high), so they never touch their own box; a box stops within
// one frame's fall (3.3 units) of what it lands on, inside the 5-unit margin between its body and its click collider,
// so the sensors only ever touch bodies and bounds, never another sensor or click collider.
using UnityEngine;

public static class BlocksScene
{
    public const float Pitch = 62;
    public static readonly int[] Heights = { 3, 2, 1, 3, 2 };

    public static GameObject Build()
    {
        GameObject root = new GameObject("BlocksScene");
        root.SetActive(false);
        root.AddComponent<Set60Fps>();
        PopScene.UiCamera(root.transform, new Vector3(124, 200, -100));
        Bound(root.transform, new Vector3(124, -60, 0), new Vector3(400, 60, 1));
        Bound(root.transform, new Vector3(-62, 200, 0), new Vector3(60, 500, 1));
        for (int c = 0; c < Heights.Length; c++)
        {
            Transform column = CubeScene.Make("Column" + c, root.transform, new Vector3(Pitch * c, 0, 0)).transform;
            column.gameObject.AddComponent<ColumnsToLeft>();
            for (int r = 0; r < Heights[c]; r++)
            {
                GameObject box = CubeScene.Make("Box" + r, column, new Vector3(0, 100 + 80 * r, 0));
                box.AddComponent<TObottom>();
                box.AddComponent<BoxCollider>().size = new Vector3(50, 50, 1);
                GameObject body = CubeScene.Make("Sprite", box.transform, Vector3.zero);
                body.AddComponent<UISprite>().spriteName = "box";
                body.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
                Sensor<StarOnTriggerEnter>("Bottom", box.transform, new Vector3(0, -32, 0), new Vector3(40, 2, 1));
                Sensor<LeftOnTriggerEnter>("Left", box.transform, new Vector3(-32, 0, 0), new Vector3(2, 20, 1));
            }
        }
        return root;
    }

    static void Bound(Transform root, Vector3 position, Vector3 size)
    {
        Transform bound = CubeScene.Make("Bound", root, position).transform;
        CubeScene.Make("Collider", bound, Vector3.zero).AddComponent<BoxCollider>().size = size;
    }

    static void Sensor<T>(string name, Transform box, Vector3 position, Vector3 size) where T : MonoBehaviour
    {
        GameObject sensor = CubeScene.Make(name, box, position);
        sensor.AddComponent<T>();
        sensor.AddComponent<BoxCollider>().size = size;
    }
}
