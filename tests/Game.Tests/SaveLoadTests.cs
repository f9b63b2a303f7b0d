/*
 * Checks that saving two boxes with _GameSaveLoad and then loading into two fresh boxes restores
 * each box's id, local position and rotation, plus the three extra values.
 * Application.persistentDataPath is pointed at a random temporary folder so the save file lands
 * there, and the finally block restores the path and deletes the folder.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveLoadTests
{
    // Inactive, so EveryBox.Awake (which needs a parent with BoxesControl) never runs.
    static EveryBox Box(string name, int id, Vector3 pos, Vector3 euler)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        EveryBox eb = go.AddComponent<EveryBox>();
        eb.id = id;
        eb.transform.localPosition = pos;
        eb.transform.localEulerAngles = euler;
        return eb;
    }

    [Fact]
    public void CreateXmlThenLoadXmlRestoresIdsPosesAndTurn()
    {
        Engine.Reset();
        string saved = Application.persistentDataPath;
        string root = Path.Combine(Path.GetTempPath(), "cube-save-" + Path.GetRandomFileName());
        Directory.CreateDirectory(root);
        // The save file is expected at this data folder plus the step name plus "Data.xml".
        Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(root, "data")).FullName;
        try
        {
            List<EveryBox> before = new List<EveryBox>
            {
                Box("a", 4, new Vector3(0, 0, -102), new Vector3(0, 90, 0)),
                Box("b", 37, new Vector3(102, 0, 0), new Vector3(0, 0, 270)),
            };
            new _GameSaveLoad().CreateXML(before, 34, -90, 180f, "Step_1");
            Assert.True(File.Exists(Path.Combine(root, "data", "Step_1Data.xml")));

            List<EveryBox> after = new List<EveryBox>
            {
                Box("c", 0, Vector3.zero, Vector3.zero),
                Box("d", 0, Vector3.zero, Vector3.zero),
            };
            int ebId = 0;
            int angle = 0;
            float formAngle = 0;
            // All targets start at zero, so each assertion proves the value came from the file.
            new _GameSaveLoad().LoadXML(after, ref ebId, ref angle, ref formAngle, "Step_1");

            Assert.Equal(34, ebId);
            Assert.Equal(-90, angle);
            Assert.Equal(180f, formAngle);
            for (int i = 0; i < before.Count; i++)
            {
                Assert.Equal(before[i].id, after[i].id);
                Assert.Equal(before[i].transform.localPosition, after[i].transform.localPosition);
                // Rotations are compared by angle because Euler triples such as 270 may read back
                // as an equivalent form.
                Assert.True(Quaternion.Angle(before[i].transform.localRotation, after[i].transform.localRotation) < 0.5f);
            }
        }
        finally
        {
            // Restoring the path first keeps later tests from using the deleted folder.
            Application.persistentDataPath = saved;
            Directory.Delete(root, true);
        }
    }
}
