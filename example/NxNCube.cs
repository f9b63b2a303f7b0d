// An N×N cube as the scene holds it: under its area, the inscube named "<N>M" with its Pj_arrow prefab and its matrix
// of code³ CubeBase cubes 102 apart (code = N rounded up to odd; inscube.wait drops the inner cubes and collapses the
// middle layer of even sizes). Each cube has its "Cube" body (thisiscube, Renderer) first, then one sticker per outer
// face, named before/back/left/right/top/down (textureBase), holding a ThisIsClone whose child has the face's Renderer.
// The cubes run z, y, x, so each face's stickers come in the order inscube's layer tables index them.
using UnityEngine;

public static class NxNCube
{
    static readonly string[] Faces = { "before", "back", "left", "right", "top", "down" };
    static readonly Vector3[] Normal = { Vector3.back, Vector3.forward, Vector3.left, Vector3.right, Vector3.up, Vector3.down };

    public static inscube Build(int order, Transform area)
    {
        int code = order | 1, half = code / 2;
        inscube cube = CubeScene.Make(order + "M", area, Vector3.zero, 8).AddComponent<inscube>();
        cube.Order = order;
        cube.matWhite = new Material("White");
        cube.matBlack = new Material("Black");
        cube.befArray = new textureBase[code * code];
        cube.bakArray = new textureBase[code * code];
        cube.lefArray = new textureBase[code * code];
        cube.rigArray = new textureBase[code * code];
        cube.topArray = new textureBase[code * code];
        cube.dowArray = new textureBase[code * code];
        GameObject arrow = Engine.MakePrefab(new GameObject("Pj_arrow"));
        arrow.layer = 8;
        arrow.AddComponent<ArrowControl>();
        Arrows("Arrows", arrow.transform);
        cube.Pj_arrow = arrow.transform;
        cube.myMatrix = CubeScene.Make("Matrix", cube.transform);
        Material[] colours = new Material[6];
        for (int f = 0; f < 6; f++)
        {
            colours[f] = new Material("Color" + f);
        }
        for (int i = 0; i < code * code * code; i++)
        {
            Vector3 p = new Vector3(i % code - half, i / code % code - half, i / (code * code) - half);
            GameObject cb = CubeScene.Make(i.ToString(), cube.myMatrix.transform, p * 102);
            cb.AddComponent<CubeBase>();
            GameObject body = CubeScene.Make("Cube", cb.transform);
            body.AddComponent<thisiscube>();
            body.AddComponent<Renderer>().material = cube.matBlack;
            for (int f = 0; f < 6; f++)
            {
                if (Vector3.Dot(p, Normal[f]) == half)
                {
                    GameObject sticker = CubeScene.Make(Faces[f], cb.transform, Normal[f] * 51);
                    sticker.transform.localRotation = Quaternion.LookRotation(-Normal[f], f < 4 ? Vector3.up : Vector3.forward);
                    sticker.AddComponent<textureBase>().colorId = f;
                    GameObject clone = CubeScene.Make("Clone", sticker.transform);
                    clone.AddComponent<ThisIsClone>();
                    CubeScene.Make("Plane", clone.transform).AddComponent<Renderer>().material = colours[f];
                }
            }
        }
        return cube;
    }

    // The two GUI arrow panels the N×N cube turns and shows beside its 3D arrow (AllGuiTran.ArrowButons).
    public static Transform[] ArrowButtons(Transform gui)
    {
        Transform[] panels = { Arrows("ArrowButtons", gui), Arrows("ArrowButtons1", gui) };
        foreach (Transform t in panels)
        {
            t.gameObject.AddComponent<ArrowControl>();
            t.localScale = Vector3.zero;
        }
        return panels;
    }

    // Three arrows: a quarter turn each way, then the half turn ("180" in its name, child 2).
    static Transform Arrows(string name, Transform parent)
    {
        Transform arrows = CubeScene.Make(name, parent).transform;
        int[] angles = { 90, -90, 180 };
        string[] names = { "Clockwise", "Counterclockwise", "180" };
        for (int i = 0; i < 3; i++)
        {
            Transform t = CubeScene.Button<ArrowOnClickForM>(names[i], arrows, "", new Vector3(i * 60 - 60, i == 2 ? 40 : 0, 0));
            ArrowOnClickForM a = t.GetComponent<ArrowOnClickForM>();
            a.Angle = Mathf.Abs(angles[i]);
            a.IsCounterclock = angles[i] < 0;
        }
        return arrows;
    }
}
