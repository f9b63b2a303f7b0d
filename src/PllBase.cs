/*
 * Holds 21 move strings and helpers that test and filter candidate states given as int arrays. The
 * first four entries of each array are read as one group (uc) and the next four as another (ue).
 * The filters rely on BoxBase: positions in the first group are picked by SameIntinArrayIndex(s)
 * for value 0, and getCornerLR maps each to two positions in the second group. The methods then
 * check which of those hold 0. GetRotateStepStrings wraps a move list with a leading U turn for
 * restAngle and a trailing one for the remaining difference to rAngle.
 */
using UnityEngine;
using System.Collections.Generic;

public class PllBase
{

    /// <summary>
    /// Some entries hold two sequences split by a slash, and some use a ! suffix alongside the
    /// prime mark. They are only stored here and exposed through PllsData once init runs.
    /// </summary>
    private string plls01 = "(R U' R)(U R U R)(U' R' U' R2)";
    private string plls02 = "(R2 U)(R U R' U')(R' U')(R' U R')";
    private string plls03 = "L2 R2 D L2 R2 U2 L2 R2 D  L2 R2";
    private string plls04 = "(U R' U')(R U' R)(U R U')(R' U R U)(R2 U')(R' U)";
    private string plls05 = "R2 F2(R' B' R)F2(R' B R')";
    private string plls06 = "R B! R F2 R! B R F2 R2";
    private string plls07 = "R B! R! F R B R! F2 L! B L F L! B! L";
    private string plls08 = "(R U R' U')(R' F)(R2 U' R' U')(R U R' F')";
    private string plls09 = "(R U' R' U) (R U) F (R U R' U') F' (R2 F R F')";
    private string plls10 = "(R' U R' U') (B' D B' D' B2) (R' B' R B R)/(R' U R' U') y x2 (R' U R' U' R2) y x (R' U' R U R)";
    private string plls11 = "F(R U' R' U')(R U R' F')(R U R' U')(R' F R F')";
    private string plls12 = "(L' U R') (U2 L U' L' U2 L) (R U')/z (U' R D') (R2 U R' U' R2 U) z' (R U')";
    private string plls13 = "(R U R' F')(R U R' U')(R' F R2 U' R' U')";
    private string plls14 = "(R' U2)(R U2)(R' F)(R U R' U')(R' F' R2 U')";
    private string plls15 = "(R U2 R' U2) (R B' R' U') (R U R B R2 U) ";
    private string plls16 = "(R2 D' F U' F)(U F' D)(R2 B U' B')/(R'2 u' R U' R)(U R' u)(R2 f R' f')";
    private string plls17 = "(R U R')(F2 D' L U')(L' U L' D F2)/(R U R')y'(R2' u' R U')(R' U R' u R2)";
    private string plls18 = "(R2 D)(B' U B' U')(B D') (R2 F' U F)/(R2 u)(R' U R' U')(R u') (R2' F' U F)";
    private string plls19 = "(R' U' R) (B2 D) (L' U) (L U' L D' B2)/(R' d' F) (R2 u) (R' U) (R U' R u' R'2)";
    private string plls20 = "(L' U R') (U2 L U' L')( R U R')(U2 L U')(R U')/z (U' R D') (R2 U R' U')z'( R U R')z (R2 U R')z' (R U')";
    private string plls21 = "(R U' R' U) (R B U B') (R' U') (R B' R B) (R' U R')/(R U' R' U) X' (R U F U') (R' F') (R U' R U) x (R' U R')";

    /// <summary>
    /// Stays null until init runs.
    /// </summary>
    public string[] PllsData;
    public PllBase()
    {
    }

    public void init()
    {
        PllsData = new string[] { plls01, plls02, plls03, plls04, plls05, plls06, plls07, plls08, plls09, plls10,
        plls11,plls12,plls13,plls14,plls15,plls16,plls17,plls18,plls19,plls20,
        plls21};
    }


