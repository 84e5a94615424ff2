/*
 * Reverses the winding of a GameObject's mesh triangles, which flips the side each face renders
 * from, and records the mesh by instance ID so a shared mesh is flipped once until the record is
 * cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public static class FanZhunFaXianManager
{
    /// <summary>
    /// Instance IDs of meshes already flipped; the shared mesh itself is edited, so flipping it
    /// again would undo the change.
    /// </summary>
    private static Dictionary<int, bool> YjingFanZhuanDuiXinag = new Dictionary<int, bool>();
    public static void ClearYjingFanZhuanDuiXinag()
	{
        YjingFanZhuanDuiXinag.Clear();
	}
    public static void FanZhuanFaXian(GameObject gameObject)
    {
        FlipMeshNormals(gameObject);
	}

    #region 反转法线
    private static void FlipMeshNormals(Mesh mesh)
	{
		int[] triangles = mesh.triangles;
		// Swapping the first and third index of each triangle, e.g. (0,1,2) to (2,1,0), reverses
		// its winding.
		for (int i = 0, n = triangles.Length; i < n; i += 3)
		{
			int temp = triangles[i];
			triangles[i] = triangles[i + 2];
			triangles[i + 2] = temp;
		}
		mesh.triangles = triangles;
	}

	private static void FlipMeshNormals(GameObject gameObjects)
	{

		Mesh meshTemp = null;
		// A SkinnedMeshRenderer's mesh is used in preference to a MeshFilter's; a GameObject with
		// neither is left unchanged.
		if (gameObjects.TryGetComponent(out SkinnedMeshRenderer skinnedMesh))
		{
			meshTemp = skinnedMesh.sharedMesh;
		}
		else if (gameObjects.TryGetComponent(out MeshFilter meshFilter))
		{
			meshTemp = meshFilter.sharedMesh;
		}
		
		if (meshTemp != null)
		{
			if (YjingFanZhuanDuiXinag.TryGetValue(meshTemp.GetInstanceID(), out bool isTrue))
			{
				if (!isTrue)
				{
					FlipMeshNormals(meshTemp);
					YjingFanZhuanDuiXinag.Add(meshTemp.GetInstanceID(), true);
				}
			}
			else
			{
				FlipMeshNormals(meshTemp);
				YjingFanZhuanDuiXinag.Add(meshTemp.GetInstanceID(), true);
			}
		}
	}
	#endregion 反转法线
}
