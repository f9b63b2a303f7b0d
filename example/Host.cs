// The host's commands, shared by the start and the tests: build a scene, run frames, click, drag, read the labels.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class Host
{
    public static void Settings(string dataPath, string platform)
    {
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        Application.dataPath = dataPath;
        Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
    }

    // Builds the named scene inactive, as a scene file would hold it, then activates it and runs its first frame.
    public static bool Load(string scene)
    {
        Engine.Reset();
        GameObject root;
        switch (scene)
        {
            case "cube":
                root = CubeScene.Build();
                break;
            case "pop":
                root = PopScene.Build();
                break;
            case "blocks":
                root = BlocksScene.Build();
                break;
            default:
                return false;
        }
        Engine.Loaded();
        root.SetActive(true);
        Engine.Step();
        return true;
    }

    public static string Execute(string command)
    {
        string[] words = command.Trim().Split(new[] { ' ' }, 2);
        StringBuilder output = new StringBuilder();
        switch (words[0])
        {
            case "frames":
                Engine.Run(int.Parse(words[1]));
                break;
            case "click":
                GameObject target = Engine.Find(words[1]);
                output.AppendLine(target == null ? "no active " + words[1] : UICamera.Click(target) ? "clicked " + Engine.Path(target.transform) : "not reachable: " + words[1]);
                Engine.Step();
                break;
            case "drag":
                string[] d = words[1].Split(' ');
                Drag(float.Parse(d[0]), float.Parse(d[1]));
                break;
            case "labels":
                foreach (GameObject go in Engine.Objects)
                {
                    UILabel label = go.GetComponent<UILabel>();
                    if (label != null && go.activeInHierarchy && label.text != "" && label.alpha > 0 && go.transform.lossyScale.x != 0)
                    {
                        output.AppendLine(Engine.Path(go.transform) + ": " + label.text + (label.color == Color.gray ? " (off)" : ""));
                    }
                }
                break;
            case "":
                break;
            default:
                output.AppendLine("commands: frames N, click NAME, drag DX DY, labels, quit");
                break;
        }
        return output.ToString();
    }

    // Presses at the screen's centre, moves by (dx, dy) pixels over ten frames and releases.
    public static void Drag(float dx, float dy)
    {
        Vector3 start = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        for (int i = 0; i <= 11; i++)
        {
            float k = Mathf.Min(i, 10) / 10f;
            Input.SetMouse(start + new Vector3(dx * k, dy * k, 0), i <= 10);
            Engine.Step();
        }
    }
}
