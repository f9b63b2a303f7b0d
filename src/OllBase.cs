/*
 * Recognises which of 57 stored top-layer patterns the cube shows, at which quarter-turn offset,
 * and keeps a move string for each pattern. init fills three parallel tables: OllsData with the
 * move strings, Olldata with position patterns, and rotateOll with four orderings of the same
 * twelve texture ids. init must run before GetOllIndex. GetOllIndex takes each ordering in turn
 * and reduces it to the ascending positions whose key has InitColor 4. It then looks for an exact
 * match among the patterns. The first hit gives the pattern index, which also indexes OllsData,
 * and the ordering gives the angle.
 */
using UnityEngine;
using System.Collections.Generic;

public class OllBase
{
    /// <summary>
    /// Each pattern lists positions 0 to 11 within one ordering, in ascending order. The order is
    /// required because isSameInt compares element by element and GetTopYellows emits positions
    /// ascending. If two patterns had equal contents, only the earlier one could ever be returned,
    /// since the first match wins.
    /// </summary>
    private int[] oll01 = new int[] { 0, 3, 9 };
    private int[] oll02 = new int[] { 2, 5, 8 };
    private int[] oll03 = new int[] { 3, 5, 9, 11 };
    private int[] oll04 = new int[] { 2, 6, 9, 11 };
    private int[] oll05 = new int[] { 0, 8 };
    private int[] oll06 = new int[] { 0, 2 };
    private int[] oll07 = new int[] { 2, 9 };
    private int[] oll08 = new int[] { 1, 3, 4, 5, 7, 9, 10, 11 };
    private int[] oll09 = new int[] { 1, 2, 4, 6, 7, 9, 10, 11 };
    private int[] oll10 = new int[] { 1, 4, 5, 7, 8, 10, 11 };
    private int[] oll11 = new int[] { 0, 1, 3, 4, 7, 9, 10 };
    private int[] oll12 = new int[] { 1, 4, 6, 7, 10, 11 };
    private int[] oll13 = new int[] { 1, 4, 6, 7, 8, 10 };
    private int[] oll14 = new int[] { 1, 3, 4, 7, 10, 11 };
    private int[] oll15 = new int[] { 1, 4, 7, 10 };
    private int[] oll16 = new int[] { 1, 2, 6, 7, 9, 11 };
    private int[] oll17 = new int[] { 0, 3, 4, 5, 8, 10 };
    private int[] oll18 = new int[] { 1, 3, 5, 7, 9, 11 };
    private int[] oll19 = new int[] { 3, 4, 5, 9, 10, 11 };
    private int[] oll20 = new int[] { 1, 2, 5, 7, 8 };
    private int[] oll21 = new int[] { 0, 1, 6, 7, 9 };
    private int[] oll22 = new int[] { 1, 5, 7, 8, 11 };
    private int[] oll23 = new int[] { 0, 1, 3, 7, 9 };
    private int[] oll24 = new int[] { 0, 1, 7, 8 };
    private int[] oll25 = new int[] { 1, 7, 9, 11 };
    private int[] oll26 = new int[] { 1, 7 };
    private int[] oll27 = new int[] { 1, 4 };
    private int[] oll28 = new int[] { 1, 3, 7, 8 };
    private int[] oll29 = new int[] { 1, 6, 7, 11 };
    private int[] oll30 = new int[] { 1, 3, 7, 11 };
    private int[] oll31 = new int[] { 3, 4, 5, 10 };
    private int[] oll32 = new int[] { 0, 1, 8, 10 };
    private int[] oll33 = new int[] { 0, 7, 8, 10 };
    private int[] oll34 = new int[] { 3, 4, 5, 7 };
    private int[] oll35 = new int[] { 7, 9, 10, 11 };
    private int[] oll36 = new int[] { 0, 1, 4, 5 };
    private int[] oll37 = new int[] { 0, 5, 7, 10 };
    private int[] oll38 = new int[] { 5, 7, 8, 10, 11 };
    private int[] oll39 = new int[] { 0, 1, 3, 9, 10 };
    private int[] oll40 = new int[] { 0, 3, 4, 6, 7 };
    private int[] oll41 = new int[] { 1, 2, 4, 5, 8 };
    private int[] oll42 = new int[] { 2, 5, 7, 8, 10 };
    private int[] oll43 = new int[] { 0, 1, 3, 6, 10 };
    private int[] oll44 = new int[] { 0, 1, 4, 6, 9 };
    private int[] oll45 = new int[] { 2, 4, 7, 8, 11 };
    private int[] oll46 = new int[] { 0, 1, 2, 4, 6, 8 };
    private int[] oll47 = new int[] { 2, 4, 6, 7, 9, 11 };
    private int[] oll48 = new int[] { 0, 2, 4, 6, 7, 8 };
    private int[] oll49 = new int[] { 1, 2, 4, 6, 9, 11 };
    private int[] oll50 = new int[] { 0, 1, 3, 4, 5, 8 };
    private int[] oll51 = new int[] { 0, 3, 4, 5, 7, 8 };
    private int[] oll52 = new int[] { 3, 7, 10, 11 };
    private int[] oll53 = new int[] { 0, 1, 4, 8 };
    private int[] oll54 = new int[] { 1, 6, 8, 10 };
    private int[] oll55 = new int[] { 0, 2, 7, 10 };
    private int[] oll56 = new int[] { 1, 3, 4, 8 };
    private int[] oll57 = new int[] { 0, 4, 5, 7 };
    /// <summary>
    /// Twelve texture ids in four groups of three. oll90, oll180 and oll270 hold the same groups
    /// cycled left by one, two and three groups, so position p in oll90 is position (p + 3) mod 12
    /// in oll00. For example, position 0 of oll90 is id 36, which is position 3 of oll00.
    /// </summary>
    private int[] oll00 = new int[] {
		6, 7, 8,
		36, 37, 38,
		16, 17, 18,
		26, 27, 28
};
    private int[] oll90 = new int[] {
		36, 37, 38,
		16, 17, 18,
		26, 27, 28,
		6, 7, 8
};
    private int[] oll180 = new int[] {
		16, 17, 18,
		26, 27, 28,
		6, 7, 8,
		36, 37, 38
};
    private int[] oll270 = new int[] {
		26, 27, 28,
		6, 7, 8,
		36, 37, 38,
		16, 17, 18
};

