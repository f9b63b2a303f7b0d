/*
 * Works as one entry of a color palette with a single selection, tracked by BoxBase.NowEditCB and
 * NowEditColorId. A tap selects this button and starts its pulse, and a second tap deselects it. A
 * tap on another button deselects the previous one first. Taps do nothing once Reserve is 0 or
 * while BoxBase.Bc's object is named C.
 */
using UnityEngine;

public class ColorButton : MonoBehaviour
{
    public int ColorId;
    public int Reserve = 8;
    private float pingPong;   
    private Vector3 scale = Vector3.one;  
    private bool IsPlay;

    public ColorButton MyCB;             
    public ColorButton OtherCb;     
    public UILabel MyLabel;            

    #region 这是重组
    private  void Awake()
    {
        MyCB = transform.GetComponent<ColorButton>();
        MyLabel = transform.GetComponentInChildren<UILabel>();
    }

    private void Start()
    {

    }
    #endregion

    private void Update()
    {
        // The pulse runs only while the button is selected and has reserve left; otherwise the
        // scale is reset every frame.
        if (IsPlay && Reserve>0)
        {
            Animation();
        }
        else
        {
            transform.localScale=Vector3.one;
        }
    }

    private void OnClick()     
    {
        if (BoxBase.Bc.transform.name == "C") return;
        if (Reserve <= 0) return;
        if (BoxBase.NowEditCB == null)
        {
            BoxBase.NowEditColorId = ColorId;
            BoxBase.NowEditCB = MyCB;
            IsPlay = true;
        }
        else
        {
            OtherCb = BoxBase.NowEditCB;
            if (OtherCb.transform!=this.transform)
            {
                RePos(OtherCb);
                BoxBase.NowEditColorId = ColorId;
                BoxBase.NowEditCB = MyCB;
                IsPlay = true;
            }
            else
            {
                RePos(OtherCb);
            }
        }
    }

    public void Animation()
    {
        pingPong = Mathf.PingPong(Time.time * 0.4f, .2f);
        // pingPong ranges over 0..0.2, so the scale swings between 1 and 1.2.
        transform.localScale = scale *(1+pingPong);
    }

    private void RePos(ColorButton cb)
    {
        cb.transform.localScale = Vector3.one;
        cb.IsPlay=false;
        BoxBase.NowEditCB = null;
    }

    public void ReSet(int count)
    {
        IsPlay = false;
        transform.localScale=Vector3.one;
        Reserve = count;
        MyLabel.text = count.ToString();
        if (count==0)
        {
            MyLabel.color=Color.red;
        }
        else
        {
            MyLabel.color = Color.white;
        }
    }
}
