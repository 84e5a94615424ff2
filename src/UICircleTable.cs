/*
 * Lays child transforms out on a circle or ellipse in local space, with angles measured clockwise
 * from straight up. Refresh uses the angle field as the step from 0 and can rotate each child to
 * match its angle. ExecuteSetPos filters children by name prefix, spreads them evenly from
 * startAngle and can flatten the circle through radius_B. Both rebuild the shared childTrans list
 * before placing.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICircleTable : UIWidgetContainer
{
    public float angle;
    public float radius = 100f;
    public bool syncAngle;
    public bool hideInactive = true;
    public string childName = string.Empty;
    public bool baseOnChildCnt;
    private List<Transform> childTrans = new List<Transform>();
    public float startAngle;
    public float radius_B;
    
    public void Refresh()
    {
        Transform t;
        int i = 0;

        childTrans.Clear();
        int count = base.transform.childCount;
        for (i = 0; i < count; i++)
        {
            t = base.transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                childTrans.Add(t);
            }
        }
        float _angle = angle;
        if (baseOnChildCnt )
        {
            // Spreads children evenly: 4 children give a 90 degree step, placing them at (0, r),
            // (r, 0), (0, -r), (-r, 0). With no kept children the loop below does nothing.
            _angle = 360f / childTrans.Count;
        }
        float _angleCnt = 0f;
        foreach (Transform tra in childTrans)
        {
            float theAngle = _angleCnt / 180 * Mathf.PI;
            float _x = radius * Mathf.Sin(theAngle);
            float _y = radius * Mathf.Cos(theAngle);
            tra.localPosition = new Vector3(_x, _y, 0);
            if (syncAngle)
            {
                // Negative z rotation matches the clockwise angle used for the position.
                tra.localEulerAngles = new Vector3(0f, 0f, -_angleCnt);
            }
            else
            {
                tra.localEulerAngles = Vector3.zero;
            }
            _angleCnt += _angle;
        }
    }

    void ResetChild()
    {
        childTrans.Clear();
        int cnt = base.transform.childCount;
        for (int i = 0; i < cnt; i++)
        {
            Transform tran = base.transform.GetChild(i);
            if (tran.name.StartsWith(childName))
            {
                if (!hideInactive || tran.gameObject.activeSelf)
                {
                    childTrans.Add(tran);
                }
            }
        }
    }

    void SetChildPos()
    {
        int cnt = childTrans.Count;
        if (cnt == 0) return;
        float itemAngle = 360f / cnt; //几等份
        // Odd counts shift by half a step: 3 children use 120 degree steps at 60, 180 and 300
        // degrees; 4 use 0, 90, 180 and 270.
        float repangle = cnt % 2 == 0 ? 0f : itemAngle * 0.5f; //偶数份的mod是0，奇数份mod是1除以2
        for (int i = 0; i < cnt; i++)
        {
            float peridAngle = (itemAngle * i + repangle + startAngle) * Mathf.Deg2Rad; //角度转弧度
            float x = radius * Mathf.Sin(peridAngle);
            float y = GetRadiusFactor(peridAngle, x);
            Vector3 pos = new Vector3(x, y, 0);
            childTrans[i].localPosition = pos;
        }
    }

    [ContextMenu("ExecuteSetPos")]
    public void ExecuteSetPos()
    {
        ResetChild();
        SetChildPos();
    }
    //修正圆t弧度
    private float GetRadiusFactor(float item_angle, float x)
    {
        float originalY = radius * Mathf.Cos(item_angle);
        if (radius_B > 0f)
        {
            // With radius_B set, the point lies on an ellipse with horizontal half-axis radius and
            // vertical half-axis radius_B, keeping the circle's sign of y. Example: radius 100,
            // radius_B 50 and 60 degrees give x 86.6 and y 50 * sqrt(1 - 0.75) = 25.
            float _y = Mathf.Sqrt(1 - ((x * x) / (radius * radius))) * radius_B;
            if (originalY >= 0)
            {
                return _y;
            }
            else
            {
                return -_y;
            }
        }
        else
        {
            return originalY;
        }
    }
}
