using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The pop-block game through its scene (`example -- pop`), played as a player plays it.
public class PopGameTests
{
    static test Load(int seed)
    {
        UnityEngine.Random.InitState(seed);
        Host.Settings(Path.Combine(Path.GetTempPath(), "pop-tests"), "Android");
        Assert.True(Host.Load("pop"));
        return Engine.Find("Board").GetComponent<test>();
    }

    // Runs frames until the board takes taps again (every box started and at rest, none bursting, state Normal), or
    // gives false once the board has ended and its leftover boxes are bursting.
    static bool Settle(test b)
    {
        for (int i = 0; i < 900 && !(b.AllSm.Count == 0 && b.Recycle.childCount > 0); i++)
        {
            if (b.state == test.GameState.Normal && b.AllSm.Count > 0 && b.Recycle.childCount == 0
                && b.AllSm.All(m => m.tempU != null && !m.ToDownOnoff && !m.ToUpOnOff && !m.ToLeftOnoff))
            {
                return true;
            }
            Engine.Step();
        }
        return false;
    }

    // The player's tap on one box through the host's `click`: the 100 boxes share the name "Box(Clone)", so the
    // test names the one the finger is on.
    static void Tap(StartMove box)
    {
        box.name = "Tapped";
        Assert.StartsWith("clicked", Host.Execute("click Tapped"));
        box.name = "Box(Clone)";
    }

    // The board's same-coloured groups by the grid rule (4-neighbours, Id = row * 10 + column), smallest first.
    static List<List<StartMove>> Groups(test b)
    {
        List<List<StartMove>> groups = new List<List<StartMove>>();
        foreach (StartMove box in b.AllSm.Where(m => !groups.Any(g => g.Contains(m))))
        {
            List<StartMove> group = new List<StartMove> { box };
            for (int i = 0; i < group.Count; i++)
            {
                StartMove m = group[i];
                group.AddRange(b.AllSm.Where(n => !group.Contains(n) && n.ColorIndex == m.ColorIndex
                    && Math.Abs(n.Id % 10 - m.Id % 10) + Math.Abs(n.Id / 10 - m.Id / 10) == 1).ToList());
            }
            groups.Add(group);
        }
        return groups.OrderBy(g => g.Count).ToList();
    }

    // Taps a group twice (with time for its highlight to spread) and gives the points it should score.
    static int Clear(List<StartMove> group)
    {
        Tap(group[0]);
        Engine.Run(20);
        Tap(group[0]);
        return 5 * group.Count * group.Count;
    }

    // Clears the largest group until the board has no pair left; gives the points scored.
    static int Play(test b)
    {
        int points = 0;
        while (Settle(b))
        {
            points += Clear(Groups(b).Last());
        }
        return points;
    }

    // Every box rests in its own cell, on the floor or on another box, and the filled columns start at the left.
    static void AssertPacked(test b)
    {
        Assert.Equal(b.AllSm.Count, b.AllSm.Select(m => m.Id).Distinct().Count());
        foreach (StartMove m in b.AllSm)
        {
            Assert.Equal(new Vector3(m.Id % 10 * 60, m.Id / 10 * 60, 0), m.transform.localPosition);
            Assert.True(m.Id < 10 || b.AllSm.Any(n => n.Id == m.Id - 10));
            Assert.True(m.Id % 10 == 0 || b.AllSm.Any(n => n.Id == m.Id % 10 - 1));
        }
    }