    /// <summary>
    /// Move strings in the same order as the pattern arrays, so the string for Olldata[i] is
    /// OllsData[i]. Several hold two sequences separated by a slash. They are only stored here and
    /// exposed through OllsData.
    /// </summary>
    private string olls01 = "(R U2) R' U'(R U' R')";
    private string olls02 = "(R U) (R' U) (R U2 R')";
    private string olls03 = "(R U R' U) (R U' R' U)(R U2 R')";
    private string olls04 = "R U2 (R2 U') (R2 U') (R2 U2 R)";
    private string olls05 = "(L F R' F')(L' F R F')/(r U R' U')(r' F R F')";
    private string olls06 = "(R U R' U R U2 R')U (R U2 R' U' R U' R')";
    private string olls07 = "F' (L F R' F')(L' F R)/F'(r U R' U')(r' F R)";
    private string olls08 = "(R U2)(R2 F R F')U2(R' F R F')";
    private string olls09 = "(F R U R' U' F')(B U L U' L' B')(/F R U R' U' F')(f R U R' U' f')";
    private string olls10 = "(B U L U' L' B')U' (F R U R' U' F')/(f R U R' U' f')U' (F R U R' U' F')";
    private string olls11 = "(B U L U' L' B')(R B U B' U' R')/(f R U R' U' f') y (F R U R' U' F')";
    private string olls12 = "(R U R' U)(R' F R F')U2(R' F R F')";
    private string olls13 = "F(R U R' U)(F' U2)(F' L F L')/F(R U R' U) y' (R' U2)(R' F R F')";
    private string olls14 = "L' (R B R B R' B') L (R2 F R F')/r' (R U R U R' U') r (R2 F R F')";
    private string olls15 = "L' (R B R B R' B') L2 (R2 F R F') L'/r' (R U R U R' U') r2 (R2 U R U') r'";
    private string olls16 = "B (U L U' L')(U L U' L') B'/f (R U R' U')2 f'";
    private string olls17 = "(R' U' R U' R' U)(F' U F R)/(R' U' R U' R' U) y' (R' U R B)";
    private string olls18 = "(L F L')(U R U' R' )(U R U' R' )(L F' L')/(r U r')(U R U' R' ) 2 (r U' r')";
    private string olls19 = "(R U' U')(R2 U')(R U' R' U2)(F R F')";
    private string olls20 = "(L F' L' U') (L F L')(F' U F)/(r U' r' U') (r U r') y' (R' U R)";
    private string olls21 = "(R' F R U R' F' R)(F U' F')/(R' F R U R' F' R) y' (R U' R')";
    private string olls22 = "(L' B' L)(R' U' R U)(L' B L)/(r' U' r)(R' U' R U)(r' U r)";
    private string olls23 = "(L F L') (R U R' U')(L F' L')/(r U r') (R U R' U')(r U' r')";
    private string olls24 = "(R U R' U')(R' F R F')";
    private string olls25 = "F(R U R' U') F'";
    private string olls26 = "(R U R' U' L)(R' F R F') L'/(R U R' U' r)(R' U R U') r'";
    private string olls27 = "(L F R' F') (L' R U)(R U' R')/(r U R' U') (r' R U)(R U' R')";
    private string olls28 = "(L F' L' U' L) (U F U' L')/(r U' r' U' r) y (R U R' f')";
    private string olls29 = "(R' F R U R' U') (F' U R)";
    private string olls30 = "(R' U' R U)(F R B' R') F' B/(R' U' R U) y (r U R' U') r' R";
    private string olls31 = "(R' U')(R' F R F') (U R)";
    private string olls32 = "(R' U' F)(U R U' R' F' R)";
    private string olls33 = "(R U B' U')(R' U R B R')";
    private string olls34 = "B' U' R' U R B/x' U' F' R' F R U";
    private string olls35 = "B (U L U' L') B'/f (R U R' U') f'";
    private string olls36 = "F(R U' R' U')(R U R' F')";
    private string olls37 = "R U2 (R2 F R F')(R U2 R')";
    private string olls38 = "(L' B2)(R B R' B) L/(r' U2)(R U R' U) r";
    private string olls39 = "(L F2)(R' F' R F') L'/(r U2)(R' U' R U') r'";
    private string olls40 = "L' B' R B' R' B2 L/r' U' R U' R' U2 r";
    private string olls41 = "L F R' F R F2 L'/r U R' U R U2 r'";
    private string olls42 = "L' (R2 B)(R' B R) B2 (R' B R') L/r' (R2 U)(R' U R) U2 (R' U R') r";
    private string olls43 = "L (R2 F')(R F' R') F2 (R F' R) L'/r (R2 U')(R U' R') U2 (R U' R) r'";
    private string olls44 = "(R' U' R)(F R' F' U)(F R F')/(R' U' R) y' x' (R U' R' F)(R U R')";
    private string olls45 = "(R U R' U)(R' F R F') (R U2 R')";
    private string olls46 = "(L F2)(R' F' R F R' F')(R F' L')/(r U2)(R' U' R U R' U')(R U' r')";
    private string olls47 = "B' (R' U' R U) (R' U' R U) B";
    private string olls48 = "L' B2(R B R' B')(R B R' B) L/r' U2(R U R' U')(R U R' U) r";
    private string olls49 = "F(R U R' U')(R U R' U') F'/F(R U R' U')2 F'";
    private string olls50 = "R' F R2 B' R2 F' R2 B R'";
    private string olls51 = "R B' R2 F R2 B R2 F' R";
    private string olls52 = "(R2 U R' B')(R U' R2 U)(R B R')";
    private string olls53 = "(R U R' U')(R U' R' F') U' (F R U R')";
    private string olls54 = "(R' U R U2 R' U')(F' U F U R)/(R' U R U2 R' U') y (L' U L U F)";
    private string olls55 = "(R U' R' U2 R U)(B U' B' U' R')/(R U' R' U2 R U) y (R U' R' U' F')";
    private string olls56 = "(R U R' U)(R U' R' U')(R' F R F')";
    private string olls57 = "(R' U' R U')(R' U R U)(R B' R' B)";

