/*
 * Checks the cube rules that need no scene: the ring tables of IdRotation for face turns, and
 * BoxBase's angle snapping, step-name parsing, line angle, turn merging and the web and angle
 * codes. The Table delegate lets the three ring tables share one theory, and Turn turns a table's
 * output into a map from each ring id to the id it moves to. The Streamline test swaps the static
 * BoxBase.allPos for an empty list and always puts it back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CubeRulesTests
{
    /// <summary>
    /// Matches IdRotation.ChangeID_S and ChangeID_B: the ring comes back through ref, and the
    /// returned list holds, position by position, the id each ring entry moves to.
    /// </summary>
    delegate List<int> Table(int centerId, int angle, ref int[] ring);

    // ChangeId_Ec returns the bare ring digits but ids offset by the face, so the ring is offset too.
    static List<int> ChangeIdEc(int centerId, int angle, ref int[] ring)
    {
        List<int> to = IdRotation.ChangeId_Ec(centerId, angle, ref ring);
        // Integer division keeps the face's tens, so for centre 24 the offset is 20 and ring digit
        // 3 becomes id 23.
        ring = ring.Select(d => centerId / 10 * 10 + d).ToArray();
        return to;
    }

    /// <summary>
    /// The ring starts null because the table fills it; if a ring id appeared twice, its last
    /// target would win in the map.
    /// </summary>
    static Dictionary<int, int> Turn(Table table, int centerId, int angle)
    {
        int[] ring = null;
        List<int> to = table(centerId, angle, ref ring);
        Dictionary<int, int> map = new Dictionary<int, int>();
        for (int i = 0; i < ring.Length; i++)
        {
            map[ring[i]] = to[i];
        }
        return map;
    }

    [Theory]
    [InlineData("S")]
    [InlineData("Ec")]
    [InlineData("B")]
    public void QuarterTurnsMoveEveryRingIdAndTheReverseOrFourTurnsRestoreIt(string kind)
    {
        // The cast gives the conditional a type, since method groups alone have none.
        Table table = kind == "S" ? IdRotation.ChangeID_S : kind == "B" ? (Table)IdRotation.ChangeID_B : ChangeIdEc;
        for (int face = 0; face < 6; face++)
        {
            // Centre ids run 4, 14, 24, 34, 44, 54.
            int center = face * 10 + 4;
            Dictionary<int, int> plus = Turn(table, center, 90);
            Dictionary<int, int> minus = Turn(table, center, -90);
            Dictionary<int, int> half = Turn(table, center, 180);
            // Equal sorted keys and values mean the turn only permutes the ring's own ids.
            Assert.Equal(plus.Keys.OrderBy(k => k), plus.Values.OrderBy(v => v));
            foreach (int id in plus.Keys)
            {
                // No id stays put, -90 undoes +90, 180 is two quarter turns and is its own
                // inverse, and four quarter turns give the start back.
                Assert.NotEqual(id, plus[id]);
                Assert.Equal(id, minus[plus[id]]);
                Assert.Equal(half[id], plus[plus[id]]);
                Assert.Equal(id, half[half[id]]);
                Assert.Equal(id, plus[plus[plus[plus[id]]]]);
            }
        }
    }

    [Theory]
    [InlineData(89.6f, 90)]
    [InlineData(89.2f, 90)]
    [InlineData(90.7f, 90)]
    [InlineData(-179f, -180)]
    [InlineData(360f, 0)]
    [InlineData(-450f, -90)]
    public void IntAbsSnapsToAQuarterTurnAndKeepsTheSignBelowOneTurn(float angle, int expected)
    {
        // Whole turns are dropped before snapping, so 360 gives 0 and -450 gives -90, while -179
        // still snaps to -180.
        Assert.Equal(expected, BoxBase.IntAbs(angle));
    }

    [Theory]
    [InlineData("F", 4, 90)]
    [InlineData("B'", 14, -90)]
    [InlineData("L2", 24, 180)]
    [InlineData("R'2", 34, 180)]
    [InlineData("U", 44, 90)]
    [InlineData("D'", 54, -90)]
    [InlineData("D", 54, 90)]
    public void StepNameGivesTheFaceCentreAndAngle(string step, int centre, int angle)
    {
        int got = 0;
        // The face centre is returned and the angle written through ref; a prime gives -90, a 2
        // gives 180, and "R'2" is still 180.
        Assert.Equal(centre, BoxBase.GetStepIdandAngle(step, ref got));
        Assert.Equal(angle, got);
    }

    // The N×N arrow buttons turn by this angle, in degrees on every path.
    [Theory]
    [InlineData(0, 1, 90)]
    [InlineData(-1, 0, 180)]
    public void TheAngleBetweenTwoLinesIsInDegrees(float x, float y, float angle)
    {
        // The last argument is the precision: the angle must match to three decimal places.
        Assert.Equal(angle, BoxBase.Get2LineAngle(Vector2.zero, new Vector2(x, y), new Vector2(1, 0)), 3);
    }

    // Steps are "id:angle", or "T" for a tween entry.
    [Theory]
    [InlineData("4:90 4:90", "4:180")]
    [InlineData("34:90 34:-90", "")]
    [InlineData("4:-90 4:180", "4:90")]
    [InlineData("24:90 T 24:180", "24:-90 T")]
    [InlineData("44:90 4:90 4:-90 44:90", "44:180")]
    [InlineData("4:90 T T 14:90", "4:90 T 14:90")]
    public void StreamlineMergesNeighbouringTurnsOfOneFace(string steps, string expected)
    {
        // allPos is static, so the test works on a fresh list and restores the saved one in
        // finally, whatever the assertions do.
        List<BoxPos> saved = BoxBase.allPos;
        BoxBase.allPos = new List<BoxPos>();
        try
        {
            List<BoxPos> bp = steps.Split(' ').Select(s => s == "T"
                ? new BoxPos { isItween = true }
                : new BoxPos { id = int.Parse(s.Split(':')[0]), angle = float.Parse(s.Split(':')[1]) }).ToList();
            List<BoxPos> result = BoxBase.Streamline(bp);
            // Streamline edits the list it is given and returns that same list.
            Assert.Same(bp, result);
            Assert.Equal(expected, string.Join(" ", result.Select(b => b.isItween ? "T" : b.id + ":" + b.angle)));
        }
        finally
        {
            BoxBase.allPos = saved;
        }
    }

    [Fact]
    public void WebCodesAndAngleCodesRoundTrip()
    {
        foreach (string code in new[] { "NHP", "ZNH", "PZN" })
        {
            // Each code read to angles and back gives the same three letters under "R".
            Assert.Equal(code, BoxBase.CubetoWebCode(BoxBase.WebCodetoCube(code, "R"), "R"));
        }
        Assert.Equal(new Vector3(-90, 180, 90), BoxBase.WebCodetoCube("NHP", "R"));
        // Under "R", 270 reads like -90, -180 like 180, and 44 falls to the zero code.
        Assert.Equal("NHZ", BoxBase.CubetoWebCode(new Vector3(270, -180, 44), "R"));
        Assert.Equal("NPZ", BoxBase.CubetoWebCode(BoxBase.WebCodetoCube("NPZ", "P"), "P"));
        Assert.Equal(new Vector3(-102, 102, 0), BoxBase.WebCodetoCube("NPZ", "P"));
        Assert.Equal("NPZ", BoxBase.CubetoWebCode(new Vector3(-52, 52, 51), "P"));
        foreach (int angle in new[] { -90, 0, 90, 180 })
        {
            // Only -90, 0, 90 and 180 are checked to round-trip; other angles land on one of their
            // codes.
            Assert.Equal(angle, BoxBase.CodeToAngle(BoxBase.AngleToCode(angle)));
        }
        Assert.Equal("N", BoxBase.AngleToCode(270));
        Assert.Equal("H", BoxBase.AngleToCode(-180));
    }
}
