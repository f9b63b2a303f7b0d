/*
 * Turns taps on a cube sticker into a layer-rotation selection. A tap either raises a single arrow
 * for one axis or, for a tile with two or more axis codes and no arrow showing, two arrows for the
 * middle layer. Selected layers are marked by painting their cubes white and adding the renderers
 * to the inscube's cubesRenderer list; each tile's total counts taps, and odd means selected.
 * Arrows, rArray and both ArrowButtons sets live on the shared inscube, so every tile reads and
 * changes the same selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class textureBase : MonoBehaviour
{
	public bool isMidlle;

	public bool isChanged;

	/// <summary>
	/// Sets the sign of the axis in selectAxis and selectListAxis: x and z use even or odd, y uses
	/// divisibility by 3. Value 4, or 1 and 2, also add a 180° flip to the arrow graphic.
	/// </summary>
	public int colorId;

	public bool isDestroy;

	/// <summary>
	/// The CubeBase above this renderer identifies the cube to highlight. clickControl skips tiles
	/// where it is null.
	/// </summary>
	public Renderer myRend;

	/// <summary>
	/// Its local position is added to this tile's scaled local position to place a new arrow.
	/// </summary>
	public Transform myCbTran;

	public int Tid;

	/// <summary>
	/// Tiles in this tile's layer about each axis. selectTbArray picks one of the three by axis
	/// letter to find every cube to highlight.
	/// </summary>
	public textureBase[] xAxis;

	public textureBase[] yAxis;

	public textureBase[] zAxis;

	/// <summary>
	/// Extra tiles that clickControl merges, without duplicates, into the highlighted set.
	/// </summary>
	public textureBase[] center;

	/// <summary>
	/// Only emptiness is read here. A non-empty array means the tile's layer can turn about that
	/// axis, which drives getArrayCode and the axis pickers.
	/// </summary>
	public int[] xArray;

	public int[] yArray;

	public int[] zArray;

	public inscube myinscube;

	public textureBase[] mySideAarry;

	/// <summary>
	/// Tap counter; odd means this tile's layer is highlighted. clickControl and CenterClick
	/// increment it, and restRarray zeroes it across the rArray tiles.
	/// </summary>
	public int total;

	public string RotateCode = string.Empty;

	/// <summary>
	/// Added to or removed from the current arrow's ListIndex as this tile's layer is selected or
	/// released.
	/// </summary>
	public int LayerIndex = -1;

	public bool isSideCenter;

	/// <summary>
	/// Scratch list, cleared before each use, that gathers tiles before their cubes are repainted.
	/// </summary>
	private List<textureBase> mylist = new List<textureBase>();

	private Vector3 AxisPos = Vector3.zero;

	/// <summary>
	/// Returns a signed axis for the first non-empty array in X, Y, Z order, or zero if none.
	/// Example: a tile with only yArray gives up for colorId 3 and down for colorId 4. A tile with
	/// xArray and colorId 4 gives right even if it also has yArray.
	/// </summary>
	private Vector3 selectAxis()
	{
		if (xArray.Length > 0)
		{
			if (this.colorId % 2 == 0)
			{
				return Vector3.right;
			}
			return Vector3.left;
		}
		else
		{
			if (yArray.Length > 0)
			{
				if (colorId % 3 == 0)
				{
					return Vector3.up;
				}
				return Vector3.down;
			}
			else
			{
				if (this.zArray.Length <= 0)
				{
					return Vector3.zero;
				}
				if (this.colorId % 2 == 0)
				{
					return Vector3.forward;
				}
				return Vector3.back;
			}
		}
	}

	/// <summary>
	/// Uses the same sign rules as selectAxis but adds one entry per non-empty array, in X, Y, Z
	/// order. CenterClick reads entries 0 and 1, so it needs a tile with at least two axes.
	/// </summary>
	private List<Vector3> selectListAxis()
	{
		List<Vector3> list = new List<Vector3>();
		if (this.xArray.Length > 0)
		{
			if (this.colorId % 2 == 0)
			{
				list.Add(Vector3.right);
			}
			else
			{
				list.Add(Vector3.left);
			}
		}
		if (this.yArray.Length > 0)
		{
			if (this.colorId % 3 == 0)
			{
				list.Add(Vector3.up);
			}
			else
			{
				list.Add(Vector3.down);
			}
		}
		if (this.zArray.Length > 0)
		{
			if (this.colorId % 2 == 0)
			{
				list.Add(Vector3.forward);
			}
			else
			{
				list.Add(Vector3.back);
			}
		}
		return list;
	}


	private int[] selectArray()
	{
		if (this.xArray.Length > 0)
		{
			return this.xArray;
		}
		else
		{
			if (this.yArray.Length <= 0)
			{
				return this.zArray;
			}
			return this.yArray;
		}
	}

	/// <summary>
	/// Unsigned axis for the first non-empty array, with z mapping to back. The single-arrow
	/// buttons receive this.
	/// </summary>
	private Vector3 selectAxis1()
	{
		if (this.xArray.Length > 0)
		{
			return Vector3.right;
		}
		else
		{
			if (this.yArray.Length > 0)
			{
				return Vector3.up;
			}
			else
			{
				if (this.zArray.Length <= 0)
				{
					return Vector3.zero;
				}
				return Vector3.back;
			}
		}
	}

	/// <summary>
	/// Maps an axis letter to an unsigned axis. Anything other than X/x or Y/y, including Z, yields
	/// back.
	/// </summary>
	private Vector3 selectListAxis1(string code)
	{
		if (code == "X" || code == "x")
		{
			return Vector3.right;
		}
		if (code == "Y" || code == "y")
		{
			return Vector3.up;
		}
		return Vector3.back;
	}
	/// <summary>
	/// Uses the same letter mapping for the layer arrays. Any other code falls through to zAxis, so
	/// "XY" returns zAxis.
	/// </summary>
	private textureBase[] selectTbArray(string code)
	{
        if (code == "X" || code == "x")
        {
            return this.xAxis;
        }
        if (code == "Y" || code == "y")
        {
            return this.yAxis;
        }
        return this.zAxis;
	}
	private int[] selectArray(string code)
	{
        if (code == "X")
        {
            return this.xArray;
        }
        if (code == "Y")
        {
            return this.yArray;
        }
        return this.zArray;
	}

	/// <summary>
	/// Letters for the non-empty arrays in X, Y, Z order, e.g. "XZ" for a tile with xArray and
	/// zArray. Its length counts the tile's axes, and CenterClick reads its first two letters.
	/// </summary>
	public string getArrayCode()
	{
		string str = string.Empty;
		if (this.xArray.Length > 0)
		{
			str += "X";
		}
		if (this.yArray.Length > 0)
		{
			str += "Y";
		}
		if (this.zArray.Length > 0)
		{
			str += "Z";
		}
		return str;
	}

	private int getIndex(int[] array, int index)
	{
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] == index)
			{
				return i;
			}
		}
		return 0;
	}

	private List<int> getMinMaxCid(int[] array, int index)
	{
		List<int> list = new List<int>();
		int prev = index - 1;
		int next = index + 1;
		if (prev >= 0)
		{
			list.Add(array[prev]);
		}
		if (next < array.Length)
		{
			list.Add(array[next]);
		}
		return list;
	}

	/// <summary>
	/// In select mode the tap is handed to the inscube. Otherwise it is dropped while the inscube
	/// is not normal or a rotation is starting. It is also dropped inside the viewport rectangle
	/// from x 0 to 0.3 and y 0.78 to 0.99; for example, a tap at (0.1, 0.9) is ignored.
	/// </summary>
	private void OnClick()
	{
        Rect rect = new Rect(0f, 0.78f, 0.3f, 0.21f);
        Vector2 mousePos = Input.mousePosition;
        Camera guiCamera = BoxBase.Ac.GuiCamera;
        Vector2 viewportPos = guiCamera.ScreenToViewportPoint(mousePos);
        if (BoxBase.Ac.selectState == AnimationControl.SelectState.Selelct)
        {
            myinscube.click();
            return;
        }
        if (myinscube.boxStatu != inscube.BoxStatu.normal)
		{
			return;
		}
        if (myinscube.isStartRotate)
        {
            return;
        }
        if (rect.Contains(viewportPos))
        {
            return;
        }
		// A multi-axis tile with no arrow showing goes to CenterClick; every other tap goes to
		// clickControl.
		this.myinscube.NowTb = this;
		NGUITools.PlaySound(BoxBase.Ac.S_Restore);
		if (this.myinscube.NowArrow == null && getArrayCode().Length > 1)
		{
			CenterClick();
		}
		else
		{
			clickControl();
		}
	}

	/// <summary>
	/// Toggles this tile's layer. On an odd total it releases the layer. On an even total it
	/// creates the first arrow if there is none, or restarts from this tile when its axes exclude
	/// the arrow's, and then highlights the layer.
	/// </summary>
	public void clickControl()
	{
		if (this.total % 2 == 1)
		{
			// With two arrows up, tapping a selected tile clears the whole selection rather than
			// one layer.
			if (this.myinscube.NowOtherArrow != null)
			{
				delectArrow();
				restCubesRenderer();
				restRarray();
				return;
			}
			// Gathers the arrow's layer plus the center tiles, then blackens and untracks each of
			// their cubes still in cubesRenderer.
			mylist.Clear();
            ArrowControl ar = this.myinscube.NowArrow.GetComponent<ArrowControl>();
			textureBase[] layerTiles = selectTbArray(ar.RotateCode);
			for (int i = 0; i < layerTiles.Length; i++)
			{
				mylist.Add(layerTiles[i]);
			}
			for (int j = 0; j < this.center.Length; j++)
			{
				textureBase centerTile = center[j];
				if (!mylist.Contains(centerTile))
				{
					mylist.Add(centerTile);
				}
			}
			for (int k = 0; k < mylist.Count; k++)
			{
				textureBase tile = mylist[k];
				if (tile.myRend != null)
				{
					CubeBase cube = tile.myRend.transform.GetComponentInParent<CubeBase>();
					Renderer cubeRenderer = cube.transform.GetComponentInChildren<Renderer>();
					if (this.myinscube.cubesRenderer.Contains(cubeRenderer))
					{
						cubeRenderer.material = this.myinscube.matBlack;
						this.myinscube.cubesRenderer.Remove(cubeRenderer);
					}
				}
			}
			// Once no cube stays highlighted, the arrow is removed and every rArray total is
			// reset. That nulls NowArrow, hence the check below.
			if (this.myinscube.cubesRenderer.Count == 0)
			{
				delectArrow();
				restRarray();
			}
            if (this.myinscube.NowArrow != null)
			{
                ArrowControl ac = this.myinscube.NowArrow.GetComponent<ArrowControl>();
                if (ac.ListIndex.Contains(this.LayerIndex))
                {
                    ac.ListIndex.Remove(this.LayerIndex);
                }
                ArrowControl acTmp = this.myinscube.ArrowButtons.GetComponent<ArrowControl>();
                acTmp.ListIndex = ac.ListIndex;
                
			}
			// Set to zero rather than decremented, so the next tap selects again.
			this.total = 0;
		}
		else
		{
			if (this.myinscube.NowArrow == null)
			{
				// The arrow sits 10% further out than the tile, plus the cube offset. Example: a
				// tile at (0,0,1) with offset (1,0,0) gives (1,0,1.1).
				Transform arrow = UnityEngine.Object.Instantiate(this.myinscube.Pj_arrow) as Transform;
				arrow.parent = this.myinscube.transform;
				arrow.localScale = Vector3.one;
				arrow.localRotation = base.transform.localRotation;
				arrow.localPosition = base.transform.localPosition * 1.1f + this.myCbTran.localPosition;
				this.myinscube.ArrowButtons.localScale = Vector3.one;
				// Shows ArrowButtons, including its third child, which CenterClick hides by zero
				// scale.
				this.myinscube.ArrowButtons.GetChild(2).localScale = Vector3.one;
				this.myinscube.NowArrow = arrow;
				ArrowControl ac = arrow.GetComponent<ArrowControl>();
				ac.RotateCode = getArrayCode();
				// The arrow's child is spun about local z by the unsigned angle between the
				// inscube's world axis and the child's right vector, minus 90, plus 180 in the
				// colorId cases below. Example: an angle of 90 with no flip gives 0; an angle of
				// 30 gives -60.
				Vector3 axis = selectAxis();
				Vector3 from = this.myinscube.centerPoint.transform.TransformDirection(axis);
				Vector3 to = arrow.GetChild(0).TransformDirection(Vector3.right);
				float angle = Vector3.Angle(from, to);
				int flip = 0;
				if (axis == Vector3.forward || axis == Vector3.back)
                {
                    if (colorId == 4)
                    {
						flip = 180;
                    }
				}
				if (axis == Vector3.up || axis == Vector3.down)
                {
                    if(colorId == 1 || colorId == 2)
                    {
						flip = 180;
					}

                }
				arrow.GetChild(0).localEulerAngles = Vector3.forward * (angle - 90f + flip);
				// Every button on the new arrow and on ArrowButtons is pointed at this tile and
				// given the unsigned axis. The ArrowButtons buttons also get their cR lists
				// cleared.
				ArrowOnClickForM[] buttons = arrow.GetComponentsInChildren<ArrowOnClickForM>();

                ArrowControl ac1 = arrow.GetComponent<ArrowControl>();
                if (!ac1.ListIndex.Contains(this.LayerIndex))
                {
                    ac1.ListIndex.Add(this.LayerIndex);
                }
				for (int l = 0; l < buttons.Length; l++)
				{
					ArrowOnClickForM arrowOnClickForM = buttons[l];
					arrowOnClickForM.NowRotationTb = this;
					arrowOnClickForM.myinscube = this.myinscube;
					arrowOnClickForM.axis = selectAxis1();
				}
                ArrowControl acTmp = this.myinscube.ArrowButtons.GetComponent<ArrowControl>();
                acTmp.ListIndex = ac1.ListIndex;
				buttons = this.myinscube.ArrowButtons.GetComponentsInChildren<ArrowOnClickForM>();
				foreach (ArrowOnClickForM arrowOnClickForM in buttons)
				{
					arrowOnClickForM.NowRotationTb = this;
					arrowOnClickForM.myinscube = this.myinscube;
					arrowOnClickForM.axis = selectAxis1();
					arrowOnClickForM.cR.Clear();
				}
				myinscube.cubesRenderer.Clear();
			}
			else
			{
				if (this.myinscube.NowOtherArrow == null)
				{
					ArrowControl ar = this.myinscube.NowArrow.GetComponent<ArrowControl>();

					// Example: an arrow with RotateCode "X" stays for a tile coded "XY", but a
					// tile coded "Z" tears it down. The restart then recurses into clickControl
					// for a one-axis tile, which now finds no arrow, and into CenterClick
					// otherwise.
					string arrayCode = this.getArrayCode();
					if (!arrayCode.Contains(ar.RotateCode))
					{
						delectArrow();
						restCubesRenderer();
						restRarray();
						if (arrayCode.Length == 1)
						{
							clickControl();
						}
						else
						{
							CenterClick();
						}
						return;
					}
				}
				else
				{
					// With two arrows up, tapping an unselected tile clears both and restarts from
					// this tile.
					delectArrow();
					restCubesRenderer();
					restRarray();
					if (getArrayCode().Length == 1)
					{
						clickControl();
					}
					else
					{
						CenterClick();
					}
					return;
				}
			}
            // Shared highlighting step: registers this layer and merges its layer tiles with the
            // center tiles. Each cube is painted white once and tracked in cubesRenderer, then the
            // tile is marked selected.
            mylist.Clear();
            ArrowControl ar1 = this.myinscube.NowArrow.GetComponent<ArrowControl>();
            if (!ar1.ListIndex.Contains(this.LayerIndex))
            {
                ar1.ListIndex.Add(this.LayerIndex);
            }
			textureBase[] layerTiles = selectTbArray(ar1.RotateCode);
			for (int j = 0; j < layerTiles.Length; j++)
			{
				mylist.Add(layerTiles[j]);
			}
			for (int k = 0; k < this.center.Length; k++)
			{
				textureBase centerTile = this.center[k];
				if (!mylist.Contains(centerTile))
				{
					mylist.Add(centerTile);
				}
			}
			for (int l = 0; l < mylist.Count; l++)
			{
				textureBase tile = mylist[l];
				if (tile.myRend != null)
				{
					CubeBase cube = tile.myRend.transform.GetComponentInParent<CubeBase>();
					Renderer cubeRenderer = cube.transform.GetComponentInChildren<Renderer>();
					if (!this.myinscube.cubesRenderer.Contains(cubeRenderer))
					{
						cubeRenderer.material = this.myinscube.matWhite;
						this.myinscube.cubesRenderer.Add(cubeRenderer);
					}
				}
			}
			this.total++;
		}
	}

	/// <summary>
	/// Builds the two-arrow middle-layer selection. It does nothing when the inscube's Order is
	/// even or this tile is already selected. Otherwise Order / 2 is the layer index, so Order 3
	/// gives 1 and Order 5 gives 2.
	/// </summary>
	private void CenterClick()
	{
		if (this.myinscube.Order % 2 == 0)
		{
			return;
		}
		if (this.total % 2 == 1)
		{
			return;
		}
		// The first arrow covers the layer of the first axis letter. Its cubes are painted white
		// into firstAxisRenderers, which every button on this arrow and on ArrowButtons receives
		// as cR.
		this.myinscube.cubesRenderer.Clear();
		List<Renderer> firstAxisRenderers = new List<Renderer>();
		List<Renderer> secondAxisRenderers = new List<Renderer>();
		Transform arrow = UnityEngine.Object.Instantiate(this.myinscube.Pj_arrow) as Transform;
        ArrowControl ac1 = arrow.GetComponent<ArrowControl>();
        ac1.ListIndex.Add(this.myinscube.Order / 2);
		arrow.parent = this.myinscube.transform;
		arrow.localScale = Vector3.one;
		arrow.localRotation = base.transform.localRotation;
		arrow.localPosition = base.transform.localPosition * 1.1f + this.myCbTran.localPosition;
		this.myinscube.ArrowButtons.localScale = Vector3.one;
        this.myinscube.ArrowButtons1.localScale = Vector3.one;
		// ArrowButtons' third child is hidden here. Buttons whose name contains "180" are
		// deactivated on both new arrows.
		this.myinscube.ArrowButtons.GetChild(2).localScale = Vector3.zero;
		this.myinscube.NowArrow = arrow;
		string arrayCode = this.getArrayCode();
		mylist.Clear();
		textureBase[] layerTiles = selectTbArray(arrayCode.Substring(0, 1));
		for (int i = 0; i < layerTiles.Length; i++)
		{
			mylist.Add(layerTiles[i]);
		}
		for (int j = 0; j < mylist.Count; j++)
		{
			textureBase tile = mylist[j];
            CubeBase cube = tile.myRend.transform.GetComponentInParent<CubeBase>();
			Renderer cubeRenderer = cube.transform.GetComponentInChildren<Renderer>();
			if (!firstAxisRenderers.Contains(cubeRenderer))
			{
				cubeRenderer.material = this.myinscube.matWhite;
				firstAxisRenderers.Add(cubeRenderer);
			}
		}
		List<Vector3> axes = selectListAxis();
        Vector3 axis = axes[0];
		Vector3 from = this.myinscube.centerPoint.transform.TransformDirection(axis);
		Vector3 to = arrow.GetChild(0).TransformDirection(Vector3.right);
		float angle = Vector3.Angle(from, to);

		int flip = 0;
		if (axis == Vector3.forward || axis == Vector3.back)
        {
            if (colorId == 4)
            {
				flip = 180;
			}

		}
        if(axis == Vector3.up || axis == Vector3.down)
        {
            if(colorId == 1 || colorId == 2)
            {
				flip = 180;
			}

        }
		arrow.GetChild(0).localEulerAngles = Vector3.forward * (angle - 90f + flip);
		ArrowOnClickForM[] buttons = arrow.GetComponentsInChildren<ArrowOnClickForM>();
		foreach (ArrowOnClickForM arrowOnClickForM in buttons)
		{
			if (arrowOnClickForM.transform.name.Contains("180"))
			{
				arrowOnClickForM.gameObject.SetActive(false);
			}
			arrowOnClickForM.NowRotationTb = this;
			arrowOnClickForM.myinscube = this.myinscube;
			arrowOnClickForM.axis = selectListAxis1(arrayCode.Substring(0, 1));
			arrowOnClickForM.cR = firstAxisRenderers;
		}
		buttons = this.myinscube.ArrowButtons.GetComponentsInChildren<ArrowOnClickForM>();
		ArrowControl ac2 = this.myinscube.ArrowButtons.GetComponent<ArrowControl>();
        ac2.ListIndex.Clear();
        ac2.ListIndex.Add(this.myinscube.Order / 2);
        foreach (ArrowOnClickForM arrowOnClickForM in buttons)
		{
			arrowOnClickForM.NowRotationTb = this;
			arrowOnClickForM.myinscube = this.myinscube;
			arrowOnClickForM.axis = selectListAxis1(arrayCode.Substring(0, 1));
			arrowOnClickForM.cR = firstAxisRenderers;
		}
		// The second arrow, kept as NowOtherArrow, repeats this for the second axis letter with
		// ArrowButtons1 and secondAxisRenderers.
		arrow = UnityEngine.Object.Instantiate(this.myinscube.Pj_arrow) as Transform;
        ArrowControl ac3 = arrow.GetComponent<ArrowControl>();
        ac3.ListIndex.Add(this.myinscube.Order / 2);
		arrow.parent = this.myinscube.transform;
		arrow.localScale = Vector3.one;
		arrow.localRotation = base.transform.localRotation;
		arrow.localPosition = base.transform.localPosition * 1.1f + this.myCbTran.localPosition;
		this.myinscube.NowOtherArrow = arrow;
		mylist.Clear();
		layerTiles = selectTbArray(arrayCode.Substring(1, 1));
		for (int i = 0; i < layerTiles.Length; i++)
		{
			mylist.Add(layerTiles[i]);
		}
		for (int j = 0; j < mylist.Count; j++)
		{
			textureBase tile = mylist[j];
            CubeBase cube = tile.myRend.transform.GetComponentInParent<CubeBase>();

			Renderer cubeRenderer = cube.transform.GetComponentInChildren<Renderer>();
			if (!secondAxisRenderers.Contains(cubeRenderer))
			{
				cubeRenderer.material = this.myinscube.matWhite;
				secondAxisRenderers.Add(cubeRenderer);
			}
		}
		axis = axes[1];
		from = this.myinscube.centerPoint.transform.TransformDirection(axis);
		to = arrow.GetChild(0).TransformDirection(Vector3.right);
		angle = Vector3.Angle(from, to);
		flip = 0;
        if (axis == Vector3.forward || axis == Vector3.back)
        {
            if (colorId == 4)
            {
				flip = 180;
			}

		}
        if(axis ==  Vector3.up || axis == Vector3.down)
        {
            if(colorId == 1 || colorId == 2)
            {
				flip = 180;
			}
		}
		arrow.GetChild(0).localEulerAngles = Vector3.forward * (angle - 90f + flip);
		buttons = arrow.GetComponentsInChildren<ArrowOnClickForM>();
		foreach (ArrowOnClickForM arrowOnClickForM in buttons)
		{
			if (arrowOnClickForM.transform.name.Contains("180"))
			{
				arrowOnClickForM.gameObject.SetActive(false);
			}
			arrowOnClickForM.NowRotationTb = this;
			arrowOnClickForM.myinscube = this.myinscube;
			arrowOnClickForM.axis = selectListAxis1(arrayCode.Substring(1, 1));
			arrowOnClickForM.cR = secondAxisRenderers;
		}
		buttons = this.myinscube.ArrowButtons1.GetComponentsInChildren<ArrowOnClickForM>();
		ArrowControl ac4 = this.myinscube.ArrowButtons1.GetComponent<ArrowControl>();
        ac4.ListIndex.Clear();
		ac4.ListIndex.Add(this.myinscube.Order / 2);
        foreach (ArrowOnClickForM arrowOnClickForM in buttons)
		{
			arrowOnClickForM.NowRotationTb = this;
			arrowOnClickForM.myinscube = this.myinscube;
			arrowOnClickForM.axis = selectListAxis1(arrayCode.Substring(1, 1));
			arrowOnClickForM.cR = secondAxisRenderers;
		}
		// All three layer arrays go into cubesRenderer without repainting. The tracked set thus
		// covers every cube through this tile, not only the two highlighted layers.
		mylist.Clear();
		for (int j = 0; j < xAxis.Length; j++)
		{
			mylist.Add(xAxis[j]);
		}
        for (int j = 0; j < yAxis.Length; j++)
        {
            textureBase tile = yAxis[j];
            if (!mylist.Contains(tile))
            {
                mylist.Add(tile);
            }
        }
		for (int j = 0; j < zAxis.Length; j++)
		{
			textureBase tile = zAxis[j];
			if (!mylist.Contains(tile))
			{
				mylist.Add(tile);
			}
		}
		foreach (textureBase tile in mylist)
		{
            CubeBase cube = tile.myRend.transform.GetComponentInParent<CubeBase>();
			Renderer cubeRenderer = cube.transform.GetComponentInChildren<Renderer>();
			if (!this.myinscube.cubesRenderer.Contains(cubeRenderer))
			{
				this.myinscube.cubesRenderer.Add(cubeRenderer);
			}
		}
		// An odd total blocks a repeat CenterClick. The next tap on this tile goes to
		// clickControl, which clears both arrows.
		this.total++;
	}

    /// <summary>
    /// Expects NowArrow to be set. Destroys it and any second arrow, clears both references and
    /// hides both button sets by zero scale. Cubes are not repainted, so callers with highlighted
    /// cubes follow it with restCubesRenderer.
    /// </summary>
    private void delectArrow()
    {
        UnityEngine.Object.Destroy(this.myinscube.NowArrow.gameObject);
        if (this.myinscube.NowOtherArrow != null)
        {
            UnityEngine.Object.Destroy(this.myinscube.NowOtherArrow.gameObject);
        }
        this.myinscube.NowArrow = null;
        this.myinscube.NowOtherArrow = null;
        this.myinscube.ArrowButtons.localScale = UnityEngine.Vector3.zero;
        this.myinscube.ArrowButtons1.localScale = UnityEngine.Vector3.zero;

    }

	/// <summary>
	/// Paints every tracked cube black and empties the tracking list.
	/// </summary>
	private void restCubesRenderer()
	{
		foreach (Renderer renderer in this.myinscube.cubesRenderer)
		{
			renderer.material = this.myinscube.matBlack;
		}
		this.myinscube.cubesRenderer.Clear();
	}

	/// <summary>
	/// Zeroes total on every rArray tile, so each counts as unselected on its next tap.
	/// </summary>
	private void restRarray()
	{
		foreach (textureBase tile in this.myinscube.rArray)
		{
			tile.total = 0;
		}
	}
}
