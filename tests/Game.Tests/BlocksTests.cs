using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The trigger-block prototype through its scene (`example -- blocks`): the engine stand-in's trigger contacts drive it.
public class BlocksTests
{
    static TObottom Box(int column, int row)
    {
        GameObject go = Engine.Find("Column" + column + "/Box" + row);
        return go == null ? null : go.GetComponent<TObottom>();
    }

    [Fact]
    public void BoxesStackATapWhitensTheGroupASecondDestroysItAndTheNextColumnClosesTheGap()
    {
        UnityEngine.Random.InitState(1);
        Host.Settings(Path.Combine(Path.GetTempPath(), "blocks-tests"), "Android");
        Assert.True(Host.Load("blocks"));
        Engine.Run(60);
        List<TObottom> boxes = new List<TObottom>();
        for (int c = 0; c < BlocksScene.Heights.Length; c++)
        {
            for (int r = 0; r < BlocksScene.Heights[c]; r++)
            {
                TObottom box = Box(c, r);
                Assert.False(box.ONoff);
                Assert.Equal(c * BlocksScene.Pitch, box.transform.position.x);
                Assert.Equal(r * 60, box.transform.position.y, 3);
                Assert.Equal(r == 0 ? "Bound" : "Box" + (r - 1), box.BottomBox.name);
                boxes.Add(box);
            }
        }

        // The group of Column2/Box0 by the grid: same colour, next to each other in a column or a row.
        List<TObottom> group = new List<TObottom> { Box(2, 0) };
        for (int i = 0; i < group.Count; i++)
        {
            Vector3 p = group[i].transform.position;
            group.AddRange(boxes.Where(n => !group.Contains(n) && n.ColorIndex == group[i].ColorIndex
                && Math.Abs(n.transform.position.x - p.x) + Math.Abs(n.transform.position.y - p.y) < 63).ToList());
        }
        Assert.True(group.Count > 1);
        // A tap on the middle member, Column3/Box0, flags the edge member Column2/Box0 in two frames.
        Assert.Equal("clicked BlocksScene/Column3/Box0", Host.Execute("click Column3/Box0").Trim());
        Engine.Run(group.Count);
        foreach (TObottom box in boxes)
        {
            Assert.Equal(group.Contains(box), box.tempU.color == Color.white);
        }
        // Each member is kept once, with the group's colour to give back.
        Assert.Equal(group.Count, StaticList.AllCheakedBox.Count);
        Assert.Equal(group[0].ColorIndex, Array.IndexOf(new[] { Color.green, Color.blue, Color.red }, StaticList.BoxColor));

        Host.Execute("click Column2/Box0");
        Engine.Run(120);
        Assert.All(group, box => Assert.True(box == null));
        Assert.Null(Engine.Find("Column2"));
        foreach (TObottom box in boxes.Where(b => b != null))
        {
            int row = boxes.Count(b => b != null && b.transform.parent == box.transform.parent && b.transform.position.y < box.transform.position.y);
            Assert.False(box.ONoff);
            Assert.Equal(row * 60, box.transform.position.y, 3);
        }
        // Column 3 slid left until its left sensors touched column 1; column 4 watches column 3, which is not empty.
        Assert.InRange(Engine.Find("Column3").transform.position.x, 2 * BlocksScene.Pitch, 2 * BlocksScene.Pitch + 1);
        Assert.Equal(Box(1, 0).transform, Box(3, 1).LeftBox);
        Assert.Equal(4 * BlocksScene.Pitch, Engine.Find("Column4").transform.position.x);
        Assert.Empty(Engine.Errors);
    }
}