    /// <summary>
    /// Folds the out-of-range sums GetRotateStepStrings can produce back into {0, 90, 180, -90}:
    /// -180 becomes 180, -270 becomes 90, 270 becomes -90, and ±360 becomes 0. Any other value,
    /// such as 450, passes through unchanged.
    /// </summary>
    public int NormAngle(int i)
    {
        if (i == -180)
        {
            return 180;
        }
        else if (i == -270)
        {
            return 90;
        }
        else if (i == 270)
        {
            return -90;
        }
        else if (i == 360 || i == -360)
        {
            return 0;
        }
        return i;
    }
    /// <summary>
    /// 拍出所有有未复原的
    /// </summary>
    public List<int[]> removeError(List<int[]> list)
    {
        // Builds a new list and leaves the input untouched. Because the walk runs from the end,
        // survivors come out in reverse input order. Each array needs at least eight entries. An
        // entry stays only when BoxBase.IsSameIntinList(0, …) holds for both its first four and
        // its next four values.
        List<int[]> newlist = new List<int[]>();
        int len = list.Count;
        while (len > 0)
        {
            len--;
            var arr = list[len];
            int[] ucarr = { arr[0], arr[1], arr[2], arr[3] };
            int[] uearr = { arr[4], arr[5], arr[6], arr[7] };
            bool ucisSame = BoxBase.IsSameIntinList(0, ucarr);
            bool ueisSame = BoxBase.IsSameIntinList(0, uearr);
            if (ucisSame && ueisSame)
            {
                newlist.Add(list[len]);
            }
        }

        return newlist;
    }
    /// <summary>
    /// 拍出所有有未复原的
    /// </summary>
    public List<int[]> removeError1(List<int[]> list, ref int coIndex)
    {
        // Filters list in place and returns the same list object. An entry survives when at least
        // one of the two second-group positions that getCornerLR gives for its first-group
        // position holds 0. Walking from the end lets RemoveAt run without skipping entries. It
        // also means coIndex ends up describing the earliest survivor: -1 when its LR.x position
        // is 0, otherwise 1. With no survivors, coIndex keeps the caller's value.
        int len = list.Count;
        while (len > 0)
        {
            len--;
            var arr = list[len];
            int[] ucarr = { arr[0], arr[1], arr[2], arr[3] };
            int[] uearr = { arr[4], arr[5], arr[6], arr[7] };
            int index = BoxBase.SameIntinArrayIndex(0, ucarr);
            Vector2 LR = BoxBase.getCornerLR(index);
            if (uearr[(int)LR.x] == 0 || uearr[(int)LR.y] == 0)//可以组合
            {
                coIndex = uearr[(int)LR.x] == 0 ? -1 : 1;//如果左变相同，那-1，否则1
            }
            else
            {
                list.RemoveAt(len);
            }
        }

        return list;
    }

