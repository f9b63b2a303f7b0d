// A classic 3x3 cube as the scene holds it: under its area, a parent with MagicCubeClick and a collider, then the cube
// with BoxesControl, _Variables and BoxCheck, and 27 pieces laid so that each slot id sits where the IdRotation
// tables turn it; each piece has its "Cube" renderer and one sticker per outer face.
using System.Collections.Generic;
using UnityEngine;

public static class ClassicCube
{
    // Face f's outward normal, and the directions of its columns and rows (TextureId = f * 10 + row * 3 + column).
    static readonly Vector3[] Normal = { Vector3.back, Vector3.forward, Vector3.left, Vector3.right, Vector3.up, Vector3.down };
    static readonly Vector3[] Across = { Vector3.right, Vector3.left, Vector3.back, Vector3.forward, Vector3.right, Vector3.left };
    static readonly Vector3[] Upward = { Vector3.up, Vector3.up, Vector3.up, Vector3.up, Vector3.forward, Vector3.forward };

    public static BoxesControl Build(string name, Transform area)
    {
        GameObject parent = CubeScene.Make(name + "Cube", area, Vector3.zero, 8);
        BoxCollider click = parent.AddComponent<BoxCollider>();
        click.size = Vector3.one * 400;
        click.enabled = false;
        parent.AddComponent<MagicCubeClick>();
        GameObject cube = CubeScene.Make(name, parent.transform);
        BoxesControl bc = cube.AddComponent<BoxesControl>();
        cube.AddComponent<_Variables>();
        cube.AddComponent<BoxCheck>();
        bc.IsEditCube = name == "E";
        bc.Materials = new Material[6];
        for (int i = 0; i < 6; i++)
        {
            bc.Materials[i] = new Material("Color" + i);
        }
        bc.MaterialWhite = new Material("White");
        bc.MaterialBlack = new Material("Black");
        bc.MaterialEdit = new Material("Edit");
        bc.MaterialUnActivation = new Material("UnActivation");
        bc.Textures = new Texture[6];
        for (int i = 0; i < 6; i++)
        {
            bc.Textures[i] = new Texture2D(300, 300) { name = "Face" + i };
        }
        bc.Gems = new Transform[0];
        bc.DigitalLabel = new Transform[9];
        for (int i = 0; i < 9; i++)
        {
            bc.DigitalLabel[i] = Engine.MakePrefab(new GameObject("Digit" + i)).transform;
            bc.DigitalLabel[i].gameObject.AddComponent<Renderer>();
            if (name == "C" || name == "P")
            {
                bc.DigitalLabel[i].gameObject.AddComponent<UISprite>();
            }
        }
        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                for (int z = -1; z <= 1; z++)
                {
                    Piece(cube.transform, new Vector3(x, y, z));
                }
            }
        }
        return bc;
    }

    // The slot of a position: front slice 0-8, back slice 10-18 seen from behind, middle slice 24/34/44/54 centres,
    // 27/37/47/57 edges and the core 64.
    public static int Slot(Vector3 p)
    {
        int x = (int)p.x, y = (int)p.y, z = (int)p.z;
        if (z != 0)
        {
            return z < 0 ? (y + 1) * 3 + x + 1 : 10 + (y + 1) * 3 + 1 - x;
        }
        int[,] middle = { { 47, 24, 27 }, { 54, 64, 44 }, { 57, 34, 37 } };
        return middle[x + 1, y + 1];
    }

    static void Piece(Transform cube, Vector3 p)
    {
        int slot = Slot(p);
        GameObject piece = CubeScene.Make("Box" + slot, cube, p * 102);
        EveryBox eb = piece.AddComponent<EveryBox>();
        eb.id = eb.InitId = slot;
        CubeScene.Make("Cube", piece.transform).AddComponent<Renderer>();
        for (int f = 0; f < 6; f++)
        {
            if (Vector3.Dot(p, Normal[f]) == 1)
            {
                int tid = f * 10 + ((int)Vector3.Dot(p, Upward[f]) + 1) * 3 + (int)Vector3.Dot(p, Across[f]) + 1;
                GameObject sticker = CubeScene.Make("Tc" + tid, piece.transform, Normal[f] * 51);
                sticker.transform.localRotation = Quaternion.LookRotation(-Normal[f], Upward[f]);
                sticker.AddComponent<BoxCollider>();
                sticker.AddComponent<TextureControl>().InitId = tid;
                sticker.AddComponent<TextureOnClick>();
            }
        }
        if (slot % 10 == 4 && slot != 64)
        {
            List<int> layer = new List<int>();
            for (int i = 0; i < 27; i++)
            {
                Vector3 q = new Vector3(i / 9 - 1, i / 3 % 3 - 1, i % 3 - 1);
                if (Vector3.Dot(q, p) == 1 && q != p)
                {
                    layer.Add(Slot(q));
                }
            }
            eb.FeatureBoxId = layer.ToArray();
        }
    }
}
