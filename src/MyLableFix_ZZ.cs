/*
 * Shifts this object sideways so that one or two labels stay centred as their widths change.
 * OnEnable zeroes x and stores the base position. FixPos then moves x left by half the difference
 * between the current and reference widths. Update repeats this every frame unless FixPosition
 * turns it off.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MyLableFix_ZZ : MonoBehaviour
{
    [SerializeField]
    private UILabel NeedFix;
    [SerializeField]
    private UILabel NeedFix2;
    public int Width;
    public int Width2;
    private int newWidth;
    private int newWidth2;
    int Fix;
    private Vector3 TranLoPo;
    private bool FixInUpdate = true;

    void OnEnable()
    {
        transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
        TranLoPo = transform.localPosition;
        FixPos();
    }

    //临时方法
    private void FixPosition(bool FixInUpdate)
    {
        this.FixInUpdate = FixInUpdate;
        FixPos();
    }
    private void Update()
    {
        if (!FixInUpdate) return;
        FixPos();
    }

    void FixPos()
    {
        newWidth = NeedFix.width;
        if (NeedFix2 != null)
        {
            newWidth2 = NeedFix2.width;
        }
        if (newWidth != Width || newWidth2 != Width2)
        {
            if (NeedFix2 != null)
            {
                // Widths 120 and 80 against references 100 and 60 give (200 - 160) / 2 = 20, so x
                // moves 20 left. Integer division truncates odd sums.
                Fix = (newWidth2 + newWidth - (Width2 + Width)) / 2;
            }
            else
            {
                Fix = (newWidth - Width) / 2;
            }
            transform.localPosition = new Vector3(TranLoPo.x - Fix, TranLoPo.y, TranLoPo.z);
        }
        else if (Fix != 0)
        {
            // Once the widths are back at their reference values, the stored base x is restored,
            // and only once.
            Fix = 0;
            transform.localPosition = new Vector3(TranLoPo.x, TranLoPo.y, TranLoPo.z);
        }
    }
}