    /// <summary>
    /// Returns true for the first candidate whose two mapped second-group positions both hold 0,
    /// and sets index to the LR.y one. When it returns false, index keeps the caller's value.
    /// </summary>
    public bool isUcConnect2Ue(int[] array, ref int index)
    {
        int[] ucarr = { array[0], array[1], array[2], array[3] };
        int[] uearr = { array[4], array[5], array[6], array[7] };
        List<int> indexs = BoxBase.SameIntinArrayIndexs(0, ucarr);
        foreach (var i in indexs)
        {
            Vector2 LR = BoxBase.getCornerLR(i);
            if (uearr[(int)LR.x] == 0 && uearr[(int)LR.y] == 0)
            {
                index = (int)LR.y;
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// 判断是uclr不为0 和uelr为0
    /// </summary>
    public int isUcConnect2UeLR(int[] array)
    {
        int[] ucarr = { array[0], array[1], array[2], array[3] };
        int[] uearr = { array[4], array[5], array[6], array[7] };
        List<int> indexs = BoxBase.SameIntinArrayIndexs(0, ucarr);
        foreach (var i in indexs)
        {
            Vector2 LR = BoxBase.getCornerLR(i);
            if (uearr[(int)LR.x] == 0 && uearr[(int)LR.y] != 0)
            {
                return -1;
            }
            else if (uearr[(int)LR.x] != 0 && uearr[(int)LR.y] == 0)
            {
                return 1;
            }
        }
        return 0;
    }


    /// <summary>
    /// Returns the first mapped position that holds 0, or -1 when there is none. It checks only
    /// LR.x when lr is -1 and only LR.y for any other lr, so the default argument looks on the x
    /// side.
    /// </summary>
    public int isUcConnect2UeLRindex(int[] array, int lr = -1)
    {
        int[] ucarr = { array[0], array[1], array[2], array[3] };
        int[] uearr = { array[4], array[5], array[6], array[7] };
        List<int> indexs = BoxBase.SameIntinArrayIndexs(0, ucarr);
        foreach (var i in indexs)
        {
            Vector2 LR = BoxBase.getCornerLR(i);
            if (lr == -1)
            {
                if (uearr[(int)LR.x] == 0)
                {
                    return (int)LR.x;
                }
            }
            else
            {
                if (uearr[(int)LR.y] == 0)
                {
                    return (int)LR.y;
                }
            }

        }
        return -1;
    }
    /// <summary>
    /// Combines the two methods above. For the first candidate with exactly one mapped position at
    /// 0, it returns that position and sets lr to -1 for LR.x or 1 for LR.y. With no such candidate
    /// it returns 0 and leaves lr as passed in, so callers tell the cases apart by lr.
    /// </summary>
    public int isUcConnect2UeLRindexRefLR(int[] array, ref int lr)
    {
        int[] ucarr = { array[0], array[1], array[2], array[3] };
        int[] uearr = { array[4], array[5], array[6], array[7] };
        List<int> indexs = BoxBase.SameIntinArrayIndexs(0, ucarr);
        foreach (var i in indexs)
        {
            Vector2 LR = BoxBase.getCornerLR(i);
            if (uearr[(int)LR.x] == 0 && uearr[(int)LR.y] != 0)
            {
                lr = -1;
                return (int)LR.x;
            }
            else if (uearr[(int)LR.x] != 0 && uearr[(int)LR.y] == 0)
            {
                lr = 1;
                return (int)LR.y;
            }
        }
        return 0;
    }

    /// <summary>
    /// 判断uc或者ue存不存在扭转的部件
    /// </summary>
    public bool isUcUeCoRotatio(int[] array)
    {
        // Any negative value in the whole array counts, not only the first eight; an empty array
        // gives false.
        foreach (var value in array)
        {
            if (value < 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    ///  拍出所有最大没有复原的
    /// </summary>
    public List<int[]> removeError2(List<int[]> list)
    {
        // Scores each entry by BoxBase.SameIntinArray(0, …) over its first four values. It then
        // removes in place every entry scoring below the highest and returns the same list. Ties
        // all survive: scores 2, 4, 4 keep the last two entries. max starts at 0, so if every
        // score were below 0, every entry would be removed.
        int[] nlist = new int[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            var arr = list[i];
            int[] ucarr = { arr[0], arr[1], arr[2], arr[3] };
            nlist[i] = BoxBase.SameIntinArray(0, ucarr);
        }
        int max = 0;
        foreach (var n in nlist)
        {
            if (n > max) max = n;
        }

        // Walking backward lets RemoveAt shrink the list without shifting entries that are still
        // to be checked.
        int len = list.Count;
        while (len > 0)
        {
            len--;
            var arr = list[len];
            int[] ucarr = { arr[0], arr[1], arr[2], arr[3] };
            int comp = BoxBase.SameIntinArray(0, ucarr);
            if (max > comp)
            {
                list.RemoveAt(len);
            }
        }

        return list;
    }
    /// <summary>
    /// Returns sk with a leading U turn when restAngle is nonzero and a trailing U turn for
    /// NormAngle(rAngle - restAngle) when that is nonzero. With both zero it returns sk itself, not
    /// a copy. Suffixes: -90 gives U', 180 gives U2, and any other nonzero angle gives plain U.
    /// Example: rAngle 90 and restAngle -90 give U' first, then 90 + 90 = 180, so U2 last.
    /// </summary>
    public string[] GetRotateStepStrings(int rAngle, int restAngle, string[] sk)
    {
        var rsk = new string[] { };
        var rlsk = new string[] { };
        string replay = string.Empty;
        if (restAngle != 0)
        {
            rsk = new string[sk.Length + 1];
            if (restAngle == -90)
            {
                replay = "'";
            }
            else if (restAngle == 180)
            {
                replay = "2";
            }
            rsk[0] = "U" + replay;
            sk.CopyTo(rsk, 1);
        }
        else
        {
            rsk = sk;
        }

        // With both angles in {0, 90, 180, -90}, the difference lies between -270 and 270, which
        // NormAngle folds back; for example, -90 - 180 = -270 becomes 90.
        int josAngle = rAngle + -restAngle;
        josAngle = NormAngle(josAngle);
        if (josAngle != 0)
        {
            rlsk = new string[rsk.Length + 1];
            // Without this reset, a josAngle of 90 would reuse the leading turn's suffix instead
            // of a plain U.
            replay = string.Empty;
            if (josAngle == -90)
            {
                replay = "'";
            }
            else if (josAngle == 180)
            {
                replay = "2";
            }
            rsk.CopyTo(rlsk, 0);
            rlsk[rsk.Length] = "U" + replay;

        }
        else
        {
            rlsk = rsk;
        }

        return rlsk;
    }
}
