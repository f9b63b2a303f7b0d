/*
 * Shared static state and lookup helpers for the cube scene. A sticker id is face*10 + position,
 * with positions 0-8 and 4 the centre, and moves are identified by the id of the turning centre
 * piece, such as 4, 14 or 54. TextureidToKey and EbidToKey turn current ids into scene objects
 * through the tables in Vb, which RestLoadPos rebuilds from PlayerPrefs, and most search helpers
 * compare InitColor values found that way. RotationCube and RotationCubeformEb start a face turn
 * on an EveryBox, keep the newest ten moves in Bc.ReBps and append a notation token per move to a
 * PlayerPrefs string; Streamline later merges neighbouring turns of the same piece. Bc, Vb and
 * allGT must be assigned before any helper that reads them runs.
 */
using UnityEngine;
using System.Collections.Generic;

//魔方场景上使用的静态类
public static class BoxBase {
    //几个Manager，
    public static BoxesControl Bc;
    /// <summary>
    /// Holds the id-to-object tables (textureIdToInitId, initIdTOKey, EbIdToInitId, EbinitIdTOKey),
    /// the piece lists and the Hash_MPos angle tables that most lookups below read.
    /// </summary>
    public static _Variables Vb;
    public static AllGuiTran allGT;
    /// <summary>
    /// Read by getRotateAxisPos for the id of the sticker that was last clicked.
    /// </summary>
    public static AnimationControl Ac = null;
    public static DragRotate Dr;

    //判断当前操作的是哪个魔方，魔方的一些信息
    public static Transform FirstStep;
    public static Transform VisibleTran = null;

    public static bool isLfMove;
    public static inscube nowMbox;
    public static List<string> nowAxis;
    /// <summary>
    /// Counted by totalSteps, which Streamline and isSamePos consult before merging; entries
    /// flagged isItween are not counted.
    /// </summary>
    public static List<BoxPos> allPos = new List<BoxPos>();
    public static UILabel NowUL_VisibleLetter;  //目前可见的单步显示 字母
    public static UILabel NowUL_VisibleSign; //目前可见的单步显示 符号

    //魔方手动演示  界面 按钮
    public static Transform ArrivalTran = null;
    public static Transform SpheretoTran = null;
    public static bool isDemoPlay;
    public static bool isClickedDemoPlay;
    public static string NowCubeName = string.Empty;

    //是否编辑魔方XX2中82页用于色块编辑界面
    public static bool GuiIsMoving = false;
    public static int NowEditColorId = 0;
    public static Transform NowEditButton = null;
    public static ColorButton NowEditCB = null;
    public static bool IsOnlyCheckCube = false;

    //单步按钮状态 上一步还原
    public static UILabel NowStepButton = null;
    public static UILabel NowStepButton1 = null;
    public static bool stepIsOnce = false;

    //消息提示版

    private static bool showWindow = false;

    //用于魔方配置
    public static UIAtlas NowUA = null;
    public static int NowSideId = 0;
    public static Transform NowSelectPhoneTran = null;
    private static Dictionary<string, int> bo;
    public static IconListControl NowIconList = null;
    public static int NowIconID = 0;
    public static bool isInitIconClick = true;

    //细节点
    public static bool isShowWindow {
        // The getter returns the flag only; the setter also swaps the GUI camera's event receiver
        // mask between two fixed values, and only stores the flag while allGT is still null.
        get {
            return showWindow;
        }
        set {
            showWindow = value;
            if (allGT != null) {
                allGT.GuimyCamera.eventReceiverMask = value ? 65536 : 32768;
            }
        }
    }
    public static string NetPlayerName = string.Empty;

    /// <summary>
    /// 是否需要记录Rebps
    /// </summary>
    public static bool isSameBpStep = true;

    //判断一个List<BoxPos>的最后几个值相同。
    public static bool isSameIdFromReBps (List<BoxPos> bps) {
        // Reports whether the last three recorded moves turned the same piece id; lists with fewer
        // than three entries give false. E.g. ids ending 34, 24, 24, 24 give true, ids ending 24,
        // 24, 34 give false.
        if (bps.Count < 3) {
            return false;
        }
        int[] ies = new int[3];
        int id = 0;
        // i counts down from Count-1 to Count-3, so ies[0] holds the newest entry and ies[2] the
        // third newest.
        for (int i = bps.Count; i > bps.Count - 3; ) {
            --i;
            ies[id] = bps[i].id;
            ++id;
        }
        // SameIntinArray counts copies of ies[0], so a count of three means all three ids match.
        if (SameIntinArray(ies[0], ies) < 3) {
            return false;
        }
        return true;
    }
    //判断回退步骤是否查准出问题
    public static int getRotateIdInError (int id, ref int angle) {
        // Picks a random centre id that is neither id nor the centre of the opposite face, and a
        // random angle of -90, 180 or 90 returned through angle. E.g. id 24 is face 2, whose
        // opposite is face 3, so 24 and 34 are removed and 4, 14, 44, 54 remain to choose from.
        List<int> ies = new List<int>();
        int[] ix = new int[] { 4, 14, 24, 34, 44, 54 };
        foreach (var d in ix) {
            ies.Add(d);
        }
        ies.Remove(id);
        // id / 10 is the face index; GetIOppositeI pairs faces 0-1, 2-3 and 4-5, and ro * 10 + 4
        // is the opposite face's centre id.
        int ro = GetIOppositeI(id / 10);
        ies.Remove(ro * 10 + 4);
        // The int overload of Random.Range excludes its upper bound, so a is 0 to 3, an index into
        // the four remaining ids.
        int a = Random.Range(0, 4);
        int[] ixy = new int[] { -90, 180, 90 };
        int alx = Random.Range(0, 3);
        angle = ixy[alx];
        return ies[a];
    }
    //4舍5入算法，如-90
    public static int IntAbs (float form) {
        // Snaps an Euler-angle component to a multiple of 90 in the range -270 to 270. Plain
        // rounding is tried first; when that misses a multiple (e.g. 89.4 rounds to 89) the
        // IntAbsError1 chain decides and an error is logged.
        var to = Mathf.RoundToInt(form);
        if (to % 90 != 0)
        {
            to = IntAbsError1(form);
            Debug.LogError("IntAbs()is Error= " + to);
        }
        // C# remainder keeps the sign of the dividend, so 450 becomes 90 and -450 becomes -90
        // rather than 270; callers needing 0-359 add 360 again, as findCenterBoxAngle does.
        to %= 360;
        return to;
    }
    /// <summary>
    /// Second attempt: ceiling, then floor, each kept only if it is a multiple of 90. E.g. 90.7
    /// rounds and ceils to 91 but floors to 90, which is returned; when neither works IntAbsError2
    /// decides.
    /// </summary>
    public static int IntAbsError1 (float form) {
        var to1 = Mathf.CeilToInt(form);
        if (to1 % 90 != 0)
        {
            to1 = Mathf.FloorToInt(form);
        }
        if (to1 % 90 != 0)
        {
            to1 = IntAbsError2(form);
            Debug.LogError("IntAbsError1= " + to1);
        }
        return to1;
    }
    /// <summary>
    /// Last resort: adds 10 to the magnitude, rounds, truncates down to a multiple of 90 and
    /// restores the sign. E.g. 85 becomes 95 then 90; -175 becomes 185 then -180; 75 becomes 85,
    /// which truncates to 0.
    /// </summary>
    public static int IntAbsError2 (float form) {
        int i = form < 0 ? -1 : 1;
        form = Mathf.Abs(form);
        form += 10.0f;
        var to1 = Mathf.RoundToInt(form);
        int c = to1 / 90 * 90 * i;
        return c;
    }

    /// <summary>
    /// Returns every other sticker on the same piece as tc, compared by current TextureId and in
    /// myTcs order: two for a corner, one for an edge, none for a lone centre.
    /// </summary>
    public static List<TextureControl> GetTextureOtherTcs (TextureControl tc) {
        List<TextureControl> lTc = new List<TextureControl>();

        foreach (TextureControl t in tc.MyEb.myTcs)
        {
            if (t.TextureId != tc.TextureId)
            {
                lTc.Add(t);
            }
        }
        return lTc;
    }
    //从Tform返回另外一个ts
    public static List<TextureControl> GetTextureOtherTcs (Transform tran) {
        // Gathers the stickers under tran's parent instead of reading MyEb, so tran must carry a
        // TextureControl and share its parent with the piece's other stickers.
        List<TextureControl> lTc = new List<TextureControl>();
        TextureControl[] tcs=tran.parent.gameObject.GetComponentsInChildren<TextureControl>();
        foreach (var t in tcs)
        {
            if (t.TextureId != tran.GetComponent<TextureControl>().TextureId)
            {
                lTc.Add(t);
            }
        }
        return lTc;
    }

    /// <summary>
    /// Returns the first sticker in myTcs order whose TextureId differs from tc's, or null for a
    /// lone centre sticker; on a corner the result depends on myTcs order, and GetTextureOtherTcs
    /// gives both partners.
    /// </summary>
    public static TextureControl GetTextureOtherTc (TextureControl tc) {

        foreach (TextureControl t in tc.MyEb.myTcs)
        {
            if (t.TextureId != tc.TextureId)
            {
                return t;
            }
        }
        return null;

    }

    /// <summary>
    /// Same search as the overload above, starting from a Transform that must carry a
    /// TextureControl.
    /// </summary>
    public static TextureControl GetTextureOtherTc (Transform tr) {
        var tc = tr.GetComponent<TextureControl>();
        foreach (TextureControl t in tc.MyEb.myTcs)
        {
            if (t.TextureId != tc.TextureId)
            {
                return t;
            }
        }
        return null;
    }

