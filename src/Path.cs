/*
 * Turns a road strip mesh into an ordered list of vertex indices forming a path, and answers
 * world-space queries along it. In edit mode LateUpdate calls CreateData every frame, which maps
 * each vertex to its triangles, walks the mesh from the lowest-z vertex by nearest-neighbour
 * steps, and stores both results in the PathData component found by name. In play mode Awake reads
 * those results back from PathData under the parent's name cut at the first '('. Data must
 * therefore have been stored under that name before play starts. Callers then read positions,
 * normals and direction vectors, and removal notifications return matching roads to the
 * ObjectPool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

public class triAngle
{
    public int firstPointIndex;
    public int secondPointIndex;
    public int thirdPointIndex;
}
/// <summary>
/// ExecuteInEditMode lets LateUpdate run in the editor, which is where the path data is rebuilt
/// outside play mode.
/// </summary>
[ExecuteInEditMode]
public class Path : MonoBehaviour, IComparer
{
    public float roadWidthFactor = 1;   // 1f = default road width
    public static float roadLength = 116;

    public bool isLeft = false;
    public bool isRight = false;
	public Mesh mesh;
	public Vector3[] vertices;
	private Vector3[] normals;
	/// <summary>
	/// Ordered vertex indices of the path, built by getPointListIndex in edit mode or read from
	/// PathData in play mode.
	/// </summary>
	public List<int> point = new List<int>();
    /// <summary>
    /// World positions cached by position in point (not by vertex index), filled lazily by
    /// GetPathElement.
    /// </summary>
    private IDictionary<int, Vector3> DicDingDianWorldPos = new Dictionary<int, Vector3>();
    public int height = 0;
    public bool freezeLeftRight = false;
    /// <summary>
    /// Maps each vertex index to every triangle that contains it.
    /// </summary>
    private Dictionary<int,List<Triangle>> indexTriangles;
	public Vector3 lastPointDIS=new Vector3(0,0,0);
	public Vector3 v=new Vector3(0,0,0);
	public Vector3 up=new Vector3(0,0,0);
    /// <summary>
    /// Orders two boxed vertex indices by the world-space z of their vertices, so Sort arranges
    /// indices from lowest to highest z. The transform is applied at call time, so the order
    /// follows the object's current placement.
    /// </summary>
    public int Compare(object x, object y)
    {
        int? indexA = (int)x;
        int? indexB = (int)y;
        if (!indexA.HasValue || !indexB.HasValue)
        {
            throw new ArgumentException("Idx为空");
        }
        Vector3 ZA = this.transform.TransformPoint(vertices[indexA.Value]);
        return ZA.z.CompareTo(this.transform.TransformPoint(vertices[indexB.Value]).z);
    }

    //排序并获得最后一行没顺序的点的顺序！，用来获得正确的三角片相邻点
    private void Sort(int[]verticesIdx)
    {
        // Sorts in place with Compare above; every entry must be a valid index into vertices,
        // which is filled only in Awake or CreateData.
        Array.Sort(verticesIdx, this);
    }
        //获得三角面片信息
    private IList<triAngle> getTriangle(Mesh mesh)
    {
        // Unity stores triangles as a flat index array with three entries per triangle, so entry
        // i*3 to i*3+2 form triangle i.
        int[] tris = mesh.triangles;
        int trinagleNum = tris.Length;
        IList<triAngle> Triangle = new List<triAngle>();
        for (int i = 0; i < trinagleNum / 3; i++)
        {
            triAngle thirst = new triAngle();
            thirst.firstPointIndex = tris[i * 3];
            thirst.secondPointIndex = tris[i * 3 + 1];
            thirst.thirdPointIndex = tris[i * 3 + 2];
            Triangle.Add(thirst);
        }
        return Triangle;
    }
    //获得当前点相邻三角形的顶点
    private List<int> getNearIndex(int index, IList<triAngle> Triangle)
    {
        // Collects, without duplicates, the other two corners of every triangle containing index,
        // in triangle order. An index in no triangle gives an empty list, and each call scans all
        // triangles.
        List<int> nearIndex = new List<int>();
        for (int j = 0; j < Triangle.Count; j++)
        {
            if (index == Triangle[j].firstPointIndex)
            {
                if (!nearIndex.Contains(Triangle[j].secondPointIndex))
                {
                    nearIndex.Add(Triangle[j].secondPointIndex);
                }
                if (!nearIndex.Contains(Triangle[j].thirdPointIndex))
                {
                    nearIndex.Add(Triangle[j].thirdPointIndex);
                }
            }
            else if (index == Triangle[j].secondPointIndex)
            {
                if (!nearIndex.Contains(Triangle[j].firstPointIndex))
                {
                    nearIndex.Add(Triangle[j].firstPointIndex);
                }
                if (!nearIndex.Contains(Triangle[j].thirdPointIndex))
                {
                    nearIndex.Add(Triangle[j].thirdPointIndex);
                }
            }
            else if (index == Triangle[j].thirdPointIndex)
            {
                if (!nearIndex.Contains(Triangle[j].firstPointIndex))
                {
                    nearIndex.Add(Triangle[j].firstPointIndex);
                }
                if (!nearIndex.Contains(Triangle[j].secondPointIndex))
                {
                    nearIndex.Add(Triangle[j].secondPointIndex);
                }
            }
        }
        return nearIndex;
    }
    //筛选只剩下没有被清空的点
    private List<int> GetSaiXuanIndex(IList<int> beCleared, IList<int> toClear)
    {
        List<int> saiXuan = new List<int>();
        // i ends as the position of the last entry of beCleared that appears in toClear, so at
        // most one entry is dropped below; with no match i stays -1 and the whole list is copied.
        // Example: beCleared [4,7,9] and toClear [4,9] give i = 2 and result [4,7].
        int i = -1;
        for (int m = 0; m < beCleared.Count; m++)
        {
            for (int n = 0; n < toClear.Count; n++)
            {
                if (beCleared[m] == toClear[n])
                {
                    i = m;
                }
            }
        }
        for (int m = 0; m < beCleared.Count; m++)
        {
            if (m != i)
            {
                saiXuan.Add(beCleared[m]);
            }
        }
        return saiXuan;
    }
    private int GetNearestDingDianIndex(Dictionary<int, Vector3> meshVect, Vector3 StartIndexVectior)
    {
        // Returns the key whose value is closest to the given position, or -1 if the dictionary is
        // empty or every distance is at least 9999999.
        float minDis = 9999999f;
        int minIndex = -1;
        foreach (KeyValuePair<int, Vector3> kvp in meshVect)
        {
            if (minDis > Vector3.Distance(kvp.Value, StartIndexVectior))
            {
                minDis = Vector3.Distance(kvp.Value, StartIndexVectior);
                minIndex = kvp.Key;
            }
        }
        return minIndex;
    }
    //获得路线的顶点
    private List<int> getPointListIndex(Mesh mesh)
    {
        // The walk starts at the vertex with the lowest world z and adds one vertex to
        // vertinceIndex per loop pass.
        int startVerticesIndex = getFirstPointIndex(mesh);
        int index = startVerticesIndex;
        int vertices = mesh.vertexCount;
        // minDis doubles as a cutoff: a neighbour 1024 units or more away is never picked, and it
        // is reset to 1024 after each accepted step.
        float minDis = 1024;
        Vector3[] POINT = mesh.vertices;
        List<int> triangle = new List<int>();
        List<int> vertinceIndex = new List<int>();
        vertinceIndex.Add(startVerticesIndex);
        //起始点在Z小
        if (mesh.vertexCount % 2 == 0)
        {
            // With an even vertex count n the loop runs n/2 - 1 times, so up to n/2 indices are
            // collected; n = 10 gives 4 passes and 5 indices including the start.
            int indexIN = -1;
            for (int i = 0; i < mesh.vertexCount / 2 - 1; i++)
            {
                // Each pass takes the current vertex's neighbours, drops one already-walked entry
                // via GetSaiXuanIndex, and picks the nearest remaining candidate as the next
                // vertex.
                triangle = getNearIndex(index, getTriangle(mesh));
                triangle = GetSaiXuanIndex(triangle, vertinceIndex);
                for (int j = 0; j < triangle.Count; j++)
                {
                    if (minDis > Vector3.Distance(POINT[index], POINT[triangle[j]]))
                    {
                        minDis = Vector3.Distance(POINT[index], POINT[triangle[j]]);
                        indexIN = j;
                    }
                    // Logs an error when a candidate is already in the walked list, which can
                    // happen because GetSaiXuanIndex removes only one walked entry.
                    if (vertinceIndex.Contains(triangle[j]))
                    {
                        Debug.LogError("!!!!!!");
                    }
                }
                // The list grows, and the cutoff resets, only when some candidate was selected.
                if (indexIN != -1)
                {
                    vertinceIndex.Add(triangle[indexIN]);
                    index = triangle[indexIN];
                    minDis = 1024;
                    triangle.Clear();
                }
            }
        }
        //起始点在Z大
        else if (mesh.vertexCount % 2 != 0 && getNearIndex(startVerticesIndex, getTriangle(mesh)).Count == 3)
        {
            // For an odd count whose start vertex has three neighbours, (n - 1)/2 - 1 passes
            // collect up to (n - 1)/2 indices; n = 11 gives 4 passes and 5 indices. An odd count
            // whose start has neither two nor three neighbours returns only the start index.
            int indexIN = -1;
            for (int i = 0; i < (mesh.vertexCount - 1) / 2 - 1; i++)
            {
                triangle = getNearIndex(index, getTriangle(mesh));
                triangle = GetSaiXuanIndex(triangle, vertinceIndex);
                for (int j = 0; j < triangle.Count; j++)
                {
                    if (minDis > Vector3.Distance(POINT[index], POINT[triangle[j]]))
                    {
                        minDis = Vector3.Distance(POINT[index], POINT[triangle[j]]);
                        indexIN = j;
                    }
                }
                if (indexIN != -1)
                {
                    vertinceIndex.Add(triangle[indexIN]);
                    index = triangle[indexIN];
                    minDis = 1024;
                    triangle.Clear();
                }
            }
        }

        else if (mesh.vertexCount % 2 != 0 && getNearIndex(startVerticesIndex, getTriangle(mesh)).Count == 2)
        {

            int indexIN = -1;
            // With two start neighbours the count rounds up instead: n = 11 gives (11 + 1)/2 - 1 =
            // 5 passes and up to 6 indices.
            for (int i = 0; i < (mesh.vertexCount + 1) / 2 - 1; i++)
            {
                triangle = getNearIndex(index, getTriangle(mesh));
                triangle = GetSaiXuanIndex(triangle, vertinceIndex);
                for (int j = 0; j < triangle.Count; j++)
                {
                    if (minDis > Vector3.Distance(POINT[index], POINT[triangle[j]]))
                    {
                        minDis = Vector3.Distance(POINT[index], POINT[triangle[j]]);
                        indexIN = j;
                    }
                }
                if (indexIN != -1)
                {
                    vertinceIndex.Add(triangle[indexIN]);
                    index = triangle[indexIN];
                    minDis = 1024;
                    triangle.Clear();
                }
            }
        }
        return vertinceIndex;
    }
    //获得起点坐标索引
    private int getFirstPointIndex(Mesh mesh)
    {
        // Keeps the vertex with the smallest world z; on an exact z tie the larger world x wins.
        // Index 0 is returned when it is already minimal, and mesh.vertices must be non-empty.
        List<int> InitialIndex = new List<int>();
        Vector3 first = mesh.vertices[0];
        int firstIndex = 0;
        for (int i = 0; i < mesh.vertexCount; i++)
        {
            if (this.transform.TransformPoint(mesh.vertices[i]).z < this.transform.TransformPoint(first).z)
            {
                first = mesh.vertices[i];
                firstIndex = i;
            }
            else if (this.transform.TransformPoint(mesh.vertices[i]).z == this.transform.TransformPoint(first).z && this.transform.TransformPoint(mesh.vertices[i]).x > this.transform.TransformPoint(first).x)
            {
                first = mesh.vertices[i];
                firstIndex = i;
            }
        }
        return firstIndex;
    }
	void Awake () {
        // Only in play mode; outside play mode the path is rebuilt in LateUpdate instead.
        if (Application.isPlaying)
        {
            NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_REMOVE_ROAD);
            NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_REMOVE_ROAD_SPLIT_LEFT);
            NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_REMOVE_ROAD_SPLIT_RIGHT);
            // sharedMesh is used, so RecalculateNormals acts on the mesh asset itself rather than
            // a per-object copy.
            mesh = GetComponent<MeshFilter>().sharedMesh;
            mesh.RecalculateNormals();

            vertices = mesh.vertices;
            normals = mesh.normals;
            indexTriangles = new Dictionary<int, List<Triangle>>();
            ClearPathDic();
            // The key is the parent name up to the first '(' and trimmed, so copies whose names
            // carry a bracketed suffix find the data stored under the base name.
            string roadName = transform.parent.name.Split('(')[0].Trim();
            indexTriangles = UnityEngine.GameObject.Find("CreatPathData").GetComponent<PathData>().GetIndexTrianglesDic(roadName);
            point = UnityEngine.GameObject.Find("CreatPathData").GetComponent<PathData>().GetPointDic(roadName);
        }
    }

	/// <summary>
	/// Gathers the corners of every triangle touching the last path vertex (duplicates kept), finds
	/// the nearest, removes one occurrence of it, then finds the nearest remaining one. Returns,
	/// and stores in v, the world vector from the last path vertex to that second pick. point must
	/// be non-empty and its last index must be a key in indexTriangles.
	/// </summary>
	public Vector3 GetV()//向量v从小的索引指向大的索引
    {
		List<int> pointsAround=new List<int>();
		List<Triangle> recordTri=indexTriangles[point[point.Count-1]];
		for(int i=0;i<recordTri.Count;i++){
			if(recordTri[i].onePiont!=point[point.Count-1]){
				pointsAround.Add(recordTri[i].onePiont);
			}
			if(recordTri[i].secondePoint!=point[point.Count-1]){
				pointsAround.Add(recordTri[i].secondePoint);
			}
			if(recordTri[i].threePoint!=point[point.Count-1]){
				pointsAround.Add(recordTri[i].threePoint);
			}
		}
		int NearestPointIDX=-1;
		float NearestPDis=0.0f;
		float disTemp=0.0f;
		for(int j=0;j<pointsAround.Count;j++){
			disTemp=Vector3.Distance(vertices[pointsAround[j]],vertices[point[point.Count-1]]);
			if(NearestPointIDX==-1||disTemp<NearestPDis){
				NearestPointIDX=pointsAround[j];
				NearestPDis=Vector3.Distance(vertices[pointsAround[j]],vertices[point[point.Count-1]]);
			}
		}//寻找到了离最后一个点最近的点的索引
		// List.Remove drops only the first occurrence, so a vertex shared by several triangles can
		// still be found in the second search.
		pointsAround.Remove(NearestPointIDX);
		NearestPointIDX=-1;
		NearestPDis=0.0f;
		for(int j=0;j<pointsAround.Count;j++){
			if(NearestPointIDX==-1||Vector3.Distance(vertices[pointsAround[j]],vertices[point[point.Count-1]])<NearestPDis){
			NearestPointIDX=pointsAround[j];
			NearestPDis = Vector3.Distance(vertices[pointsAround[j]], vertices[point[point.Count-1]]);
			}
		}//得到了向量的较大点的索引

		v = this.transform.TransformPoint(vertices[NearestPointIDX]) - this.transform.TransformPoint(vertices[point[point.Count-1]]);
        return v;
    }
	public Vector3 GetLastPointDis(){
		// World vector from the second-to-last to the last path vertex; point needs at least two
		// entries.
		lastPointDIS=this.transform.TransformPoint(vertices[point[point.Count-1]]) - this.transform.TransformPoint(vertices[point[point.Count-2]]);
        return lastPointDIS;
    }
    /// <summary>
    /// Crosses the fresh v with the stored lastPointDIS, which only GetLastPointDis updates, so
    /// GetLastPointDis must be called first; until then lastPointDIS is zero and so is the result.
    /// </summary>
    public Vector3 Upwards()//up向量为V cross LP
    {
        this.GetV();
        return Vector3.Cross(v, lastPointDIS);
    }
    public int GetPathLength()
    {
        return point.Count;
    }
    /// <summary>
    /// idx is a position in point, not a vertex index. Each world position is computed once and
    /// cached, and it is not refreshed if the transform later moves unless ClearPathDic is called.
    /// </summary>
    public Vector3 GetPathElement(int idx)
    {
        Vector3 p1;
        if (DicDingDianWorldPos.TryGetValue(idx, out p1))
        {
            return p1;
        }else
        {
            p1 = vertices[point[idx]];
            p1 = this.transform.TransformPoint(p1);
            DicDingDianWorldPos[idx] = p1;
            return p1;
        }       
        
    }
    
    public Vector3 GetNormalElement(int idx)
    {
        // Here idx indexes the mesh normals directly, and the direction is converted with the
        // parent's transform rather than this object's.
        return this.transform.parent.TransformDirection(normals[idx]).normalized;
    }

    public void ClearPathDic()
    {
        DicDingDianWorldPos.Clear();
    }

    void LateUpdate()
    {
        // Runs each editor frame while not playing, so the path and triangle map are rebuilt and
        // re-stored continuously.
        if (!Application.isPlaying)
        {
            CreateData();
        }
    }
    private void CreateData()
    {
        mesh = GetComponent<MeshFilter>().sharedMesh;
        mesh.RecalculateNormals();

        vertices = mesh.vertices;
        normals = mesh.normals;
        indexTriangles = new Dictionary<int,List<Triangle>>();
        // Each triangle object is added under all three of its vertex indices, so
        // indexTriangles[v] lists every triangle touching v; vertices in no triangle get no key.
        for (int i = 0; i < mesh.triangles.Length; i = i + 3)
        {
            Triangle triangle = new Triangle();
            triangle.onePiont = mesh.triangles[i];
            triangle.secondePoint = mesh.triangles[i + 1];
            triangle.threePoint = mesh.triangles[i + 2];
            List<Triangle> list;
            //         指定关键字的值为空   
            if (!indexTriangles.TryGetValue(mesh.triangles[i], out list))
            {
                list = new List<Triangle>();
                indexTriangles.Add(mesh.triangles[i], list);
            }
            list.Add(triangle);
            if (!indexTriangles.TryGetValue(mesh.triangles[i + 1], out list))
            {
                list = new List<Triangle>();
                indexTriangles.Add(mesh.triangles[i + 1], list);
            }
            list.Add(triangle);
            if (!indexTriangles.TryGetValue(mesh.triangles[i + 2], out list))
            {
                list = new List<Triangle>();
                indexTriangles.Add(mesh.triangles[i + 2], list);
            }
            list.Add(triangle);
        }

        // Stored under the raw parent name, while Awake looks up the name cut at '('; the two
        // agree only when the edit-time parent name has no bracketed suffix.
        UnityEngine.GameObject.Find("CreatPathData").GetComponent<PathData>().AddIndexTrianglesDic(transform.parent.name, indexTriangles);
        point = getPointListIndex(mesh);
        UnityEngine.GameObject.Find("CreatPathData").GetComponent<PathData>().AddPointDic(transform.parent.name, point);
    }

    private void OnRemoveRoad()
    {
        // Only these two parent names are returned to the pool on this notification; every other
        // road ignores it.
        if (this.transform.parent.name.Equals("road-seaaaa"))
			ObjectPool.DefaultObjectPool.returnObjectToPool(transform.parent.gameObject);
        if (transform.parent.name.Equals("road-vvv-fever"))
        {
            // Child 1 is reactivated before the parent goes back to the pool.
            transform.parent.GetChild(1).gameObject.SetActive(true);
            ObjectPool.DefaultObjectPool.returnObjectToPool(transform.parent.gameObject);
        }
    }
    private void OnRemoveRoadSplitLeft()
    {
        // isLeft and isRight choose which side of a split road each notification returns to the
        // pool; with both false, neither handler does anything.
        if (isLeft)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(transform.parent.gameObject);
        }
    }
    private void OnRemoveRoadSplitRight()
    {
        if (isRight)
        {

            ObjectPool.DefaultObjectPool.returnObjectToPool(transform.parent.gameObject);
        }
    }


	private void debugLogNearPoint(int index,IList<triAngle>Triangle){
		// Logs each neighbour of index; getNearIndex is recomputed on every pass of the loop.
		int count=getNearIndex(index,Triangle).Count;
		for(int i=0;i<count;i++){
			Debug.LogError(getNearIndex(index,Triangle)[i]);
		}
	}
	private void debugLogPoint(int index){
		// Logs the vertex's world x, y and z separated by "++".
		Debug.LogError(this.transform.TransformPoint(vertices[index]).x+"++"+
			this.transform.TransformPoint(vertices[index]).y+"++"+this.transform.TransformPoint(vertices[index]).z);
	}
}