    /// <summary>
    /// Filled by init in the order 0, 90, 180, 270; the angle table in GetOllIndex depends on this
    /// order.
    /// </summary>
    private List<int[]> rotateOll;
    /// <summary>
    /// Index i holds pattern number i + 1, so the index GetOllIndex returns can be used on OllsData
    /// directly.
    /// </summary>
    private List<int[]> Olldata;

    /// <summary>
    /// Stays null until init runs.
    /// </summary>
    public string[] OllsData;
    public OllBase()
    {
    }

    /// <summary>
    /// Nothing else in the class fills the three tables. If init was never called, GetOllIndex
    /// throws while iterating the null rotateOll. Calling init again replaces the lists with fresh
    /// ones over the same arrays.
    /// </summary>
    public void init()
    {
        OllsData = new string[] { olls01, olls02, olls03, olls04, olls05, olls06, olls07, olls08, olls09, olls10, olls11, olls12, olls13, olls14, olls15, olls16, olls17, olls18, olls19, olls20, olls21, olls22, olls23, olls24, olls25, olls26, olls27, olls28, olls29, olls30, olls31, olls32, olls33, olls34, olls35, olls36, olls37, olls38, olls39, olls40, olls41, olls42, olls43, olls44, olls45, olls46, olls47, olls48, olls49, olls50, olls51, olls52, olls53, olls54, olls55, olls56, olls57 };

        rotateOll = new List<int[]>();
        rotateOll.Add(oll00);
        rotateOll.Add(oll90);
        rotateOll.Add(oll180);
        rotateOll.Add(oll270);

        Olldata = new List<int[]>();
        Olldata.Add(oll01);
        Olldata.Add(oll02);
        Olldata.Add(oll03);
        Olldata.Add(oll04);
        Olldata.Add(oll05);
        Olldata.Add(oll06);
        Olldata.Add(oll07);
        Olldata.Add(oll08);
        Olldata.Add(oll09);
        Olldata.Add(oll10);
        Olldata.Add(oll11);
        Olldata.Add(oll12);
        Olldata.Add(oll13);
        Olldata.Add(oll14);
        Olldata.Add(oll15);
        Olldata.Add(oll16);
        Olldata.Add(oll17);
        Olldata.Add(oll18);
        Olldata.Add(oll19);
        Olldata.Add(oll20);
        Olldata.Add(oll21);
        Olldata.Add(oll22);
        Olldata.Add(oll23);
        Olldata.Add(oll24);
        Olldata.Add(oll25);
        Olldata.Add(oll26);
        Olldata.Add(oll27);
        Olldata.Add(oll28);
        Olldata.Add(oll29);
        Olldata.Add(oll30);
        Olldata.Add(oll31);
        Olldata.Add(oll32);
        Olldata.Add(oll33);
        Olldata.Add(oll34);
        Olldata.Add(oll35);
        Olldata.Add(oll36);
        Olldata.Add(oll37);
        Olldata.Add(oll38);
        Olldata.Add(oll39);
        Olldata.Add(oll40);
        Olldata.Add(oll41);
        Olldata.Add(oll42);
        Olldata.Add(oll43);
        Olldata.Add(oll44);
        Olldata.Add(oll45);
        Olldata.Add(oll46);
        Olldata.Add(oll47);
        Olldata.Add(oll48);
        Olldata.Add(oll49);
        Olldata.Add(oll50);
        Olldata.Add(oll51);
        Olldata.Add(oll52);
        Olldata.Add(oll53);
        Olldata.Add(oll54);
        Olldata.Add(oll55);
        Olldata.Add(oll56);
        Olldata.Add(oll57);

    }

