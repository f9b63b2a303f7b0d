// The host's commands, shared by the start and the tests: build a scene, run frames, click, drag, read the labels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
    public static void Settings(string dataPath, string platform)
    {
        // The data folder is created first, then both application paths point at it; the platform
        // is set by its enum name, and Enum.Parse throws for a name that is not a RuntimePlatform
        // member.
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        Application.dataPath = dataPath;
        Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
    }

    /// <summary>
    /// The value each resettable static field of the game's assembly held when Load first ran,
    /// captured once and reused by every later Load.
    /// </summary>
    static Dictionary<FieldInfo, object> firstValues;

    // Starts the program anew (the game's static fields back to their first values), builds the named scene
    // inactive, as a scene file would hold it, then activates it and runs its first frame.
    public static bool Load(string scene)
    {
        Engine.Reset();
        if (firstValues == null)
        {
            firstValues = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(BoxBase).Assembly.GetTypes())
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Constants and readonly fields are skipped, and so are fields of open generic
                    // types, whose static values cannot be read without type arguments.
                    if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters)
                    {
                        firstValues[f] = f.GetValue(null);
                    }
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> first in firstValues)
        {
            object v = first.Value;
            // Arrays come back as shallow clones, and other collections as new instances built
            // from the saved one through a constructor that takes it, so a run's changes never
            // reach the saved value: a static List<int> saved as {1, 2} is a fresh list holding 1
            // and 2 after every Load. Null and all other values are set back as they are, so other
            // objects are shared between runs.
            first.Key.SetValue(null, v is Array ? ((Array)v).Clone() : v is ICollection ? Activator.CreateInstance(v.GetType(), v) : v);
        }
        GameObject root;
        // An unknown name returns false after the reset and restore, with nothing built;
        // pop-refill is PopScene built with the argument 1.
        switch (scene)
        {
            case "cube":
                root = CubeScene.Build();
                break;
            case "pop":
                root = PopScene.Build();
                break;
            case "pop-refill":
                root = PopScene.Build(1);
                break;
            case "blocks":
                root = BlocksScene.Build();
                break;
            default:
                return false;
        }
        // Engine.Loaded runs while the tree is still inactive; then the root is activated and one
        // Step runs the scene's first frame.
        Engine.Loaded();
        root.SetActive(true);
        Engine.Step();
        return true;
    }

    public static string Execute(string command)
    {
        // The command is split at its first space only, so tap 10 20 gives the word tap and the
        // rest 10 20, which tap splits again; a blank command gives one empty word and no output.
        string[] words = command.Trim().Split(new[] { ' ' }, 2);
        StringBuilder output = new StringBuilder();
        switch (words[0])
        {
            case "frames":
                Engine.Run(int.Parse(words[1]));
                break;
            case "click":
                // A tap as the phone gives it: the touch is down for a frame, then NGUI's messages, then it is up.
                GameObject target = Engine.Find(words[1]);
                // The press is at the screen's centre whatever the target is; UICamera.Click sends
                // the click to the found object itself, and the output reads no active, clicked
                // with the object's path, or not reachable.
                Vector3 centre = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                Input.SetMouse(centre, true);
                Engine.Step();
                output.AppendLine(target == null ? "no active " + words[1] : UICamera.Click(target) ? "clicked " + Engine.Path(target.transform) : "not reachable: " + words[1]);
                Input.SetMouse(centre, false);
                Engine.Step();
                break;
            case "tap":
                string[] p = words[1].Split(' ');
                Vector3 at = new Vector3(float.Parse(p[0]), float.Parse(p[1]), 0);
                Input.SetMouse(at, true);
                Engine.Step();
                GameObject touched = UICamera.Touch(at);
                output.AppendLine(touched == null ? "nothing there" : "tapped " + Engine.Path(touched.transform));
                Input.SetMouse(at, false);
                Engine.Step();
                break;
            case "sprites":
                // Lists each active sprite with alpha above zero, giving its screen position
                // through Camera.main rounded to whole pixels and its colour; with no main camera,
                // nothing is listed.
                Camera view = Camera.main;
                foreach (GameObject go in Engine.Objects)
                {
                    UISprite sprite = go.GetComponent<UISprite>();
                    if (sprite != null && view != null && go.activeInHierarchy && sprite.alpha > 0)
                    {
                        Vector3 s = view.WorldToScreenPoint(go.transform.position);
                        output.AppendLine(Engine.Path(go.transform) + " at " + Mathf.RoundToInt(s.x) + " " + Mathf.RoundToInt(s.y) + " " + sprite.color);
                    }
                }
                break;
            case "drag":
                string[] d = words[1].Split(' ');
                Drag(float.Parse(d[0]), float.Parse(d[1]));
                break;
            case "labels":
                foreach (GameObject go in Engine.Objects)
                {
                    UILabel label = go.GetComponent<UILabel>();
                    // Only active labels that have text, alpha above zero and a world x scale
                    // other than zero are listed, and a gray label is marked off.
                    if (label != null && go.activeInHierarchy && label.text != "" && label.alpha > 0 && go.transform.lossyScale.x != 0)
                    {
                        output.AppendLine(Engine.Path(go.transform) + ": " + label.text + (label.color == Color.gray ? " (off)" : ""));
                    }
                }
                break;
            case "":
                break;
            default:
                output.AppendLine("commands: frames N, click NAME, tap X Y, drag DX DY, labels, sprites, quit");
                break;
        }
        return output.ToString();
    }

    // Presses at the screen's centre, moves by (dx, dy) pixels over ten frames and releases.
    public static void Drag(float dx, float dy)
    {
        Vector3 start = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        // i runs from 0 to 11, twelve frames. For i from 0 to 10, k goes 0, 0.1 ... 1 with the
        // button down, so a drag of 100 0 is at +50 on frame 6 and +100 on frame 11; at i 11, k
        // stays 1 and the button is released at the end point.
        for (int i = 0; i <= 11; i++)
        {
            float k = Mathf.Min(i, 10) / 10f;
            Input.SetMouse(start + new Vector3(dx * k, dy * k, 0), i <= 10);
            Engine.Step();
        }
    }
}