    //在一个数组 Int[]中 寻找第一个和Angele 相同的TextureID 返回
    public static TextureControl FindOneSideSamePosTexture (int[] iList, TextureControl tc, int PosIndex) {
        // Resolves each sticker id in iList and returns the first whose Hash_MPosTOAngle towards
        // tc equals PosIndex, or null. The table is chosen by tc's position, so tc at a position
        // other than 1, 3, 5 or 7 makes every angle 0.
        foreach (int j in iList)
        {
            TextureControl t = TextureidToKey(j);
            if (Hash_MPosTOAngle(t, tc) == PosIndex)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Same search over a ready list, but the arguments to Hash_MPosTOAngle are reversed: the table
    /// is chosen by each candidate's position and indexed by tc's.
    /// </summary>
    public static TextureControl FindOneSideSamePosTexture (TextureControl tc, List<TextureControl> tcList, int PosIndex) {
        foreach (TextureControl t in tcList)
        {
            if (Hash_MPosTOAngle(tc, t) == PosIndex)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Starts a turn of the face whose centre sticker is RotationCenter. Angle and
    /// Bc.movingCenterId are set first, the move is recorded when isSameBpStep is true, and then
    /// one of four EveryBox methods is chosen by Bc.IsEditCube and IsOnlyCheckCube; stepId and
    /// stepEx pass through to both the record and the EveryBox call.
    /// </summary>
    public static void RotationCube (TextureControl RotationCenter, float angle, int stepId = -1, string stepEx = "") {


        EveryBox tb = RotationCenter.MyEb;
        tb.Angle = angle;
        // Set before any EveryBox call below, so those calls see which centre is moving.
        Bc.movingCenterId = tb.id;
        BoxPos bp;


        if (isSameBpStep)
        {
            bp = new BoxPos();
            bp.angle = angle;
            bp.id = tb.id;
            bp.StepId = stepId;
            bp.stepEx = stepEx;
            // ReBps acts as a window of the ten newest moves: once it holds ten, the oldest entry
            // is dropped before each add.
            if (Bc.ReBps.Count < 10)
            {
                Bc.ReBps.Add(bp);
            }
            else
            {
                Bc.ReBps.RemoveAt(0);
                Bc.ReBps.Add(bp);
            }
            if (Vb.StepNumber < 180 && !Bc.IsEditCube)
            {
                // The history string is kept per cube object under its transform name plus
                // STEPSCODE; each token is a face letter from GetLetterName, a sign from
                // FindSignName and a slash. E.g. id 34 at -90 appends R!/, id 44 at 180 appends
                // U2/, id 4 at 90 appends F/. Appending stops once Vb.StepNumber reaches 180.
                string s = PlayerPrefs.GetString(Bc.transform.name + "STEPSCODE");
                s = s + GetLetterName(tb.id) + FindSignName((int)angle) + "/";
                PlayerPrefs.SetString(Bc.transform.name + "STEPSCODE", s);
            }
        }

        if (Bc.IsEditCube)
        {
            if (IsOnlyCheckCube)
            {
                tb.CheckCube(stepId);
            }
            else
            {
                tb.EditPlay(stepId);
            }
        }
        else
        {
            if (IsOnlyCheckCube)
            {
                tb.NormalBoxCheckCube(stepId, stepEx);
            }
            else
            {
                tb.AiPlay(stepId, stepEx);
                // Animation speed follows the speed slider: 0.05 plus 0.2 times its value, e.g. a
                // value of 0.5 gives 0.15. It is set right after AiPlay on this path only.
                tb.smooth = 0.05f + (allGT.Ui_Sd.value * 0.2f);
            }
        }
    }
    /// <summary>
    /// Player-driven variant: the animation starts first with AiPlay and the slider speed, and the
    /// move is recorded afterwards with stepEx fixed to PLAYER. It ignores isSameBpStep and
    /// IsOnlyCheckCube, and in edit mode returns before recording anything.
    /// </summary>
    public static void RotationCubeformEb (EveryBox eb, float angle, int stepId = -1) {
        EveryBox tb = eb;
        tb.Angle = angle;
        Bc.movingCenterId = tb.id;
        tb.AiPlay(stepId);
        tb.smooth = 0.05f + (allGT.Ui_Sd.value * 0.2f);
        if (Bc.IsEditCube)
        {
            return;
        }
        BoxPos bp = new BoxPos();
        bp.angle = angle;
        bp.id = tb.id;
        bp.StepId = stepId;
        bp.stepEx = "PLAYER";
        if (Bc.ReBps.Count < 10)
        {
            Bc.ReBps.Add(bp);
        }
        else
        {
            Bc.ReBps.RemoveAt(0);
            Bc.ReBps.Add(bp);
        }
        if (Vb.StepNumber < 180 && !Bc.IsEditCube)
        {
            string s = PlayerPrefs.GetString(Bc.transform.name + "STEPSCODE");
            s = s + GetLetterName(tb.id) + FindSignName((int)angle) + "/";
            PlayerPrefs.SetString(Bc.transform.name + "STEPSCODE", s);
        }
    }



    //在itlist的Tc中 查找和Colorindex 相同的Tc
    public static List<TextureControl> FindCross (int[] iList, int colorIndex) {
        // Returns the listed stickers whose InitColor equals colorIndex, in iList order; an empty
        // result means none match.
        List<TextureControl> TCList = new List<TextureControl>();

        foreach (int i in iList)
        {
            TextureControl t = TextureidToKey(i);
            if (t.InitColor == colorIndex)
            {
                TCList.Add(t);
            }
        }
        return TCList;
    }

    /// <summary>
    /// Adds at most the first matching sticker of each piece, because of the break, so the result
    /// has one entry per matching piece.
    /// </summary>
    public static List<TextureControl> FindCross (List<EveryBox> eList, int colorIndex) {
        List<TextureControl> TCList = new List<TextureControl>();

        foreach (EveryBox i in eList)
        {

            foreach (TextureControl t in i.myTcs)
            {

                if (t.InitColor == colorIndex)
                {
                    TCList.Add(t);
                    break;
                }
            }
        }
        return TCList;
    }

    //通过textureId 找到Tc
    public static TextureControl TextureidToKey (int index) {

        // Two-step lookup: the current TextureId maps to the sticker's fixed InitId, and the
        // InitId maps to its index in Vb.AllTexture. When stickers move, only the first table is
        // rewritten, as RestLoadPos shows.
        int b = (int)Vb.textureIdToInitId[index];
        int a = (int)Vb.initIdTOKey[b];
        return Vb.AllTexture[a];
    }
    //通过EBID 找到EB
    public static EveryBox EbidToKey (int index) {
        // Same two-step lookup for pieces: current piece id to InitId through EbIdToInitId, then
        // to an index in Vb.AllEb.
        int b = (int)Vb.EbIdToInitId[index];
        int a = (int)Vb.EbinitIdTOKey[b];

        return Vb.AllEb[a];
    }

    /// <summary>
    /// Returns the first listed sticker whose colour differs from colorIndex, or null when every
    /// one carries it.
    /// </summary>
    public static TextureControl FindOneSideNullTexture (int[] Ilist, int colorIndex) {
        foreach (int i in Ilist)
        {
            TextureControl t = TextureidToKey(i);
            if (t.InitColor != colorIndex)
            {
                return t;
            }
        }
        return null;
    }
    /// <summary>
    /// List overload of the search above, with the same null result when every sticker matches.
    /// </summary>
    public static TextureControl FindOneSideNullTexture (List<int> Ilist, int colorIndex) {
        foreach (int i in Ilist)
        {
            TextureControl t = TextureidToKey(i);
            if (t.InitColor != colorIndex)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Collects every listed sticker whose colour is not colorIndex; FindTctoLorRtcAngleInList
    /// calls it with colour 5.
    /// </summary>
    public static List<TextureControl> FindOneSideAllNullTexture (int[] Ilist, int colorIndex) {
        List<TextureControl> Ltc = new List<TextureControl>();
        foreach (int i in Ilist)
        {
            TextureControl t = TextureidToKey(i);
            if (t.InitColor != colorIndex)
            {
                Ltc.Add(t);
            }
        }
        return Ltc;
    }

    /// <summary>
    /// From tc's partner t, builds the four edge ids on t's face, e.g. t at 23 gives 21, 23, 25,
    /// 27; FindTcInData maps each to its partner, and the first partner that is not tc and carries
    /// colorIndex is returned, else null.
    /// </summary>
    public static TextureControl FindTcLockerTc (TextureControl tc, int colorIndex) {
        TextureControl t = GetTextureOtherTc(tc);
        int[] ua = new int[] { t.TextureId / 10 * 10 + 1, t.TextureId / 10 * 10 + 3, t.TextureId / 10 * 10 + 5, t.TextureId / 10 * 10 + 7 };
        List<TextureControl> ltc = FindTcInData(ua);
        foreach (var tcs in ltc)
        {
            if (tcs.TextureId != tc.TextureId && tcs.InitColor == colorIndex)
            {
                return tcs;
            }
        }
        return null;
    }


    /// <summary>
    /// Returns the corner pieces from Vb.CornerBox that carry colorIndex on any sticker, each at
    /// most once because of the break.
    /// </summary>
    public static List<EveryBox> FindCorner (int colorIndex) {
        List<EveryBox> TCList = new List<EveryBox>();

        foreach (EveryBox i in Vb.CornerBox)
        {
            foreach (TextureControl t in i.myTcs)
            {

                if (t.InitColor == colorIndex)
                {
                    TCList.Add(i);
                    break;
                }
            }
        }
        return TCList;
    }

    /// <summary>
    /// Keeps, in order, the pieces that IsallRestInEb reports as not in place.
    /// </summary>
    public static List<EveryBox> FindSetBoxes (List<EveryBox> lEb) {
        List<EveryBox> newLEb = new List<EveryBox>();
        foreach (EveryBox eb in lEb)
        {
            if (!IsallRestInEb(eb))
            {
                newLEb.Add(eb);
            }
        }
        return newLEb;
    }
    //找到目标Id所在块 返回对面Tc
    public static List<TextureControl> FindTcInData (int[] iList) {
        // Returns, index-aligned with iList, the partner of each listed sticker from
        // GetTextureOtherTc; for a corner that is the first other sticker in myTcs order.
        List<TextureControl> ltc = new List<TextureControl>();
        List<TextureControl> ltco = new List<TextureControl>();
        foreach (int i in iList)
        {
            ltc.Add(TextureidToKey(i));
        }
        foreach (TextureControl tca in ltc)
        {
            ltco.Add(GetTextureOtherTc(tca));
        }
        return ltco;
    }

    /// <summary>
    /// Filters lEb to pieces whose current id appears in iList, keeping lEb's order; the break
    /// stops a repeated id in iList from adding a piece twice.
    /// </summary>
    public static List<EveryBox> FindTargetIdBoxes (List<EveryBox> lEb, int[] iList) {
        List<EveryBox> TCList = new List<EveryBox>();

        foreach (EveryBox eb in lEb)
        {

            foreach (int j in iList)
            {

                if (eb.id == j)
                {
                    TCList.Add(eb);
                    break;
                }
            }
        }
        return TCList;
    }

    /// <summary>
    /// Same filter as FindTargetIdBoxes, returning a new list in lEb order.
    /// </summary>
    public static List<EveryBox> FindTargetIdBoxesP2L (List<EveryBox> lEb, int[] iList) {
        List<EveryBox> newList = new List<EveryBox>();

        foreach (EveryBox eb in lEb)
        {

            foreach (int j in iList)
            {

                if (eb.id == j)
                {
                    newList.Add(eb);
                    break;
                }
            }
        }
        return newList;
    }

    /// <summary>
    /// Keeps the pieces that carry neither colour, using IsSameColor below.
    /// </summary>
    public static List<EveryBox> FindotherColorEb (List<EveryBox> lEb, int colorIndex1, int colorIndex2) {
        List<EveryBox> TCList = new List<EveryBox>();
        foreach (EveryBox eb in lEb)
        {
            if (!IsSameColor(eb, colorIndex1, colorIndex2))
            {
                TCList.Add(eb);
            }
        }
        return TCList;
    }
    //这个Eb是否包含颜色为ColorIndex的颜色
    public static bool IsSameColor (EveryBox eb, int colorIndex1, int colorIndex2) {
        // True when any sticker on the piece has either colour.
        foreach (TextureControl t in eb.myTcs)
        {
            if (t.InitColor == colorIndex1 || t.InitColor == colorIndex2)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Searches every TextureControl under target, including deeper children.
    /// </summary>
    public static bool IsSameColor (Transform target, int colorIndex) {
        TextureControl[] temp = target.GetComponentsInChildren<TextureControl>();
        foreach (TextureControl t in temp)
        {
            if (t.InitColor == colorIndex)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsSameColor (EveryBox eb, int colorIndex) {
        foreach (TextureControl t in eb.myTcs)
        {
            if (t.InitColor == colorIndex)
            {
                return true;
            }
        }
        return false;
    }

    public static TextureControl GetSameColorTc (Transform target, int colorIndex) {
        TextureControl[] temp = target.GetComponentsInChildren<TextureControl>();
        foreach (TextureControl t in temp)
        {
            if (t.InitColor == colorIndex)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first sticker on eb with the colour, or null.
    /// </summary>
    public static TextureControl GetSameColorTc (EveryBox eb, int colorIndex) {
        foreach (TextureControl t in eb.myTcs)
        {
            if (t.InitColor == colorIndex)
            {
                return t;
            }
        }
        return null;
    }
    /// <summary>
    /// Unlike GetSameColorTc, matches by the sticker's current face (TextureId / 10), not by
    /// colour; null when eb has nothing on that face.
    /// </summary>
    public static TextureControl GetSameColorTcP2L (EveryBox eb, int Index) {
        foreach (TextureControl t in eb.myTcs)
        {
            if (t.TextureId / 10 == Index)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// 从一个类表中Remove 一个表，这个表包含一个本身的白色.
    /// </summary>
    /// <returns>去除过的表.</returns>
    /// <param name="lEb">表</param>
    public static List<EveryBox> RemoveSetTopCornerUpIsWhite (List<EveryBox> lEb) {
        // Keeps the pieces that do not have colour 5 on face 4, per IsToCornerUpWhite; pieces that
        // have it are left out.
        List<EveryBox> removeList = new List<EveryBox>();
        foreach (EveryBox eb in lEb)
        {
            if (!IsToCornerUpWhite(eb))
            {
                removeList.Add(eb);
            }
        }
        return removeList;
    }
    //返回有白色Cube 的块在表中
    public static List<EveryBox> RemoveSetTopCornerUpIsWhiteP2L (List<EveryBox> lEb) {
        // Keeps the pieces that carry colour 5 on any face, per IsToCornerUpWhiteP2L.
        List<EveryBox> newList = new List<EveryBox>();
        foreach (EveryBox eb in lEb)
        {
            if (IsToCornerUpWhiteP2L(eb))
            {

                newList.Add(eb);
            }
        }
        return newList;
    }
    //返回这个块是否是自己本身的白色
    public static bool IsToCornerUpWhite (EveryBox eb) {
        // True when some sticker of the piece has colour 5 and currently lies on face 4.
        foreach (TextureControl t in eb.myTcs)
        {
            if (t.InitColor == 5 && t.TextureId / 10 == 4)
            {
                return true;
            }
        }
        return false;
    }
    //这个块是否有白色块，不在乎在什么位置 用于中心复位
    public static bool IsToCornerUpWhiteP2L (EveryBox eb) {
        // True when colour 5 appears anywhere on the piece.
        foreach (TextureControl t in eb.myTcs)
        {
            if (t.InitColor == 5)
            {
                return true;
            }
        }
        return false;
    }
    //是白色块，并且在Index 位置
    public static bool IsRightBox (EveryBox eB, int index) {
        // True when a colour-5 sticker of the piece sits at position index of whatever face it is
        // on.
        foreach (TextureControl t in eB.myTcs)
        {
            if (t.InitColor == 5 && t.TextureId % 10 == index)
            {
                return true;
            }
        }
        return false;
    }
    //这个块是否具有IIda并且不是顶面不是底面的块
    public static TextureControl FindUpCornerLRTextureP2L (EveryBox eB, int index) {
        // Returns the sticker at position index that lies on neither face 4 nor face 5, or null;
        // FindUpCornerBoxToZoreAngleP2L calls it with positions 8 and 6.
        foreach (TextureControl t in eB.myTcs)
        {
            if (t.TextureId % 10 == index)
            {
                if (t.TextureId / 10 != 4 && t.TextureId / 10 != 5)
                {
                    return t;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same test as IsToCornerUpWhite: colour 5 on face 4.
    /// </summary>
    public static bool IsUpTopWhiteBoxP2L (EveryBox eB) {
        foreach (TextureControl t in eB.myTcs)
        {
            if (t.InitColor == 5 && t.TextureId / 10 == 4)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds an order-independent key from a piece's colours: the product of InitColor + 1 over
    /// stickers whose colour is not colorIndex. E.g. a corner with colours 5, 0 and 2 gives 1 * 3 =
    /// 3 for the default 5; an edge with 0 and 3 gives 1 * 4 = 4; a piece with only colorIndex
    /// gives 1.
    /// </summary>
    public static int Color2InEveryBoxP2L (EveryBox eB, int colorIndex = 5) {
        int j = 1;
        foreach (TextureControl t in eB.myTcs)
        {
            if (t.InitColor != colorIndex)
            {
                int e = t.InitColor + 1;
                j *= e;
            }
        }
        return j;
    }

    /// <summary>
    /// Same product built from current faces instead of colours, skipping face tid: e.g. stickers
    /// on faces 5, 1 and 2 give 2 * 3 = 6.
    /// </summary>
    public static int Color2InEveryBoxForTid (EveryBox eB, int tid = 5) {
        int j = 1;
        foreach (TextureControl t in eB.myTcs)
        {
            if (t.TextureId / 10 != tid)
            {
                int e = t.TextureId / 10 + 1;
                j *= e;
            }
        }
        return j;
    }
    //从一个EveryBox表中寻找没有消失的边角元素
    public static EveryBox FindWaistBoxP2L (List<EveryBox> ebs, int fromI) {
        // Returns the first piece whose colour key, skipping colour 5, equals fromI, or null.
        foreach (EveryBox eB in ebs)
        {
            int i = Color2InEveryBoxP2L(eB);
            if (i == fromI)
            {
                return eB;
            }
        }
        return null;
    }

    /// <summary>
    /// Same search with the key skipping colour 4, and the piece must also carry colour 4.
    /// </summary>
    public static EveryBox FindCornerBoxP2L (List<EveryBox> ebs, int fromI) {
        foreach (EveryBox eB in ebs)
        {
            int i = Color2InEveryBoxP2L(eB, 4);
            if (i == fromI && IsSameColor(eB, 4))
            {
                return eB;
            }
        }
        return null;
    }
    //这个块是否归位成功
    public static bool IsRightBox (EveryBox eB) {
        // For each sticker on face 4, takes the sticker at position 0 of the face numbered by its
        // colour, and j, the colour of the sticker's partner; if any other sticker on that
        // position-0 piece has colour j the result is false. A piece with nothing on face 4 gives
        // true.
        foreach (TextureControl t in eB.myTcs)
        {
            if (t.TextureId / 10 == 4)
            {
                TextureControl tb = TextureidToKey(t.InitColor * 10);
                int j = GetTextureOtherTc(t).InitColor;
                foreach (TextureControl t1 in GetTextureOtherTcs(tb))
                {
                    if (t1.InitColor == j)
                    {
                        return false;
                    }
                }
            }

        }
        return true;
    }

    /// <summary>
    /// Reads Totc.Hash_Pos at formTc's face index; when formTc sits at position 6, 7 or 8 the sign
    /// flips, except for 180. E.g. a table value of 90 with formTc at position 7 gives -90.
    /// </summary>
    public static int Hash_PosTOAngle (TextureControl formTc, TextureControl Totc) {
        int i = formTc.TextureId / 10;
        int angle = (int)Totc.Hash_Pos[i];
        if (formTc.TextureId % 10 > 5)
        {
            angle = angle == 180 ? angle : angle * -1;
        }
        return angle;
    }

    /// <summary>
    /// Picks one of four Vb tables by Totc's position (1, 3, 5 or 7) and indexes it by formTc's
    /// position; any other Totc position leaves the angle at 0.
    /// </summary>
    public static int Hash_MPosTOAngle (TextureControl formTc, TextureControl Totc) {
        int i = formTc.TextureId % 10;
        int j = Totc.TextureId % 10;
        int angle = 0;
        switch (j)
        {
        case 1:
            angle = (int)Vb.Hash_MPos1[i];
            break;
        case 3:
            angle = (int)Vb.Hash_MPos3[i];
            break;
        case 5:
            angle = (int)Vb.Hash_MPos5[i];
            break;
        case 7:
            angle = (int)Vb.Hash_MPos7[i];
            break;
        }
        return angle;
    }

    /// <summary>
    /// Same lookup from raw ids: the table comes from to's position and the index from from's
    /// position.
    /// </summary>
    public static int Hash_MPosTOAngle (int from, int to) {
        int i = from % 10;
        int j = to % 10;
        int angle = 0;
        switch (j)
        {
        case 1:
            angle = (int)Vb.Hash_MPos1[i];
            break;
        case 3:
            angle = (int)Vb.Hash_MPos3[i];
            break;
        case 5:
            angle = (int)Vb.Hash_MPos5[i];
            break;
        case 7:
            angle = (int)Vb.Hash_MPos7[i];
            break;
        }
        return angle;
    }

    /// <summary>
    /// For each listed id: the partner's colour names a face, the partner of that face's position-7
    /// sticker is the target, and Hash_MPosTOAngle gives the angle from the listed sticker to it.
    /// When all agree the negated angle is returned, e.g. 90 gives -90 and 180 gives -180; any
    /// disagreement returns -1. ueies must be non-empty since ueies[0] seeds the comparison.
    /// </summary>
    public static int EdgeToEdgeAngle (int[] ueies) {
        TextureControl FromtC = TextureidToKey(ueies[0]);
        TextureControl FromOtherC = GetTextureOtherTc(FromtC);
        TextureControl toEdgesC = TextureidToKey(FromOtherC.InitColor * 10 + 7);
        TextureControl ToOtherTc = GetTextureOtherTc(toEdgesC);
        int FAngle = Hash_MPosTOAngle(FromtC, ToOtherTc);
        foreach (var t in ueies)
        {
            FromtC = TextureidToKey(t);
            FromOtherC = GetTextureOtherTc(FromtC);
            toEdgesC = TextureidToKey(FromOtherC.InitColor * 10 + 7);
            ToOtherTc = GetTextureOtherTc(toEdgesC);
            int LorRAngle = Hash_MPosTOAngle(FromtC, ToOtherTc);
            //-90 -180 90
            if (LorRAngle != FAngle)
            {

                return -1;
            }
        }
        FAngle = -FAngle;
        return FAngle;
    }

    //得到4条边相对action的角度
    public static int[] EdgeToEdgeAngles (int[] ueies) {
        // Same chain as EdgeToEdgeAngle but returns each of exactly four angles, with -90 and 90
        // negated and 180 kept: e.g. 90, 180, -90, 0 become -90, 180, 90, 0.
        int[] ries = new int[4];
        TextureControl FromtC;
        TextureControl FromOtherC;
        TextureControl toEdgesC;
        TextureControl ToOtherTc;
        int LorRAngle;
        for (int i = 0; i < 4; i++)
        {
            int t = ueies[i];
            FromtC = TextureidToKey(t);
            FromOtherC = GetTextureOtherTc(FromtC);
            toEdgesC = TextureidToKey(FromOtherC.InitColor * 10 + 7);
            ToOtherTc = GetTextureOtherTc(toEdgesC);
            LorRAngle = Hash_MPosTOAngle(FromtC, ToOtherTc);
            LorRAngle = LorRAngle != 180 ? -LorRAngle : LorRAngle;
            ries[i] = LorRAngle;
        }

        return ries;
    }
    //一个面中的三个Tc在直线上返回中间那个元素
    public static TextureControl FindOneSideTwoTcsMidlleTc (TextureControl tc0, TextureControl tc2) {
        // On one face the sum of two corner positions picks the edge between them: 0+2 gives 1,
        // 2+8 gives 5, 6+8 gives 7, 0+6 gives 3. Stickers on different faces, or sums outside the
        // table such as 0+8, give null.
        if (tc0.TextureId / 10 != tc2.TextureId / 10)
        {
            return null;
        }
        int i = tc0.TextureId % 10 + tc2.TextureId % 10;
        int ca = -1;
        switch (i)
        {
        case 2:
            ca = 1;
            break;
        case 10:
            ca = 5;
            break;
        case 14:
            ca = 7;
            break;
        case 6:
            ca = 3;
            break;
        }
        if (ca != -1)
        {
            return TextureidToKey(tc0.TextureId / 10 * 10 + ca);
        }
        return null;
    }
    //在TC表中寻找和目标黄色相同位置的内容
    public static List<TextureControl> FindSameColorTcsInTces (TextureControl[] Tces, int colorIndex) {
        // For each input sticker, adds the first other sticker on its piece that has colorIndex;
        // stickers without one add nothing, so the result can be shorter than Tces.
        List<TextureControl> Ltc = new List<TextureControl>();
        foreach (TextureControl t in Tces)
        {
            List<TextureControl> temps = GetTextureOtherTcs(t);
            foreach (var t1 in temps)
            {
                if (t1.InitColor == colorIndex)
                {
                    Ltc.Add(t1);
                    break;
                }
            }
        }
        return Ltc;
    }


    //是否完成一个块的归位
    public static bool IsallRestInTc (TextureControl tc) {
        // A piece counts as in place when every sticker matches the colour of the centre (position
        // 4) of the face it is on now, so the test is relative to the current centres;
        // isEveryBoxRest compares with fixed face numbers instead.
        EveryBox eB = tc.MyEb;
        foreach (TextureControl t in eB.myTcs)
        {
            TextureControl tv0 = TextureidToKey(t.TextureId / 10 * 10 + 4);
            if (t.InitColor != tv0.InitColor)
            {
                return false;
            }
        }
        return true;
    }
    //是否完成一个块的归位
    public static bool IsallRestInEb (EveryBox eb) {
        // Same test as IsallRestInTc, starting from the piece itself.
        foreach (TextureControl t in eb.myTcs)
        {
            TextureControl tv0 = TextureidToKey(t.TextureId / 10 * 10 + 4);
            if (t.InitColor != tv0.InitColor)
            {
                return false;
            }
        }
        return true;
    }
    //是否完成4个块的归位
    public static bool IsallRestInData (int[] iList) {
        // True when the piece of every listed sticker is in place; an empty list gives true.
        foreach (int i in iList)
        {
            if (!IsallRestInTc(TextureidToKey(i)))
            {
                return false;
            }
        }
        return true;
    }

    //在Tc表中找到一个是自己位置的Tc
    public static TextureControl FindRestTcInData (int[] iList) {
        // Returns the first listed sticker whose piece is in place, or null.
        foreach (int i in iList)
        {
            TextureControl tc = TextureidToKey(i);
            if (IsallRestInTc(tc))
            {
                return tc;
            }
        }
        return null;
    }

    /// <summary>
    /// On false, refTc receives the first sticker whose piece is not in place; on true refTc is
    /// left as passed in.
    /// </summary>
    public static bool IsallRestInListTc (List<TextureControl> Ltc, ref TextureControl refTc) {
        foreach (TextureControl tc in Ltc)
        {
            if (!IsallRestInTc(tc))
            {
                refTc = tc;
                return false;
            }
        }
        return true;
    }

    public static bool IsallRestInListTc (List<TextureControl> Ltc) {
        foreach (TextureControl tc in Ltc)
        {
            if (!IsallRestInTc(tc))
            {
                return false;
            }
        }
        return true;
    }
    public static bool IsallRestInListEb (List<EveryBox> Leb) {
        foreach (EveryBox tc in Leb)
        {
            if (!IsallRestInEb(tc))
            {
                return false;
            }
        }
        return true;
    }

    //在Tc表中找到全部的是自己位置的Tc
    public static List<TextureControl> FindRestTcsInData (int[] iList) {
        // Collects every listed sticker whose piece is in place, in iList order.
        List<TextureControl> Ltc = new List<TextureControl>();

        foreach (int i in iList)
        {
            TextureControl tc = TextureidToKey(i);
            if (IsallRestInTc(tc))
            {
                Ltc.Add(tc);
            }
        }
        return Ltc;
    }

    //一个面的角是否所有的都在correct 位置 并返回这些位置
    public static int IsAllTcIdenticalAngleInDataInSide (int[] ilist) {
        // Gathers the position-8 partners of the listed stickers and measures each against the
        // centre of the face matching its colour with Hash_PosTOAngle; returns the shared angle
        // when all agree, else -1. At least one position-8 partner is needed, since ltc[0] is
        // read.
        int angle = 0;
        int angle1 = 0;
        TextureControl t;
        TextureControl ot;
        List<TextureControl> ltc = FindSamePosTcInDatas(ilist, 8);
        t = ltc[0];
        ot = TextureidToKey(t.InitColor * 10 + 4);
        angle = Hash_PosTOAngle(t, ot);
        for (int i = 1; i < ltc.Count; i++)
        {
            t = ltc[i];
            ot = TextureidToKey(t.InitColor * 10 + 4);
            angle1 = Hash_PosTOAngle(t, ot);
            if (angle1 != angle) return -1;
        }
        return angle;
    }

    //一个面的角是否所有的都在correct 位置 并返回这些位置
    public static int[] AllTcIdenticalAngleInDataInSide (int[] ilist) {
        // Same measurement, returning up to four angles with -90 and 90 negated and 180 kept;
        // slots without a partner stay 0.
        int angle = 0;

        int[] an = new int[4];
        TextureControl t;
        TextureControl ot;
        List<TextureControl> ltc = FindSamePosTcInDatas(ilist, 8);

        for (int i = 0; i < ltc.Count; i++)
        {
            t = ltc[i];
            ot = TextureidToKey(t.InitColor * 10 + 4);
            angle = Hash_PosTOAngle(t, ot);
            angle = angle != 180 ? -angle : angle;
            an[i] = angle;
        }
        return an;
    }

    /// <summary>
    /// Opposite of tc's current face: even faces pair with the next index and odd with the
    /// previous, e.g. 2 gives 3 and 5 gives 4.
    /// </summary>
    public static int FindTcOppositeTcInitColor (TextureControl tc) {
        int j = tc.TextureId / 10;
        int i = j % 2 == 0 ? j + 1 : j - 1;
        return i;
    }

    /// <summary>
    /// Same pairing, taken from the piece's fixed InitId rather than its current id.
    /// </summary>
    public static int FindTcOppositeEbInitColor (EveryBox eb) {
        int j = eb.InitId / 10;
        int i = j % 2 == 0 ? j + 1 : j - 1;
        return i;
    }

    public static int GetIOppositeI (int j) {
        int i = j % 2 == 0 ? j + 1 : j - 1;
        return i;
    }

    //在TC数组中找到sameangle的元素
    public static List<TextureControl> FindSamePosTcInDatas (int[] iList, int POsIndex) {
        // For each listed sticker, adds every other sticker on its piece at position POsIndex;
        // with 8 this yields the partners the angle checks above measure.
        List<TextureControl> tc = new List<TextureControl>();
        foreach (int i in iList)
        {
            TextureControl t = TextureidToKey(i);
            List<TextureControl> oTc = GetTextureOtherTcs(t);
            foreach (TextureControl ot in oTc)
            {
                if (ot.TextureId % 10 == POsIndex)
                {
                    tc.Add(ot);
                }
            }
        }
        return tc;
    }

    /// <summary>
    /// Among listed stickers not of colour 5, returns the first Hash_MPosTOAngle towards tc that is
    /// a quarter turn, -90 or 90; if there is none, -90 is the fallback.
    /// </summary>
    public static int FindTctoLorRtcAngleInList (TextureControl tc, int[] iList) {
        List<TextureControl> Ltc = FindOneSideAllNullTexture(iList, 5);
        foreach (TextureControl t in Ltc)
        {
            int angle = Hash_MPosTOAngle(t, tc);
            if (angle == -90 || angle == 90)
            {
                return angle;
            }
        }
        return -90;
    }

    /// <summary>
    /// Maps a face index (id / 10) to the move letters F, B, L, R, U, D for faces 0-5; other ids
    /// give an empty string.
    /// </summary>
    public static string GetLetterName (int id) {
        string m = string.Empty;
        switch (id / 10)
        {
        case 0:
            m = "F";
            break;
        case 1:
            m = "B";
            break;
        case 2:
            m = "L";
            break;
        case 3:
            m = "R";
            break;
        case 4:
            m = "U";
            break;
        case 5:
            m = "D";
            break;
        }
        return m;
    }
    //FindSignName
    public static string FindSignName (int angle) {
        // Suffix used in the stored move string: 180 gives 2, -90 gives !, and 90 or any other
        // angle gives nothing. ChangeStreamline reuses the 2 and ! tokens.
        string m = string.Empty;
        switch (angle)
        {
        case 180:
            m = "2";
            break;
        case -90:
            m = "!";
            break;
        case 90:
            m = string.Empty;
            break;
        }

        return m;
    }
    //GetSignName
    public static string GetSignName (int angle) {
        // A separate symbol set from FindSignName: -90 gives ', 180 gives ^, anything else the
        // backquote; GetSignNameToAngle reverses it.
        if (angle == -90) {
            return "'";
        } else if (angle == 180) {
            return "^";
        }
        return "`";
    }

    /// <summary>
    /// Reverse of GetSignName; unknown symbols fall back to 90, matching GetSignName's default.
    /// </summary>
    public static int GetSignNameToAngle (string n) {
        if (n == "'"){
            return -90;
        }
        else if (n == "^"){
            return 180;
        }
        return 90;
    }

    //右下角Tc的上面能对应的的Tc
    public static TextureControl FindTcUpTc (TextureControl tc) {
        // Maps an edge position to a corner on the same face: 1 to 0, 3 to 6, 5 to 2, 7 to 8;
        // other positions fall back to 0.
        int i = tc.TextureId % 10;
        int j = 0;
        switch (i)
        {
        case 1:
            j = 0;
            break;
        case 3:
            j = 6;
            break;
        case 5:
            j = 2;
            break;
        case 7:
            j = 8;
            break;
        }
        return TextureidToKey(tc.TextureId / 10 * 10 + j);
    }
    /// <summary>
    /// Turns the listed stickers' colliders on or off, but returns as soon as it meets one already
    /// in the requested state, so entries after it keep their current state.
    /// </summary>
    public static void SetAllTcCollider (List<TextureControl> tcLIst, bool isOn) {
        if (isOn)
        {
            foreach (var tc in tcLIst)
            {
                if (tc.transform.collider.enabled)
                {
                    return;
                }
                tc.transform.collider.enabled = true;
            }
        }
        else
        {
            foreach (var tc in tcLIst)
            {
                if (!tc.transform.collider.enabled)
                {
                    return;
                }
                tc.transform.collider.enabled = false;
            }
        }
    }
    //寻找可以连续转动2次的4块白色， 如02，22，20，42
    public static TextureControl Find6TcSame8Tc (int[] ies) {
        // Returns the first listed sticker whose colour equals that of the sticker two positions
        // further on the same face, e.g. id 40 against 42; null if none match.
        TextureControl tc = null;
        TextureControl tc0 = null;
        TextureControl tc1 = null;
        foreach (var id in ies)
        {
            tc0 = TextureidToKey(id);
            tc1 = TextureidToKey(id + 2);
            if (tc0.InitColor == tc1.InitColor)
            {
                return tc0;
            }
        }
        return tc;
    }
    /// <summary>
    /// Steps an edge position around the face: 1 to 5, 5 to 7, 7 to 3, 3 to 1; other positions map
    /// to position 0.
    /// </summary>
    public static TextureControl FindTcRightTcInOneSide (TextureControl tc) {
        int j = tc.TextureId % 10;
        int i = 0;
        switch (j)
        {
        case 1:
            i = 5;
            break;
        case 3:
            i = 1;
            break;
        case 5:
            i = 7;
            break;
        case 7:
            i = 3;
            break;
        }
        return TextureidToKey(tc.TextureId / 10 * 10 + i);
    }
    //通过把一个角度转化为较好，圆整合适的样子
    public static int TheNearestint (int i) {
        // Snaps i to a multiple of 90 favouring the upper one: the lower multiple (division
        // truncates toward zero) wins only when it is more than 30 closer. E.g. 100: 90 is 10 away
        // and 180 is 80 away, 10 + 30 < 80, so 90; 130: 40 + 30 is not below 50, so 180. For
        // negative i both candidates coincide, giving the multiple nearer zero.
        int myint = i / 90;
        int myintCeilToInt = Mathf.CeilToInt( i / 90.0f);
        return Mathf.Abs( myint * 90 - i) + 30 < Mathf.Abs(myintCeilToInt * 90 - i) ? myint * 90 : myintCeilToInt * 90;
    }
    //使用镜头滚动值，使屏幕转动正好是值的正整数倍
    public static int TheNearestint (int i, int values, int addvalue) {
        // General form with step values and bias addvalue; e.g. i 25, values 10, addvalue 3: 20
        // and 30 are each 5 away, 5 + 3 is not below 5, so 30.
        int myint = i / values;
        int myintCeilToInt = Mathf.CeilToInt(i / (values * 1.0f));
        return Mathf.Abs(myint * values - i) + addvalue < Mathf.Abs(myintCeilToInt * values - i) ? myint * values : myintCeilToInt * values;
    }

    //使用镜头滚动值，使屏幕转动正好是值的正整数倍
    public static int TheNearestint (int i, int values, int addvalue,int min,int max) {
        // Clamps i into min..max first, where -1 switches a bound off, then snaps as above; e.g. i
        // 130, max 120, values 50, addvalue 0: clamped to 120, 100 is 20 away and 150 is 30 away,
        // so 100.
        if (min != -1 &&  i < min)
        {
            i = min; 
        }
        if (max != -1 && i > max)
        {
            i = max;
        }
        int myint = i / values;
        int myintCeilToInt = Mathf.CeilToInt(i / (values * 1.0f));
        return Mathf.Abs( myint * values - i) + addvalue < Mathf.Abs(myintCeilToInt * values - i) ? myint * values : myintCeilToInt * values;
    }

    /// <summary>
    /// Snaps i to a multiple of values with bias addvalue, as in the three-argument overload.
    /// </summary>
    public static int TheNearestintY (int i, int values, int addvalue,int min,int max) {
        int myint = i / values;
        int myintCeilToInt = Mathf.CeilToInt(i / (values * 1.0f));
        return Mathf.Abs( myint * values - i) + addvalue < Mathf.Abs(myintCeilToInt * values - i) ? myint * values : myintCeilToInt * values;
    }


    //Tran的颜色的显示，会歉浅区别
    public static void SetTransVisible (Transform targetT, bool on) {
        // Greys the child label and disables the collider to show a button as unavailable, or
        // restores white and the collider; a null target is ignored, but a non-null one needs a
        // UILabel among its children.
        if (targetT == null)
        {
            return;
        }
        UILabel ul = targetT.GetComponentInChildren<UILabel>(); 
        if (!on)
        {
            ul.color = Color.gray;
            targetT.collider.enabled = false;
        }
        else
        {
            ul.color = Color.white;
            targetT.collider.enabled = true;
        }
    }


    /// <summary>
    /// Returns the first value of tempIs that is missing from tempIlist, or -1 if all are present.
    /// </summary>
    public static int FindotherIntInListAndIs (List<int> tempIlist, int[] tempIs) {
        foreach (int j in tempIs)
        {
            if (!IsSameIntinList(j, tempIlist))
            {
                return j;
            }
        }
        return -1;
    }
    //是否包含一个Int值所在的数组
    public static bool IsSameIntinList (int i, List<int> Ilist) {
        // Linear membership test; the array overload below does the same.
        foreach (int j in Ilist)
        {
            if (i == j)
            {
                return true;
            }
        }
        return false;
    }
    public static bool IsSameIntinList (int i, int[] Ies) {
        foreach (int j in Ies)
        {
            if (i == j)
            {
                return true;
            }
        }
        return false;
    }
    //返回相同数值1上的个数
    public static int SameIntinArray (int i, int[] Ies) {
        // Counts the entries equal to i; isSameIdFromReBps uses the count.
        int sameInt = 0;
        foreach (int j in Ies)
        {
            if (j == i)
            {
                sameInt++;
            }
        }
        return sameInt;
    }
    /// <summary>
    /// First index of j in Ies, or -1; the P2L angle lookups use it to index a four-angle table.
    /// </summary>
    public static int SameIntinArrayIndex (int j, int[] Ies) {
        for (int i = 0; i < Ies.Length; i++)
        {
            if (Ies[i] == j)
            {
                return i;
            }
        }
        return -1;
    }


    /// <summary>
    /// Maps a corner position to the edge position beside it: 0 to 1, 2 to 5, 6 to 3, 8 to 7,
    /// anything else to -1.
    /// </summary>
    public static int getRightFormUpCorner (int key) {
        if (key == 0) {
            return 1;
        } else if (key == 2) {
            return 5;
        } else if (key == 6) {
            return 3;
        } else if (key == 8) {
            return 7;
        }
        return -1;

    }


    /// <summary>
    /// Every index where j occurs, ascending; empty when j is absent.
    /// </summary>
    public static List<int> SameIntinArrayIndexs (int j, int[] Ies) {
        List<int> jList = new List<int>();
        for (int i = 0; i < Ies.Length; i++)
        {
            if (Ies[i] == j)
            {
                jList.Add(i);
            }
        }
        return jList;
    }

    //当白色已经在底面的时候，如果是右顶前形式，换算出可能的Edge LR元素
    public static int returnOtherNumber (int a, int b) {
        // Looks up a face index from the ordered pair (a, b); pairs not listed fall to each
        // branch's default, e.g. a 0 with b 4 gives 3, a 0 with b 1 gives 4, and a outside 0-5
        // gives 0.
        int c = 0;
        switch (a)
        {
        case 0:
            switch (b)
            {
            case 4:
                c = 3;
                break;
            case 3:
                c = 5;
                break;
            case 5:
                c = 2;
                break;
            default:
                c = 4;
                break;
            }
            break;
        case 1:
            switch (b)
            {
            case 4:
                c = 2;
                break;
            case 2:
                c = 5;
                break;
            case 5:
                c = 3;
                break;
            default:
                c = 4;
                break;
            }
            break;
        case 2:
            switch (b)
            {
            case 4:
                c = 0;
                break;
            case 0:
                c = 5;
                break;
            case 5:
                c = 1;
                break;
            default:
                c = 4;
                break;
            }
            break;
        case 3:
            switch (b)
            {
            case 4:
                c = 1;
                break;
            case 1:
                c = 5;
                break;
            case 5:
                c = 0;
                break;
            default:
                c = 4;
                break;
            }
            break;
        case 4:
            switch (b)
            {
            case 0:
                c = 2;
                break;
            case 2:
                c = 1;
                break;
            case 1:
                c = 3;
                break;
            default:
                c = 0;
                break;
            }
            break;
        case 5:
            switch (b)
            {
            case 0:
                c = 3;
                break;
            case 3:
                c = 1;
                break;
            case 1:
                c = 2;
                break;
            default:
                c = 0;
                break;
            }
            break;
        }
        return c;
    }

    //归为，修正 都是90度的角度
    public static Vector3 VectorToInt (Vector3 rotationV) {
        // Snaps each Euler component through IntAbs, e.g. (89.7, -180.2, 359.9) becomes (90, -180,
        // 0), since 360 % 360 is 0.
        int x = IntAbs(rotationV.x);
        int y = IntAbs(rotationV.y);
        int z = IntAbs(rotationV.z);
        Vector3 iv3 = new Vector3(x, y, z);
        return iv3;
    }

    //返回一个任意块中除了 白色之外的值
    public static List<int> GetNumbersInEb (EveryBox eb) {
        // Collects the colours of the piece's stickers, skipping any with InitColor -1.
        List<int> numbers = new List<int>();
        foreach (TextureControl t in eb.myTcs)
        {
            if (t.InitColor != -1)
            {
                numbers.Add(t.InitColor);
            }
        }
        return numbers;
    }
    //返回一个任意块中除了 白色之外的Tc
    public static List<TextureControl> GetListTcInEb (EveryBox eb) {
        // Same filter as GetNumbersInEb, returning the stickers themselves.
        List<TextureControl> numbers = new List<TextureControl>();
        foreach (TextureControl t in eb.myTcs)
        {
            if (t.InitColor != -1)
            {
                numbers.Add(t);
            }
        }
        return numbers;
    }
    //从3个值中，返回3!种排序

    public static List<int> GetNumberCombinations (List<int> Ies) {
        // Lists the orderings of three values as numbers with the first in the hundreds place,
        // e.g. {0, 2, 5} gives 25, 52, 205, 250, 502, 520. Removal is by value, so it needs three
        // distinct single-digit values; with a repeat, temp1 can be empty and temp1[0] throws.
        List<int> tempes = new List<int>();
        List<int> temp0 ;
        List<int> temp1 ;
        int ia;
        int ib;
        int ic;
        foreach (int i0 in Ies)
        {
            ia = i0;
            temp0 = new List<int>();
            foreach (int ii0 in Ies)
            {
                if (ii0 != ia)
                {
                    temp0.Add(ii0);
                }
            }
            foreach (int i1 in temp0)
            {
                ib = i1;
                temp1 = new List<int>();
                foreach (int ii1 in temp0)
                {
                    if (ii1 != ib)
                    {
                        temp1.Add(ii1);
                    }
                }
                ic = temp1[0];
                tempes.Add(ia * 100 + ib * 10 + ic);
            }
        }
        return tempes;
    }

    /// <summary>
    /// 返回左边的位置或者右边的位置，通常在射线方向或者背对射线的方向 从角落返回另外两个面的Id isRaycast 是射线方向 返回左面 否则相反
    /// </summary>
    /// <returns>The or right tc in corner.</returns>
    /// <param name="isRaycast">If set to <c>true</c> is raycast.</param>
    /// <param name="fromI">From i.</param>
    /// <param name="toI">To i.</param>
    public static int GerLeftOrRightTcInCorner (bool isRaycast, int fromI, int toI) {
        // Looks up a third face from the ordered pair (fromI, toI), e.g. 0 and 2 give 4; with
        // isRaycast false the opposite face is returned, so 0 and 2 give 5. Pairs outside the
        // table, such as a face with itself or its opposite, give 0, or 1 when flipped.
        int rotateId = 0;
        switch (fromI)
        {
        case 0:
            switch (toI)
            {
            case 2:
                rotateId = 4;
                break;
            case 3:
                rotateId = 5;
                break;
            case 4:
                rotateId = 3;
                break;
            case 5:
                rotateId = 2;
                break;
            }
            break;
        case 1:
            switch (toI)
            {
            case 2:
                rotateId = 5;
                break;
            case 3:
                rotateId = 4;
                break;
            case 4:
                rotateId = 2;
                break;
            case 5:
                rotateId = 3;
                break;
            }
            break;
        case 2:
            switch (toI)
            {
            case 0:
                rotateId = 5;
                break;
            case 1:
                rotateId = 4;
                break;
            case 4:
                rotateId = 0;
                break;
            case 5:
                rotateId = 1;
                break;
            }
            break;
        case 3:
            switch (toI)
            {
            case 0:
                rotateId = 4;
                break;
            case 1:
                rotateId = 5;
                break;
            case 4:
                rotateId = 1;
                break;
            case 5:
                rotateId = 0;
                break;
            }
            break;
        case 4:
            switch (toI)
            {
            case 0:
                rotateId = 2;
                break;
            case 1:
                rotateId = 3;
                break;
            case 2:
                rotateId = 1;
                break;
            case 3:
                rotateId = 0;
                break;
            }
            break;
        case 5:
            switch (toI)
            {
            case 0:
                rotateId = 3;
                break;
            case 1:
                rotateId = 2;
                break;
            case 2:
                rotateId = 0;
                break;
            case 3:
                rotateId = 1;
                break;
            }
            break;
        }
        if (!isRaycast)
        {
            rotateId = GetIOppositeI(rotateId);
        }
        return rotateId;
    }

    //返回APP上层路径
    public static string ReAppstrin (string path) {
        // Drops the last folder of Application.dataPath and appends path, e.g. a data path ending
        // in Game/Assets with path save.txt yields the Game folder followed by /save.txt.
        string data = Application.dataPath;
        int firstIndex = data.LastIndexOf("/");
        data = data.Substring(0, firstIndex);

        return data + "/" + path;
    }

    /// <summary>
    /// 返回一组Tc相同Index的表 0,1,2,3，4，5
    /// </summary>
    /// <param name="listTc">List tc.</param>
    /// <param name="sideId">Side identifier.</param>
    public static List<TextureControl> GetSameSideTc (List<TextureControl> listTc, int sideId) {
        // Keeps the stickers currently on face sideId, in list order.
        List<TextureControl> temps = new List<TextureControl>();
        foreach (var tc in listTc)
        {
            if (tc.TextureId / 10 == sideId)
            {
                temps.Add(tc);
            }
        }
        return temps;
    }
    /// <summary>
    /// 判断一组Tc是否是归位完成， 返回最后所对应的角度
    /// </summary>
    /// <returns>同一方位值的给定角度</returns>
    /// <param name="listTc">输入列表</param>
    public static int GetSameAngle (List<TextureControl> listTc) {
        // For each sticker, measures its partner against the centre of the face matching the
        // partner's colour with Hash_PosTOAngle; returns the common angle when all agree, else -1.
        // listTc must be non-empty.
        TextureControl t = null;
        TextureControl t0 = null;
        TextureControl t1 = null;
        TextureControl ot1 = null;
        int angle1 = 0;
        int angle = 0;
        t = GetTextureOtherTc(listTc[0]);
        ot1 = TextureidToKey(t.InitColor * 10 + 4);
        angle1 = Hash_PosTOAngle(t, ot1);

        for (int i = 1; i < listTc.Count; i++)
        {
            t0 = listTc[i];
            t1 = GetTextureOtherTc(t0);
            ot1 = TextureidToKey(t1.InitColor * 10 + 4);
            angle = Hash_PosTOAngle(t1, ot1);
            if (angle != angle1)
            {
                return -1;
            }
        }
        return angle1;
    }

    /// <summary>
    /// Shortens a move list in place by merging neighbouring turns of the same piece, looking past
    /// tween entries, and returns the same list. Nothing happens while allPos holds a single
    /// non-tween step; otherwise passes repeat while isSamePos still finds two neighbouring
    /// non-tween moves of one piece.
    /// </summary>
    public static List<BoxPos> Streamline (List<BoxPos> bp) {

        if (totalSteps() == 1)
        {
            return bp;
        }

        bool isS = true;
        while (isS && isSamePos(bp))
        {
            int n = bp.Count - 1;
            while (n > 0)
            {
                if (bp[n].isItween)
                {
                    n--;
                    continue;
                }

                // i is the nearest earlier non-tween index, so tween entries between two turns do
                // not stop a merge.
                int i = jindex(n, bp);

                if (i >= 0 && bp[n].id == bp[i].id)
                {
                    // ChangeStreamline decides from the angle sum: 90 + 90 or -90 + -90 keeps one
                    // 180; -90 + 180 keeps one 90; 90 + 180 keeps one -90; 90 + -90 or 180 + 180
                    // removes both. n is removed before i so that the smaller index i stays valid.
                    string s = (ChangeStreamline(bp[n].angle, bp[i].angle));
                    switch (s){
                    case "R":
                        bp.RemoveAt(n);
                        bp.RemoveAt(i);
                        // With two entries gone, this decrement and the one after the switch move
                        // n to the entry that sat just before the removed later turn.
                        n--;
                        break;
                    case "P":
                        bp.RemoveAt(n);
                        bp[i].angle = 90;
                        break;
                    case "2":
                        bp.RemoveAt(n);
                        bp[i].angle = 180;
                        break;
                    case "!":
                        bp.RemoveAt(n);
                        bp[i].angle = -90;
                        break;
                    default:
                        break;
                    }
                }
                n--;
            }
        }
        // After merging, runs of consecutive tween entries shrink to their first entry, e.g. A, T,
        // T, B becomes A, T, B.
        for (int i = bp.Count - 1; i > 0; i--)
        {
            int k = i - 1;
            if (k < 0)
            {
                break;
            }
            if (bp[i].isItween && bp[k].isItween)
            {
                bp.RemoveAt(i);
            }
        }
        return bp;

    }

    /// <summary>
    /// Returns the nearest index below i whose entry is not a tween, down to 0, or -1 if there is
    /// none.
    /// </summary>
    private static int jindex (int i, List<BoxPos> bp) {
        int j = i;
        while (j > 0)
        {
            j--;
            if (!bp[j].isItween)
            {
                return j;
            }
        }
        return -1;
    }

    /// <summary>
    /// True when two consecutive non-tween entries share a piece id; like Streamline it first
    /// checks allPos and returns false when that holds a single non-tween step.
    /// </summary>
    private static bool isSamePos (List<BoxPos> b) {
        if (totalSteps() == 1)
        {
            return false;
        }
        List<BoxPos> ba = GetdeledItweenPos(b);
        for (int i = ba.Count - 1; i > 0; i--)
        {
            if (ba[i].id==ba[i-1].id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns a copy without tween entries; the input list is not changed.
    /// </summary>
    private static List<BoxPos> GetdeledItweenPos (List<BoxPos> bp) {
        List<BoxPos> ba = new List<BoxPos>();
        foreach (var bv in bp)
        {
            if (!bv.isItween)
            {
                ba.Add(bv);
            }
        }
        return ba;
    }

    /// <summary>
    /// Counts the non-tween entries of allPos, not of the list handed to Streamline.
    /// </summary>
    public static int totalSteps () {
        int i = 0 ;
        foreach (BoxPos bp in allPos) {
            if (!bp.isItween) {
                i++;
            }
        }
        return i;
    }
    /// <summary>
    /// Classifies the combined angle of two turns of one piece: 90 as P, 180 or -180 as 2, 270 as
    /// !, and any other sum as R, meaning both cancel; e.g. 180 + 180 = 360 gives R.
    /// </summary>
    public static string ChangeStreamline (float angle, float angle1) {
        if (angle + angle1 == 90)
        {
            return "P";
        }
        else if (angle + angle1 == 180)
        {
            return "2";
        }
        else if (angle + angle1 == -180)
        {
            return "2";
        }
        else if (angle + angle1 == 270)
        {
            return "!";
        }
        return "R";
    }
    //返回目前操作名称
    public static string GetNowStepName (int i) {
        // Label for a stage index: 0-7 are named solving stages, 8-11 method names, -2 network
        // play, and any other value PLAYER, the same text RotationCubeformEb records as stepEx.
        switch (i)
        {
        case 0:
            return "架白十字";
        case 1:
            return "复位底角";
        case 2:
            return "归位中棱";
        case 3:
            return "架黄十字";
        case 4:
            return "复位顶面";
        case 5:
            return "归位顶角";
        case 6:
            return "复位顶棱";
        case 7:
            return "中心复位";
        case 8:
            return "OLL";
        case 9:
            return "PLL";
        case 10:
            return "P2L";
        case 11:
            return "CROSS";
        case -2:
            return "Net";
        default:
            return "PLAYER";
        }
    }

    /// <summary>
    /// Reads three floats stored under the parent name, the object name, s and the axis digit, e.g.
    /// suffixes P0, P1, P2 for a position. Every component of v is replaced, and a missing key
    /// reads as 0.
    /// </summary>
    public static Vector3 LoadPos (Transform t, Vector3 v, string s) {
        float[] aiList = new float[] { v.x, v.y, v.z };
        for (int k = 0; k < 3; k++)
        {
            float f = PlayerPrefs.GetFloat(t.parent.name + t.name + s + k.ToString());
            aiList[k] = f;
        }
        return new Vector3(aiList[0], aiList[1], aiList[2]);
    }
    //这个是把魔方转动的状态转化为code
    public static string CubetoWebCode (Vector3 v, string s) {
        // Encodes a vector as three letters. With s equal to P, the suffix RestLoadPos uses for
        // positions, each component is N below -51, P above 51, else Z, e.g. (102, 0, -102) gives
        // PZN. Otherwise each component is truncated, wrapped with +360 and % 360, and bucketed N
        // for 226-314, H for 136-225, P for 46-135, else Z; e.g. (270, 90.4, -0.3) gives NPZ.
        string ts = string.Empty;
        float[] ies = new float[] { v.x, v.y, v.z };
        if (s == "P")
        {
            for (int i = 0; i < 3; i++)
            {

                string tv = string.Empty;
                float m = ies[i];
                if (m < -51)
                {

                    tv = "N";
                }
                else if (m > 51)
                {

                    tv = "P";
                }
                else
                {
                    tv = "Z";
                }

                ts += tv;

            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                string tv = string.Empty;
                int m = (int)ies[i];
                m = (m + 360) % 360;
                if (m > 225 && m < 315)
                {
                    tv = "N";
                }
                else if (m > 135 && m <= 225)
                {
                    tv = "H";
                }
                else if (m > 45 && m <= 135)
                {
                    tv = "P";
                }
                else
                {
                    tv = "Z";
                }

                ts += tv;
            }
        }
        return ts;
    }
    //这个是转动到当前步骤00
    public static string AngleToCode (int angle) {
        // Same bucketing for one angle, e.g. -90 wraps to 270 and gives N, 180 gives H.
        string tv = string.Empty;
        int m = angle;
        m = (m + 360) % 360;
        if (m > 225 && m < 315)
        {
            tv = "N";
        }
        else if (m > 135 && m <= 225)
        {
            tv = "H";
        }
        else if (m > 45 && m <= 135)
        {
            tv = "P";
        }
        else
        {
            tv = "Z";
        }
        return tv;
    }
    //codeToangle
    public static int CodeToAngle (string code) {
        // Reverse letter map: N gives -90, H 180, P 90, anything else 0.
        if (code == "N")
        {
            return -90;

        }
        else if (code == "H")
        {
            return 180;

        }
        else if (code == "P")
        {
            return 90;

        }
        return 0;
    }

    /// <summary>
    /// 代码转化成
    /// </summary>
    /// <returns>The to cube.</returns>
    /// <param name="code">Code.</param>
    public static Vector3 WebCodetoCube (string code, string s) {
        // Decodes the first three letters of code: with s P, the letters P and N give 102 and
        // -102; otherwise P, N and H give 90, -90 and 180; any other letter gives 0. A position of
        // 102 encoded by CubetoWebCode as P decodes back to 102.
        Vector3 v;
        v = new Vector3();
        int[] aiList = new int[3];
        if (s == "P")
        {
            for (int k = 0; k < 3; k++)
            {
                string tv = code.Substring(k, 1);
                int m = 0;
                if (tv == "P")
                {
                    m = 102;
                }
                else if (tv == "N")
                {
                    m = -102;
                }
                aiList[k] = m;
            }
        }
        else
        {
            for (int k = 0; k < 3; k++)
            {
                string tv = code.Substring(k, 1);
                int m = 0;
                if (tv == "P")
                {
                    m = 90;
                }
                else if (tv == "N")
                {
                    m = -90;
                }
                else if (tv == "H")
                {
                    m = 180;
                }
                aiList[k] = m;
            }
        }
        v = new Vector3(aiList[0], aiList[1], aiList[2]);
        return v;
    }

    /// <summary>
    /// ///// 从左上回到 正前 正后 正左 正右 正上 正下 归位（AI 转动的时候 使用）
    /// </summary>
    public static void RestLoadPos () {
        // Restores the saved layout: each piece gets its current id, formAngle, local position and
        // rotation from PlayerPrefs and EbIdToInitId is rewritten; then each sticker's TextureId
        // is read and textureIdToInitId rewritten, so TextureidToKey and EbidToKey resolve to the
        // restored places. The keys are built from parent object names, so those names must stay
        // the same.
        foreach (EveryBox t in Vb.AllEb)
        {
            t.id = PlayerPrefs.GetInt(t.transform.parent.name + "CublId" + t.transform.name);
            t.formAngle = PlayerPrefs.GetFloat(t.transform.parent.name + "FormAngle" + t.transform.name);
            t.transform.localPosition = LoadPos(t.transform, t.transform.localPosition, "P");
            t.transform.localEulerAngles = LoadPos(t.transform, t.transform.localEulerAngles, "R");

            Vb.EbIdToInitId[t.id] = t.InitId;
        }
        foreach (TextureControl t in Vb.AllTexture)
        {
            t.TextureId = PlayerPrefs.GetInt(t.transform.parent.parent.name + "TextureId" + t.InitId.ToString());    
            Vb.textureIdToInitId[t.TextureId] = t.InitId;
        }
    }

  
    //返回pos 到当前值的差
    public static float FindAngleInEb (EveryBox fromEb, Vector3 toV) {
        // Quaternion.Angle gives the unsigned angle, 0 to 180, between the piece's accumulated
        // rotation and the target Euler rotation.
        Quaternion rot1 = fromEb.totalRotation;
        Quaternion rot2 = Quaternion.Euler(toV);

        return Quaternion.Angle(rot1, rot2);
    }

    //返回中心box的当前角度  returnCenterBoxAngle
    public static int findCenterBoxAngle (EveryBox fromEb) {
        // Snaps formAngle with IntAbs and wraps it into 0-359, e.g. -90 gives 270 and -360 gives
        // 0.
        int angle = IntAbs(fromEb.formAngle);
        angle = (angle + 360) % 360;
        return angle;
    }
    /// <summary>
    /// Keeps the pieces whose snapped formAngle is not 0.
    /// </summary>
    public static List<EveryBox> FindNeedSpecifyRotatioLebInLeb (List<EveryBox> leb) {
        List<EveryBox> newList = new List<EveryBox>();
        foreach (var c in leb)
        {
            int ai = findCenterBoxAngle(c);
            if (ai != 0)
            {
                newList.Add(c);
            }
        }
        return newList;

    }

    /// <summary>
    /// Reflects a position through the centre 4 of the 0-8 numbering, e.g. 1 gives 7, 3 gives 5, 0
    /// gives 8 and 4 stays 4.
    /// </summary>
    public static int findCrossOppositeId (int id) {
        int i = id - 4;
        i = Mathf.Abs(i);
        if (id > 4)
        {
            return 4 - i;
        }
        else
        {
            return 4 + i;
        }

    }

    //返回中心块是否需要变更方向转动
    public static int GetCenterRotateMode (TextureControl t) {
        // Edge positions 1 and 7 give -1 and all other positions 1; FindCenterRotateCube and
        // GetCenterRotateCubeId take this value as rId.
        if (t.TextureId % 10 == 1 || t.TextureId % 10 == 7)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
    //基于cubeId 和 rotateId 返回行为数据
    public static int[] FindCenterRotateCube (int cId, int rId) {
        // Returns a fixed list of nine ids for a centre id and mode; ids other than the six
        // centres give null.
        switch (cId)
        {
        case 4:
             if (rId == -1)
            {
                return new int[] { 3, 4, 5, 13, 14, 15, 34, 24, 64 };
            }
            else
            {
                return new int[] { 1, 4, 7, 44, 11, 14, 17, 54, 64 };
            }
        case 14:
            if (rId == -1)
            {
                return new int[] { 3, 4, 5, 13, 14, 15, 34, 24, 64 };
            }
            else
            {
                return new int[] { 1, 4, 7, 11, 14, 17, 44, 54, 64 };
            }
        case 24:
            if (rId == -1)
            {
                return new int[] { 5, 34, 13, 15, 24, 3, 14, 4, 64 };
            }
            else
            {
                return new int[] { 47, 24, 27, 37, 34, 57, 44, 54, 64 };
            }
        case 34:
            if (rId == -1)
            {
                return new int[] { 5, 34, 13, 15, 24, 3, 14, 4,64 };
            }
            else
            {
                return new int[] { 47, 24, 27, 37, 34, 57, 44, 54, 64 };
            }
        case 44:
            if (rId == -1)
            {
                return new int[] { 27, 44, 37, 47, 54, 57, 24, 34, 64 };
            }
            else
            {
                return new int[] { 1, 4, 7, 11, 14, 17, 44, 54, 64 };
            }
        case 54:
            if (rId == -1)
            {
                return new int[] { 27, 44, 37, 47, 54, 57, 24, 34, 64 };
            }
            else
            {
                return new int[] { 1, 4, 7, 11, 14, 17, 44, 54, 64 };
            }

        default:
            return null;
        }
    }
    /// <summary>
    /// Returns four centre ids for the ordering used by GetCenterRotatedId: the lists start with 4
    /// for centres 4 to 34 and with cId itself for 44 and 54; unknown ids give null.
    /// </summary>
    public static int[] GetCenterRotateCubeId (int cId, int rId) {
        switch (cId)
        {
        case 4:
            if (rId == -1)
            {
                return new int[] { 4, 24, 14, 34 };
            }
            else
            {
                return new int[] { 4, 44, 14, 54 };
            }
        case 14:
            if (rId == -1)
            {
                return new int[] { 4, 24, 14, 34 };
            }
            else
            {
                return new int[] { 4, 44, 14, 54 };
            }
        case 24:
            if (rId == -1)
            {
                return new int[] { 4, 24, 14, 34 };
            }
            else
            {
                return new int[] { 4, 44, 14, 54};
            }
        case 34:
            if (rId == -1)
            {
                return new int[] { 4, 24, 14, 34 };
            }
            else
            {
                return new int[] { 4, 44, 14, 54};
            }
        case 44:
            if (rId == -1)
            {
                return new int[] { 44, 34, 54, 24 };

            }
            else
            {
                return new int[] { 44, 14, 54, 4};
            }
        case 54:
            if (rId == -1)
            {
                return new int[] { 54, 24, 44, 34 };

            }
            else
            {
                return new int[] { 54, 14, 44, 4};
            }

        default:
            return null;
        }
    }
    //正前后左右魔方的中心Id获得转动的名称
    public static List<int> GetCenterRotatedId (int[] ids, int angle) {
        // Rotates ids left by a count set by angle: 90 one place, 180 two, -90 three, anything
        // else none. E.g. {4, 24, 14, 34} with 90 gives 24, 14, 34, 4.
        int index = 0;
        if (angle == 90)
        {
            index = 1;
        }
        else if (angle == 180)
        {
            index = 2;
        }
        else if (angle == -90)
        {
            index = 3;
        }
        List<int> newArray = new List<int>();
        for (int i = index; i < ids.Length; i++)
        {
            newArray.Add(ids[i]);
        }
        for (int i = 0; i < index; i++)
        {
            newArray.Add(ids[i]);
        }
        return newArray;

    }
    //GetCenterEb
    private static EveryBox GetCenterEb (Vector3 v) {
        // Returns the centre piece whose renderer bounds contain v, or null; callers read InitId
        // from the result at once, so the probe transforms must lie inside a centre.
        foreach (var eb in Vb.CenterBox)
        {
            Bounds b = eb.myCubeRender.bounds;
            if (b.Contains(v))
            {
                return eb;
            }
        }
        return null;
    }

    //动态获取需要转动的方向
    public static Vector3 getRotateAxisPos (ref Vector3 refV) {
        // Chooses the turning axis for a click from the centres now at the top and front probes
        // and from the clicked sticker's face and position. In several cases with centre 4 or 14
        // on top it returns Vector3.zero and passes the direction through refV instead, so callers
        // must test for zero; in every other case refV stays zero.
        refV=Vector3.zero;
        int ti = GetCenterEb(Bc.topCenterTran.position).InitId;
        int fi = GetCenterEb(Bc.forwardCenterTran.position).InitId;
        // ui is the clicked sticker's position on its face and uj its face index.
        int ui = Ac.NowClickedTcId % 10;
        int uj = Ac.NowClickedTcId / 10;
        switch (ti)
        {
        case 54:    //顶面中心块转动到外层的  还原转动方向
            switch (uj)
            {
            case 4:
            case 5:
                if (ui==3||ui==5)
                {
                    return Vector3.left;
                }
                else
                {
                    return Vector3.forward;
                }
            case 0:
            case 1:
                if (ui==1||ui==7)
                {
                    return Vector3.down;
                }
                else
                {
                    return Vector3.left;
                }
            default:
                if (ui==1||ui==7)
                {
                    return Vector3.down;
                }
                else
                {
                    return Vector3.forward;
                }
            }
        case 44:    //底面中心块转动到外层的  还原转动方向
            switch (uj)
            {
            case 4:
            case 5:
                if (ui==3||ui==5)
                {
                    return Vector3.right;
                }
                else
                {
                    return Vector3.forward;
                }
            default:
                if (ui==1||ui==7)
                {
                    return Vector3.up;
                }
                else if (uj==0||uj==1)
                {
                    return Vector3.right;
                }
                else
                {
                    return Vector3.forward;
                }
            }
        case 24:    //左面中心块转动到外层的  还原转动方向
            switch (uj)
            {
            case 2:
            case 3:
                if (ui==3||ui==5)
                {
                    return Vector3.forward;
                }
                else
                {
                    return Vector3.right;
                }
            case 0:
            case 1:
                if (ui==3||ui==5)
                {
                    return Vector3.down;
                }
                else
                {
                    return Vector3.right;
                }
            default:
                if (ui==3||ui==5)
                {
                    return Vector3.down;
                }
                else
                {
                    return Vector3.forward ;
                }
            }
        case 34:    //右面中心块转动到外层的  还原转动方向
            switch (uj)
            {
            case 2:
            case 3:
                if (ui==3||ui==5)
                {
                    return Vector3.forward;
                }
                else
                {
                    return Vector3.left ;
                }
            case 0:
            case 1:
                if (ui==3||ui==5)
                {
                    return Vector3.up ;
                }
                else
                {
                    return Vector3.left ;
                }
            default:
                if (ui==3||ui==5)
                {
                    return Vector3.up ;
                }
                else
                {
                    return Vector3.forward ;
                }
            }
        case 4://正前面中心块转动到外层的  还原转动方向
            switch (uj)
            {
            case 1:
            case 0:
                // With centre 4 on top, clicks on faces 0 and 1 also depend on which centre is in
                // front.
                if (fi==24||fi==34)
                {
                    if (ui==1||ui==7)
                    {
                        refV = fi==24?Vector3.left:Vector3.right;
                        return Vector3.zero;
                    }
                    else
                    {
                        refV = fi==24?Vector3.forward:Vector3.back;
                        return Vector3.zero;
                    }
                }
                else
                {
                    if (ui==3||ui==5)
                    {
                        return Vector3.right;

                    }
                    else
                    {
                        refV = fi==54?Vector3.forward:Vector3.back;
                        return Vector3.zero;

                    }
                }
            case 4:
            case 5:
                if (ui==3||ui==5)
                {
                    return Vector3.right;

                }
                else
                {
                    return Vector3.down;
                }
            case 2:
                if (ui==3||ui==5)
                {
                    return Vector3.down;
                }
                else
                {
                    refV = Vector3.left;
                    return Vector3.zero ;
                }
            default:
                if (ui==3||ui==5)
                {
                    return Vector3.down;
                }
                else
                {
                    refV = Vector3.right;
                    return Vector3.zero ;
                }
            }
        case 14:    //正后面中心块转动到外层的  还原转动方向
            switch (uj)
            {
            case 1:
            case 0:
                if (fi==24||fi==34)
                {
                    if (ui==1||ui==7)
                    {
                        refV = fi==34?Vector3.left:Vector3.right;
                        return Vector3.zero;

                    }
                    else
                    {
                        refV = fi==34?Vector3.back:Vector3.forward;
                        return Vector3.zero;
                    }
                }
                else
                {
                    if (ui==3||ui==5)
                    {
                        return Vector3.right;

                    }
                    else
                    {
                        refV = fi==44?Vector3.back:Vector3.forward;
                        return Vector3.zero;
                    }
                }
            case 4:
            case 5:
                if (ui==3||ui==5)
                {
                    return Vector3.right;
                }
                else
                {
                    return Vector3.up;
                }
            case 2:
                if (ui==3||ui==5)
                {
                    return Vector3.up;
                }
                else
                {
                    refV = Vector3.right;
                    return Vector3.zero;

                }
            default:
                if (ui==3||ui==5)
                {
                    return Vector3.up;
                }
                else
                {
                    refV = Vector3.left;
                    return Vector3.zero;

                }
            }
        }
        // A top centre outside the six ids gives zero here, with refV still zero.
        return Vector3.zero;
    }
    //转动轴反向?如果是180度会发生变化，X轴和z轴值不变，Y周就需要变化
    public static Vector3 InverseAxisPos (Vector3 AxisPos) {
        // Maps right to left and forward to back; every other input, up and already-inverted axes
        // included, yields down.
        if (AxisPos ==Vector3.right)
        {
            return Vector3.left;
        }
        else if (AxisPos ==Vector3.forward)
        {
            return Vector3.back;
        }
        else
        {
            return Vector3.down;
        }

    }
    /// <summary>
    /// For a half turn, reads the centres at the top, front and right probes and, for certain piece
    /// ids under that orientation, returns InverseAxisPos of the axis; all other combinations
    /// return AxisPos unchanged.
    /// </summary>
    public static Vector3  GetRotate180AxisPos (EveryBox eb, Vector3 AxisPos) {

        int t = GetCenterEb(Bc.topCenterTran.position).InitId;
        int f = GetCenterEb(Bc.forwardCenterTran.position).InitId;
        int r = GetCenterEb(Bc.rightCenterTran.position).InitId;
        switch (t)
        {
        case 44:
            if (eb.id == 54 || eb.id == 24 || eb.id == 4)
            {
                return InverseAxisPos(AxisPos);
            }
            break;
        case 54:
            if (eb.id == 44 || eb.id == 34 || eb.id == 4)
            {

                return InverseAxisPos(AxisPos);
            }
            break;
        case 34:
            if (eb.id == 24 || eb.id == 4 || eb.id == 44)
            {

                return InverseAxisPos(AxisPos);
            }
            break;
        case 24:
            if (eb.id == 34 || eb.id == 4 || eb.id == 54)
            {
                return InverseAxisPos(AxisPos);
            }
            break;
        case 14:
            if (eb.id == 4)
            {

                return InverseAxisPos(AxisPos);
            }
            else
            {
                if (r == 34 && f == 44)
                {
                    if (eb.id == 24 || eb.id == 44)
                    {

                        return InverseAxisPos(AxisPos);
                    }
                }
                if (r == 24 && f == 54)
                {

                    if (eb.id == 54 || eb.id == 24)
                    {

                        return InverseAxisPos(AxisPos);
                    }
                }
                if (r == 44 && f == 24)
                {
                    if (eb.id == 54 || eb.id == 24)
                    {

                        return InverseAxisPos(AxisPos);
                    }
                }
                if (r == 54 && f == 34)
                {
                    if (eb.id == 44 || eb.id == 34)
                    {

                        return InverseAxisPos(AxisPos);
                    }
                }
            }
            break;
        default:

            // Covers any top centre not listed above, such as 4.
            if (eb.id == 14)
            {
                return InverseAxisPos(AxisPos);
            }
            else
            {
                if (r == 34 && f == 54)
                {
                    if (eb.id == 24 || eb.id == 54)
                    {

                        return InverseAxisPos(AxisPos);
                    }
                }
                if (r == 24 && f == 44)
                {

                    if (eb.id == 44 || eb.id == 24)
                    {
                        return InverseAxisPos(AxisPos);
                    }
                }
                if (r == 44 && f == 34)
                {
                    if (eb.id == 54 || eb.id == 34)
                    {
                        return InverseAxisPos(AxisPos);
                    }
                }
                if (r == 54 && f == 24)
                {
                    if (eb.id == 44 || eb.id == 24)
                    {
                        return InverseAxisPos(AxisPos);

                    }
                }
            }
            break;
        }
        return AxisPos;
    }


    /// <summary>
    /// 用字符串获取Id和角度 通常是edit，aiplay ，然后conspode使用。
    /// </summary>
    /// <returns>The stepid andangle.</returns>
    /// <param name="stepName">步骤名</param>
    /// <param name="angle">要求取得的角度</param>
    public static int GetStepIdandAngle (string stepName, ref int angle) {
        // Parses a move name: a single letter is a turn of 90; a longer name uses its first letter
        // and gives 180 for suffix 2 or '2 and -90 for any other suffix. E.g. R' gives 34 and -90,
        // U2 gives 44 and 180. Letters other than F, B, L, R, U map to 54.
        if (stepName.Length == 1)
        {
            angle = 90;
            if (stepName == "F")
            {
                return 4;
            }
            else if (stepName == "B")
            {
                return 14;
            }
            else if (stepName == "L")
            {
                return 24;
            }
            else if (stepName == "R")
            {
                return 34;
            }
            else if (stepName == "U")
            {
                return 44;
            }
            else
            {
                return 54;
            }
        }

        string first = stepName.Substring(0, 1);
        string sec = stepName.Substring(1, stepName.Length - 1);
        angle = sec == "'2" || sec == "2" ? 180 : -90;
        if (first == "F")
        {
            return 4;
        }
        else if (first == "B")
        {
            return 14;
        }
        else if (first == "L")
        {
            return 24;
        }
        else if (first == "R")
        {
            return 34;
        }
        else if (first == "U")
        {
            return 44;
        }
        else
        {
            return 54;
        }
    }

    //获取边角中水平和肖传值
    public static Vector2 getCornerLR (int index) {
        // Returns a fixed pair for index 0, 1 or 2; any other index gives (2, 3).
        if (index == 0)
        {
            return new Vector2(1, 0);
        }
        else if (index == 1)
        {
            return new Vector2(0, 2);
        }
        else if (index == 2)
        {
            return new Vector2(3, 1);
        }
        else
        {
            return new Vector2(2, 3);
        }
    }
    //获得顶四角的对应数值
    public static Vector2 getUcUeVector2 (int index) {
        // 顶面4个角 底面4个角 和4个棱 每个都有各自对应数值
        if (index == 0)
        {
            // Indices 0-3 give pairs built from 0 and 2, indices 4-6 give pairs containing a 1,
            // and any other index gives (1, 2).
            return new Vector2(0, 0);
        }
        if (index == 1)
        {
            return new Vector2(2, 0);
        }
        if (index == 2)
        {
            return new Vector2(0, 2);
        }
        if (index == 3)
        {
            return new Vector2(2, 2);
        }
        if (index == 4)
        {
            return new Vector2(1, 0);
        }
        if (index == 5)
        {
            return new Vector2(0, 1);
        }
        if (index == 6)
        {
            return new Vector2(2, 1);
        }
        return new Vector2(1, 2);
    }
    //返回非零0值的位置 表
    public static List<int> getUcUeIndex (int[] angles) {
        // Indices of the non-zero entries, in ascending order.
        List<int> ints = new List<int>();
        for (int i = 0; i < angles.Length; i++)
        {
            if (angles[i] != 0)
            {
                ints.Add(i);
            }
        }
        return ints;
    }
    //这个DD和UU 的算法和真正的算法相反
    public static int getUcUeLogarithm (int i) {
        // Returns 3 - i for i from 0 to 2; any other value gives 0.
        if (i == 0)
        {
            return 3;
        }
        if (i == 1)
        {
            return 2;
        }
        if (i == 2)
        {
            return 1;
        }
        return 0;
    }
    //判断数组中的值都是相同
    public static bool isSameDataInArray (int[] angles, ref int rAngle) {
        // True when every entry equals the first, which is then written to rAngle; on false rAngle
        // is untouched. An empty array throws when angles[0] is read.
        int temp=angles[0];
        foreach(int i in angles)
        {
            if (i!=temp)
            {
                return false;
            }
        }
        rAngle = temp;
        return true;
    }

    /// <summary>
    /// Gets the intersection.//////////// 以下几行求两条线交点的算法处理。
    /// </summary>
    /// <returns>The intersection.</returns>
    /// <param name="lineFirstStar">Line first star.</param>
    /// <param name="lineFirstEnd">Line first end.</param>
    /// <param name="lineSecondStar">Line second star.</param>
    /// <param name="lineSecondEnd">Line second end.</param>
    public static Vector2 GetIntersection (Vector2 lineFirstStar, Vector2 lineFirstEnd, Vector2 lineSecondStar, Vector2 lineSecondEnd) {
        // state records which lines have a finite slope, bit 1 for the first and bit 2 for the
        // second, so 0 means both vertical and 3 both sloped.
        float f1 = 0;//第一条线的斜率
        float f2 = 0;//第二条线的斜率
        int state = 0;//斜率是否存在 

        if (lineFirstStar.x != lineFirstEnd.x)
        {
            f1 = (lineFirstEnd.y - lineFirstStar.y) / (lineFirstEnd.x - lineFirstStar.x);
            state |= 1;
        }
        if (lineSecondStar.x != lineSecondEnd.x)
        {
            f2 = (lineSecondEnd.y - lineSecondStar.y) / (lineSecondEnd.x - lineSecondStar.x);
            state |= 2;
        }
        switch (state)
        {
        case 0://斜率都不存在
            if (lineFirstStar.x == lineSecondStar.x)
            {
                return Vector2.zero;//以上条件可将交点设为特殊值 

            }
            else
            {
                return Vector2.zero;//自定义 
            }
        case 1://第一条线的斜率存在
            float f0 = lineSecondStar.x;
            // The second line is vertical at x = f0, so y comes from the first line's equation;
            // e.g. a first line through (0,0) and (2,2) with the second at x 3 gives (3, 3).
            float f3 = (lineFirstStar.x - f0) * (-f1) + lineFirstStar.y;
            return new Vector2(f0, f3);

        case 2://第二条线的斜率存在 
            float f4 = lineFirstStar.x;
            // Mirror of case 1, with the first line vertical.
            float f5 = (lineSecondStar.x - f4) * (-f2) + lineSecondStar.y;
            return new Vector2(f4, f5);

        case 3://两条线的斜率都存在 
            // Equal slopes mean parallel or identical lines, reported as zero.
            if (f1 == f2)
            {
                return Vector2.zero;//自定义 
            }
            // Solves f1(x - x1) + y1 = f2(x - x2) + y2 for x, then evaluates the first line; e.g.
            // slope 1 through (0,0) and slope -1 through (0,2) meet at (1, 1).
            float f6 = (f1 * lineFirstStar.x - f2 * lineSecondStar.x - lineFirstStar.y + lineSecondStar.y) / (f1 - f2);
            float f7 = f1 * f6 - f1 * lineFirstStar.x + lineFirstStar.y;
            return new Vector2(f6, f7);
        }
        return Vector2.zero;//自定义 
    }

    /// <summary>
    /// Get2Lines the angle.//////////// 求两条线的夹角
    /// </summary>
    /// <returns>The lines angle.</returns>
    /// <param name="o">O.</param>
    /// <param name="s">The s component.</param>
    /// <param name="e">The e component.</param>
    public static float Get2LineAngle (Vector2 o, Vector2 s, Vector2 e) {
        // Angle in degrees at o between the rays to s and to e, from the normalised dot product;
        // cosines at or beyond 1 or -1 return 0 or 180 before Acos. E.g. o (0,0), s (1,0), e (0,1)
        // give 90.
        float cosfi = 0f;
        float fi = 0f;
        float norm = 0f;

        float dsx = s.x - o.x;
        float dsy = s.y - o.y;

        float dex = e.x - o.x;
        float dey = e.y - o.y;

        cosfi = dsx * dex + dsy * dey;
        norm = (dsx * dsx + dsy * dsy) * (dex * dex + dey * dey);
        cosfi /= Mathf.Sqrt(norm);

        if (cosfi >= 1.0)
        {
            return 0;
        }
        if (cosfi <= -1.0)
        {
            return 180;
        }

        fi = Mathf.Acos(cosfi);

        if (180 * fi / Mathf.PI < 180)
        {
            return 180 * fi / Mathf.PI;
        }
        else
        {
            return 360 - 180 * fi / Mathf.PI;
        }
    }

    // Check a 2D Point Against a 2D Line
    //This code computes the cross product of the line and the point. 
    //The sign of this tells you the position of M relative to AB; the value gives you a measure of the distance.

    //It is positive for left, negative for right, and zero if M is on the line.

    /// <summary>
    /// 判断这个点在线段上
    /// </summary>
    /// <returns>1 ，表示在上方，-1，表示在下方，0表示在这条线上</returns>
    /// <param name="LinePntA">Line pnt a.</param>
    /// <param name="LinePntB">Line pnt b.</param>
    /// <param name="PntM">Pnt m.</param>
    public static int JudgePointToLine (Vector2 LinePntA, Vector2 LinePntB, Vector2 PntM) {
        // E.g. A (0,0), B (1,0) and M (0,1) give a cross product of 1, so 1; M at (0,-1) gives -1.
        int result = 0;

        double vectorAB_x = LinePntB.x - LinePntA.x;
        double vectorAB_y = LinePntB.y - LinePntA.y;

        double vectorAM_x = PntM.x - LinePntA.x;
        double vectorAM_y = PntM.y - LinePntA.y;

        double crossMultiply = vectorAB_x * vectorAM_y - vectorAB_y * vectorAM_x;

        if (crossMultiply > 0)  // vectorAB × vectorAM > 0
        {
            result = 1;
        }

        else if (crossMultiply < 0)  // vectorAB × vectorAM < 0
        {
            result = -1;
        }

        else  // vectorAB × vectorAM = 0
        {
            result = 0;
        }
        return result;
    }

    //获取角落块的index，奇数边块除外
    public static int[] GetRotateArray1 (int index) {
        // The corner positions 0, 2, 8, 6 as a cycle started at index; other indices give an empty
        // array.
        switch (index)
        {
        case 0:
            return new int[] { 0, 2, 8, 6 };
        case 2:
            return new int[] { 2, 8, 6, 0 };
        case 8:
            return new int[] { 8, 6, 0, 2 };
        case 6:
            return new int[] { 6, 0, 2, 8 };
        }
        return new int[0];
    }
    //获取角落块的index，奇数边块除外
    public static int[] GetRotateArray (int index) {
        // The cycle 3, 4, 8, 6 started at index; FindUpCornerBoxToZoreAngleP2L looks up a product
        // of face numbers in it. Other indices give an empty array.
        switch (index)
        {
        case 3:
            return new int[] { 3, 4, 8, 6 };
        case 4:
            return new int[] { 4, 8, 6, 3 };

        case 8:
            return new int[] { 8, 6, 3, 4 };

        case 6:
            return new int[] { 6, 3, 4, 8 };

        }
        return new int[0];
    }
    //获取边
    public static int[] GetEdgeLRArrayP2L (int index) {
        // The edge cycle 1, 5, 7, 3 started at the edge paired with corner index (0 to 1, 2 to 5,
        // 8 to 7, 6 to 3); other indices give an empty array.
        switch (index)
        {
        case 0:
            return new int[] { 1, 5, 7, 3 };
        case 2:
            return new int[] { 5, 7, 3, 1 };

        case 8:
            return new int[] { 7, 3, 1, 5 };

        case 6:
            return new int[] { 3, 1, 5, 7 };

        }
        return new int[0];
    }

    /// <summary>
    /// Fixed table for indices 0, 2, 6, 8 and 10, 12, 16, 18; other inputs give -1.
    /// </summary>
    public static int GetMedgeEveryBoxP2L (int index) {
        switch (index)
        {
        case 6:
            return 3;
        case 0:
            return 3;
        case 8:
            return 5;

        case 2:
            return 5;

        case 16:
            return 13;
        case 10:
            return 13;
        case 18:
            return 15;
        case 12:
            return 15;

        }
        return -1;
    }

    /// <summary>
    /// Needs a sticker of eb on face 4, else -1. The colour key of eb finds the corner with the
    /// same key that carries colour 4; the InitId position of that corner's colour-4 sticker is
    /// located in the corner cycle starting at eb's face-4 position, and the step count picks 0,
    /// -90, 180 or 90. E.g. eb's face-4 sticker at 2 gives 2, 8, 6, 0, and an InitId position of 6
    /// is two steps on, so 180.
    /// </summary>
    public static int FindUpCornerBoxToZoreAngleP2L1 (EveryBox eb) {
        if (GetSameColorTcP2L(eb, 4) == null)
        {
            return -1;
        }
        //eb 是rightCorner
        int index = Color2InEveryBoxP2L(eb);
        //rCCBox 是顶面Corner 包含正确topCorner 的块
        EveryBox rCCBox = FindCornerBoxP2L(Vb.CornerBox, index);
        //rctc0的相同颜色得到白边
        TextureControl tc00 = GetSameColorTc(rCCBox, 4);   //4000 5000 e.g
        //有白色的EB，用来查找白色5和正确白色在数组中的位置
        TextureControl tc01 = GetSameColorTcP2L(eb, 4);  //3005 ,5005 e.g
        Debug.Log(tc01.TextureId + "fromtc===" + tc01.InitId);
		int[] temp0 = GetRotateArray1( tc01.TextureId % 10);
        Debug.Log(tc00.TextureId + "totc===" + tc00.InitId);
        int count = SameIntinArrayIndex(tc00.InitId % 10, temp0);
		int[] temp1 = new int[] { 0, -90, 180, 90 };
        int angle = temp1[count];
        return angle;
    }

    /// <summary>
    /// Needs a sticker on face 4, else -1. The faces of eb's side stickers at positions 8 and 6
    /// give c as a product of face + 1, e.g. faces 3 and 1 give 4 * 2 = 8; its place in
    /// GetRotateArray(index), where index is the colour key, picks the angle, e.g. index 3 gives 3,
    /// 4, 8, 6 and 8 is two steps on, so 180.
    /// </summary>
    public static int FindUpCornerBoxToZoreAngleP2L (EveryBox eb) {
        if (GetSameColorTcP2L(eb, 4) == null)
        {
            return -1;
        }
        //eb 是rightCorner
        int index = Color2InEveryBoxP2L(eb);
        TextureControl tc00 = FindUpCornerLRTextureP2L(eb, 8);   //5000-3000 e.g
        TextureControl tc01 = FindUpCornerLRTextureP2L(eb, 6);   //5000-1000 e.g
        int c = (tc00.TextureId / 10 + 1) * (tc01.TextureId / 10 + 1);     //获得魔方的ID库

        int[] temp0 = GetRotateArray(index);
        int count = SameIntinArrayIndex(c, temp0);
		int[] temp1 = new int[] { 0, -90, 180, 90 };
        int angle = temp1[count];
        return angle;
    }

    /// <summary>
    /// 从ebs中查找
    /// </summary>
    /// <returns>The up zore corner box.</returns>
    /// <param name="ebs">Ebs.</param>
    public static EveryBox FindUpZoreCornerBoxP2L (List<EveryBox> ebs) {
        // Returns the first piece whose angle from FindUpCornerBoxToZoreAngleP2L is 0; pieces
        // giving -1 are passed over, and null means none is at 0.
        foreach (EveryBox eb in ebs)
        {
            int j = FindUpCornerBoxToZoreAngleP2L(eb);
            if (j == 0)
            {
                return eb;
            }
        }
        return null;
    }

    //查找EB中的块是否都在对应位置
    public static bool isEveryBoxRest (EveryBox eb) {
        // Absolute check: each sticker's current face must equal its colour number, unlike
        // IsallRestInEb, which compares against whatever centres are in place.
        foreach (TextureControl t in eb.myTcs)
        {
            if (t.TextureId / 10 != t.InitColor)
            {
                return false;
            }
        }
        return true;
    }

    //给定与底部Box的 index 获通过自身Box的3 和 5位置 与底部9个box中心对应的box的对应边相同，
    //e.g.这里得到2 =0 6=8
    public static int GetBottomBoxtoToBoxIndexP2L (int i) {
        // Pairs corner positions 0 with 2 and 6 with 8; any other input gives -1.
        if (i == 0)
        {
            return 2;
        }
        if (i == 2)
        {
            return 0;
        }
        if (i == 6)
        {
            return 8;
        }
        if (i == 8)
        {
            return 6;
        }

        return -1;
    }

    //  给定与底部Box的 index 通过自身Box的3 和 5位置 与底部9个box中心对应的box的对应边 获得
    public static int[] GetEdgeLRcolorInWCross (int key) {
        // Fixed pairs for keys 0, 3 and 1; any other key gives {1, 0}.
        if (key == 0)
        {
            return new int[] { 2, 3 };
        }
        if (key == 3)
        {
            return new int[] { 0, 1 };
        }
        if (key == 1)
        {
            return new int[] { 3, 2 };
        }
        return new int[] { 1, 0 };
    }

    //返回边角另外一个结果
    public static TextureControl FindTc (List<TextureControl> lTc, int colorIndex) {
        // Returns the partner, from GetTextureOtherTc, of the first listed sticker whose partner
        // has colorIndex, or null.
        foreach (TextureControl t in lTc)
        {
            TextureControl tc0 = GetTextureOtherTc(t);
            if (tc0.InitColor == colorIndex)
            {
                return tc0;
            }
        }
        return null;
    }

    //在横断面中查找正确的LR edge Tc块
    public static int[] GetEdgeLRInWCross (int id) {
        // Maps an edge position to a pair of edge positions (1 gives 3, 5; 5 gives 1, 7; 7 gives
        // 5, 3; any other gives 7, 1) and swaps the pair when the id is on face 5, e.g. 51 gives
        // 5, 3.
        int[] ints = new int[0];
        int xx = id % 10;
        int xj = id / 10;
        //因Edge而异
        if (xx == 1)
        {
			ints = new int[] { 3, 5 };

        }
        else if (xx == 5)
        {
			ints = new int[] { 1, 7 };
        }
        else if (xx == 7)
        {
			ints = new int[] { 5, 3 };

        }
		else 
        {
			ints = new int[] { 7, 1 };

        }
        ints = xj == 5 ? new int[] { ints[1], ints[0] } : ints;

        return ints;
    }
    //边角面另外的结果，正左右的边Tc位置
    public static int[] GetEdgeLRArray (int index) {
        // The edge cycle 1, 5, 7, 3 started at index; other indices give an empty array.
        switch (index)
        {
        case 1:
            return new int[] { 1, 5, 7, 3 };
        case 5:
            return new int[] { 5, 7, 3, 1 };

        case 7:
            return new int[] { 7, 3, 1, 5 };

        case 3:
            return new int[] { 3, 1, 5, 7 };

        }
        return new int[0];
    }

    /// <summary>
    /// 给一个边块，通过位置id计算出兄弟块相对的角度
    /// </summary>
    /// <returns>The from tation core.</returns>
    /// <param name="fromI">From i.</param>
    /// <param name="toI">To i.</param>
    public static int GetFromtoToAngle (int fromI, int toI) {
        //间接逆时针方向计算
		int[] temp0 = GetEdgeLRArray(toI % 10);
		// tj counts how many steps fromI's position lies after toI's position in that cycle, and
		// the angle table is mirrored when fromI is on face 5. E.g. fromI 47 with toI 41 is two
		// steps in 1, 5, 7, 3, so 180; fromI 55 with toI 51 is one step, so 90, while 45 with 41
		// gives -90.
		int tj = SameIntinArrayIndex(fromI % 10, temp0);
        int[] temp2 = fromI / 10 == 5 ? new int[] { 0, 90, 180, -90 } : new int[] { 0, -90, 180, 90 };//根据数组查地方在3 5的情况下位置规则不同，需要求负
        return temp2[tj];
    }
	/// <summary>
	/// Maps right to x, up to y, and any other vector to z.
	/// </summary>
	public static string Vector3ToRotateCode(Vector3 v){
		if (v==Vector3.right)
		{
			return "x";
		}
		else if (v==Vector3.up)
		{
			return "y";
		}
		else
		{
			return "z";
		}
	}


}
