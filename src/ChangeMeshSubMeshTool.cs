/*
 * Reorders a skinned mesh's submeshes. Awake records each submesh's descriptor from the shared
 * mesh. OnEnable then gives the renderer a copied mesh in which submesh i takes the descriptor of
 * original submesh NewIndex[i].
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeMeshSubMeshTool : MonoBehaviour
{
    [SerializeField] private List<int> NewIndex;

    List<SubMeshDescriptorData> DataList = new List<SubMeshDescriptorData>();

    private void Awake()
    {
        Mesh mesh = GetComponent<SkinnedMeshRenderer>().sharedMesh;
        int submeshCount = mesh.subMeshCount;
        for (int i = 0; i < submeshCount; i++)
        {
            SubMeshDescriptorData temp = new();
            temp.Index = i;
            temp.CurSubDescr = mesh.GetSubMesh(i);
            DataList.Add(temp);
        }
    }

    private void OnEnable()
    {
        SkinnedMeshRenderer renderer = GetComponent<SkinnedMeshRenderer>();
        // Copying leaves the source shared mesh unchanged.
        var theMesh = Instantiate(renderer.sharedMesh);
        var meshCount = theMesh.subMeshCount;
        for (int i = 0; i < meshCount; i++)
        {
            // NewIndex needs one in-range entry per submesh. For example, with two submeshes,
            // NewIndex [1,0] swaps them.
            theMesh.SetSubMesh(i, DataList[NewIndex[i]].CurSubDescr, UnityEngine.Rendering.MeshUpdateFlags.Default);
        }

        renderer.sharedMesh = theMesh;
    }
}

public class SubMeshDescriptorData
{
    public int Index;
    public UnityEngine.Rendering.SubMeshDescriptor CurSubDescr;
}
