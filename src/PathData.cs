/*
 * Keeps road mesh data on a component in list form, because Unity does not serialize dictionaries.
 * Each mesh name maps to triangle lists keyed by vertex index, and each prefab name maps to a list
 * of point indices. The Add methods flatten the input into list entries and skip any name already
 * saved, and the Get methods look up the first entry with a matching name.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

/// <summary>
/// One saved mesh, holding its vertex-to-triangles dictionary as a list of key/value entries.
/// </summary>
[Serializable]
    public class MeshAllTriangles
    {
        public string MeshGameobjectName;
        public List<SanJiaoMianDingDianDatas> ListpathIndexTriangleData;
    }

    /// <summary>
    /// One flattened dictionary entry, with the vertex index as its key and that index's triangles
    /// as its value.
    /// </summary>
    [Serializable]
    public class SanJiaoMianDingDianDatas
    {
        public int NeedFindDingDianIndex;
        public List<Triangle> _pathIndexSanJiaoMianDatas = new List<Triangle>();
    }
    //--------以上是为了能保存序列化的数据结构------------------
    
    
    //--本地缓存的网格数据，此处保存的目的是为了序列化------
    
    [ExecuteInEditMode]
    public class PathData: MonoBehaviour
    {
        [SerializeField] List<MeshAllTriangles> AllRoadMeshTriangles;
        [SerializeField] List<PointDic> AllRoadPointDicData;
        //1.保存一个道路的所有网格三角面数据
        public void AddIndexTrianglesDic(string name, Dictionary<int, List<Triangle>> data)
        {
            // The list is created on the first save. Once it exists, a name that is already
            // present makes the call return without changes, so the first save for a name is kept.
            if (AllRoadMeshTriangles == null)
            {
                AllRoadMeshTriangles = new List<MeshAllTriangles>();
            }
            else
            {
                foreach (var VARIABLE in AllRoadMeshTriangles)
                {
                    if (VARIABLE.MeshGameobjectName == name)
                    {
                        return;
                    }
                }
            }

           
            List<SanJiaoMianDingDianDatas> newSaveTriagleDatas = new List<SanJiaoMianDingDianDatas>();
            foreach (var keyValuePair in data)
            {
                SanJiaoMianDingDianDatas newDatas = new SanJiaoMianDingDianDatas();
                newDatas.NeedFindDingDianIndex = keyValuePair.Key;
                // This stores the caller's list object itself, not a copy.
                newDatas._pathIndexSanJiaoMianDatas = keyValuePair.Value;
                newSaveTriagleDatas.Add(newDatas);
            }

            MeshAllTriangles newMeshAllTriangles = new MeshAllTriangles();
            newMeshAllTriangles.MeshGameobjectName = name;
            newMeshAllTriangles.ListpathIndexTriangleData = newSaveTriagleDatas;
            AllRoadMeshTriangles.Add(newMeshAllTriangles);
        }
        //2.获取指定路的所有网格三角面数据
        public Dictionary<int, List<Triangle>> GetIndexTrianglesDic(string name)
        {
            Dictionary<int, List<Triangle>> dics = new Dictionary<int, List<Triangle>>();
            foreach (var VARIABLE in AllRoadMeshTriangles)
            {
                if (VARIABLE.MeshGameobjectName == name)
                {
                    foreach (var VARIABLE2 in VARIABLE.ListpathIndexTriangleData)
                    {
                        // If the saved entries repeat a key, only the first one is put back into
                        // the dictionary.
                        if (!dics.ContainsKey(VARIABLE2.NeedFindDingDianIndex))
                        {
                            dics.Add(VARIABLE2.NeedFindDingDianIndex, VARIABLE2._pathIndexSanJiaoMianDatas);
                        }
                    }

                    return dics;
                }
            }

            // Returns null when no mesh has this name. A matching mesh with no entries gives an
            // empty dictionary instead.
            return null;
        }
        //3.保存指定道路的所有路线
        public void AddPointDic(string name, List<int> data)
        {
            // Same rule as for triangles: a name that is already saved leaves the stored point
            // list unchanged.
            if (AllRoadPointDicData == null)
            {
                AllRoadPointDicData = new List<PointDic>();
            }
            else
            {
                foreach (var VARIABLE in AllRoadPointDicData)
                {
                    if (VARIABLE.Perfebname == name)
                    {
                        return;
                    }
                }
            }

            
            PointDic newSavePointData = new PointDic();
            newSavePointData.Perfebname = name;
            newSavePointData.ListpathPointDicData = data;
            AllRoadPointDicData.Add(newSavePointData);
        }
        
        //4.获取指定道路的所有路线
        public List<int> GetPointDic(string name)
        { foreach (var VARIABLE in AllRoadPointDicData)
            {
                if (VARIABLE.Perfebname == name)
                {
                    // Returns the stored list itself, so a caller that edits it changes the saved
                    // data.
                    return VARIABLE.ListpathPointDicData;
                }
            }
            // Null means no prefab with this name has been saved.
            return null;
        }
    }