    [Fact]
    public void ALevelStartsWithTheBannerThenAHundredBoxesFallIntoTheGrid()
    {
        test b = Load(1);
        string labels = Host.Execute("labels");
        Assert.Contains("TopMuen/Level: Level 1", labels);
        Assert.Contains("TopMuen/Target: 1000", labels);
        Engine.Run(44);
        Assert.True(b.TopMuen.localPosition.y > 300 && b.transform.childCount == 0);
        Engine.Step();
        Assert.Equal(new Vector3(0, 300, 0), b.TopMuen.localPosition);
        Assert.Equal(100, b.AllSm.Count);
        Assert.True(b.AllSm.All(m => m.transform.localPosition.y >= 1000));
        Assert.True(Settle(b));
        AssertPacked(b);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FirstTapWhitensTheWholeSameColourGroupAndATapOnALoneBoxDoesNothing()
    {
        test b = Load(1);
        Assert.True(Settle(b));
        StartMove lone = Groups(b).First().Single();
        Color[] colours = b.AllSm.Select(m => m.tempU.color).ToArray();
        Tap(lone);
        Engine.Run(20);
        Assert.Equal(colours, b.AllSm.Select(m => m.tempU.color));

        List<StartMove> group = Groups(b).Last();
        Tap(group[group.Count / 2]);
        Engine.Run(20);
        Assert.Equal(b.AllSm.Select((m, i) => group.Contains(m) ? Color.white : colours[i]), b.AllSm.Select(m => m.tempU.color));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SecondTapBurstsTheGroupWithItsPointsDropsTheStacksClosesColumnsAndHints()
    {
        test b = Load(1);
        Assert.True(Settle(b));
        List<StartMove> group = Groups(b).Last();
        int n = group.Count, points = Clear(group);
        Assert.Equal(n - 1, b.Recycle.childCount);
        ShowText first = Engine.Find("TextLabel(Clone)").GetComponent<ShowText>();
        for (int k = 1; k < n; k++)
        {
            Engine.Run(6);
            Assert.Equal(n - 1 - k, b.Recycle.childCount);
        }
        Engine.Run(8);
        List<string> popups = Engine.Objects.Where(o => o.name == "TextLabel(Clone)").Select(o => o.GetComponent<UILabel>().text).ToList();
        Assert.Equal(Enumerable.Range(1, n).Select(k => 10 * k - 5).Append(points).OrderBy(p => p), popups.Select(int.Parse).OrderBy(p => p));
        Engine.Run(60);
        Assert.True(first == null);
        Assert.Equal(b.TargtShowLabel.localPosition, first.transform.localPosition);
        Assert.True(Settle(b));
        AssertPacked(b);
        Assert.Equal(100 - n, b.AllSm.Count);

        float[] alphas = Enumerable.Range(0, 240).Select(i =>
        {
            Engine.Step();
            return b.myUi.alpha;
        }).ToArray();
        Assert.True(b.FlashOn && alphas.Min() < 0.05f && alphas.Max() > 0.95f);
        Assert.True(Groups(b).Single(g => g.Any(m => m.tempU == b.myUi)).Count > 1);
        Assert.Equal(points.ToString(), b.TargtShowLabel.GetComponent<UILabel>().text);

        // Clear the largest group until a column empties: the columns right of it close up to the left.
        StartMove right;
        do
        {
            right = b.AllSm.First(m => m.Id == 9);
            points += Clear(Groups(b).Last());
            Assert.True(Settle(b));
            AssertPacked(b);
        }
        while (b.AllSm.Any(m => m.Id == 9));
        Assert.Equal(new Vector3(480, 0, 0), right.transform.localPosition);
        Assert.Equal(points, b.NowScore);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WithNoPairLeftTheRestBurstForNothingThenTheTargetGivesTheNextLevelOrGameOver()
    {
        test b = Load(14);
        int points = Play(b);
        Assert.True(b.AllSm.Count == 0 && b.Recycle.childCount > 0);
        Engine.Run(120);
        Assert.Equal(0, b.Recycle.childCount);
        Assert.Equal(points, b.NowScore);
        Assert.True(points >= 1000);
        string labels = Host.Execute("labels");
        Assert.Contains("TopMuen/Level: Level 2", labels);
        Assert.Contains("TopMuen/Target: 3000", labels);
        Assert.Equal(100, b.AllSm.Count);

        points += Play(b);
        GameObject over = null;
        for (int i = 0; i < 120 && (over = Engine.Find("overLabel(Clone)")) == null; i++)
        {
            Engine.Step();
        }
        Assert.Equal(points, b.NowScore);
        Assert.True(points < 3000);
        Assert.Equal("GameOver", over.GetComponent<UILabel>().text);
        Assert.Equal(new Vector3(270, 330, 0), over.transform.localPosition);
        Assert.Equal(new Vector3(20, 20, 1), over.transform.localScale);
        Engine.Run(61);
        Assert.Equal(new Vector3(100, 100, 1), over.transform.localScale);
        Assert.Empty(Engine.Errors);
    }

    // The player starts on Level 2's board while it still falls in, then clears the largest group every 260 frames:
    // a box that a clear moves while it falls neither stops in mid-air nor, landing again later, ends a later drop
    // before that drop has fallen (two boxes in one cell).
    [Fact]
    public void TappingTheNextLevelsBoardWhileItFallsInPlaysOnToGameOver()
    {
        test b = Load(7);
        int points = Play(b);
        for (int i = 0; i < 900 && b.AllSm.Count < 100; i++)
        {
            Engine.Step();
        }
        Engine.Run(90);
        Assert.Contains(b.AllSm, m => m.ToDownOnoff);
        GameObject over = null;
        for (int i = 0; i < 100 && (over = Engine.Find("overLabel(Clone)")) == null; i++)
        {
            List<StartMove> group = Groups(b).LastOrDefault();
            if (group != null && group.Count > 1)
            {
                points += Clear(group);
            }
            Engine.Run(240);
        }
        Assert.Empty(Engine.Errors);
        Assert.NotNull(over);
        Assert.Equal(2, b.Level);
        Assert.Equal(points, b.NowScore);
    }

    // The player clears the largest group every 260 frames: clears of 6, 6 and 6 in a row (seed 17), and a group of 11
    // whose stacks land after the new boxes (seed 2).
    [Theory]
    [InlineData(17)]
    [InlineData(2)]
    public void RefillModeRefillsTheClearedCellsFromAboveAndPlayGoesOn(int seed)
    {
        test b = Load(seed);
        b.GameMode = 1;
        Assert.True(Settle(b));
        List<StartMove> first = Groups(b).Last();
        int points = Clear(first);
        Assert.True(b.NewBoxSm.Count == first.Count && b.NewBoxSm.All(m => m.transform.localPosition.y >= 960));
        for (int i = 1; i < 7; i++)
        {
            Engine.Run(240);
            points += Clear(Groups(b).Last());
        }
        Assert.True(Settle(b));
        AssertPacked(b);
        Assert.Equal(100, b.AllSm.Count);
        Assert.Equal(points, b.NowScore);
        Assert.Empty(Engine.Errors);
    }
}