    /// <summary>
    /// Returns, in ascending order, the positions of data whose id maps through
    /// BoxBase.TextureidToKey to a key with InitColor 4. data must have at least twelve entries.
    /// The first pass marks misses with -1, which cannot clash with a real position, and the second
    /// pass drops them. Example: if only positions 1, 4, 7 and 10 qualify, the result is {1, 4, 7,
    /// 10}. If none qualify, the result is empty and can match no pattern, since every pattern has
    /// at least two entries.
    /// </summary>
    private int[] GetTopYellows(int[] data)
    {
        int[] list = new int[12];
        for (int i = 0; i < 12; i++)
        {
            int textureInt = data[i];
            TextureControl key = BoxBase.TextureidToKey(textureInt);

            if (key.InitColor == 4)
            {
                list[i] = i;
            }
            else
            {
                list[i] = -1;
            }
        }

        List<int> newlist = new List<int>();
        foreach (var item in list)
        {
            if (item != -1)
            {
                newlist.Add(item);
            }
        }

        // Copying into an exactly sized array matters because isSameInt rejects arrays whose
        // lengths differ.
        int count = newlist.Count;
        int[] result = new int[count];
        newlist.CopyTo(result, 0);

        return result;
    }



    /// <summary>
    /// One position set per ordering, in rotateOll order, so list index i pairs with angle nr[i] in
    /// GetOllIndex.
    /// </summary>
    private List<int[]> GetTopListsYellows()
    {
        var list = new List<int[]>();

        foreach (var form in rotateOll)
        {
            list.Add(GetTopYellows(form));
        }
        return list;
    }

