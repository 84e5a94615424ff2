/*
 * Keeps one or two labels centred by shifting this object left by half of how much their combined
 * width has grown past the configured widths. Call4Init zeroes x and remembers the starting
 * position. FixPos then recomputes the offset from that remembered position, either every frame or
 * only when FixPosition calls it.
 */
using UnityEngine;
using BrireRel;



public class Mylablefix_SYMEVIO : ViewBase
{
    [SerializeField]
    UILabel NeedFix;
    [SerializeField]
    UILabel NeedFix2;

    public int Width;//修正前的x宽度
    public int Width2;
    int newWidth;
    int newWidth2;
    int Fix;
    Vector3 TranLoPo;
    bool FixInUpdate=true;

    public override sealed void Call4Init()
    {

        base.transform.localPosition= new Vector3(0,this.transform.localPosition.y, this.transform.localPosition.z);
        TranLoPo= base.transform.localPosition ;
    }
    public void FixPosition(bool FixInUpdate)
    {
        this.FixInUpdate = FixInUpdate;
        FixPos();
    }
    void Update()
    {
        if(!FixInUpdate)
            return;
        FixPos();
    }

    void FixPos()
    {
        newWidth = NeedFix.width;
        if(NeedFix2!=null)
        {
            newWidth2 = NeedFix2.width;
        }
        if (newWidth != Width || newWidth2 != Width2)
        {
            if (NeedFix2 != null)
            {
                // Example: Width 100 and Width2 60, with new widths 140 and 60, give Fix (200 -
                // 160) / 2 = 20, so x moves from 0 to -20.
                Fix = (newWidth2 + newWidth - (Width2 + Width))/2;
            }else
            {
                Fix = (newWidth - Width) / 2;
            }
            base.transform.localPosition = new Vector3(TranLoPo.x - Fix, TranLoPo.y, TranLoPo.z);
        }
        else if (Fix != 0)
        {
            Fix = 0;
            base.transform.localPosition = new Vector3(TranLoPo.x, TranLoPo.y, TranLoPo.z);
        }
    }

}
