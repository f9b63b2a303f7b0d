/*
 * Picks the next turn of the cube one step at a time and writes it back into BoxesControl, either
 * as a rotation center and angle or as a list of BoxPos moves in Bc.Stepbps. StepCheck looks for
 * the first stage enum in BoxesControl that is not Over and calls that stage's checker. The
 * checkers read sticker TextureControls through BoxBase. A checker that finds its stage complete
 * marks it Over and calls the next checker itself, so one StepCheck call can pass through several
 * stages. Progress between calls is kept in _Variables (State_Now, IsCheckTc, HomingTc, step) and
 * in the onlyOneTc fields, so the checkers depend on being entered in this sequence. The
 * super-cross path, followed by F2Lcontrol, ollControl and pllcontrol, builds move lists from
 * strings in face-turn notation (letters with "!" and "2" suffixes) and resets Vb.step to 0 for
 * each new list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Sits on the same GameObject as BoxesControl and _Variables. Texture ids are two-digit numbers
/// read as a tens digit (the group) and a units digit (the slot); id / 10 * 10 + 4 picks slot 4 of
/// the same group, and that sticker is what the code uses as a rotation center. Most fields below
/// are scratch storage reused across calls, so some results depend on values left by an earlier
/// call.
/// </summary>
public class BoxCheck : MonoBehaviour
{
    /// <summary>
    /// Persists across CheckSuperCross calls. Once a candidate is chosen, later calls reuse it
    /// instead of searching again. It is set back to null only on the branches that complete that
    /// case.
    /// </summary>
    private TextureControl onlyOneTc;
    /// <summary>
    /// The single group-5 sticker captured in the one-match case of CheckSuperCross. Later calls
    /// keep working relative to this sticker until one of the resolving branches clears it.
    /// </summary>
    private TextureControl onlyOneTc1;
    private int wCross;
    private BoxesControl Bc;
    private _Variables Vb;
    private TextureControl fTc;
    private TextureControl rTc;
    /// <summary>
    /// Set in E_CrossCheck when a candidate and the partner of its FindTcLockerTc result are both
    /// non-null and FindCross finds exactly two on 41–47. When set, the fallback turn becomes 180.
    /// </summary>
    private bool unusual;
    private List<TextureControl> topYTcs;
    private List<TextureControl> toPTcs;
    private List<TextureControl> yTcs0;
    private List<TextureControl> yTcs1;
    private List<TextureControl> yTcs2;
    private TextureControl tempTc;
    private TextureControl tempTc1;
    private TextureControl tempTc2;
    private TextureControl[] tempTces;
    private int[] tempIes;
    private int[] tempJes;
    private int angle;
    private EveryBox tempEb;
    private EveryBox tempEb1;
    private bool isbreak;
    private int tempI;
    private int tempI1;
    private TextureControl tempTc3;
    private TextureControl tempTc4;
    private TextureControl tempTc5;
    /// <summary>
    /// Holds the result of the last colour-4 search on 41, 43, 45 and 47 in E_YcrossCheck; its
    /// count selects the case.
    /// </summary>
    private List<TextureControl> TopYellowTcs = new List<TextureControl>();
    /// <summary>
    /// Corner boxes from FindCorner(5), stored when the cross stage closes. E_DcornerCheck narrows
    /// this list with FindSetBoxes on each search.
    /// </summary>
    private List<EveryBox> willDcornerEb = new List<EveryBox>();
    private List<EveryBox> willDcornerEb1 = new List<EveryBox>();
    private List<EveryBox> willDcornerEb2 = new List<EveryBox>();
    private List<EveryBox> willDcornerEb3 = new List<EveryBox>();
    private List<EveryBox> willDcornerEb4 = new List<EveryBox>();
    /// <summary>
    /// Edge boxes from FindotherColorEb(Vb.EdgeBox, 4, 5), stored when the corner stage closes and
    /// read by WaistCheck. P2lExpressions also overwrites this field.
    /// </summary>
    private List<EveryBox> willWaistEb = new List<EveryBox>();
    /// <summary>
    /// Every slot of group 4 except slot 4. TopSideCheck passes these ids to FindCross with 4 and
    /// treats a result of eight as a finished stage.
    /// </summary>
    private int[] topYiList = new int[] { 40, 41, 42, 43, 45, 46, 47, 48 };
    private List<TextureControl> tempListTc = new List<TextureControl>();
    /// <summary>
    /// Slots 0, 2, 6 and 8 of group 4, used by Check_U_Corner. The next array holds slots 1, 3, 5
    /// and 7 of group 4, used by Check_E_Uedge.
    /// </summary>
    private int[] UcIes = new int[] { 40, 42, 46, 48 };
    private int[] UeIes = new int[] { 41, 43, 45, 47 };
    private List<EveryBox> tempEbList = new List<EveryBox>();
    private List<EveryBox> tempEbList1 = new List<EveryBox>();
    private List<EveryBox> tempEbList2 = new List<EveryBox>();
    private List<TextureControl> templist = new List<TextureControl>();
    private List<TextureControl> templist1 = new List<TextureControl>();
    private List<TextureControl> templist2 = new List<TextureControl>();
    private List<TextureControl> templist3 = new List<TextureControl>();
    private List<TextureControl> templist4 = new List<TextureControl>();
    private List<TextureControl> templist5 = new List<TextureControl>();
    private List<TextureControl> templist6 = new List<TextureControl>();
    private List<TextureControl> tempCross = new List<TextureControl>();

    #region MonoBeavior methods

    /// <summary>
    /// Caches the sibling components. Every other method dereferences Bc and Vb, so both components
    /// must be on this GameObject before StepCheck runs; otherwise GetComponent leaves the field
    /// null.
    /// </summary>
    void Awake()
    {
        Bc = GetComponent<BoxesControl>();
        Vb = GetComponent<_Variables>();

    }

    #endregion

    #region pro-method

    /// <summary>
    /// Clears Vb.MovingBox and then does nothing further while gameState is RestGame. The else-if
    /// chain tests State_Wc, State_BC, State_Me, State_Y, State_Yc, state_Uc and State_Ue in that
    /// order, then IsCenTerNeedhoming. It calls the checker for the first one that is not finished.
    /// Only that checker is called here, though it may go on to call later ones itself.
    /// </summary>
    public void StepCheck()
    {
        Vb.MovingBox.Clear();
        if (Bc.gameState != BoxesControl.GameState.RestGame)
        {

            // The super-cross check runs alongside the chain below rather than as part of it. When
            // it yields an id other than -1, Stepbps is replaced by that single BoxPos, Vb.step is
            // rewound to 0, and state_Scross moves to play.
            if (Bc.isSuperRest && Bc.state_Scross != BoxesControl.E_Scross.over)
            {
                BoxPos bp = CheckSuperCross();
                if (bp.id != -1)
                {
                    Bc.Stepbps = new System.Collections.Generic.List<BoxPos>();
                    Bc.Stepbps.Add(bp);
                    Vb.step = 0;
                    Bc.state_Scross = BoxesControl.E_Scross.play;
                }


            }

            if (Bc.State_Wc != BoxesControl.E_Cross.Over)
            {
                // While isSuperRest is set, each stage branch in this chain does nothing. The
                // center branch at the end has no such guard and runs regardless of isSuperRest.
                if (Bc.isSuperRest == false)
                    E_CrossCheck();
            }
            else if (Bc.State_BC != BoxesControl.E_Dcorner.Over)
            {
                if (Bc.isSuperRest == false)
                    E_DcornerCheck();
            }
            else if (Bc.State_Me != BoxesControl.E_Medge.Over)
            {
                if (Bc.isSuperRest == false)
                    WaistCheck();
            }
            else if (Bc.State_Y != BoxesControl.E_Ycross.Over)
            {
                if (Bc.isSuperRest == false)
                    E_YcrossCheck();
            }
            else if (Bc.State_Yc != BoxesControl.E_Ycorner.Over)
            {
                if (Bc.isSuperRest == false)
                    TopSideCheck();
            }
            else if (Bc.state_Uc != BoxesControl.E_Ucorner.Over)
            {
                if (Bc.isSuperRest == false)
                    Check_U_Corner();
            }
            else if (Bc.State_Ue != BoxesControl.E_Uedge.Over)
            {
                if (Bc.isSuperRest == false)
                    Check_E_Uedge();
            }
            else if (Bc.IsCenTerNeedhoming)
            {
                Check_C_Center();
            }


        }

    }
    #region ----superCross----

    /// <summary>
    /// Decides which of the group-5 stickers at slots 1, 3, 5 and 7 (as reported by FindCross with
    /// 5) count as kept. With four or three, all are kept if GetSameAngle returns something other
    /// than -1; otherwise GetLorRCorrectTc picks one or two. With three, the first sticker is used
    /// if that returns none. Two sharing an angle keep only the first when their partners' colours
    /// are opposite, else both. A single match returns just that sticker; zero returns an empty
    /// list.
    /// </summary>
    private List<TextureControl> GetDownCorrectTc()
    {
        List<TextureControl> rList = new List<TextureControl>();
        List<TextureControl> tempLtc = BoxBase.FindCross(new int[] { 51, 53, 55, 57 }, 5);
        if (tempLtc.Count == 1)
        {
            rList.Add(tempLtc[0]);
            return rList;

        }
        else if (tempLtc.Count == 4)
        {
            // GetSameAngle is treated as failing on -1. Only in that case is a smaller consistent
            // subset searched for.
            int getAngle = BoxBase.GetSameAngle(tempLtc);

            if (getAngle != -1)
            {
                rList = tempLtc;
                return rList;
            }
            else
            {
                return GetLorRCorrectTc(tempLtc);
            }
        }
        else if (tempLtc.Count == 3)
        {
            int getAngle = BoxBase.GetSameAngle(tempLtc);
            if (getAngle != -1)
            {
                rList = tempLtc;
                return rList;
            }
            else
            {
                List<TextureControl> retg = GetLorRCorrectTc(tempLtc);
                if (retg.Count != 0)
                {
                    return retg;
                }
                else
                {
                    rList.Add(tempLtc[0]);
                    return rList;
                }
            }
        }
        else if (tempLtc.Count == 2)
        {
            int getAngle = BoxBase.GetSameAngle(tempLtc);
            if (getAngle != -1)
            {
                // Opposite partner colours, as judged by GetIOppositeI, reduce the result to the
                // first sticker.
                if (BoxBase.GetIOppositeI(BoxBase.GetTextureOtherTc(tempLtc[0]).InitColor) == BoxBase.GetTextureOtherTc(tempLtc[1]).InitColor)
                {
                    rList.Add(tempLtc[0]);
                    return rList;
                }
                else
                {
                    rList = tempLtc;
                    return rList;
                }
            }


            // Reached when two stickers were found but GetSameAngle returned -1; the first of them
            // is kept.
            rList.Add(tempLtc[0]);
            return rList;


        }
        else if (tempLtc.Count == 1)
        {
            rList.Add(tempLtc[0]);
            return rList;
        }

        return rList;
    }

    /// <summary>
    /// Returns one BoxPos with StepId 11 for the next super-cross move, or closes the cross stage
    /// and hands over to F2Lcontrol. The branch depends on how many stickers GetDownCorrectTc kept
    /// (4, 3, 2, 1 or 0). Each branch looks for a colour-5 sticker in a fixed order of slot sets
    /// and turns either that sticker's group center or center 54. Several branches read and set
    /// onlyOneTc and onlyOneTc1, so the result can depend on earlier calls.
    /// </summary>
    public BoxPos CheckSuperCross()
    {
        List<TextureControl> tempLtc = GetDownCorrectTc();
        BoxPos bp = new BoxPos();
        bp.StepId = 11;
        int angle = 0;
        if (tempLtc.Count == 4)
        {
            angle = BoxBase.GetSameAngle(tempLtc);
            // With four kept, any common angle other than 0 becomes a single turn of center 54 by
            // that angle.
            if (angle != 0)
            {
                bp.id = 54;
                bp.angle = angle;
                return bp;
            }
            else
            {
                // Angle 0: the super-cross stage and the regular cross stage are both marked over,
                // TexturesRest runs, and F2Lcontrol fills Bc.Stepbps. This branch leaves bp.id as
                // BoxPos sets it by default.
                Vb.step = 0;
                Bc.state_Scross = BoxesControl.E_Scross.over;
                Bc.State_Wc = BoxesControl.E_Cross.Over;
                Bc.TexturesRest();
                F2Lcontrol();

            }

        }
        else if (tempLtc.Count == 3)
        {
          // Three kept: search slots 3 and 5 of groups 0–3 and slots 41, 43, 45 and 47 for a
          // colour-5 sticker.
          List<TextureControl> resultL = BoxBase.FindCross(new int[] {3, 5, 13, 15, 23, 25, 33, 35,41,43,45,47 },5);
            if (resultL.Count != 0)
            {
                // nullDltc is the group-5 slot that FindOneSideNullTexture reports. Its partner's
                // group is compared with the group of the found sticker's partner.
                TextureControl nullDltc = BoxBase.FindOneSideNullTexture(new int[] { 51, 53, 55, 57 },5);
                int menId = BoxBase.GetTextureOtherTc(resultL[0]).TextureId;
                int dId = BoxBase.GetTextureOtherTc(nullDltc).TextureId;
                // A shared tens digit means both partners are in one group, so that group's center
                // turns by Hash_MPosTOAngle from menId to dId. Example: menId 23 and dId 27 both
                // have group 2, so bp.id becomes 24.
                if (menId / 10 == dId / 10)
                {
                    angle = BoxBase.Hash_MPosTOAngle(menId,dId);
                    bp.id = menId / 10 * 10 + 4;
                    bp.angle = angle;
                    return bp;
                }
                else
                {
                   
                    // Different groups: center 54 turns by the angle from the reported group-5
                    // slot to the partner of slot 1 in the found sticker's partner group. Example:
                    // a found partner of 33 gives restSide 31.
                    menId = nullDltc.TextureId;
                    int restSide = BoxBase.GetTextureOtherTc(resultL[0]).TextureId / 10 * 10 + 1;
                    dId = BoxBase.GetTextureOtherTc(BoxBase.TextureidToKey(restSide)).TextureId;
                    angle = BoxBase.GetFromtoToAngle(menId, dId);
                    bp.id = 54;
                    bp.angle = angle;
                    return bp;

                }

      
            }else
            {
                // Nothing in those slots: a colour-5 sticker at slot 1 of groups 0–3 gets a fixed
                // 90 turn of its own group's center. Example: id 21 gives bp.id 24.
                resultL = BoxBase.FindCross(new int[] { 1, 11, 21, 31 },5);
                if (resultL.Count != 0)
                {
                    bp.id = resultL[0].TextureId / 10 * 10 + 4;
                    bp.angle = 90;
                    return bp;
                }
                else
                {
                    
                    // Last case for three: slot 7 of groups 0–3. resultL[0] is read with no count
                    // check, so this branch requires FindCross to return at least one sticker
                    // here.
                    resultL = BoxBase.FindCross(new int[] { 7, 17, 27, 37 },5);
                    TextureControl nullDltc = BoxBase.FindOneSideNullTexture(new int[] { 51, 53, 55, 57 },5);
                    int menId = resultL[0].TextureId;
                    int dId = BoxBase.GetTextureOtherTc(nullDltc).TextureId;
                    // If the sticker's group matches the group of the reported slot's partner,
                    // that group turns -90. Otherwise center 54 turns toward the partner of slot 1
                    // in the sticker's group, as in the case above.
                    if (menId / 10 == dId / 10)
                    {
                        bp.id = menId / 10 * 10 + 4;
                        bp.angle = -90;
                        return bp;
                    }
                    else
                    {


                        dId = resultL[0].TextureId / 10 * 10 + 1;
                        dId = BoxBase.GetTextureOtherTc(BoxBase.TextureidToKey(dId)).TextureId;
                        menId = nullDltc.TextureId;
                        angle = BoxBase.GetFromtoToAngle(menId, dId);
                        bp.id = 54;
                        bp.angle = angle;
                        return bp;


                    }

                }
            }


        }
        else if (tempLtc.Count == 2)
        {
            // Two kept: search the same twelve slots as in the three case.
            List<TextureControl> tempCDLtc = BoxBase.FindCross(new int[] { 3, 5, 13, 15, 23, 25, 33, 35,41, 43, 45, 47 },5);
            if (tempCDLtc.Count != 0)
            {
                TextureControl[] tmpltcs = new TextureControl[0];
                // tmpltcs receives the last colour-matched (kept, found) pair. todtc is non-null
                // only when the found sticker's partner lies in the group opposite the kept
                // sticker's partner group.
                TextureControl todtc = GetOppositeAndCorrectTc(tempLtc, tempCDLtc, ref tmpltcs);
                if (todtc != null)
                {
                    List<TextureControl> wedgeTc = BoxBase.FindCross(new int[] { 7, 17, 27, 37 },5);
                    // When the matched sticker lies outside group 4 and exactly one colour-5
                    // sticker exists at slot 7 of groups 0–3, dId becomes the partner of slot 7 in
                    // the matched sticker's partner group. A nonzero angle from dId to the lone
                    // sticker's partner is returned as a turn of center 44.
                    if (tmpltcs[1].TextureId / 10 != 4 && wedgeTc.Count == 1)
                    {
                        int menId = BoxBase.GetTextureOtherTc(wedgeTc[0]).TextureId;

                        int dId = BoxBase.GetTextureOtherTc(tmpltcs[1]).TextureId;
                        dId = dId / 10 * 10 + 7;
                        dId = BoxBase.GetTextureOtherTc(BoxBase.TextureidToKey(dId)).TextureId;

                        angle = BoxBase.GetFromtoToAngle(dId, menId);
                        if (angle != 0)
                        {
                            bp.id = 44;
                            bp.angle = angle;
                            return bp;
                        }

                        // Angle 0: turn the matched sticker's partner group by the angle from that
                        // partner to slot 1 of its group. Example: a partner at 15 gives dId 11
                        // and bp.id 14.
                        menId = BoxBase.GetTextureOtherTc(todtc).TextureId;
                        dId = menId / 10 * 10 + 1;
                        angle = BoxBase.Hash_MPosTOAngle(menId, dId);
                        bp.id = menId / 10 * 10 + 4;
                        bp.angle = angle;
                        return bp;


                    }
                    else
                    {
                        int menId = BoxBase.GetTextureOtherTc(todtc).TextureId;

                        int dId = menId / 10 * 10 + 1;

                        angle = BoxBase.Hash_MPosTOAngle(menId, dId);
                        bp.id = menId / 10 * 10 + 4;
                        bp.angle = angle;
                        return bp;
                    }

                }
                else
                {
                    // No opposite-group match: getOppositeInSide of the first kept sticker's slot,
                    // plus 50, is the target. Example: kept 53 targets 55. Center 54 turns from
                    // that target to the partner of slot 1 in the found sticker's partner group.
                    int tid = getOppositeInSide(tmpltcs[0].TextureId % 10) + 50;
                    int tidForLock = BoxBase.GetTextureOtherTc(tmpltcs[1]).TextureId / 10 * 10 + 1;
                    tidForLock = BoxBase.GetTextureOtherTc(BoxBase.TextureidToKey(tidForLock)).TextureId;
                    angle = BoxBase.GetFromtoToAngle(tid, tidForLock);
                    bp.id = 54;
                    bp.angle = angle;
                    return bp;
                }
            }
            else
            {
                // None of the twelve slots matched: slot 1 of groups 0–3 comes next, with the same
                // fixed 90 turn used in the three case.
                tempCDLtc = BoxBase.FindCross(new int[] { 1, 11, 21, 31 },5);
                if (tempCDLtc.Count != 0)
                {

                    bp.id = tempCDLtc[0].TextureId / 10 * 10 + 4;
                    bp.angle = 90;
                    return bp;
                }
                else
                {
                    // getDPosErrorTc returns a group-5 sticker that GetDownCorrectTc did not keep.
                    // Its partner's group center turns 90.
                    TextureControl covertDltc = getDPosErrorTc(tempLtc);
                    if (covertDltc != null)
                    {
                        bp.id = BoxBase.GetTextureOtherTc(covertDltc).TextureId / 10 * 10 + 4;
                        bp.angle = 90;
                        return bp;
                    }
                    else
                    {
                        // Finally, slot 7 of groups 0–3. GetOppositeTc1 chooses the kept sticker
                        // whose colour equals the group opposite the found sticker's partner
                        // group. That choice is cached in onlyOneTc, so later calls aim at the
                        // same target.
                        tempCDLtc = BoxBase.FindCross(new int[] { 7, 17, 27, 37 },5);
                        if (tempCDLtc.Count != 0)
                        {
                            TextureControl corectTc = null;
                            if (onlyOneTc == null)
                            {
                                corectTc = onlyOneTc = GetOppositeTc1(tempLtc, tempCDLtc[0]);
                            }
                            else
                            {
                                corectTc = onlyOneTc;
                            }
                            int tid = corectTc.TextureId;
                            int opsideid = getOppositeInSide(tid % 10);
                            tid = opsideid + 50;
                            TextureControl tidForLock = BoxBase.TextureidToKey(tempCDLtc[0].TextureId / 10 * 10 + 1);
                            int lockId = BoxBase.GetTextureOtherTc(tidForLock).TextureId;
                            angle = BoxBase.GetFromtoToAngle(tid, lockId);
                            // Angle 0: the found sticker's group turns -90 and the cache is
                            // cleared. Any other angle turns center 54 first and leaves the cache
                            // in place for the next call.
                            if (angle == 0)
                            {
                                bp.id = tempCDLtc[0].TextureId / 10 * 10 + 4;
                                bp.angle = -90;
                                onlyOneTc = null;
                                return bp;
                            }
                            else
                            {
                                bp.id = 54;
                                bp.angle = angle;
                                return bp;
                            }




                        }
                    }

                }
            }

        }
        else if (tempLtc.Count == 1)
        {
            // One kept: the sticker is frozen in onlyOneTc1 on first entry, and later calls reuse
            // it instead of the fresh list.
            if (onlyOneTc1 == null)
            {
                onlyOneTc1 = tempLtc[0];

            }
            List<TextureControl> tempCDLtc = BoxBase.FindCross(new int[] { 3, 5, 13, 15, 23, 25, 33, 35,41, 43, 45, 47 },5);
            // dOtherTc removes candidates whose partner colour equals the kept sticker's partner
            // colour or its opposite.
            tempCDLtc = dOtherTc(tempCDLtc, onlyOneTc1);
            if (tempCDLtc.Count != 0)
            {
                int resultId = -1;
                TextureControl resultTc = null;
                if (onlyOneTc == null)
                {
                    // GetCorrectTc returns a candidate whose expected slot already matches, or
                    // null with resultId set by reference. Its result is cached in onlyOneTc.
                    resultTc = onlyOneTc = GetCorrectTc(onlyOneTc1, tempCDLtc, ref resultId);
                }
                else
                {
                    resultTc = onlyOneTc;
                }

                if (resultTc != null)
                {
                    // Match found: turn the candidate's group center toward slot 1 of that group.
                    // Both caches are cleared.
                    int id1 = resultTc.TextureId;
                    int id2 = resultTc.TextureId / 10 * 10 + 1;
                    angle = BoxBase.Hash_MPosTOAngle(id1, id2);
                    bp.id = id1 / 10 * 10 + 4;
                    bp.angle = angle;
                    onlyOneTc1 = null;
                    onlyOneTc = null;
                    return bp;
                }
                else
                {
                    // No match: center 54 turns by resultId. That value comes from the last colour
                    // GetCorrectTc found, or stays -1 if it found none.
                    bp.id = 54;
                    bp.angle = resultId;
                    return bp;
                }


            }
            else
            {

                // Next, slot 1 of groups 0–3 gets a fixed 90 turn of the candidate's group. Only
                // onlyOneTc1 is cleared here.
                tempCDLtc = BoxBase.FindCross(new int[] { 1, 11, 21, 31 },5);
                tempCDLtc = dOtherTc(tempCDLtc, onlyOneTc1);
                if (tempCDLtc.Count != 0)
                {

                    bp.id = tempCDLtc[0].TextureId / 10 * 10 + 4;
                    bp.angle = 90;
                    onlyOneTc1 = null;
                    return bp;
                }
                else
                {
                    // Next, group-5 stickers other than the kept one: their partner group's center
                    // turns 90.
                    tempCDLtc = BoxBase.FindCross(new int[] { 51, 53, 55, 57 },5);
                    tempCDLtc = dOtherTc(tempCDLtc, onlyOneTc1);
                    if (tempCDLtc.Count != 0)
                    {
                        bp.id = BoxBase.GetTextureOtherTc(tempCDLtc[0]).TextureId / 10 * 10 + 4;
                        bp.angle = 90;
                        onlyOneTc1 = null;
                        return bp;
                    }
                    else
                    {
                        // Last, slot 7 of groups 0–3. GetCorrectTc1 returns a candidate whose
                        // partner group differs from the kept sticker's partner group, and that
                        // group turns -90. On null, bp.id takes Id with a 180 turn: Id is 54 if
                        // only same-group matches were seen, or -1 if no colour matched.
                        tempCDLtc = BoxBase.FindCross(new int[] { 7, 17, 27, 37 },5);
                        tempCDLtc = dOtherTc(tempCDLtc, onlyOneTc1);
                        if (tempCDLtc.Count != 0)
                        {
                            int resultId = -1;
                            int Id = -1;
                            TextureControl resultTc = null;
                            if (onlyOneTc == null)
                            {
                                resultTc = onlyOneTc = GetCorrectTc1(onlyOneTc1, tempCDLtc, ref resultId, ref Id);
                            }
                            else
                            {
                                resultTc = onlyOneTc;
                            }
                            if (resultTc != null)
                            {
                                bp.id = BoxBase.GetTextureOtherTc(resultTc).TextureId / 10 * 10 + 4;
                                bp.angle = -90;
                                onlyOneTc1 = null;
                                onlyOneTc = null;
                                return bp;
                            }
                            else
                            {
                                bp.id = Id;
                                bp.angle = 180;
                                return bp;
                            }



                        }
                    }
                }

            }
        }
        else if (tempLtc.Count == 0)
        {
            // None kept: the first colour-5 sticker in the twelve slots turns its partner group
            // toward slot 1; for example partner 33 gives dId 31 and bp.id 34. Failing that, a
            // sticker at slot 1 or slot 7 of groups 0–3 gets a 90 turn of its own group.
            List<TextureControl> tempCDLtc = BoxBase.FindCross(new int[] { 3, 5, 13, 15, 23, 25, 33, 35, 41, 43, 45, 47 },5);
            if (tempCDLtc.Count != 0)
            {
                int menId = BoxBase.GetTextureOtherTc(tempCDLtc[0]).TextureId;
                int dId = menId / 10 * 10 + 1;
                angle = BoxBase.Hash_MPosTOAngle(menId, dId);
                bp.id = menId / 10 * 10 + 4;
                bp.angle = angle;
                return bp;


            }
            else
            {
                tempCDLtc = BoxBase.FindCross(new int[] { 1, 11, 21, 31,7,17,27,37 },5);
                if (tempCDLtc.Count != 0)
                {

                    bp.id = tempCDLtc[0].TextureId / 10 * 10 + 4;
                    bp.angle = 90;
                    return bp;
                }


            }

        }

        // Reached when no branch returned, so bp carries StepId 11 plus whatever BoxPos sets by
        // default.
        return bp;
    }

    /// <summary>
    /// Tries in order the two colours GetEdgeLRcolorInWCross gives for the kept sticker's partner
    /// colour. For a matching candidate, the expected id is Lorr[i] + 50 and the actual id is the
    /// partner of slot 1 in the candidate's group. Equal ids return the candidate with angle 0.
    /// Otherwise angle is set from GetFromtoToAngle and the next colour is tried, so a null return
    /// leaves angle at the last computed value.
    /// </summary>
    private TextureControl GetCorrectTc(TextureControl dtc, List<TextureControl> mEdges, ref int angle)
    {

        for (int i = 0; i < 2; i++)
        {
            int findColor = BoxBase.GetEdgeLRcolorInWCross(BoxBase.GetTextureOtherTc(dtc).InitColor)[i];
            TextureControl resultTc = BoxBase.FindTc(mEdges, findColor);
            TextureControl otherTc = resultTc;
            if (otherTc != null)
            {
          

                int[] Lorr = BoxBase.GetEdgeLRInWCross(dtc.TextureId);
                // Example: if Lorr[i] is 3, the expected id is 53, and a candidate in group 2 is
                // compared through the partner of id 21.
                int tid = Lorr[i] + 50;
                int forLock = otherTc.TextureId / 10 * 10 + 1;
                forLock = BoxBase.GetTextureOtherTc(BoxBase.TextureidToKey(forLock)).TextureId;
                if (tid == forLock)
                {
                    angle = 0;
                    return otherTc;
                }
                else
                {
                    angle = BoxBase.GetFromtoToAngle(tid, forLock);
                }
            }


        }
        return null;

    }

    /// <summary>
    /// Uses the same two-colour search as GetCorrectTc but with no id comparison. It returns the
    /// first matched candidate whose partner group differs from the kept sticker's partner group. A
    /// same-group match sets Id to 54 and the loop continues.
    /// </summary>
    private TextureControl GetCorrectTc1(TextureControl dtc, List<TextureControl> mEdges, ref int angle, ref int Id)
    {
        Debug.LogWarning("here have Error");
        for (int i = 0; i < 2; i++)
        {
            int findColor = BoxBase.GetEdgeLRcolorInWCross(BoxBase.GetTextureOtherTc(dtc).InitColor)[i];
            TextureControl resultTc = BoxBase.FindTc(mEdges, findColor);
            if (resultTc != null)
            {
           

                int forLock = BoxBase.GetTextureOtherTc(resultTc).TextureId;
                int dDataId = BoxBase.GetTextureOtherTc(dtc).TextureId;
                if (forLock / 10 == dDataId / 10)
                {
                    Id = 54;
                }
                else
                {

                    return resultTc;
                }
            }


        }
        return null;

    }

    /// <summary>
    /// Builds a new list of stickers whose partner colour is neither dtc's partner colour nor its
    /// opposite. The input list is not modified, and the result is empty when nothing passes.
    /// </summary>
    private List<TextureControl> dOtherTc(List<TextureControl> allWedge, TextureControl dtc)
    {
        List<TextureControl> nResultTcs = new List<TextureControl>();
         TextureControl otherTc = BoxBase.GetTextureOtherTc(dtc);
        int otherI = BoxBase.GetIOppositeI(otherTc.InitColor);
        foreach (TextureControl ltc in allWedge)
        {
            TextureControl ltc1 = BoxBase.GetTextureOtherTc(ltc);
            if (ltc1.InitColor != otherI&&ltc1.InitColor!=otherTc.InitColor)
            {
                nResultTcs.Add(ltc);
            }
        }
        return nResultTcs;

    }

    /// <summary>
    /// Maps a slot digit to its opposite odd slot: 1 goes to 7, 3 to 5 and 5 to 3. Any other input,
    /// 7 included, returns 1.
    /// </summary>
    private int getOppositeInSide(int key)
    {

        if (key == 1)
            return 7;
        else if (key == 3)
            return 5;
        else if (key == 5)
            return 3;
        else
            return 1;

    }

    /// <summary>
    /// Returns the first group-5 sticker from FindCross that is neither of the first two entries of
    /// dLtc, so dLtc needs at least two entries. Returns null when every found sticker is one of
    /// those two.
    /// </summary>
    private TextureControl getDPosErrorTc(List<TextureControl> dLtc)
    {
        List<TextureControl> dTcs = BoxBase.FindCross(new int[] { 51, 53, 55, 57 },5);
        foreach (TextureControl dtc1 in dTcs)
        {
            if (dtc1.TextureId != dLtc[0].TextureId && dtc1.TextureId != dLtc[1].TextureId)
            {
                return dtc1;
            }
        }
        return null;
    }

    /// <summary>
    /// The search looks for a down edge and a middle edge with opposite colours on opposite faces.
    /// pair is overwritten on every colour match, so after a null return it holds the last
    /// colour-matched pair.
    /// </summary>
    private TextureControl GetOppositeAndCorrectTc(List<TextureControl> dLtc,List<TextureControl> mEdges, ref TextureControl[] pair)
    {

        foreach(TextureControl d in dLtc)
        {
         foreach(TextureControl mid in mEdges)
            {
                TextureControl dTc1 = BoxBase.GetTextureOtherTc(d);
                TextureControl medge1 = BoxBase.GetTextureOtherTc(mid);
                int mIId = BoxBase.GetIOppositeI(medge1.InitColor);
                if (mIId != dTc1.InitColor)
                    continue;
                int dId = dTc1.TextureId;
                int mId = medge1.TextureId;
                // opsideId is the group opposite the kept partner's group. A found sticker whose
                // partner sits in that group ends the search immediately.
                int opsideId = BoxBase.GetIOppositeI(dId / 10);
                pair = new TextureControl[] { d, mid };
                if (opsideId == mId / 10)
                {




                    return mid;

                }

            }
        }
    
        return null;


    }

    /// <summary>
    /// Takes the group of utc's partner, finds its opposite with GetIOppositeI, and returns the
    /// first sticker in dLtc whose InitColor equals that number, or null. Group numbers and colour
    /// values are compared directly here.
    /// </summary>
    private TextureControl GetOppositeTc1(List<TextureControl> dLtc, TextureControl utc)
    {
        TextureControl result = null;
        int utcI = BoxBase.GetTextureOtherTc(utc).TextureId;
        int dID = BoxBase.GetIOppositeI(utcI / 10);

         result = getTcSamecolorInTcs(dLtc, dID);


        return result;
    }

    /// <summary>
    /// Linear search by InitColor in which the first match wins. Returns null for an empty list or
    /// when nothing matches.
    /// </summary>
    private TextureControl getTcSamecolorInTcs(List<TextureControl> ltc, int key)
    {
        foreach (TextureControl tc in ltc)
        {
            if (tc.InitColor == key)
            {
                return tc;
            }

        }
        return null;
    }

    /// <summary>
    /// For each sticker, computes the angle from its partner to the slot-4 sticker of the group
    /// numbered by the partner's colour. It then checks the other pair of group-5 slots (51 and 57
    /// pair with 53 and 55, and the reverse) for a colour-5 sticker with the same angle. The first
    /// agreement returns both stickers, or only the first when their partners' colours are
    /// opposite. Returns an empty list when no pair agrees.
    /// </summary>
    private List<TextureControl> GetLorRCorrectTc(List<TextureControl> dLtc)
    {
        int[] forData = new int[0];
        List<TextureControl> resultData = new List<TextureControl>();
        foreach (TextureControl tmp in dLtc)
        {
            TextureControl fmyo = BoxBase.GetTextureOtherTc(tmp);
            // Example: a partner with colour 2 is measured against id 24.
            TextureControl fmy_key = BoxBase.TextureidToKey(fmyo.InitColor * 10 + 4);
            int myangle = BoxBase.Hash_PosTOAngle(fmyo, fmy_key);
            if (tmp.TextureId == 51 || tmp.TextureId == 57)
            {
                forData = new int[] { 53, 55 };
            }
            else
            {
                forData = new int[] { 51, 57 };
            }
            foreach (int ones in forData)
            {
                TextureControl tmp1 = BoxBase.TextureidToKey(ones);
                if (tmp1.InitColor == 5)
                {
                    TextureControl fmyo1 = BoxBase.GetTextureOtherTc(tmp1);
                    TextureControl fmy_key1 = BoxBase.TextureidToKey(fmyo1.InitColor * 10 + 4);
                    int myangle1 = BoxBase.Hash_PosTOAngle(fmyo1, fmy_key1);
                    if (myangle == myangle1)
                    {
                        if (BoxBase.GetIOppositeI(BoxBase.GetTextureOtherTc(tmp).InitColor) == BoxBase.GetTextureOtherTc(tmp1).InitColor)
                        {
                            resultData.Add(tmp);
                            return resultData;

                        }
                        else
                        {
                            resultData.Add(tmp);
                            resultData.Add(tmp1);
                            return resultData;

                        }
                    }
                }
            }
        }
        return resultData;

    }

    #endregion
    #region E_CrossCheck

    /// <summary>
    /// Decides the next cross-stage turn by setting RotationCenter and RotationAngle and moving
    /// State_Wc to Two. If IsallRestInListTc holds for the colour-5 edge stickers, it instead
    /// closes the stage and continues into E_DcornerCheck. The order of the tests sets the
    /// priority: a repeated id in Bc.ReBps, then shared angles on group 5, then slots 3/5 of groups
    /// 0–3, then slots 1/7, then group 4, and finally the group-5 stickers themselves.
    /// </summary>
    private void E_CrossCheck()
    {
        // These temp fields are shared with other checks, so they are reset here. tempTc still
        // being null after the slot-3/5 scan is what selects the fallback branch below.
        tempTc = null;
        tempTc1 = null;
        tempTc2 = null;
        tempTc3 = null;
        tempTc4 = null;
        tempTc5 = null;
        unusual = false;

        templist1 = new List<TextureControl>();
       templist = BoxBase.FindCross(new int[] { 3, 5, 13, 15, 23, 25, 33, 35 },5);
        templist6 = BoxBase.FindCross(Vb.EdgeBox, 5);
        // tempCross keeps the entries of templist6 that GetSameSideTc matches with 5. Its count
        // selects the shortcut below.
        tempCross = BoxBase.GetSameSideTc(templist6, 5);
        if (BoxBase.IsallRestInListTc(templist6))
        {

            willDcornerEb = BoxBase.FindCorner(5);
            Bc.State_Wc = BoxesControl.E_Cross.Over;
            Bc.TexturesRest();
            E_DcornerCheck();

        }
        else
        {
            // When isSameIdFromReBps reports that ReBps repeat one id, getRotateIdInError derives
            // a center and angle from ReBps[0].id, starting from 90.
            if (BoxBase.isSameIdFromReBps(Bc.ReBps))
            {
                int angle = 90;
                int resultId = BoxBase.getRotateIdInError(Bc.ReBps[0].id, ref angle);
                Bc.RotationCenter = BoxBase.TextureidToKey(resultId);
                Bc.RotationAngle = angle;
                Bc.State_Wc = BoxesControl.E_Cross.Two;
            }
            else
            {
                if (tempCross.Count >= 3)
                {

                    // Exactly three on group 5 with a common angle other than -1 and 0, plus
                    // exactly one colour-5 sticker on group 4, is handled by one turn of center
                    // 54. With four, any angle other than -1 is used.
                    if (tempCross.Count == 3)
                    {
                        tempI = BoxBase.GetSameAngle(tempCross);
                        // tempCross is overwritten with the group-4 result here, so it no longer
                        // holds the group-5 list.
                        tempCross = BoxBase.GetSameSideTc(templist6, 4);
                        if (tempI != -1 && tempI != 0 && tempCross.Count == 1)
                        {
                            Bc.RotationCenter = BoxBase.TextureidToKey(54);
                            Bc.RotationAngle = tempI;
                            Bc.State_Wc = BoxesControl.E_Cross.Two;
                            return;
                        }

                    }
                    else
                    {
                        tempI = BoxBase.GetSameAngle(tempCross);
                        if (tempI != -1)
                        {
                            Bc.RotationCenter = BoxBase.TextureidToKey(54);
                            Bc.RotationAngle = tempI;
                            Bc.State_Wc = BoxesControl.E_Cross.Two;
                            return;
                        }
                    }


                }
                if (templist.Count != 0)
                {
                    // The first candidate with a null FindTcLockerTc result becomes tempTc.
                    // Otherwise, when FindTcOppositeTcInitColor of that result equals the
                    // candidate's group, FindTcLockerTc is applied to the result's partner. If
                    // that is also non-null, tempTc1 becomes the candidate, and unusual is set
                    // when two of 41–47 match.
                    foreach (TextureControl tmp in templist)
                    {
                        tempTc1 = BoxBase.FindTcLockerTc(tmp, 5);
                        if (tempTc1 == null)
                        {
                            tempTc = tmp;
                            break;
                        }
                        else
                        {
                            if (BoxBase.FindTcOppositeTcInitColor(tempTc1) == tmp.TextureId / 10)
                            {
                                tempTc2 = BoxBase.GetTextureOtherTc(tempTc1);
                                tempTc3 = BoxBase.FindTcLockerTc(tempTc2, 5);
                                if (tempTc3 != null)
                                {
                                    if (BoxBase.FindCross(new int[] { 41, 43, 45, 47 }, 5).Count == 2)
                                    {
                                        unusual = true;

                                    }
                                    tempTc1 = tmp;
                                }

                            }

                        }
                    }
                    if (tempTc != null)
                    {
                        // Turns the candidate's partner group: slot 5 turns 90 and other slots
                        // turn -90, with the sign flipped when three of 41–47 match. Example:
                        // candidate 25 with a partner in group 3 gives center 34 and angle 90, or
                        // -90 when three match.
                        tempI = BoxBase.GetTextureOtherTc(tempTc).TextureId / 10 * 10 + 4;
                        Bc.RotationCenter = BoxBase.TextureidToKey(tempI);
                        Bc.RotationAngle = tempTc.TextureId % 10 == 5 ? 90 : -90;
                        templist5 = BoxBase.FindCross(new int[] { 41, 43, 45, 47 }, 5);
                        if (templist5.Count == 3)
                        {
                            Bc.RotationAngle *= -1;
                        }
                        Bc.State_Wc = BoxesControl.E_Cross.Two;
                    }
                    else
                    {
                        // No candidate had a null FindTcLockerTc result. tempTc1 holds whatever
                        // the last iteration left: the candidate itself, or its FindTcLockerTc
                        // result. That group's center turns 180 when unusual is set, otherwise by
                        // the angle from the group's FindOneSideNullTexture slot to tempTc1.
                        Bc.RotationCenter = BoxBase.TextureidToKey(tempTc1.TextureId / 10 * 10 + 4);
                        tempTc2 = BoxBase.FindOneSideNullTexture(new int[] { tempTc1.TextureId / 10 * 10 + 1, tempTc1.TextureId / 10 * 10 + 3, tempTc1.TextureId / 10 * 10 + 5, tempTc1.TextureId / 10 * 10 + 7 },5);
                        Bc.RotationAngle = unusual == true ? 180 : BoxBase.Hash_MPosTOAngle(tempTc2,tempTc1);
                        Bc.State_Wc = BoxesControl.E_Cross.Two;
                    }



                }
                else
                {
                    // No candidates at slots 3/5: collect Vb.CrossTexture entries outside groups 4
                    // and 5 at slot 1 or slot 7.
                    foreach (TextureControl tmp in Vb.CrossTexture)
                    {
                        if (tmp.TextureId / 10 != 4 && tmp.TextureId / 10 != 5)
                        {
                            if (tmp.TextureId % 10 == 1 || tmp.TextureId % 10 == 7)
                            {
                                templist1.Add(tmp);
                            }
                        }
                    }
                    if (templist1.Count != 0)
                    {
                        foreach (TextureControl tmp in templist1)
                        {
                            TextureControl tmp1 = BoxBase.GetTextureOtherTc(tmp);
                            // In this scan FindTcLockerTc is applied to the candidate's partner
                            // rather than to the candidate itself.
                            tempTc1 = BoxBase.FindTcLockerTc(tmp1, 5);
                            if (tempTc1 == null)
                            {
                                tempTc = tmp;
                                break;
                            }
                        }
                        if (tempTc != null)
                        {
                            Bc.RotationCenter = BoxBase.TextureidToKey(tempTc.TextureId / 10 * 10 + 4);
                            tempTc2 = BoxBase.GetTextureOtherTc(tempTc);
                            // The angle comes from FindTctoLorRtcAngleInList over 41–47 and is
                            // negated for slot 1. Slot 7 keeps the sign as returned.
                            Bc.RotationAngle = BoxBase.FindTctoLorRtcAngleInList(tempTc2, new int[] { 41, 43, 45, 47 });
                            if (tempTc.TextureId % 10 == 1)
                            {
                                Bc.RotationAngle *= -1;
                            }
                            Bc.State_Wc = BoxesControl.E_Cross.Two;
                        }
                        else
                        {
                            // Same fallback as the slot-3/5 case, but without the 180 turn that
                            // unusual triggers.
                            Bc.RotationCenter = BoxBase.TextureidToKey(tempTc1.TextureId / 10 * 10 + 4);
                            tempTc4 = BoxBase.FindOneSideNullTexture(new int[] { tempTc1.TextureId / 10 * 10 + 1, tempTc1.TextureId / 10 * 10 + 3, tempTc1.TextureId / 10 * 10 + 5, tempTc1.TextureId / 10 * 10 + 7 },5);

                            Bc.RotationAngle = BoxBase.Hash_MPosTOAngle(tempTc4, tempTc1);

                            Bc.State_Wc = BoxesControl.E_Cross.Two;
                        }



                    }
                    else
                    {
                        // Nothing at slots 1, 3, 5 or 7 of groups 0–3: FindOneSideAllNullTexture
                        // over group 5 decides whether to work from group 4 or from the group-5
                        // stickers.
                        templist2 = BoxBase.FindOneSideAllNullTexture(new int[] { 51, 53, 55, 57 },5);
                        if (templist2.Count != 0)
                        {
                            templist3 = BoxBase.FindCross(new int[] { 41, 43, 45, 47 },5);
                            templist4 = BoxBase.FindCross(new int[] { 51, 53, 55, 57 },5);
                            // Three colour-5 stickers on group 4 plus one on group 5 that
                            // IsallRestInTc rejects: center 54 turns by the angle from that
                            // sticker's partner to the center of the partner's colour. An angle of
                            // 0 leaves the state unchanged for this call.
                            if (templist3.Count == 3 && templist4.Count == 1 && !BoxBase.IsallRestInTc(templist4[0]))
                            {
                                tempTc = BoxBase.GetTextureOtherTc(templist4[0]);
                                tempTc1 = BoxBase.TextureidToKey(tempTc.InitColor * 10 + 4);
                                tempI = BoxBase.Hash_PosTOAngle(tempTc, tempTc1);
                                if (tempI != 0)
                                {
                                    Bc.RotationCenter = BoxBase.TextureidToKey(54);
                                    Bc.RotationAngle = tempI;
                                    Bc.State_Wc = BoxesControl.E_Cross.Two;
                                }


                            }
                            else if (templist3.Count != 0)
                            {
                                // Otherwise a group-4 sticker whose partner already faces its
                                // colour's center (angle 0) is preferred and turned 180 about that
                                // center. Failing that, center 44 turns the first sticker's
                                // partner toward its colour's center.
                                foreach (TextureControl tmp in templist3)
                                {
                                    tempTc3 = BoxBase.GetTextureOtherTc(tmp);
                                    tempI = BoxBase.Hash_PosTOAngle(tempTc3, BoxBase.TextureidToKey(tempTc3.InitColor * 10 + 4));
                                    if (tempI == 0)
                                    {
                                        tempTc2 = tempTc3;
                                        break;
                                    }
                                }
                                if (tempTc2 != null)
                                {
                                    Bc.RotationCenter = BoxBase.TextureidToKey(tempTc2.InitColor * 10 + 4);
                                    Bc.RotationAngle = 180;


                                    Bc.State_Wc = BoxesControl.E_Cross.Two;
                                }
                                else
                                {
                                    tempTc3 = BoxBase.GetTextureOtherTc(templist3[0]);
                                    Bc.RotationAngle = BoxBase.Hash_PosTOAngle(tempTc3, BoxBase.TextureidToKey(tempTc3.InitColor * 10 + 4));
                                    Bc.RotationCenter = BoxBase.TextureidToKey(44);
                                    Bc.State_Wc = BoxesControl.E_Cross.Two;

                                }
                            }




                        }
                        else
                        {
                            // No empty slot on group 5: when IsallRestInListTc holds, the stage
                            // closes as it does at the top of this method. Otherwise the sticker
                            // it reports through tempTc5 gets a 180 turn of its group, using its
                            // partner instead when tempTc5 itself has colour 5.
                            if (BoxBase.IsallRestInListTc(templist6, ref tempTc5))
                            {


                                willDcornerEb = BoxBase.FindCorner(5);
                                Bc.State_Wc = BoxesControl.E_Cross.Over;
                                Bc.TexturesRest();
                                E_DcornerCheck();


                            }
                            else
                            {
                                if (tempTc5.InitColor == 5)
                                {
                                    tempTc5 = BoxBase.GetTextureOtherTc(tempTc5);
                                }
                                Bc.RotationCenter = BoxBase.TextureidToKey(tempTc5.TextureId / 10 * 10 + 4);
                                Bc.RotationAngle = 180;
                                Bc.State_Wc = BoxesControl.E_Cross.Two;
                            }


                        }


                    }



                }

            }

        }




    }

    #endregion
    #region E_DcornerCheck

    /// <summary>
    /// Chooses the next corner box for this stage, records how it sits, or closes the stage. The
    /// search runs only while Vb.IsCheckTc is true, and that flag is set false once a box is
    /// chosen.
    /// </summary>
    private void E_DcornerCheck()
    {
        // Vb.State_Now is shared by all stages and reinterpreted by its number. A nonzero value
        // restores this stage's state, so the finishing branches of this and the next three stages
        // set it to their Zero value before handing over.
        if ((int)Vb.State_Now != 0)
            Bc.State_BC = (BoxesControl.E_Dcorner)(int)Vb.State_Now;


        if (Vb.IsCheckTc)
        {

            // FindSetBoxes narrows the stored corners. Boxes at 6, 8, 16 or 18 that survive
            // RemoveSetTopCornerUpIsWhite are taken first.
            willDcornerEb1 = BoxBase.FindSetBoxes(willDcornerEb);
            willDcornerEb2 = BoxBase.FindTargetIdBoxes(willDcornerEb1, new int[] { 6, 8, 16, 18 });
            willDcornerEb3 = BoxBase.RemoveSetTopCornerUpIsWhite(willDcornerEb2);
            if (willDcornerEb3.Count != 0)
            {
                Vb.WillMoveEb = willDcornerEb3[0];
                // IsRightBox with 6 chooses between Right and Front. The chosen value is written
                // to both State_Now and State_BC so that it survives to the next call.
                if (BoxBase.IsRightBox(Vb.WillMoveEb, 6))
                {
                    Vb.State_Now = Bc.State_BC = BoxesControl.E_Dcorner.Right;
                }
                else
                {
                    Vb.State_Now = Bc.State_BC = BoxesControl.E_Dcorner.Front;
                }
                Vb.IsCheckTc = false;


            }
            else if (willDcornerEb1.Count != 0)
            {
                willDcornerEb4 = BoxBase.RemoveSetTopCornerUpIsWhite(willDcornerEb1);
                if (willDcornerEb4.Count != 0)
                {
                    Vb.WillMoveEb = willDcornerEb4[0];
                    Vb.State_Now = Bc.State_BC = BoxesControl.E_Dcorner.Buttom;
                    Vb.IsCheckTc = false;
                }
                else
                {
                    Vb.WillMoveEb = willDcornerEb1[0];
                    Vb.State_Now = Bc.State_BC = BoxesControl.E_Dcorner.Top;
                    Vb.IsCheckTc = false;
                }




            }
            else
            {
                // Nothing left: the stage ends and IsCheckTc goes back to true so the next stage
                // searches at once. willWaistEb is filled before WaistCheck runs in the same call.
                Bc.State_BC = BoxesControl.E_Dcorner.Over;
                Vb.State_Now = BoxesControl.E_Dcorner.Zero;
                Vb.IsCheckTc = true;
                willWaistEb = BoxBase.FindotherColorEb(Vb.EdgeBox, 4, 5);
                WaistCheck();
            }

        }

    }
    #endregion



    #region 中间层

    /// <summary>
    /// Follows the same pattern as E_DcornerCheck for the boxes in willWaistEb. A box at 7, 17, 27
    /// or 37 is preferred; its two stickers are split between group 4 and the other group, filling
    /// RotationCenter, MoveReference, center_F and center_R, with the roles swapped between the
    /// Right and Left cases. Any other box becomes the Middle case.
    /// </summary>
    private void WaistCheck()
    {
        TextureControl[] waistTcs = new TextureControl[0];

        if ((int)Vb.State_Now != 0)
            Bc.State_Me = (BoxesControl.E_Medge)(int)Vb.State_Now;
        if (Vb.IsCheckTc)
        {


            List<EveryBox> wedgeEb = BoxBase.FindSetBoxes(willWaistEb);
            List<EveryBox> bottomWedgeEb = BoxBase.FindTargetIdBoxes(wedgeEb, new int[] { 7, 17, 27, 37 });
            if (bottomWedgeEb.Count != 0)
            {
                Vb.WillMoveEb = bottomWedgeEb[0];
                if (BoxBase.IsRightBox(Vb.WillMoveEb))
                {
                    // Right case: the group-4 sticker's colour selects center_F, and that sticker
                    // becomes the rotation center. Example: InitColor 2 gives center_F id 24. The
                    // other sticker's colour selects center_R.
                    waistTcs = Vb.WillMoveEb.gameObject.GetComponentsInChildren<TextureControl>();
                    foreach (TextureControl tmp in waistTcs)
                    {
                        if (tmp.TextureId / 10 == 4)
                        {
                            Bc.center_F = BoxBase.TextureidToKey(tmp.InitColor * 10 + 4);
                            Bc.RotationCenter = tmp;
                        }
                        else
                        {
                            Bc.center_R = BoxBase.TextureidToKey(tmp.InitColor * 10 + 4);
                            Bc.MoveReference = tmp;
                        }

                    }
                    Vb.State_Now = Bc.State_Me = BoxesControl.E_Medge.Right;
                }
                else
                {
                    waistTcs = Vb.WillMoveEb.gameObject.GetComponentsInChildren<TextureControl>();
                    foreach (TextureControl tmp in waistTcs)
                    {
                        if (tmp.TextureId / 10 == 4)
                        {
                            Bc.center_R = BoxBase.TextureidToKey(tmp.InitColor * 10 + 4);
                            Bc.RotationCenter = tmp;
                        }
                        else
                        {
                            Bc.center_F = BoxBase.TextureidToKey(tmp.InitColor * 10 + 4);
                            Bc.MoveReference = tmp;
                        }

                    }
                    Vb.State_Now = Bc.State_Me = BoxesControl.E_Medge.Left;

                }
                Vb.IsCheckTc = false;
            }
            else if (wedgeEb.Count != 0)
            {
                Vb.WillMoveEb = wedgeEb[0];
                waistTcs = Vb.WillMoveEb.transform.GetComponentsInChildren<TextureControl>();
                foreach (TextureControl tmp in waistTcs)
                {
                    // Middle case: centers come from the stickers' current groups rather than
                    // their colours. The slot-5 sticker gives center_F and the other gives
                    // center_R.
                    if (tmp.TextureId % 10 == 5)
                    {
                        Bc.center_F = BoxBase.TextureidToKey(tmp.TextureId / 10 * 10 + 4);
                    }
                    else
                    {
                        Bc.center_R = BoxBase.TextureidToKey(tmp.TextureId / 10 * 10 + 4);
                    }

                }
                Vb.State_Now = Bc.State_Me = BoxesControl.E_Medge.Middle;
                Vb.IsCheckTc = false;
            }
            else
            {
                Bc.State_Me = BoxesControl.E_Medge.Over;
                Vb.State_Now = BoxesControl.E_Medge.Zero;
                // IsCheckTc is set back to true so that E_YcrossCheck searches immediately in the
                // same call.
                Vb.IsCheckTc = true;
                E_YcrossCheck();
            }



        }


    }

    #endregion

    #region E_YcrossCheck

    /// <summary>
    /// Counts the colour-4 stickers at 41, 43, 45 and 47. Fewer than four picks center_F and
    /// center_R and sets state One. Four ends the stage and runs TopSideCheck.
    /// </summary>
    private void E_YcrossCheck()
    {
        if ((int)Vb.State_Now != 0)
        {
            Bc.State_Y = (BoxesControl.E_Ycross)(int)Vb.State_Now;
        }
        if (Vb.IsCheckTc)
        {

            TopYellowTcs = BoxBase.FindCross(new int[] { 41, 43, 45, 47 },4);
            if (TopYellowTcs.Count != 4)
            {
                switch (TopYellowTcs.Count)
                {
                    case 0:
                        FindCenter_RorF();

                        break;
                    case 1:
                        FindCenter_RorF();
                        break;
                    case 2:
                        // Slot digits summing to 8 are 1+7 or 3+5, the pairs getOppositeInSide
                        // maps onto each other; such a pair uses FindCenter_RorF, as the counts 0,
                        // 1 and 3 do. Any other pair, for example 41 and 43 with a sum of 4, is
                        // ordered by Find_L_Right.
                        int idSum = TopYellowTcs[0].TextureId % 10 + TopYellowTcs[1].TextureId % 10;
                        if (idSum == 8)
                        {
                            FindCenter_RorF();
                        }
                        else
                        {
                            fTc = null;
                            rTc = Find_L_Right(TopYellowTcs, ref fTc);
                            Bc.center_F = BoxBase.TextureidToKey(BoxBase.GetTextureOtherTc(fTc).TextureId / 10 * 10 + 4);
                            Bc.center_R = BoxBase.TextureidToKey(BoxBase.GetTextureOtherTc(rTc).TextureId / 10 * 10 + 4);

                        }
                        break;
                    case 3:
                        FindCenter_RorF();
                        break;
                }
                Vb.State_Now = Bc.State_Y = BoxesControl.E_Ycross.One;
                Vb.IsCheckTc = false;
            }
            else
            {

                Vb.State_Now = BoxesControl.E_Ycross.Zero;
                Bc.State_Y = BoxesControl.E_Ycross.Over;
                Vb.IsCheckTc = true;
                TopSideCheck();

            }







        }


    }


    #endregion

    #region ----topSide----

    /// <summary>
    /// Counts how many of the eight non-4 slots of group 4 match colour 4. Counts of 6, 5 and 4
    /// each pick center_R in their own way and set state One. Eight ends the stage, and any other
    /// count changes nothing in this call.
    /// </summary>
    private void TopSideCheck()
    {
        if ((int)Vb.State_Now != 0)
        {
            Bc.State_Yc = (BoxesControl.E_Ycorner)(int)Vb.State_Now;
        }
        if (Vb.IsCheckTc)
        {

            List<TextureControl> topEWedgeTcs = BoxBase.FindCross(topYiList,4);
            if (topEWedgeTcs.Count != 8)
            {

                switch (topEWedgeTcs.Count)
                {
                    case 6:
                        // Six: the two slots FindOneSideAllNullTexture reports are compared with
                        // FindSameColorTcsInTces. The first resulting sticker at slot 6 selects
                        // center_R.
                        toPTcs = BoxBase.FindOneSideAllNullTexture(topYiList,4);
                        yTcs0 = BoxBase.GetTextureOtherTcs(toPTcs[0]);
                        yTcs1 = BoxBase.GetTextureOtherTcs(toPTcs[1]);
                        tempTces = new TextureControl[]{toPTcs[0],toPTcs[1]};
                        yTcs2 = BoxBase.FindSameColorTcsInTces(tempTces,4);
                        foreach(TextureControl tc in yTcs2)
                        {
                            if (tc.TextureId % 10 == 6)
                            {
                                Bc.center_R = BoxBase.TextureidToKey(tc.TextureId / 10 * 10 + 4);
                                break;
                            }
                        }
                        Vb.State_Now = Bc.State_Yc = BoxesControl.E_Ycorner.One;
                        Vb.IsCheckTc = false;
                        break;
                    case 4:
                        yTcs0 = new List<TextureControl>();
                        toPTcs = new List<TextureControl>();
                        // Four: gather the colour-4 partners of corners 40 and 48. Slot digits
                        // summing to 14, such as 6 and 8, select the pair scan. Otherwise the
                        // first partner of 42 without colour 4 selects center_R.
                        foreach(int oneId in new int[] {40,48})
                        {
                            tempTc2 = BoxBase.TextureidToKey(oneId);
                            yTcs1 = BoxBase.GetTextureOtherTcs(tempTc2);
                            foreach (TextureControl tmp in yTcs1)
                            {
                                if (tmp.InitColor == 4)
                                {
                                    yTcs0.Add(tmp);
                                }
                            }
                        }
                        if(yTcs0[0].TextureId%10+ yTcs0[1].TextureId % 10 == 14)
                        {
                            // Pairs are tried in the order 40/42, 42/48, 46/40 and 48/46. The
                            // first pair whose same-coloured stickers have slot digits summing to
                            // 16 gives a middle sticker through FindOneSideTwoTcsMidlleTc, and
                            // that sticker's partner group becomes center_R.
                            tempJes = new int[] { 40,42,46,48 };
                            tempIes = new int[] {42,48,40,46 };
                            for(int i =0;i< tempJes.Length; i++)
                            {
                                tempTc = BoxBase.TextureidToKey(tempJes[i]);
                                tempTc1 = BoxBase.TextureidToKey(tempIes[i]);
                                tempTces = new TextureControl[]{tempTc,tempTc1};
                                yTcs2 = BoxBase.FindSameColorTcsInTces(tempTces,4);
                                if (yTcs2[0].TextureId % 10 + yTcs2[1].TextureId % 10 == 16)
                                {
                                    tempTc2= BoxBase.FindOneSideTwoTcsMidlleTc(tempTc,tempTc1);
                                    Bc.center_R = BoxBase.TextureidToKey(BoxBase.GetTextureOtherTc(tempTc2).TextureId / 10 * 10 + 4);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            tempTc = BoxBase.TextureidToKey(42);
                            toPTcs = BoxBase.GetTextureOtherTcs(tempTc);
                            foreach(TextureControl tmp in toPTcs)
                            {
                                if (tmp.InitColor != 4)
                                {
                                    Bc.center_R=BoxBase.TextureidToKey(tmp.TextureId / 10 * 10 + 4);
                                    break;
                                }
                            }

                        }
                        Vb.State_Now = Bc.State_Yc = BoxesControl.E_Ycorner.One;
                        Vb.IsCheckTc = false;
                        break;
                    case 5:
                       // Five: try 40/48 and then 42/46, using the first pair in which neither
                       // sticker has colour 4. Each inner break leaves the outer loop over yTcs0
                       // running, so the last group match sets center_R.
                       tempIes = new int[] { 40,42};
                        tempJes = new int[] { 48,46};
                        for (int i = 0; i < tempIes.Length; i++)
                        {
                            tempTc = BoxBase.TextureidToKey(tempIes[i]);
                            tempTc1 = BoxBase.TextureidToKey(tempJes[i]);
                            tempTc2 = null;
                            if (tempTc.InitColor != 4 && tempTc1.InitColor != 4)
                            {
                                foreach (TextureControl tmp in BoxBase.GetTextureOtherTcs(tempTc))
                                {
                                    if (tmp.InitColor == 4 && tmp.TextureId % 10 == 8)
                                    {
                                        tempTc2 = tmp;
                                        break;
                                    }
                                }
                                if (tempTc2 != null)
                                {
                                    toPTcs = BoxBase.FindCross(new int[] {40,42,46,48 },4);
                                    yTcs0 = BoxBase.GetTextureOtherTcs(toPTcs[0]);
                                    tempTces = new TextureControl[] {tempTc,tempTc1};
                                    yTcs2 = BoxBase.FindSameColorTcsInTces(tempTces,4);
                                    foreach(TextureControl tmp in yTcs0)
                                    {
                                        foreach(TextureControl tmp1 in yTcs2)
                                        {
                                            if (tmp.TextureId / 10 == tmp1.TextureId / 10)
                                            {
                                                Bc.center_R = BoxBase.TextureidToKey(tmp1.TextureId / 10 * 10 + 4);
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Without a colour-4 slot-8 partner, each sticker of the pair
                                    // contributes its first partner without colour 4. These are
                                    // matched by group against the partners of the first colour-4
                                    // corner.
                                    yTcs2 = new List<TextureControl>();
                                    toPTcs= BoxBase.FindCross(new int[] {40,42,46,48 },4);
                                    yTcs0 = BoxBase.GetTextureOtherTcs(toPTcs[0]);
                                    tempTces = new TextureControl[] {tempTc,tempTc1};
                                    foreach (TextureControl tmp in tempTces)
                                    {
                                        yTcs1 = BoxBase.GetTextureOtherTcs(tmp);
                                        foreach (TextureControl tmp1 in yTcs1)
                                        {
                                            if (tmp1.InitColor != 4)
                                            {
                                                yTcs2.Add(tmp1);
                                                break;
                                            }
                                        }
                                    }
                                    foreach (TextureControl tmp in yTcs0)
                                    {
                                        foreach (TextureControl tmp1 in yTcs2)
                                        {
                                            if (tmp.TextureId / 10 == tmp1.TextureId / 10)
                                            {
                                                Bc.center_R = BoxBase.TextureidToKey(tmp1.TextureId / 10 * 10 + 4);
                                                break;
                                            }
                                        }
                                    }

                                }
                                break;
                            }
                        }
                        Vb.State_Now = Bc.State_Yc = BoxesControl.E_Ycorner.One;
                        Vb.IsCheckTc = false;
                        break;
                }
            }
            else
            {
                // All eight match. HomingTc is cleared so the corner stage starts without a choice
                // left over from earlier, and Check_U_Corner runs now.
                Vb.State_Now = BoxesControl.E_Ycorner.Zero;
                Bc.State_Yc = BoxesControl.E_Ycorner.Over;
                Vb.IsCheckTc = true;
                Vb.HomingTc = null;
                Check_U_Corner();

            }
        }


    }

    #endregion


    #region UcornerCheck

    /// <summary>
    /// Works on the four corners in UcIes while IsallRestInData fails for them. If
    /// IsAllTcIdenticalAngleInDataInSide gives one angle, center 44 turns by it (-180 becomes 180)
    /// and the state becomes Rest. Otherwise FindRestTcsInData decides: none found sets centers 4,
    /// 14 and 34; several found sets a 90 turn of 44; one found is kept in Vb.HomingTc. When the
    /// check passes, the stage ends and Check_E_Uedge runs.
    /// </summary>
    public void Check_U_Corner()
    {
        if ((int)Vb.State_Now != 0)
        {
            Bc.state_Uc = (BoxesControl.E_Ucorner)(int)Vb.State_Now;
        }

        if (Vb.IsCheckTc)
        {
            tempTc1 = null;
            tempTc2 = null;
            angle = 0;
            if (!BoxBase.IsallRestInData(UcIes))
            {
                angle = BoxBase.IsAllTcIdenticalAngleInDataInSide(UcIes);
                if (angle != -1)
                {
                    if (angle == -180)
                    {
                        angle = 180;
                    }
                   Bc.RotationCenter = BoxBase.TextureidToKey(44);
                   Bc.RotationAngle = angle;
                    Vb.State_Now = Bc.state_Uc = BoxesControl.E_Ucorner.Rest;
                }
                else
                {
                    tempListTc = BoxBase.FindRestTcsInData(UcIes);
                    if (tempListTc.Count == 0)
                    {
                        Bc.center_D = BoxBase.TextureidToKey(4);
                        Bc.center_U = BoxBase.TextureidToKey(14);
                        Bc.center_R = BoxBase.TextureidToKey(34);
                        Vb.State_Now = Bc.state_Uc = BoxesControl.E_Ucorner.One;
                        Vb.IsCheckTc = false;
                    }
                    else
                    {
                        if(tempListTc.Count == 1)
                        {
                            // HomingTc is set only once and is reused until the stage ends.
                            // Whenever it is set, the block below runs, even after the
                            // several-found branch set a 90 turn, and the state finishes as One.
                            if (Vb.HomingTc == null)
                            {
                                Vb.HomingTc = tempListTc[0];

                            }
                        }
                        else
                        {
                            Bc.RotationCenter = BoxBase.TextureidToKey(44);
                            Bc.RotationAngle = 90;
                            Vb.State_Now = Bc.state_Uc = BoxesControl.E_Ucorner.Rest;
                        }
                        if (Vb.HomingTc != null)
                        {
                            yTcs1 = BoxBase.GetTextureOtherTcs(Vb.HomingTc);
                            foreach (TextureControl tmp in yTcs1)
                            {
                                if (tmp.TextureId % 10 == 6)
                                {
                                    tempTc1 = tmp;

                                }
                                else
                                {
                                    tempTc2 = tmp;
                                }

                            }
                            // The slot-6 partner gives center_D (its own group) and center_U (the
                            // group FindTcOppositeTcInitColor returns). Example: a slot-6 partner
                            // at 16 gives center_D 14. The other partner's opposite group gives
                            // center_R.
                            angle = BoxBase.FindTcOppositeTcInitColor(tempTc1);
                            Bc.center_D = BoxBase.TextureidToKey(tempTc1.TextureId / 10 * 10 + 4);
                            Bc.center_U = BoxBase.TextureidToKey(angle * 10 + 4);
                            angle = BoxBase.FindTcOppositeTcInitColor(tempTc2);
                            Bc.center_R = BoxBase.TextureidToKey(angle * 10 + 4);
                            Vb.State_Now = Bc.state_Uc = BoxesControl.E_Ucorner.One;
                            Vb.IsCheckTc = false;

                        }
                      
                    }
                }
            }
            else
            {




                Vb.State_Now = Bc.state_Uc = BoxesControl.E_Ucorner.Over;
                Vb.HomingTc = null;
                Vb.IsCheckTc = true;
                Check_E_Uedge();

            }
        }
    }





    #endregion

    #region E_UedgeCheck
    /// <summary>
    /// Works on the four edges in UeIes while IsallRestInData fails for them. center_U is 44, and
    /// center_R is either 34 (when FindRestTcInData finds nothing) or the partner group of the
    /// FindTcRightTcInOneSide neighbour of HomingTc; the state becomes One. When the check passes,
    /// the state is Over and the game either restarts through AiReState or continues to
    /// Check_C_Center.
    /// </summary>
    public void Check_E_Uedge()
    {
        tempTc = null;
        tempTc1 = null;
        tempTc2 = null;



        if ((int)Vb.State_Now != 0)
            Bc.State_Ue = (BoxesControl.E_Uedge)(int)Vb.State_Now;
         if (Vb.IsCheckTc)
        {

            if (!BoxBase.IsallRestInData(UeIes))
            {
                tempTc = BoxBase.FindRestTcInData(UeIes);
                if (tempTc == null)
                {
                    Bc.center_R = BoxBase.TextureidToKey(34);
                    Bc.center_U = BoxBase.TextureidToKey(44);


                }
                else
                {
                    if (Vb.HomingTc == null)
                    {
                        Vb.HomingTc = tempTc;
                    }
                    tempTc1 = BoxBase.FindTcRightTcInOneSide(Vb.HomingTc);
                    tempTc2 = BoxBase.GetTextureOtherTc(tempTc1);
                    Bc.center_R = BoxBase.TextureidToKey(tempTc2.TextureId / 10 * 10 + 4);
                    Bc.center_U = BoxBase.TextureidToKey(44);

                }
                Vb.State_Now = Bc.State_Ue = BoxesControl.E_Uedge.One;
                Vb.IsCheckTc = false;


            }
            else
            {

                Vb.State_Now = Bc.State_Ue = BoxesControl.E_Uedge.Over;
                if (!Bc.IsCenTerNeedhoming)
                {
                   
                    // The game is returned to Init with IsOnce set before AiReState is called.
                    Bc.gameState = BoxesControl.GameState.Init;
                    Vb.IsOnce = true;
                    Bc.AiReState();
                }
                else
                {
                    Check_C_Center();
                }


            }

        }

    }

    #endregion

    /// <summary>
    /// Deals with the center boxes that FindNeedSpecifyRotatioLebInLeb reports. Each is sorted by
    /// the length of RotatedV: 90 or 270 goes into tempEbList1 and anything else into tempEbList2.
    /// A (from, to) pair is then chosen, SelectRotationTc sets all six centers, and
    /// Vb.IsAngleInveser records the turn direction. When no box is reported, the game restarts.
    /// </summary>
    private void Check_C_Center()
    {
        isbreak =false;

        tempEb = null;
        tempEb1 = null;
        tempEbList1 = new List<EveryBox>();
        tempEbList2 = new List<EveryBox>();
        if ((int)Vb.State_Now != 0)
        {
            Bc.State_Cc = (BoxesControl.E_Center)(int)Vb.State_Now;
        }
        if (Vb.IsCheckTc)
        {
           
            tempEbList = BoxBase.FindNeedSpecifyRotatioLebInLeb(Vb.CenterBox);//找到需要特别旋转的中心块
            
            if (tempEbList.Count != 0)
            {
                foreach(EveryBox tmp in tempEbList)
                {
                    if (!BoxBase.IsOnlyCheckCube)
                    {
                        // RotatedV is refreshed from the transform unless IsOnlyCheckCube is set.
                        // In that case it keeps its stored value.
                        tmp.RotatedV = tmp.transform.localEulerAngles;
                    }
                    // The distance from zero is the length of RotatedV, passed through IntAbs.
                    // Examples: (0, 90, 0) gives 90 and (0, 180, 0) gives 180.
                    tempI = BoxBase.IntAbs(Vector3.Distance(tmp.RotatedV, Vector3.zero));
                    if (tempI == 90 || tempI == 270)
                    {
                        tempEbList1.Add(tmp);
                    }
                    else
                    {
                        tempEbList2.Add(tmp);
                    }

                }
                // First choice: two quarter-turned boxes whose adjusted angles add up to 360, as
                // found by FindEbRelevanceEb.
                if (tempEbList1.Count != 0)
                {
                    foreach (EveryBox tmp in tempEbList1)
                    {
                        tempEb1 = FindEbRelevanceEb(tmp, tempEbList1, ref tempI);//找到另一个匹配之前的中心块
                        if (tempEb1 != null)
                        {
                            tempEb = tmp;
                            break;
                        }

                    }
                    if (tempEb1 != null)
                    {

                        SelectRotationTc(tempEb, tempEb1);
                        // tempI holds the first box's adjusted angle from FindEbRelevanceEb. A
                        // value of 90 gives direction 1 and anything else gives -1.
                        Vb.IsAngleInveser = tempI == 90 ? 1 : -1;

                        Vb.State_Now = Bc.State_Cc = BoxesControl.E_Center.Two;

                    }
                    else
                    {
                        // Otherwise a quarter-turned box is paired with a box from tempEbList2
                        // through FindSameIntinLeb. isbreak marks the case where no pair was found
                        // and tempEbList2 holds a single entry.
                        if (tempEbList2.Count != 0)
                        {
                            foreach (EveryBox tmp in tempEbList1)
                            {
                                tempI1 = BoxBase.GetIOppositeI(tmp.InitId / 10);
                                tempEb1 = FindSameIntinLeb(tempI1, tempEbList2);
                                if (tempEb1 != null)
                                {
                                    tempEb = tmp;
                                    break;
                                }
                            }
                            if (tempEb1 != null)
                            {
                                SelectRotationTc(tempEb, tempEb1);//找到另一个匹配之后的中心块
                                tempI = BoxBase.IntAbs(Vector3.Distance(tempEb.RotatedV, Vector3.zero));
                                // The adjusted angle becomes 360 minus the length when inverse is
                                // false. Example: 90 becomes 270, which gives direction -1.
                                if (!tempEb.inverse)
                                {
                                    tempI = 360 - tempI;
                                }
                                Vb.IsAngleInveser = tempI == 90 ? 1 : -1;

                                Vb.State_Now = Bc.State_Cc = BoxesControl.E_Center.Two;
                            }
                            if (tempEb1 == null && tempEbList2.Count == 1)
                            {
                                isbreak = true;
                            }


                        }
                        else
                        {

                            // With no other boxes, two quarter-turned boxes not in opposite groups
                            // are paired. A single box, or two boxes that are opposite, fall back
                            // to isbreak.
                            if (tempEbList1.Count != 1)
                            {
                                foreach (EveryBox tmp in tempEbList1)
                                {
                                    if (tempEb != null)
                                    {
                                        break;
                                    }
                                    tempI1 = BoxBase.GetIOppositeI(tmp.InitId / 10);
                                    foreach (EveryBox tmp1 in tempEbList1)
                                    {
                                        if (tmp1.InitId == tmp.InitId)
                                        {
                                            continue;
                                        }
                                        if (tmp1.InitId / 10 != tempI1)
                                        {
                                            tempEb1 = tmp1;
                                            tempEb = tmp;
                                            break;

                                        }
                                    }

                                }

                                if (tempEb1 != null)
                                {
                                    SelectRotationTc(tempEb, tempEb1);//找到另一个匹配之后的中心块
                                    tempI = BoxBase.IntAbs(Vector3.Distance(tempEb.RotatedV, Vector3.zero));
                                    if (!tempEb.inverse)
                                    {
                                        tempI = 360 - tempI;
                                    }
                                    Vb.IsAngleInveser = tempI == 90 ? 1 : -1;

                                    Vb.State_Now = Bc.State_Cc = BoxesControl.E_Center.Two;
                                }

                                if (tempEb1 == null && tempEbList1.Count == 2)
                                {
                                    isbreak = true;
                                }





                            }
                            else
                            {
                                isbreak = true;
                            }







                        }
                        // Fallback: the first quarter-turned box is paired with the center of the
                        // group that holds the partner of its slot 1.
                        if (isbreak)
                        {
                            tempEb = tempEbList1[0];

                            tempTc = BoxBase.TextureidToKey(tempEb.InitId / 10 * 10 + 1);//找到中心块的左边块
                            tempTc = BoxBase.GetTextureOtherTc(tempTc);//找到左边的对面块
                            tempEb1 = BoxBase.TextureidToKey(tempTc.TextureId / 10 * 10 + 4).transform.parent.GetComponent<EveryBox>();//找到左边对面块的中心块

                            SelectRotationTc(tempEb, tempEb1);//找到另一个匹配之后的中心块
                            tempI = BoxBase.IntAbs(Vector3.Distance(tempEb.RotatedV, Vector3.zero));
                            if (!tempEb.inverse)
                            {
                                tempI = 360 - tempI;
                            }
                            Vb.IsAngleInveser = tempI == 90 ? 1 : -1;

                            Vb.State_Now = Bc.State_Cc = BoxesControl.E_Center.Two;
                        }


                    }

                }
                else
                {
                    // Only non-quarter turns remain. The first such box becomes center_U, and
                    // center_L and center_R follow from the partner of its slot 1; the state
                    // becomes one.
                    tempEb = tempEbList2[0];
                    Bc.center_U = BoxBase.TextureidToKey(tempEb.InitId);
                    tempTc = BoxBase.TextureidToKey(tempEb.InitId / 10 * 10 + 1);
                    tempTc = BoxBase.GetTextureOtherTc(tempTc);
                    Bc.center_L = tempTc = BoxBase.TextureidToKey(tempTc.TextureId / 10 * 10 + 4);//这个中心块在左边
                    tempI = BoxBase.GetIOppositeI(tempTc.InitColor);//这个左边中心块的对面的中心块是我们需要选择的
                    Bc.center_R = BoxBase.TextureidToKey(tempI * 10 + 4);//中心块
                    Vb.State_Now = Bc.State_Cc = BoxesControl.E_Center.one;


                }
                // Cleared whenever any box was reported, including when none of the branches above
                // set a new state.
                Vb.IsCheckTc = false;



            }
            else
            {
                // No box to rotate: the game ends in the same way as in Check_E_Uedge.
                Bc.gameState = BoxesControl.GameState.Init;
                Vb.IsOnce = true;
                Vb.State_Now = Bc.State_Cc = BoxesControl.E_Center.over;


                Bc.AiReState();




            }







        }
    }

    /// <summary>
    /// Starts from the slot among 41–47 that FindOneSideNullTexture reports. The group of its first
    /// partner becomes center_F. The group of the first partner of the slot that
    /// FindOneSideSamePosTexture returns at 90 from it becomes center_R.
    /// </summary>
    private void FindCenter_RorF()
    {
        TextureControl nullTc = BoxBase.FindOneSideNullTexture(new int[] { 41, 43, 45, 47 }, 4);
        TextureControl frontTc = BoxBase.GetTextureOtherTcs(nullTc)[0];
        Bc.center_F = BoxBase.TextureidToKey(frontTc.TextureId / 10 * 10 + 4);
        TextureControl sideTc = BoxBase.FindOneSideSamePosTexture(new int[] { 41, 43, 45, 47 }, nullTc, 90);
        TextureControl rightTc = BoxBase.GetTextureOtherTcs(sideTc)[0];
        Bc.center_R = BoxBase.TextureidToKey(rightTc.TextureId / 10 * 10 + 4);
    }

    /// <summary>
    /// Returns the sticker from which Hash_MPosTOAngle puts the other at 90, and stores the other
    /// in FTc. Returns null and leaves FTc unchanged when neither order gives 90.
    /// </summary>
    private TextureControl Find_L_Right(List<TextureControl> Ltc, ref TextureControl FTc)
    {
        if (BoxBase.Hash_MPosTOAngle(Ltc[0], Ltc[1]) == 90)
        {
            FTc = Ltc[1];
            return Ltc[0];
        }
        if (BoxBase.Hash_MPosTOAngle(Ltc[1], Ltc[0]) == 90)
        {
            FTc = Ltc[0];
            return Ltc[1];
        }
        return null;
    }

    /// <summary>
    /// Applies entry step - 1 of the two parallel arrays, since step counts from 1, and then
    /// advances step. step must be between 1 and the array length.
    /// </summary>
    private void StartListMove(TextureControl[] tcList, int[] angles, ref int step)
    {
        Bc.RotationAngle = angles[step - 1];
        Bc.RotationCenter = tcList[step - 1];
        step = step + 1;
    }

    /// <summary>
    /// Maps AxisPos to 0 for forward and 1 for up. Every other vector, including right and zero,
    /// maps to 2.
    /// </summary>
    private int FindAxisIndexInEb(EveryBox eb)
    {
        int index = 0;
        if (eb.AxisPos == Vector3.forward)
        {
            index = 0;
        }
        else if (eb.AxisPos == Vector3.up)
        {
            index = 1;
        }
        else
        {
            index = 2;
        }
        return index;
    }

    /// <summary>
    /// reI is formEb's adjusted angle: the length of RotatedV, or 360 minus that length when
    /// inverse is false. The method returns the first other box, outside the group opposite formEb,
    /// whose adjusted angle adds to reI to make 360. Example: 90 and 270 match, while 90 and 90 do
    /// not.
    /// </summary>
    private EveryBox FindEbRelevanceEb(EveryBox formEb, List<EveryBox> EbList, ref int reI)
    {
        reI = BoxBase.IntAbs(Vector3.Distance(formEb.RotatedV, Vector3.zero));
        if (!formEb.inverse)
        {
            reI = 360 - reI;
        }
        foreach (EveryBox tmp in EbList)
        {
            if (formEb.InitId == tmp.InitId)
            {
                continue;
            }
            int oppositeId = BoxBase.FindTcOppositeEbInitColor(formEb);
            if (tmp.InitId / 10 == oppositeId)
            {
                continue;
            }
            int tmpAngle = BoxBase.IntAbs(Vector3.Distance(tmp.RotatedV, Vector3.zero));
            if (!tmp.inverse)
            {
                tmpAngle = 360 - tmpAngle;
            }
            if (reI + tmpAngle == 360)
            {
                return tmp;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first box whose group differs from formI. Returns null for an empty list or when
    /// every box has group formI.
    /// </summary>
    private EveryBox FindSameIntinLeb(int formI, List<EveryBox> Leb)
    {
        foreach (EveryBox tmp in Leb)
        {
            if (tmp.InitId / 10 != formI)
            {
                return tmp;
            }
        }
        return null;
    }

    /// <summary>
    /// Fills all six center slots. center_U comes from toEb and center_L from formEb. center_D and
    /// center_R are their opposites per FindTcOppositeTcInitColor. center_F is the third group that
    /// returnOtherNumber gives, and center_B is its opposite.
    /// </summary>
    private void SelectRotationTc(EveryBox formEb, EveryBox toEb)
    {
        Bc.center_U = BoxBase.TextureidToKey(toEb.InitId);
        Bc.center_L = BoxBase.TextureidToKey(formEb.InitId);
        Bc.center_D = BoxBase.TextureidToKey(BoxBase.FindTcOppositeTcInitColor(Bc.center_U) * 10 + 4);
        Bc.center_R = BoxBase.TextureidToKey(BoxBase.FindTcOppositeTcInitColor(Bc.center_L) * 10 + 4);
        int otherId = BoxBase.returnOtherNumber(formEb.InitId / 10, toEb.InitId / 10);
        Bc.center_F = BoxBase.TextureidToKey(otherId * 10 + 4);
        Bc.center_B = BoxBase.TextureidToKey(BoxBase.GetIOppositeI(otherId) * 10 + 4);
    }




    #region PLL

    /// <summary>
    /// Builds the move list for the last stage. When isPllAllRest holds, the remaining stages close
    /// and the game restarts or moves on to centers. Otherwise one angle per corner and per edge of
    /// group 4 is gathered, the pattern is classified into a pllIndex and an alignment setAngle,
    /// and PllBase's move string for that index is expanded into Bc.Stepbps with StepId 9.
    /// </summary>
    public void pllcontrol()
    {

        PllBase pb = new PllBase();
        pb.init();
        int[] iouts = new int[] {40,42,46,48 };
        int[] iins = new int[] { 41,43,45,47};
     

        if (isPllAllRest())
        {


                Bc.State_pll = BoxesControl.E_pll.Over;
                Bc.state_Uc = BoxesControl.E_Ucorner.Over;
                Bc.State_Ue = BoxesControl.E_Uedge.Over;
                Vb.State_Now = Bc.State_Ue;
                Vb.step = 0;

            if (!Bc.IsCenTerNeedhoming)
            {
                Bc.gameState = BoxesControl.GameState.Init;
                Vb.IsOnce = true;
                Bc.AiReState();
            }
            else
            {
                Check_C_Center();
            }


            return;
        }
        int[] uedge = BoxBase.AllTcIdenticalAngleInDataInSide(iouts);//获取顶层角块有首尾相接的数据
        int[] uoddEdge = BoxBase.EdgeToEdgeAngles(iins);//获取顶层边块有首尾相接的数据

        int pllIndex = -1;
        int setAngle = -1;
        int[] newData = new int[9];
        // newData layout: entries 0–3 are the corner angles in iouts order, 4–7 are the edge
        // angles in iins order, and entry 8 is the shift applied to the other entries, 0 for
        // unshifted data.
        uedge.CopyTo(newData, 0);
        uoddEdge.CopyTo(newData, 4);
        newData[8] = 0;
        int forInt = 0;
        // Corner angles all equal, with forInt receiving the value through the ref argument. At 0
        // the edges alone decide the case. Any other value first queues a single turn of 44 by the
        // normalised negative of forInt and returns.
        bool bs = BoxBase.isSameDataInArray(uedge, ref forInt);//Uc相同判断
        if (bs)
        {
            if (forInt == 0)
            {
                // A nonzero result for 180 chooses among cases 1, 0 and 2 using the result for -90
                // and then for 90. Otherwise the case is 3.
                int index1 = BoxBase.SameIntinArray(180, uoddEdge);
                if (index1 != 0)
                {

                    int aaId = BoxBase.SameIntinArray(-90, uoddEdge);
                    if (aaId == 2)
                    {
                        pllIndex = 1;
                        int uindex = BoxBase.SameIntinArrayIndex(0, uoddEdge);
                        int tid = iins[uindex];
                        // The alignment angle runs from the edge whose angle is 0 to slot 47.
                        setAngle = BoxBase.Hash_MPosTOAngle(tid,47);
                    }
                    else
                    {
                        aaId = BoxBase.SameIntinArray(90, uoddEdge);
                        if (aaId == 2)
                        {
                            pllIndex = 0;
                            int uindex = BoxBase.SameIntinArrayIndex(0, uoddEdge);
                            int tid = iins[uindex];
                            setAngle = BoxBase.Hash_MPosTOAngle(tid, 47);
                        }
                        else
                        {
                            pllIndex = 2;
                            setAngle = 0;
                        }
                    }
                }
                else
                {


                    pllIndex = 3;
                    int uindex = BoxBase.SameIntinArrayIndex(90, uoddEdge);
                    int tid = iins[uindex];
                    setAngle = BoxBase.Hash_MPosTOAngle(tid, 41);
                    setAngle = setAngle == 180 ? 0 : setAngle;

                }


            }
            else
            {
                Bc.Stepbps = new System.Collections.Generic.List<BoxPos>();
                BoxPos bp1 = new BoxPos();
                bp1.id = 44;
                bp1.angle = pb.NormAngle(-forInt);
                bp1.StepId = 9;
                Bc.Stepbps.Add(bp1);
                Vb.step = 0;
                Bc.State_pll = BoxesControl.E_pll.play;
                return;
            }
        }
        else
        {
            // Same structure with the roles swapped: the edge angles are uniform, and the corner
            // angles pick among cases 4, 5 and 6.
            forInt = 0;
            bool bss = BoxBase.isSameDataInArray(uoddEdge, ref forInt);
            if (bss)
            {
                if (forInt == 0)
                {
                    int index1 = BoxBase.SameIntinArray(180, uedge);
                    if (index1 != 0)
                    {
                        int td = 0;
                        // isUcConnect2Ue fills td with an index into iins. Cases 4 and 5 align
                        // that edge against slot 43.
                        pb.isUcConnect2Ue(newData,ref td);
                        int tdd = iins[td];
                        int aaId = BoxBase.SameIntinArray(-90, uedge);
                        if (aaId == 2)
                        {
                            pllIndex = 4;
                            setAngle = BoxBase.Hash_MPosTOAngle(tdd, 43);
                        }
                        else
                        {
                            pllIndex = 5;
                            setAngle = BoxBase.Hash_MPosTOAngle(tdd, 43);
                        }


                    }
                    else
                    {
                        pllIndex = 6;
                        int uindex = BoxBase.SameIntinArrayIndex(-90, uedge);
                        int tid = iouts[uindex];
                        // getRightFormUpCorner turns the corner's slot digit into an offset added
                        // to 40, and the angle is measured from that slot to 41.
                        int coffAngle = BoxBase.getRightFormUpCorner(tid % 10);

                        setAngle = BoxBase.Hash_MPosTOAngle(40 + coffAngle, 41);
                        setAngle = setAngle == 180 ? 0 : setAngle;
                    }
                }
                else
                {
                    Bc.Stepbps = new System.Collections.Generic.List<BoxPos>();
                    BoxPos bp1 = new BoxPos();
                    bp1.id = 44;
                    bp1.angle = pb.NormAngle(-forInt);
                    bp1.StepId = 9;
                    Bc.Stepbps.Add(bp1);
                    Vb.step = 0;
                    Bc.State_pll = BoxesControl.E_pll.play;
                    return;

                }
            }
            else
            {

                // Neither set is uniform, so the data is also tried shifted by -90, 180 and +90.
                // Each entry passes through NormAngle, and entry 8 records the shift; for example,
                // a 90 shifted by -90 becomes 0. removeError and removeError2 then discard
                // variants.
                int[] nEdgArray = new int[9];
                for(int i=0;i< newData.Length; i++)
                {
                    nEdgArray[i]= pb.NormAngle(newData[i] - 90);

                }
                nEdgArray[8] = -90;

                int[] oEdgArray = new int[9];
                for (int i = 0; i < newData.Length; i++)
                {
                    oEdgArray[i] = pb.NormAngle(newData[i] - 180);

                }
                oEdgArray[8] = 180;
                int[] nnEdgArray = new int[9];
                for (int i = 0; i < newData.Length; i++)
                {
                    nnEdgArray[i] = pb.NormAngle(newData[i] + 90);

                }
                nnEdgArray[8] = 90;

                List<int[]> myInts = new List<int[]>();
                myInts.Add(newData);
                myInts.Add(nEdgArray);
                myInts.Add(oEdgArray);
                myInts.Add(nnEdgArray);

                List<int[]> myInts1 = pb.removeError(myInts);//去错误匹配
                myInts1 = pb.removeError2(myInts1);//去错误匹配掉一个旋转会连续匹配得两个的数据
                // One variant left: cornersDiagonal and edgesOpposite are each true when
                // getUcUeLogarithm of the first index from getUcUeIndex equals the second index.
                // The two flags choose the case group.
                if (myInts1.Count == 1)
                {
                        List<int> outIndex = BoxBase.getUcUeIndex(myInts1[0]);
                        int[] forData = myInts1[0];
                        int[] outArray = new int[] { forData[0], forData[1], forData[2], forData[3] };
                        int[] inAarray = new int[] { forData[4], forData[5], forData[6], forData[7] };
                        List<int> outIndex_1 = BoxBase.getUcUeIndex(outArray);
                        List<int> inIndex_1 = BoxBase.getUcUeIndex(inAarray);
                        bool cornersDiagonal = BoxBase.getUcUeLogarithm(outIndex_1[0]) == outIndex_1[1];
                        bool edgesOpposite = BoxBase.getUcUeLogarithm(inIndex_1[0]) == inIndex_1[1];
                    // Neither flag set: isUcConnect2Ue and isUcConnect2UeLR choose among cases 11
                    // to 14, each aligned on the edge index they report.
                    if(!cornersDiagonal&&!edgesOpposite)
                    {
                        int outAngleTid=0;
                        if (pb.isUcConnect2Ue(myInts1[0],ref outAngleTid))
                        {
                            if (pb.isUcConnect2UeLR(myInts1[0]) == -1)
                            {
                                pllIndex = 12;
                                outAngleTid = iins[outAngleTid];
                                setAngle = BoxBase.Hash_MPosTOAngle(outAngleTid, 43);
                            }else           
                            {
                                pllIndex = 11;
                                int tid1 = pb.isUcConnect2UeLRindex(myInts1[0],-1);
                                tid1 = iins[tid1];
                                setAngle = BoxBase.Hash_MPosTOAngle(tid1, 47);
                            }
                        }
                       else if(pb.isUcConnect2UeLR(myInts1[0]) == -1)
                        {
                            pllIndex = 13;
                            int tid1 = pb.isUcConnect2UeLRindex(myInts1[0], -1);
                            tid1 = iins[tid1];
                            setAngle = BoxBase.Hash_MPosTOAngle(tid1, 43);
                        }else
                        {
                            pllIndex = 14;
                            int tid1 = pb.isUcConnect2UeLRindex(myInts1[0], 1);
                            tid1 = iins[tid1];
                            setAngle = BoxBase.Hash_MPosTOAngle(tid1, 43);
                        }

                    }
                    else if(!cornersDiagonal&& edgesOpposite)
                    {
                        // edgesOpposite only: the four combined indexes become points through
                        // getUcUeVector2. A zero result from GetIntersection gives case 8;
                        // otherwise the case is 7.
                        Vector2 v2_1 = BoxBase.getUcUeVector2(outIndex[0]);
                        Vector2 v2_2 = BoxBase.getUcUeVector2(outIndex[1]);
                        Vector2 v2_3 = BoxBase.getUcUeVector2(outIndex[2]);
                        Vector2 v2_4 = BoxBase.getUcUeVector2(outIndex[3]);
                        Vector2 v2 = BoxBase.GetIntersection(v2_1,v2_2,v2_3,v2_4);
                        if (v2 == Vector2.zero)
                        {
                            pllIndex = 8;
                            int tid1 = pb.isUcConnect2UeLRindex(myInts1[0], -1);
                            tid1 = iins[tid1];
                            setAngle = BoxBase.Hash_MPosTOAngle(tid1, 47);
                        }
                        else
                        {
                            pllIndex = 7;
                            int tid1 = pb.isUcConnect2UeLRindex(myInts1[0], -1);
                            tid1 = iins[tid1];
                            setAngle = BoxBase.Hash_MPosTOAngle(tid1, 47);
                        }


                    }
                    else if(cornersDiagonal&&!edgesOpposite)
                    {
                        // cornersDiagonal only: the same intersection test decides between case 9
                        // (zero result) and case 10.
                        Vector2 v2_1 = BoxBase.getUcUeVector2(outIndex[0]);
                        Vector2 v2_2 = BoxBase.getUcUeVector2(outIndex[1]);
                        Vector2 v2_3 = BoxBase.getUcUeVector2(outIndex[2]);
                        Vector2 v2_4 = BoxBase.getUcUeVector2(outIndex[3]);
                        Vector2 v2 = BoxBase.GetIntersection(v2_1,v2_2,v2_3,v2_4);
                        if (v2 == Vector2.zero)
                        {
                            pllIndex = 9;
                            int tid1 = pb.isUcConnect2UeLRindex(myInts1[0], -1);
                            tid1 = iins[tid1];
                            setAngle = BoxBase.Hash_MPosTOAngle(tid1, 43);
                        }
                        else
                        {
                            pllIndex = 10;
                            int tid1 = pb.isUcConnect2UeLRindex(myInts1[0], -1);
                            tid1 = iins[tid1];
                            setAngle = BoxBase.Hash_MPosTOAngle(tid1, 45);
                        }

                    }


                }
                else
                {
                    // Several variants remain: removeError1 narrows them further. A single
                    // survivor is classified by isUcUeCoRotatio and by whether a -1 link index
                    // exists, giving cases 15 to 18. Otherwise isUcConnect2UeLR on the first
                    // variant picks case 19 or 20.
                    int forIntAngle = 0;

                    myInts1 = pb.removeError1(myInts1,ref forIntAngle);
                    if (myInts1.Count == 1)
                    {

                        int[] forData = myInts1[0];
                        int[] outArray = new int[] { forData[0], forData[1], forData[2], forData[3] };
                        bool isCorotatio = pb.isUcUeCoRotatio(outArray);
                        if (isCorotatio)
                        {
                            int tid1 = pb.isUcConnect2UeLRindex(myInts1[0],-1);
                            if (tid1 != -1)
                            {
                                pllIndex = 17;
                                tid1 = iins[tid1];
                                setAngle = BoxBase.Hash_MPosTOAngle(tid1, 41);
                            }
                            else
                            {
                                pllIndex = 16;
                                tid1 = pb.isUcConnect2UeLRindex(myInts1[0],1);
                                tid1 = iins[tid1];
                                setAngle = BoxBase.Hash_MPosTOAngle(tid1, 45);
                            }
                        }
                        else
                        {
                            int tid1 = pb.isUcConnect2UeLRindex(myInts1[0], -1);
                            if (tid1 != -1)
                            {
                                pllIndex = 18;
                                tid1 = iins[tid1];
                                setAngle = BoxBase.Hash_MPosTOAngle(tid1, 45);
                            }
                            else
                            {
                                pllIndex = 15;
                                tid1 = pb.isUcConnect2UeLRindex(myInts1[0], 1);
                                tid1 = iins[tid1];
                                setAngle = BoxBase.Hash_MPosTOAngle(tid1, 47);
                            }
                        }
                    }
                    else
                    {
                        if (pb.isUcConnect2UeLR(myInts1[0]) == -1)
                        {
                            pllIndex = 20;
                            int tid1 = pb.isUcConnect2UeLRindex(myInts1[0], -1);
                            tid1 = iins[tid1];
                            setAngle = BoxBase.Hash_MPosTOAngle(tid1, 41);
                            setAngle = setAngle == 180 ? 0 : setAngle;

                        }
                        else
                        {
                            pllIndex = 19;
                            int tid1 = pb.isUcConnect2UeLRindex(myInts1[0], 1);
                            tid1 = iins[tid1];
                            setAngle = BoxBase.Hash_MPosTOAngle(tid1, 43);
                            setAngle = setAngle == 180 ? 0 : setAngle;
                        }

                    }
                }
                // The chosen variant replaces newData, so its entry 8, the shift, is what
                // GetRotateStepStrings receives.
                int[] newDatac = new int[9];
                myInts1[0].CopyTo(newDatac, 0);
                newData = newDatac;
           
            }
        }
        // A PllsData entry holds the moves before the first '/'; the text after the last '/' is
        // copied into each BoxPos's stepEx. The moves are split on parentheses and spaces.
        string[] pllData = pb.PllsData[pllIndex].Split('/');
        char[] ss1 = { '(', ')',' '};
     
  
        string[] pllSteps = pllData[0].Split(ss1, StringSplitOptions.RemoveEmptyEntries);
       
        print("pllIndex=="+ pllIndex + "restAngle==="+ setAngle );
        // GetRotateStepStrings receives the shift and setAngle together with the tokens. Each
        // returned token becomes one BoxPos through GetStepIdandAngle.
        string[] convertStrData = pb.GetRotateStepStrings(newData[8], setAngle,pllSteps);
        Bc.Stepbps = new System.Collections.Generic.List<BoxPos>();
        foreach (string tmp in convertStrData)
        {

            int angle = 0;
            int id = BoxBase.GetStepIdandAngle(tmp, ref angle);
            BoxPos bp = new BoxPos();
            bp.angle = angle;
            bp.id = id;
            bp.StepId = 9;
            bp.stepEx = pllData[pllData.Length-1];
            Bc.Stepbps.Add(bp);

        }

        // The step index restarts at 0 for the new list.
        Vb.step = 0;
        Bc.State_pll = BoxesControl.E_pll.play;


    }

    #endregion

    #region OLL

    /// <summary>
    /// True when all eight non-4 slots of group 4 show colour 4. The first mismatch returns false.
    /// </summary>
    private bool isOllAllRest()
    {

        int[] oouts = new int[] { 40, 41, 42, 43,45,46,47,48 };

        foreach (int outtag in oouts)
        {


            TextureControl ftctag = BoxBase.TextureidToKey(outtag);
            if (ftctag.InitColor != 4)
            {

                return false;
            }

        }
        return true;
    }

    /// <summary>
    /// Compares slots 6, 7 and 8 of groups 0–3 with the slot-4 sticker of the same group; for
    /// example id 27 is checked against 24. All twelve must match.
    /// </summary>
    private bool isPllAllRest()
    {
        int[] oouts = new int[] { 6,7,8,16,17,18 ,26,27,28,36,37,38};
    
            foreach (int tid in oouts)
            {
            int centreColor = BoxBase.TextureidToKey(tid/10*10+4).InitColor;

            int stickerColor = BoxBase.TextureidToKey(tid).InitColor;

                if (stickerColor != centreColor)
                {
                return false;
                }


            }

        return true;

    }

    /// <summary>
    /// Closes State_Y and State_Yc first. If isOllAllRest fails, OllBase supplies an index and an
    /// alignment angle; a nonzero angle queues a turn of 44 ahead of the moves parsed from
    /// OllsData, all with StepId 8. Otherwise the stage closes and pllcontrol runs at once.
    /// </summary>
    private void ollControl()
    {
        Bc.State_Y = BoxesControl.E_Ycross.Over;
        Bc.State_Yc = BoxesControl.E_Ycorner.Over;
        if (!isOllAllRest())
        {
            OllBase ob = new OllBase();
            ob.init();
            int angle = 0;
            int ollIndex = ob.GetOllIndex(ref angle);
            Bc.Stepbps = new System.Collections.Generic.List<BoxPos>();
            BoxPos bp = new BoxPos();
            if (angle != 0)
            {
                bp.angle = angle;
                bp.id = 44;
                bp.StepId = 8;
                Bc.Stepbps.Add(bp);
            }

            string[] ollData = ob.OllsData[ollIndex].Split('/');
            char[] ss = { '(', ')',' '};
          
            string[] ollsSteps = ollData[0].Split(ss, StringSplitOptions.RemoveEmptyEntries);
            foreach (string tmp in ollsSteps)
            {
                int angle1 = 0;
                int id1 = BoxBase.GetStepIdandAngle(tmp, ref angle1);
                BoxPos bp1 = new BoxPos();
                bp1.angle = angle1;
                bp1.id = id1;
                bp1.StepId = 8;
                bp1.stepEx = ollData[ollData.Length-1];
                Bc.Stepbps.Add(bp1);
            }

            Bc.State_oll = BoxesControl.E_oll.play;
            Vb.step = 0;
        }
        else
        {



            Vb.State_Now = Bc.State_oll = BoxesControl.E_oll.Over;
            pllcontrol();



        }

    }

    #endregion


    #region P2L


    /// <summary>
    /// A corner box counts as done when isEveryBoxRest holds both for it and for the edge box that
    /// FindWaistBoxP2L pairs with it by the colour Color2InEveryBoxP2L reads with 5.
    /// </summary>
    private bool isP2LRest(EveryBox eb)
    {
        if (!BoxBase.isEveryBoxRest(eb))
        {
            return false;
        }

        int waistId = BoxBase.Color2InEveryBoxP2L(eb,5);
        // This local list shadows the field of the same name, so the field is left unchanged.
        List<EveryBox> willWaistEb = BoxBase.FindotherColorEb(Vb.EdgeBox,4,5);
        EveryBox myWaistEb = BoxBase.FindWaistBoxP2L(willWaistEb, waistId);


        if (!BoxBase.isEveryBoxRest(myWaistEb))
        {
            return false;

        }
        return true;





    }

    /// <summary>
    /// Returns the corner boxes from FindCorner(5) that fail isP2LRest, in FindCorner order. The
    /// list is empty when all pass.
    /// </summary>
    private List<EveryBox> FindNoRestAllP2L()
    {
        List<EveryBox> resultData = new List<EveryBox>();
        List<EveryBox> willDcornerEb = BoxBase.FindCorner(5);
        foreach (EveryBox tmp in willDcornerEb)
        {

            if (!isP2LRest(tmp))
            {
                resultData.Add(tmp);
            }
        }

        return resultData;

    }

    /// <summary>
    /// Turns a move string such as "R U R!" into BoxPos entries with StepId 10. GetStepIdandAngle
    /// supplies each id and angle, and then the first letter remaps R, F, B and L onto the groups
    /// around corner eb. For a corner that fails isEbPosCorrect, R and F come from its slots 6 and
    /// 8; otherwise they come from slots 0 and 2. B and L are the groups opposite F and R, and
    /// other letters keep the parsed id.
    /// </summary>
    private List<BoxPos> convertExpressions(string e, EveryBox eb)
    {
        List<BoxPos> resultData = new List<BoxPos>();
        char[] ss = { '(', ')',' '};
        string[] es = e.Split(ss, StringSplitOptions.RemoveEmptyEntries);
        foreach (string tmp in es)
        {

            int angle = 0;
            int id = BoxBase.GetStepIdandAngle(tmp, ref angle);
            BoxPos bp = new BoxPos();
            bp.angle = angle;
            bp.id = id;
            bp.StepId = 10;
            bp.stepEx = e;
            string tag = tmp.Substring(0, 1);
            TextureControl tmpTc=null,tmpTc1 =null;

            if (!isEbPosCorrect(eb))
            {
                tmpTc = BoxBase.FindUpCornerLRTextureP2L(eb, 6);//找到右边
                tmpTc1 = BoxBase.FindUpCornerLRTextureP2L(eb, 8);//找到前面
            }
            else
            {
                tmpTc= BoxBase.FindUpCornerLRTextureP2L(eb, 0);//找到左边
                tmpTc1= BoxBase.FindUpCornerLRTextureP2L(eb, 2);//找到后面
            }
      

            if (tag == "R")
            {
                bp.id = tmpTc.TextureId / 10 * 10 + 4;
            }
            else if (tag == "F")
            {
                bp.id = tmpTc1.TextureId / 10 * 10 + 4;
            }
            else if (tag == "B")
            {
                bp.id = BoxBase.FindTcOppositeTcInitColor(tmpTc1) * 10 + 4;
            }
            else if (tag == "L")
            {
                bp.id = BoxBase.FindTcOppositeTcInitColor(tmpTc) * 10 + 4;
            }

            resultData.Add(bp);
        }

        return resultData;

    }

    /// <summary>
    /// Like convertExpressions, but only R is remapped, to the group of the corner's slot-0
    /// sticker. stepEx is not set here.
    /// </summary>
    private List<BoxPos> convertDcornerExpressions(string e, EveryBox eb)
    {
        List<BoxPos> resultData = new List<BoxPos>();
        char[] ss = { '(', ')',' '};
        string[] es = e.Split(ss, StringSplitOptions.RemoveEmptyEntries);
        foreach (string tmp in es)
        {

            int angle = 0;
            int id = BoxBase.GetStepIdandAngle(tmp, ref angle);
            BoxPos bp = new BoxPos();
            bp.angle = angle;
            bp.id = id;
            bp.StepId = 10;
            string tag = tmp.Substring(0, 1);
            TextureControl tmpTc = BoxBase.FindUpCornerLRTextureP2L(eb, 0);

            if (tag == "R")
            {
                bp.id = tmpTc.TextureId / 10 * 10 + 4;
            }
            resultData.Add(bp);
        }

        return resultData;

    }

    /// <summary>
    /// Like convertDcornerExpressions, with R taken from slot 3 of the given edge box.
    /// </summary>
    private List<BoxPos> convertMedgeExpressions(string e, EveryBox eb)
    {
        List<BoxPos> resultData = new List<BoxPos>();
        char[] ss = { '(', ')' ,' '};
        string[] es = e.Split(ss, StringSplitOptions.RemoveEmptyEntries);
        foreach (string tmp in es)
        {

            int angle = 0;
            int id = BoxBase.GetStepIdandAngle(tmp, ref angle);
            BoxPos bp = new BoxPos();
            bp.angle = angle;
            bp.id = id;
            bp.StepId = 10;

            string tag = tmp.Substring(0, 1);
            TextureControl  tmpTc1 = BoxBase.FindUpCornerLRTextureP2L(eb, 3);//找到前面

            if (tag == "R")
            {
                bp.id = tmpTc1.TextureId / 10 * 10 + 4;
            }
            resultData.Add(bp);
        }

        return resultData;

    }


    /// <summary>
    /// Queues the next sequence for the corner-and-edge stage. The first unfinished corner whose
    /// pair passes isMedgeCorrectFromDCorner gets a case string from P2lExpressions. If none
    /// qualifies, "R U R!" is applied to the first corner's paired edge or to the corner itself.
    /// With no unfinished corners, both stages close and ollControl runs.
    /// </summary>
    public void F2Lcontrol()
    {

       
        List<EveryBox> ltcs = FindNoRestAllP2L();
        if (ltcs.Count != 0)
        {

            EveryBox tmpEb = FindMedgeCorrectFromDCorner(ltcs);
            if (tmpEb != null)
            {
                // myangle is the turn of center 44 that FindUpCornerBoxToZoreAngleP2L reports.
                // When it is 0, or the corner already passes isEbPosCorrect, the case sequence is
                // queued; otherwise only that 44 turn is queued.
                int myangle = BoxBase.FindUpCornerBoxToZoreAngleP2L(tmpEb);
 
                if (isEbPosCorrect(tmpEb)||myangle==0)
                {
                   string myPos= P2lExpressions(tmpEb);
                    Bc.Stepbps = convertExpressions(myPos,tmpEb);
                }
                else
                {
                    BoxPos bp = new BoxPos();
                    bp.id = 44;
                    bp.angle = myangle;
                    bp.StepId = 10;
                    Bc.Stepbps = new List<BoxPos>();
                    Bc.Stepbps.Add(bp);
                }
            }
            else
            {
                EveryBox tmpEb1 = ltcs[0];
                // When the first corner passes isBoxPosError, the edge route is used. In that case
                // the queue changes only if FindMedgePosErrorFromDcorner returns an edge.
                if (isBoxPosError(tmpEb1))
                {
                    EveryBox secEb = FindMedgePosErrorFromDcorner(tmpEb1);
              
                    if (secEb != null)
                    {
                        string myPos = "R U R!";
                        Bc.Stepbps = convertMedgeExpressions(myPos, secEb);
                    }

                }
                else
                {
                    string myPos = "R U R!";
                    Bc.Stepbps = convertDcornerExpressions(myPos, tmpEb1);
                }
            
               
            }

            Vb.step = 0;
            Bc.state_p2l = BoxesControl.E_P2L.play;
        }
        else
        {
            Bc.State_BC = BoxesControl.E_Dcorner.Over;
            Bc.State_Me = BoxesControl.E_Medge.Over;
            Vb.State_Now = Bc.state_p2l = BoxesControl.E_P2L.over;
            ollControl();
        }

    }

    /// <summary>
    /// Both calls read with 5, and the box passes when the two colours are equal. The same test is
    /// applied to corners and to edge boxes.
    /// </summary>
    private bool isEbPosCorrect(EveryBox eb)
    {
        int forIC = BoxBase.Color2InEveryBoxP2L(eb, 5);//获取应该匹配得外部颜色
        int forIT = BoxBase.Color2InEveryBoxForTid(eb, 5);//获取实际匹配得外部颜色
        return forIC == forIT;
    }

    /// <summary>
    /// True when the corner and its paired edge each either have a colour-4 sticker according to
    /// GetSameColorTcP2L or pass isEbPosCorrect. The edge is located in the same way as in
    /// isP2LRest.
    /// </summary>
    private bool isMedgeCorrectFromDCorner(EveryBox eb)
    {
        bool onTopOrPlaced = BoxBase.GetSameColorTcP2L(eb, 4) != null || (isEbPosCorrect(eb));
      
        if (!onTopOrPlaced)
        {
            return false;
        }

        int waistId = BoxBase.Color2InEveryBoxP2L(eb,5);
        List<EveryBox> willWaistEb = BoxBase.FindotherColorEb(Vb.EdgeBox,4,5);
        EveryBox mWaistEb = BoxBase.FindWaistBoxP2L(willWaistEb, waistId);
        onTopOrPlaced = BoxBase.GetSameColorTcP2L(mWaistEb, 4) != null || (isEbPosCorrect(mWaistEb));
        if (!onTopOrPlaced)
        {
            return false;

        }
        return true;

    }

    /// <summary>
    /// Applies only the corner half of the isMedgeCorrectFromDCorner test, returning true when the
    /// corner passes.
    /// </summary>
    private bool isBoxPosError(EveryBox eb)
    {
        bool onTopOrPlaced = BoxBase.GetSameColorTcP2L(eb, 4) != null || (isEbPosCorrect(eb));

        if (!onTopOrPlaced)
        {
            return false;
        }

        return true;



    }

    /// <summary>
    /// Returns the corner's paired edge when that edge fails the same test, and null otherwise.
    /// </summary>
    private EveryBox FindMedgePosErrorFromDcorner(EveryBox eb)
    {
        int waistId = BoxBase.Color2InEveryBoxP2L(eb,5);
        List<EveryBox> willWaistEb = BoxBase.FindotherColorEb(Vb.EdgeBox,4,5);
        EveryBox mWaistEb = BoxBase.FindWaistBoxP2L(willWaistEb, waistId);
        bool onTopOrPlaced = BoxBase.GetSameColorTcP2L(mWaistEb, 4) != null || (isEbPosCorrect(mWaistEb));
        if (!onTopOrPlaced)
        {
            return mWaistEb;


        }

        return null;

    }

    /// <summary>
    /// Returns the first box in Leb that passes isMedgeCorrectFromDCorner, in list order, or null
    /// when none does.
    /// </summary>
    private EveryBox FindMedgeCorrectFromDCorner(List<EveryBox> Leb)
    {
        foreach (EveryBox tmp in Leb)
        {
            if (isMedgeCorrectFromDCorner(tmp))
            {
                return tmp;
            }

        }
        return null;

    }

    /// <summary>
    /// Picks a fixed move string from a case table for a corner and its edge. The edge is first
    /// looked for among boxes at 7, 17, 27 and 37. A corner that fails isEbPosCorrect, with that
    /// edge found, selects one of 24 strings: three corner orientations, four values of mindex, and
    /// one colour comparison. Other situations go through the tables further down, and "E" means no
    /// case matched.
    /// </summary>
    private string P2lExpressions(EveryBox mCeb)
    {
        int dIP2L = BoxBase.Color2InEveryBoxP2L(mCeb,5);
        willWaistEb = BoxBase.FindotherColorEb(Vb.EdgeBox,4,5);
        List<EveryBox> waistChilren = BoxBase.FindTargetIdBoxes(willWaistEb, new int[] { 7, 17, 27, 37 });
        EveryBox mWaistEb = BoxBase.FindWaistBoxP2L(waistChilren, dIP2L);
        if (!isEbPosCorrect(mCeb))
        {
            if (mWaistEb != null)
            {
                TextureControl wh_for = BoxBase.GetSameColorTcP2L(mWaistEb, 4);

                TextureControl wh_forFather = BoxBase.GetSameColorTcP2L(mCeb, 4);

                int[] setEdgesPos = BoxBase.GetEdgeLRArrayP2L(wh_forFather.TextureId % 10);
                // mindex is the position of the edge's colour-4 slot digit in the array
                // GetEdgeLRArrayP2L gives for the corner's colour-4 slot. Values outside 0–3 match
                // no case and fall through.
                int mindex = BoxBase.SameIntinArrayIndex(wh_for.TextureId % 10, setEdgesPos);

                if (BoxBase.IsUpTopWhiteBoxP2L(mCeb))
                {
                    TextureControl frontTc = BoxBase.FindUpCornerLRTextureP2L(mCeb, 8);
                    TextureControl waistTc = BoxBase.GetSameColorTcP2L(mWaistEb, 4);
                    // Within each case, the first string is used when the corner's slot-8 sticker
                    // and the edge's colour-4 sticker share a colour.
                    switch (mindex)
                    {
                        case 0:
                            if (frontTc.InitColor == waistTc.InitColor)
                            {
                                return "R U R! U R U2 R! U F! U F";
                            }
                            return "R U2 R! U! R U R!";
                        case 1:
                            if (frontTc.InitColor == waistTc.InitColor)
                            {
                                return "F! U F U2 F! U! F";
                            }
                            return "U R U2 R! U R U! R!";
                        case 2:
                            if (frontTc.InitColor == waistTc.InitColor)
                            {
                                return "U! F! U2 F U! F! U F";
                            }
                            return "R U! R! U2 R U R!";
                        case 3:
                            if (frontTc.InitColor == waistTc.InitColor)
                            {
                                return "F! U2 F U  F! U! F";
                            }
                            return "R U R! U2 R U R! U! R U R!";
                    }
                }
                else if (BoxBase.IsRightBox(mCeb,6))
                {
                    TextureControl cornerTc = BoxBase.GetSameColorTcP2L(mCeb, 4);
                    TextureControl waistTc = BoxBase.GetSameColorTcP2L(mWaistEb, 4);
                    switch (mindex)
                    {
                        case 0:
                            if (cornerTc.InitColor == waistTc.InitColor)
                            {
                                return "R U! R! U2 F! U! F";
                            }
                            return "U! R U! R! U R U R!";
                        case 1:
                            if (cornerTc.InitColor == waistTc.InitColor)
                            {
                                return "U F! U2 F U2 F! U F";
                            }
                            return "R U R!";
                        case 2:
                            if (cornerTc.InitColor == waistTc.InitColor)
                            {
                                return "U F! U! F U2 F! U F";
                            }
                            return "U! R U R! U R U R!";
                        case 3:
                            if (cornerTc.InitColor == waistTc.InitColor)
                            {
                                return "U! F! U F";
                            }
                            return "R U! R! U R U! R! U2 R U! R!";
                    }
                }
                else
                {
                    TextureControl cornerTc = BoxBase.GetSameColorTcP2L(mCeb, 4);
                    TextureControl waistTc = BoxBase.GetSameColorTcP2L(mWaistEb, 4);
                    switch (mindex)
                    {
                        case 0:
                            if (cornerTc.InitColor == waistTc.InitColor)
                            {
                                return "U R U! R!";
                            }
                            return "U! R U2 R! U F! U! F";
                        case 1:
                            if (cornerTc.InitColor == waistTc.InitColor)
                            {
                                return "U! R U R! U! R U2 R!";
                            }
                            return "U F! U! F U! F! U! F";
                        case 2:
                            if (cornerTc.InitColor == waistTc.InitColor)
                            {
                                return "U! R U2 R! U2 R U! R!";
                            }
                            return "F! U! F";
                        case 3:
                            if (cornerTc.InitColor == waistTc.InitColor)
                            {
                                return "F! U F U2 R U R!";
                            }
                            return "U F! U F U! F! U! F";
                    }

                }
            }
            else
            {
                // Edge not found at those ids: search all edges. When the edge pairs with the same
                // colour, the corner's orientation and one colour comparison pick one of six
                // strings.
                List<EveryBox> waistEbs = BoxBase.FindotherColorEb(Vb.EdgeBox,4,5);
                EveryBox myWaistEb = BoxBase.FindWaistBoxP2L(waistEbs, dIP2L);
                int waistId = BoxBase.Color2InEveryBoxP2L(myWaistEb,5);
                if (dIP2L == waistId)
                {
                    if (BoxBase.IsUpTopWhiteBoxP2L(mCeb))
                    {
                        if (BoxBase.FindUpCornerLRTextureP2L(mCeb, 8).InitColor ==
                            BoxBase.FindUpCornerLRTextureP2L(myWaistEb, 5).InitColor)
                        {
                            return "R U! R! F! U2 F";
                        }
                        return "R U R! U! R U R! U! R U R!";
                    }
                    if (BoxBase.IsRightBox(mCeb, 6))
                    {
                        if (BoxBase.GetSameColorTcP2L(mCeb, 4).InitColor ==
                            BoxBase.FindUpCornerLRTextureP2L(myWaistEb, 5).InitColor)
                        {
                            return "U F! U! F U R U R!";
                        }
                        return "U! R U2 R! U R U R!";
                    }
                    if (BoxBase.GetSameColorTcP2L(mCeb, 4).InitColor ==
                        BoxBase.FindUpCornerLRTextureP2L(myWaistEb, 5).InitColor)
                    {
                        return "U! R U! R! U2 R U R!";
                    }
                    return "U! R U R! U F! U! F";
                }
            }
        }
        // Reached for a corner that passes isEbPosCorrect, or when nothing above returned. Here
        // the corner's colour-5 slot is passed through GetBottomBoxtoToBoxIndexP2L before the edge
        // ring is looked up.
        dIP2L = BoxBase.Color2InEveryBoxP2L(mCeb, 5);
        willWaistEb = BoxBase.FindotherColorEb(Vb.EdgeBox, 4, 5);
        waistChilren = BoxBase.FindTargetIdBoxes(willWaistEb, new int[] { 7, 17, 27, 37 });
        mWaistEb = BoxBase.FindWaistBoxP2L(waistChilren, dIP2L);
        if (mWaistEb != null)
        {
            TextureControl wh_for = BoxBase.GetSameColorTcP2L(mWaistEb, 4);

            TextureControl wh_forFather = BoxBase.GetSameColorTcP2L(mCeb, 5);
     
            int mindex1 = BoxBase.GetBottomBoxtoToBoxIndexP2L(wh_forFather.TextureId % 10);
            int[] setEdgesPos = BoxBase.GetEdgeLRArrayP2L(mindex1);
            int mindex = BoxBase.SameIntinArrayIndex(wh_for.TextureId % 10, setEdgesPos);

            // Corner fully in place: mindex, together with whether the edge's colour-4 sticker
            // matches the corner's slot-2 sticker, picks one of eight strings.
            if (BoxBase.isEveryBoxRest(mCeb))
            {
                TextureControl waistTc = BoxBase.GetSameColorTcP2L(mWaistEb, 4);
                TextureControl backTc = BoxBase.FindUpCornerLRTextureP2L(mCeb, 2);
                switch (mindex)
                {
                    case 0:
                        if (waistTc.InitColor == backTc.InitColor)
                        {
                            return "R! F! R U R U! R! F";
                        }
                        return "U2 R U! R! U! F! U F";
                    case 1:
                        if (waistTc.InitColor == backTc.InitColor)
                        {
                            return "U R! F! R U R U! R! F";
                        }
                        return "U! R U! R! U! F! U F";
                    case 2:
                        if (waistTc.InitColor == backTc.InitColor)
                        {
                            return "U2 R! F! R U R U! R! F";
                        }
                        return "R U! R! U! F! U F";
                    case 3:
                        if (waistTc.InitColor == backTc.InitColor)
                        {
                            return "U! R! F! R U R U! R! F";
                        }
                        return "U R U! R! U! F! U F";
                }
            }
            else
            {
                // Otherwise the slot digit of the corner's colour-5 sticker decides which corner
                // sticker is compared: slot 0 when the digit is 2, and slot 2 otherwise.
                TextureControl CorrectTc = BoxBase.GetSameColorTc(mCeb, 5);
                if (CorrectTc.TextureId % 10 == 2)
                {
                    TextureControl waistTc = BoxBase.GetSameColorTcP2L(mWaistEb, 4);
                    TextureControl leftTc = BoxBase.FindUpCornerLRTextureP2L(mCeb, 0);
                    switch (mindex)
                    {
                        case 0:
                            if (waistTc.InitColor == leftTc.InitColor)
                            {
                                return "R U! R! U R U! R!";
                            }
                            return "U! R U! R! F! U! F";
                        case 1:
                            if (waistTc.InitColor == leftTc.InitColor)
                            {
                                return "U R U! R! U R U! R!";
                            }
                            return "R U! R! F! U! F";
                        case 2:
                            if (waistTc.InitColor == leftTc.InitColor)
                            {
                                return "U2 R U! R! U R U! R!";
                            }
                            return "U R U! R! F! U! F";
                        case 3:
                            if (waistTc.InitColor == leftTc.InitColor)
                            {
                                return "U! R U! R! U R U! R!";
                            }
                            return "U2 R U! R! F! U! F";
                    }
                }
                else
                {
                    TextureControl waistTc = BoxBase.GetSameColorTcP2L(mWaistEb, 4);
                    TextureControl backTc = BoxBase.FindUpCornerLRTextureP2L(mCeb, 2);
                    switch (mindex)
                    {
                        case 0:
                            if (waistTc.InitColor == backTc.InitColor)
                            {
                                return "U F! U F U! F! U F";
                            }
                            return "R U R! U! R U R!";
                        case 1:
                            if (waistTc.InitColor == backTc.InitColor)
                            {
                                return "U2 F! U F U! F! U F";
                            }
                            return "U R U R! U! R U R!";
                        case 2:
                            if (waistTc.InitColor == backTc.InitColor)
                            {
                                return "U! F! U F U! F! U F";
                            }
                            return "U2 R U R! U! R U R!";
                        case 3:
                            if (waistTc.InitColor == backTc.InitColor)
                            {
                                return "F! U F U! F! U F";
                            }
                            return "U! R U R! U! R U R!";
                    }
                }
            }



        }
        else
        {

            // Edge not at those ids: only an edge paired with the same colour is handled. A corner
            // in place whose slot-2 sticker differs from the edge gets the long sequence;
            // otherwise nothing matches.
            List<EveryBox> waistEbs = BoxBase.FindotherColorEb(Vb.EdgeBox,4,5);
            EveryBox myWaistEb = BoxBase.FindWaistBoxP2L(waistEbs, dIP2L);
            int waistId = BoxBase.Color2InEveryBoxP2L(myWaistEb,5);
            if (dIP2L == waistId)
            {
                if (BoxBase.isEveryBoxRest(mCeb))
                {
                    if (BoxBase.FindUpCornerLRTextureP2L(myWaistEb, 5).InitColor != BoxBase.FindUpCornerLRTextureP2L(mCeb, 2).InitColor)
                    {
                        return "R U2 R! U R U2 R! U F! U! F";
                    }

                }
                else
                {
                    TextureControl whitTc = BoxBase.GetSameColorTc(mCeb, 5);
                    if (whitTc.TextureId % 10 == 2)
                    {
                        if (BoxBase.FindUpCornerLRTextureP2L(myWaistEb, 5).InitColor == BoxBase.FindUpCornerLRTextureP2L(mCeb, 0).InitColor)
                        {
                            return "R U R! U! R U2 R! U! R U R!";
                        }
                        return "R U! R U B U! B! R2";
                    }
                    if (BoxBase.FindUpCornerLRTextureP2L(myWaistEb, 5).InitColor == BoxBase.FindUpCornerLRTextureP2L(mCeb, 2).InitColor)
                    {
                        return "R2 B U B! U! R! U R!";
                    }
                    return "R U! R! U R U2 R! U R U! R!";
                }




            }






        }
        // "E" is the no-match result. F2Lcontrol passes it to convertExpressions like any other
        // string.
        return "E";



    }



    #endregion

    #endregion
}