    /// <summary>
    /// Returns the 0-based pattern index and sets r to the angle of the first ordering that
    /// matches; otherwise returns -1 with r = -1. Orderings are tried as 0, 90, 180 and then the
    /// fourth, which reports -90 rather than 270. A pattern that matches several orderings is
    /// reported at the earliest one. Example: if ordering 0 gives {0, 1}, which is no pattern, and
    /// ordering 90 gives {1, 7}, the result is 25 (the twenty-sixth pattern) with r = 90.
    /// </summary>
    public int GetOllIndex(ref int r)
    {
        List<int[]> data = GetTopListsYellows();
        int[] nr = { 0, 90, 180, -90 };
        // Every isSameIntList call overwrites index, so this starting value never reaches the
        // caller.
        int index = 0;
        for (int i = 0; i < data.Count; i++)
        {
            var form = data[i];
            if (isSameIntList(form, ref index))
            {
                r = nr[i];
                return index;
            }
        }

        // -1 lies outside the angle set, so callers can detect no match from r as well as from the
        // return value.
        r = -1;
        return -1;
    }
    /// <summary>
    /// 查看四个里是否有相同的匹配的值
    /// </summary>
    private bool isSameIntList(int[] form, ref int index)
    {
        // Linear search in Olldata order; the first equal pattern wins, and index ends as -1 when
        // none matches.
        for (int i = 0; i < Olldata.Count; i++)
        {
            if (isSameInt(Olldata[i], form))
            {
                index = i;
                return true;
            }
        }
        index = -1;
        return false;
    }
    /// <summary>
    /// 2个是否匹配
    /// </summary>
    private bool isSameInt(int[] form, int[] to)
    {
        // Arrays of different length cannot match, and this check also keeps the loop below from
        // reading past the end of to.
        if (form.Length != to.Length)
        {
            return false;
        }

        // The comparison is order-sensitive, so equal sets match only when both arrays are sorted
        // the same way.
        for (int i = 0; i < form.Length; i++)
        {
            if (form[i] != to[i])
            {
                return false;
            }
        }

        return true;
    }
}
