/*
 * Computes the axis-aligned box around the world corners of the active UIWidgets under a
 * transform, including any on the transform itself. The public local method calls the private
 * world method and converts its center and size into the transform's own space. The center-only
 * method repeats the same corner scan without building a size. Both start each minimum very high
 * and each maximum very low, so the first corner seen replaces them, and the box stays aligned to
 * the world axes.
 */
using System.Collections.Generic;
using UnityEngine;



public static class NGUIMathTool
{
    //找到这个Tran下的所有子物体，计算出他们的整体的中心，和他们中心组成长方体的L,W,H
    //这个方法是重写了NGUIMath的Bounds 问题就是如果旋转了物体的话，这里的Size不会改变，我有需要的话可以去除
    //之前系统自带的GetTraChildsLocalPosition找位置找不到Bound  所以我重写了一个
    public static Dictionary<Vec3Type, Vector3> S_GetTraChildsWidgetCenterLocalPos(Transform needFindTran)
    {
        Dictionary<Vec3Type, Vector3> _Returndict = new Dictionary<Vec3Type, Vector3>();
        Dictionary<Vec3Type, Vector3> calcuData = S_GetTraChildsWidgetCenterWorldPosAndScale(needFindTran);
        // The center is converted as a point, so the transform's position, rotation and scale all
        // apply.
        Vector3 _dataLocatPos = needFindTran.InverseTransformPoint(calcuData[Vec3Type.Position]);
        _Returndict.Add(Vec3Type.Position, _dataLocatPos);
        // Size is divided by lossyScale per axis instead: a world width of 200 under a lossyScale
        // x of 2 gives a local width of 100. Rotation is not applied here.
        var _dataLocalScale = new Vector3(calcuData[Vec3Type.Size].x / needFindTran.lossyScale.x,
            calcuData[Vec3Type.Size].y / needFindTran.lossyScale.y, calcuData[Vec3Type.Size].z / needFindTran.lossyScale.z);
        _Returndict.Add(Vec3Type.Size, _dataLocalScale);
        return _Returndict;
    }

    private static Dictionary<Vec3Type, Vector3> S_GetTraChildsWidgetCenterWorldPosAndScale(Transform needFindTran)
    {
        Dictionary<Vec3Type, Vector3> _Returndict = new Dictionary<Vec3Type, Vector3>();
        // Inactive objects are included in the search and then filtered by activeSelf, which
        // checks only the widget's own GameObject, so a widget under an inactive parent still
        // counts.
        UIWidget[] _wigs = needFindTran.GetComponentsInChildren<UIWidget>(true);
        float _maxX = -9999999;
        float _maxY = -9999999;
        float _maxZ = -9999999;
        float _minX = 100000000;
        float _minY = 100000000;
        float _minZ = 100000000;
        for (int i = 0, imax = _wigs.Length; i < imax; ++i)
        {
            UIWidget wi = _wigs[i];
            bool _needAdd = wi.gameObject.activeSelf;
            if (_needAdd)
            {
                // All four corners feed the six running extremes, so the result bounds every
                // corner of every counted widget.
                Vector3[] corners = wi.worldCorners;
                for (int b = 0; b < 4; ++b)
                {
                    Vector3 _temVec3Corn = corners[b];
                    if (_temVec3Corn.x > _maxX)
                    {
                        _maxX = _temVec3Corn.x;
                    }
                    if (_temVec3Corn.y > _maxY)
                    {
                        _maxY = _temVec3Corn.y;
                    }

                    if (_temVec3Corn.z > _maxZ)
                    {
                        _maxZ = _temVec3Corn.z;
                    }

                    if (_temVec3Corn.x < _minX)
                    {
                        _minX = _temVec3Corn.x;
                    }

                    if (_temVec3Corn.y < _minY)
                    {
                        _minY = _temVec3Corn.y;
                    }

                    if (_temVec3Corn.z < _minZ)
                    {
                        _minZ = _temVec3Corn.z;
                    }
                }
            }
        }

        // Center is the midpoint of each range: corners spanning x -50 to 150 give (150 - -50) / 2
        // + -50 = 50.
        var _centerVec3 = new Vector3(((_maxX - _minX) / 2) + _minX, ((_maxY - _minY) / 2) + _minY, ((_maxZ - _minZ) / 2) + _minZ);
        var _size = new Vector3(_maxX - _minX, _maxY - _minY, _maxZ - _minZ);
        _Returndict.Add(Vec3Type.Position, _centerVec3);
        _Returndict.Add(Vec3Type.Size, _size);
        return _Returndict;
    }

    //仅计算中心点 不计算长宽高
    public static Vector3 S_GetTraChildsWidgetCenterWorldPositon(Transform needFindTran)
    {
        // Unlike the scan above, passing false skips widgets in inactive hierarchies before the
        // activeSelf test.
        UIWidget[] _wigs = needFindTran.GetComponentsInChildren<UIWidget>(false);
        float _maxX = -9999999;
        float _maxY = -9999999;
        float _maxZ = -9999999;
        float _minX = 100000000;
        float _minY = 100000000;
        float _minZ = 100000000;
        for (int i = 0, imax = _wigs.Length; i < imax; ++i)
        {
            UIWidget wi = _wigs[i];
            bool _needAdd = wi.gameObject.activeSelf;
            if (_needAdd)
            {
                Vector3[] corners = wi.worldCorners;
                for (int b = 0; b < 4; ++b)
                {
                    Vector3 _temVec3Corn = corners[b];
                    if (_temVec3Corn.x > _maxX)
                    {
                        _maxX = _temVec3Corn.x;
                    }
                    if (_temVec3Corn.y > _maxY)
                    {
                        _maxY = _temVec3Corn.y;
                    }

                    if (_temVec3Corn.z > _maxZ)
                    {
                        _maxZ = _temVec3Corn.z;
                    }

                    if (_temVec3Corn.x < _minX)
                    {
                        _minX = _temVec3Corn.x;
                    }

                    if (_temVec3Corn.y < _minY)
                    {
                        _minY = _temVec3Corn.y;
                    }

                    if (_temVec3Corn.z < _minZ)
                    {
                        _minZ = _temVec3Corn.z;
                    }
                }
            }
        }

        // Same midpoint formula; no size is built here.
        Vector3 _centerVec3 = new Vector3(((_maxX - _minX) / 2) + _minX, ((_maxY - _minY) / 2) + _minY, ((_maxZ - _minZ) / 2) + _minZ);
        return _centerVec3;
    }
}
