/*
 * Base for rows reused by the looping list. The list sets DataIndex and the position, and
 * subclasses refresh their content from that index and report whether it is the cap slot or the
 * last data item.
 */
using System;
using UnityEngine;

public   abstract  class LooperListItem : MonoBehaviour
{
    [SerializeField]
    private  UIWidget widget;

    public   int DataIndex;

    public  virtual  void InitItem()
    {
    }

    public abstract void RefreshItem();
    public abstract bool IsLimitItem();
    public abstract bool IsLastItem();
    

    public void SetDataIndex(int dataIndex)
    {
        this.DataIndex = dataIndex;
    }


    public void SetPos(Vector3 pos)
    {
        this.transform.localPosition = pos;
    }


    public Vector3[] GetCorners()
    {
        try
        {
            // Returns null instead of throwing when the widget cannot be read.
            return widget.worldCorners;
        }
        catch (Exception e)
        {
            return null;
        }
    }

    public abstract void SetUIWidgetAnchors(Transform target, int offset);
}
