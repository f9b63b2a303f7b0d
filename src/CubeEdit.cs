/*
 * Lets the player paint cube stickers with the colour picked in the colour picker while the puzzle
 * is in edit mode. Start gives paintable stickers a click collider. OnClick filters out invalid
 * clicks and then either repaints an already coloured piece or passes the sticker to Check. Check
 * validates the colour against opposite centres and the colour pairs already recorded on other
 * pieces, then paints the sticker and lowers that colour's reserve. Many fields are scratch state
 * passed between helpers in call order, for example Numbers and willNumberCombinations.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubeEdit : MonoBehaviour
{
  /// <summary>
  /// Colour ids of the clicked piece from BoxBase.GetNumbersInEb, set by IsSameNumbersInEdge or
  /// IsSameNumbers(list); IsSameNumbersInCorner appends to it, so it is only filled after one of
  /// those has run.
  /// </summary>
  List<int> Numbers;
  /// <summary>
  /// Pair codes built as firstColour*10+secondColour for the pending placement, e.g. colours 3 and
  /// 1 give 31 and 13; Check stores this list on the piece once the placement passes.
  /// </summary>
  List<int> willNumberCombinations = new List<int> ();
  BoxesControl Bc;
  _Variables Vb;
  BoxCollider coll;
  TextureControl Tc;
  Renderer myRender;
  Renderer otherRender;
  TextureControl otherTc;
  int tempInitId;
  int tempColorId;
  EveryBox myEb;
  EveryBox otherEb;
  CubeEdit otherCubeEdit;
  int tempOppositeI;
  TextureControl tempTc;
  ColorButton nowCb;
  Transform tempTran; // per ColorButton
  ColorButton CB_tempTran;
  bool IsSameColor;
  Color MyColor;
  List<int> allNumbers;
  List<TextureControl> ltc;
  bool isRaycast;
  TextureControl tcA;
  TextureControl tcB;
  /// <summary>
  /// Holds the picker colour in the repaint branch, or the third corner colour chosen by
  /// IsSameNumbers(list), which Check reuses to fill a corner's last sticker.
  /// </summary>
  int colorIndex;
  int total;
  int numberI;
  List<EveryBox> transitEb;
  TextureControl tcNull;
  string tcS;

  /// <summary>
  /// Caches components from the sticker, its piece (parent) and the cube root (grandparent); in
  /// edit mode a centre sticker gets no collider, an existing collider is kept, and otherwise a 100
  /// by 100 by 1 box centred on the sticker is added so clicks can reach it.
  /// </summary>
  void Start ()
  {
    Tc = transform.GetComponent<TextureControl> ();
    Bc = transform.parent.parent.GetComponent<BoxesControl> (); // XBox
    Vb = transform.parent.parent.GetComponent<_Variables> (); // XBox
    myRender = transform.GetComponentInChildren<Renderer> ();
    myEb = transform.parent.GetComponent<EveryBox> ();
    if (Bc.IsEditCube) {
      if (Tc.TextureId % 10 == 4) { // 当纹理是中心块时，直接返回
        return;
      }
      coll = transform.GetComponent<BoxCollider> ();
      if (coll != null) {
        return;
      }
      gameObject.AddComponent<BoxCollider> ();
      coll = transform.GetComponent<BoxCollider> ();
      coll.center = Vector3.zero;
      coll.size = new Vector3 (100, 100, 1);
    }
  }

  void OnClick ()
  {
    if (BoxBase.isShowWindow) {
      return;
    }
    nowCb = BoxBase.NowEditCB;
    if (Bc.gameState != BoxesControl.GameState.Edit) {
      return;
    }
    if (nowCb == null) {
      return;
    }
    // Viewport rect covering x 0 to 0.3 and y 0.78 to 0.99, so a click on the GUI in that corner
    // is not also applied to the sticker behind it.
    Rect GuiRect = new Rect (0, 0.78f, 0.3f, 0.21f);
    Vector2 mousePosition = Input.mousePosition;
    Camera GuiCamera = BoxBase.Ac.GuiCamera;
    Vector2 PosView = GuiCamera.ScreenToViewportPoint (mousePosition);
    if (GuiRect.Contains (PosView)) { // 不让主角和目标颜色点相加
      return;
    }
    if (nowCb.Reserve == 0) { // 当此颜色的个数达到允许值时弹出报错 // 纹理剩余0个,不允许再加
      InstantiateError (Tc.transform);
      return;
    }
    // Picks the corner or edge piece list that matches this piece; IsFull rejects the colour once
    // four of those pieces already show it.
    transitEb = Tc.MyEb.MyState == EveryBox.CubeState.Corner ? Vb.CornerBox : Vb.EdgeBox;
    if (IsFull (transitEb)) {
      InstantiateError (Tc.transform);
      return;
    }
    IsSameColor = BoxBase.IsSameColor (transform.parent, BoxBase.NowEditColorId); // 有没有相同颜色同面
    // InitColor -1 marks an unpainted sticker, which goes on to Check; a painted sticker takes the
    // repaint branch below.
    if (Tc.InitColor == -1) {
      if (IsSameColor) { // 如果点击同面的相同颜色
        InstantiateError (Tc.transform);
        return;
      }
    } else {
      colorIndex = BoxBase.NowEditColorId;
      // 点击恢复的纹理颜色
      if (Tc.InitColor == colorIndex) {
        InstantiateError (Tc.transform); // 如果此纹理颜色等于颜色选择器的颜色时弹出报错
        return;
      }
      // Each sticker from GetListTcInEb gets its colour's reserve back and the edit material, and
      // the piece's recorded pair codes are cleared, so the piece ends up holding only the new
      // colour, e.g. a corner painted 1,2,3 clicked with 4 restores one each of 1, 2 and 3 and
      // uses one 4.
      ltc = BoxBase.GetListTcInEb (Tc.MyEb);
      foreach (TextureControl t in ltc) {
        tempTran = BoxBase.allGT.AllColorButton [t.InitColor]; // 恢复纹理颜色按钮个数
        CB_tempTran = tempTran.GetComponent<ColorButton> ();
        CB_tempTran.Reserve++;
        t.MyRenderer.material = Bc.MaterialEdit;
        SetCB (CB_tempTran);
        t.InitColor = -1; // 纹理初始颜色为-1
      }
      Tc.MyEb.NumberCombinations.Clear ();
      Tc.MyEb.NumberCombinations3.Clear ();
      tempTran = BoxBase.allGT.AllColorButton [colorIndex];
      CB_tempTran = tempTran.GetComponent<ColorButton> ();
      CB_tempTran.Reserve--;
      NGUITools.PlaySound (BoxBase.Ac.S_Restore, 1f, 1f);
      Tc.InitColor = colorIndex; // 纹理这个颜色
      Tc.MyRenderer.material = Bc.Materials [Tc.InitColor];
      SetCB (CB_tempTran);
      return;
    }
    // Auto-fill: if only one colour still has reserve and that count equals the number of
    // unpainted stickers on the whole cube, e.g. reserve 3 with 3 blanks left, every blank sticker
    // is painted with it.
    bool isError = false;
    Check (IsSameColor, ref isError);
    if (!isError) {
      ColorButton cb = isOnlyOnceBc ();
      if (cb != null) {
        List<TextureControl> ltc = totalTexureValue ();
        if (cb.Reserve == ltc.Count) {
          foreach (TextureControl tc in ltc) {
            tc.InitColor = cb.ColorId;
            tc.MyRenderer.material = Bc.Materials [cb.ColorId];
            cb.ReSet (0);
          }
        }
      }
    }
    // IsEdited is true only when every sticker in Vb.AllTexture has a colour.
    if (IsEdited ()) { // 方块拼好后，如果有AI按钮的Trans都显示出来
      BoxBase.SetTransVisible (BoxBase.allGT.AIButton, true);
      BoxBase.allGT.UL_AIButton.text = "AI ";
    }
    #region test
    // 测试点击两边白块的问题
    tcS = transform.parent.name + transform.parent.parent.name;
    tcS = string.Empty;
    #endregion
  }

  /// <summary>
  /// isOn is the same-colour-on-face result and is rejected at once; otherwise the sticker is
  /// painted, and isError tells OnClick whether to skip the auto-fill step.
  /// </summary>
  void Check (bool isOn, ref bool isError)
  {
    if (!isOn) {
      // 另外一个中心块
      tempOppositeI = BoxBase.NowEditColorId;
      tempOppositeI = BoxBase.GetIOppositeI (tempOppositeI);
      tempTc = BoxBase.GetSameColorTc (myEb.transform, tempOppositeI);
      // Rejects the colour if this piece already has a different sticker in the colour opposite to
      // it.
      if (tempTc != null && Tc.TextureId != tempTc.TextureId) {
        InstantiateError (Tc.transform);
        isError = true;
        return;
      }
      ltc = new List<TextureControl> ();
      foreach (TextureControl sticker in Tc.MyEb.myTcs) {
        if (sticker.InitColor != -1) {
          ltc.Add (sticker);
        }
      }
      // Only a piece's second sticker triggers a pair check, and its pair codes are stored on the
      // piece only when no other piece already uses them.
      if (Tc.MyEb.MyState == EveryBox.CubeState.Edge && ltc.Count == 1) {
        if (IsSameNumbersInEdge (Vb.EdgeBox)) {
          InstantiateError (Tc.transform);
          isError = true;
          return;
        }
        Tc.MyEb.NumberCombinations = willNumberCombinations;
      }
      if (Tc.MyEb.MyState == EveryBox.CubeState.Corner && ltc.Count == 1) {
        if (IsSameNumbers ()) {
          InstantiateError (Tc.transform);
          isError = true;
          return;
        }
        Tc.MyEb.NumberCombinations3 = willNumberCombinations;
      }
      Tc.InitColor = BoxBase.NowEditColorId;
      myRender.material = Bc.Materials [Tc.InitColor];
      nowCb.Reserve--; // 点击后就自动-1了
      NGUITools.PlaySound (BoxBase.Ac.S_Restore, 1f, 1f);
      SetCB (nowCb);
      // 因为CornerBox会有一个纹理是需要自动加起来的
      tcNull = null;
      ltc = new List<TextureControl> ();
      foreach (TextureControl sticker in Tc.MyEb.myTcs) {
        if (sticker.InitColor != -1) {
          ltc.Add (sticker);
        } else {
          tcNull = sticker;
        }
      }
      // Reaching two painted stickers on a corner means the first check ran, so colorIndex holds
      // the third colour and tcNull is the remaining blank sticker.
      if (Tc.MyEb.MyState == EveryBox.CubeState.Corner && ltc.Count == 2) {
        tempTran = BoxBase.allGT.AllColorButton [colorIndex];
        CB_tempTran = tempTran.GetComponent<ColorButton> ();
        CB_tempTran.Reserve--;
        NGUITools.PlaySound (BoxBase.Ac.S_Restore, 1f, 1f);
        tcNull.InitColor = colorIndex;
        tcNull.MyRenderer.material = Bc.Materials [tcNull.InitColor];
        SetCB (CB_tempTran);
      }
    } else {
      InstantiateError (Tc.transform);
      isError = true;
    }
  }

  /// <summary>
  /// Spawns the error effect as a child of the sticker at local z -6, plays the error sound and
  /// destroys the effect after half a second.
  /// </summary>
  void InstantiateError (Transform toTran)
  {
    Transform ErrorEffect = Instantiate (BoxBase.Ac.Prefabs_Error) as Transform;
    ErrorEffect.parent = toTran;
    ErrorEffect.localPosition = new Vector3 (0, 0, -6);
    ErrorEffect.localEulerAngles = Vector3.zero;
    ErrorEffect.localScale = Vector3.one;
    Destroy (ErrorEffect.gameObject, 0.5f);
    NGUITools.PlaySound (BoxBase.Ac.S_Error, 1f, 1f);
  }

  /// <summary>
  /// Collects every corner's NumberCombinations3 codes, appends colorIndex and the chosen colour to
  /// Numbers, and reports a clash if the first resulting code is already present; it relies on
  /// Numbers and colorIndex from IsSameNumbers(list).
  /// </summary>
  bool IsSameNumbersInCorner ()
  {
    allNumbers = new List<int> ();
    foreach (EveryBox piece in Vb.CornerBox) { // Vb.CornerBox变量只有CornerBox的EB
      if (piece.NumberCombinations3.Count != 0) {
        foreach (int i in piece.NumberCombinations3) {
          allNumbers.Add (i);
        }
      }
    }
    Numbers.Add (colorIndex);
    Numbers.Add (BoxBase.NowEditColorId);
    willNumberCombinations = BoxBase.GetNumberCombinations (Numbers);
    numberI = willNumberCombinations [0];
    if (BoxBase.IsSameIntinList (numberI, allNumbers)) {
      return true;
    }
    return false;
  }

  bool IsSameNumbers ()
  {
    if (IsSameNumbers (Vb.CornerBox)) {
      return true;
    }
    // The pair codes are stored before the triple check and cleared again if that check fails.
    Tc.MyEb.NumberCombinations = willNumberCombinations;// 当纹理栏位全没有时赋属性
    if (IsSameNumbersInCorner ()) {
      Tc.MyEb.NumberCombinations.Clear ();
      return true;
    }
    return false;
  }

  /// <summary>
  /// Builds both orderings of the chosen colour and the piece's existing colour and reports a clash
  /// if the first one is already recorded on any edge, e.g. chosen 3 and existing 1 clash when some
  /// edge holds 31.
  /// </summary>
  bool IsSameNumbersInEdge (List<EveryBox> listEb)
  {
    total = 0;
    allNumbers = new List<int> ();
    foreach (EveryBox piece in listEb) { // Vb.EdgeBox变量只有EdgeBox的EB
      if (piece.NumberCombinations.Count != 0) {
        foreach (int i in piece.NumberCombinations) {
          allNumbers.Add (i);
        }
      }
    }
    Numbers = BoxBase.GetNumbersInEb (Tc.MyEb);
    willNumberCombinations = new List<int> ();
    willNumberCombinations.Add (BoxBase.NowEditColorId * 10 + Numbers [0]);
    willNumberCombinations.Add (Numbers [0] * 10 + BoxBase.NowEditColorId);
    numberI = willNumberCombinations [0];
    foreach (int i in allNumbers) {
      if (i == numberI) {
        total++;
      }
    }
    if (total > 0) { // 下一个白块是否可放该color，返回false可放
      return true;
    }
    return false;
  }

  /// <summary>
  /// Pair check for corners: GetRaycast decides which side the third colour comes from, and an
  /// exhausted third colour counts as a clash.
  /// </summary>
  bool IsSameNumbers (List<EveryBox> listEb)
  {
    total = 0;
    allNumbers = new List<int> ();
    foreach (EveryBox piece in listEb) {
      if (piece.NumberCombinations.Count != 0) {
        foreach (int i in piece.NumberCombinations) {
          allNumbers.Add (i);
        }
      }
    }
    Numbers = BoxBase.GetNumbersInEb (Tc.MyEb);
    isRaycast = GetRaycast ();
    colorIndex = BoxBase.GerLeftOrRightTcInCorner (isRaycast, tcA.InitColor, BoxBase.NowEditColorId); // 左右的颜色,四管齐下
    if (BoxBase.allGT.AllCB [colorIndex].Reserve == 0) {
      return true;
    }
    // All six ordered pairs of the three colours, e.g. chosen 2, existing 0 and third 4 give 20,
    // 24, 2, 4, 42, 40; a clash needs the first code to appear more than once among the corner
    // codes.
    willNumberCombinations = new List<int> ();
    willNumberCombinations.Add (BoxBase.NowEditColorId * 10 + Numbers [0]);
    willNumberCombinations.Add (BoxBase.NowEditColorId * 10 + colorIndex);
    willNumberCombinations.Add (Numbers [0] * 10 + BoxBase.NowEditColorId);
    willNumberCombinations.Add (Numbers [0] * 10 + colorIndex);
    willNumberCombinations.Add (colorIndex * 10 + BoxBase.NowEditColorId);
    willNumberCombinations.Add (colorIndex * 10 + Numbers [0]);
    numberI = willNumberCombinations [0];
    foreach (int i in allNumbers) {
      if (i == numberI) {
        total++;
      }
    }
    if (total > 1) {
      return true;
    }
    return false;
  }

  void SetCB (ColorButton CB)
  {
    // Shows the reserve count, in red once it reaches zero.
    MyColor = CB.Reserve == 0 ? Color.red : Color.white;
    CB.MyLabel.text = CB.Reserve.ToString ();
    CB.MyLabel.color = MyColor;
  }

  /// <summary>
  /// Uses the piece's first painted sticker (tcA) and the clicked sticker (tcB) to test which side
  /// of the corner is occupied.
  /// </summary>
  bool GetRaycast ()
  {
    bool isRaycast = false;
    tcA = null;
    tcB = null;
    List<TextureControl> ltc = new List<TextureControl> ();
    foreach (TextureControl sticker in Tc.MyEb.myTcs) {
      if (sticker.InitColor != -1) {
        ltc.Add (sticker);
      }
    }
    tcA = ltc [0];
    tcB = Tc;
    float dot = 0;
    // A helper object at the piece centre, with tcA's rotation, is turned about its local z in
    // quarter and half turns so that its up axis points against tcB's forward where possible.
    Transform Dipper = Instantiate (BoxBase.Ac.Prefabs_Dipper) as Transform;
    Dipper.parent = Tc.MyEb.transform;
    Dipper.localEulerAngles = tcA.transform.localEulerAngles;
    Dipper.localPosition = Vector3.zero;
    Dipper.localScale = Vector3.one;
    dot = Vector3.Dot (Dipper.transform.TransformDirection (Vector3.up), tcB.transform.TransformDirection (Vector3.forward));
    if (Mathf.Approximately (dot, 1f)) // 点乘的值：0，1/两平行向量大概接近点乘值为1，而基本的两垂直向量的点乘 即dot = 0
    {
      Dipper.transform.localEulerAngles = Dipper.transform.localEulerAngles + new Vector3 (0, 0, 180);
    } else {
      if (!Mathf.Approximately (dot, -1f)) {
        Dipper.transform.localEulerAngles = Dipper.transform.localEulerAngles + new Vector3 (0, 0, 90);
        dot = Vector3.Dot (Dipper.transform.TransformDirection (Vector3.up), tcB.transform.TransformDirection (Vector3.forward));
        if (Mathf.Approximately (dot, 1f)) {
          Dipper.transform.localEulerAngles = Dipper.transform.localEulerAngles + new Vector3 (0, 0, 180);
        }
      }
    }
    // A 0.2 unit ray along the helper's right axis reports whether anything lies on that side; the
    // helper is destroyed before the result is returned.
    isRaycast = Physics.Raycast (Dipper.transform.position, Dipper.transform.right, 0.2f);
    Destroy (Dipper.gameObject);
    return isRaycast;
  }

  bool IsEdited ()
  {
    foreach (TextureControl sticker in Vb.AllTexture) {
      if (sticker.InitColor == -1) {
        return false;
      }
    }
    return true;
  }

  /// <summary>
  /// Returns every unpainted sticker on the cube for the auto-fill check.
  /// </summary>
  List<TextureControl> totalTexureValue ()
  {
    List<TextureControl> ltc = new List<TextureControl> ();
    foreach (TextureControl sticker in Vb.AllTexture) {
      if (sticker.InitColor == -1) {
        ltc.Add (sticker);
      }
    }
    return ltc;
  }

  /// <summary>
  /// Returns the single colour button with reserve left, or null when there are none or several;
  /// iterating backward keeps removals from skipping entries.
  /// </summary>
  ColorButton isOnlyOnceBc ()
  {
    List<ColorButton> lcb = new List<ColorButton> ();
    foreach (ColorButton colorButton in BoxBase.allGT.AllCB) {
      lcb.Add (colorButton);
    }
    int j = lcb.Count;
    while (j > 0) {
      j--;
      if (lcb [j].Reserve == 0) {
        lcb.Remove (lcb [j]);
      }
    }
    if (lcb.Count == 1) {
      return lcb [0];
    }
    return null;
  }

  /// <summary>
  /// Counts the pieces in the list that already show the chosen colour; four or more means it
  /// cannot go on another piece of this kind.
  /// </summary>
  bool IsFull (List<EveryBox> listEb)
  {
    int i = 0;
    foreach (EveryBox piece in listEb) {
      if (BoxBase.IsSameColor (piece.transform, BoxBase.NowEditColorId)) {
        i++;
      }
    }
    if (i >= 4) { // 并不需要加载6次，在哪结束呢，8个白块加5次，即5个中心块，是不是也有4个相同的，所以答案出来
      return true;
    }
    return false;
  }
}
