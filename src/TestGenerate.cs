/*
 * Merges the skinned mesh parts found under source into one SkinnedMeshRenderer added to target,
 * then plays "idle1". Renderers are grouped by the text before '-' in their names and keyed by the
 * text after it. For each group, the mesh, materials and bones of variant "1" are collected. The
 * bones are swapped for same-named transforms under target, and the meshes are combined as
 * separate submeshes.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestGenerate : MonoBehaviour
{
    public Transform source;
    public Transform target;
    /// <summary>
    /// Maps part name to variant name to renderer; it is filled once in Start.
    /// </summary>
    Dictionary<string, Dictionary<string, SkinnedMeshRenderer>> data = new Dictionary<string, Dictionary<string, SkinnedMeshRenderer>>();

    void Start()
    {
        foreach (var smr in source.GetComponentsInChildren<SkinnedMeshRenderer>(true))
        {
            var arr = smr.name.Split('-');
            Debug.Log("partName=" + arr[0] + " part=" + arr.Length);
            // Each renderer name must contain '-', because arr[1] becomes the variant key; a
            // repeated part-variant pair makes Add throw.
            if (!data.ContainsKey(arr[0])) data.Add(arr[0], new Dictionary<string, SkinnedMeshRenderer>());
            data[arr[0]].Add(arr[1], smr);
        }
        var mySkin = target.gameObject.AddComponent<SkinnedMeshRenderer>();
        var bones = target.GetComponentsInChildren<Transform>();

        List<CombineInstance> ci = new List<CombineInstance>();
        List<Material> mList = new List<Material>();
        List<Transform> bonelist = new List<Transform>();
        foreach (var _data in data)
        {
            SkinnedMeshRenderer tempSmr = new SkinnedMeshRenderer();
            switch (_data.Key)
            {
                case "eyes":
                    tempSmr = _data.Value["1"];
                    break;
                case "face":
                    tempSmr = _data.Value["1"];
                    break;
                case "hair":
                    tempSmr = _data.Value["1"];
                    break;
                case "pants":
                    tempSmr = _data.Value["1"];
                    break;
                case "shoes":
                    tempSmr = _data.Value["1"];
                    break;
                case "top":
                    tempSmr = _data.Value["1"];
                    break;
            }
            CombineInstance combineInstance = new CombineInstance();
            combineInstance.mesh = tempSmr.sharedMesh;
            ci.Add(combineInstance);
            mList.AddRange(tempSmr.materials);
            // Bones are matched by name only, taking the first transform under target with that
            // name, so target's hierarchy needs matching names.
            foreach (var b in tempSmr.bones)
            {
                foreach(var _bone in bones)
                {
                    if (_bone.name == b.name)
                    {
                        bonelist.Add(_bone);
                        break;
                    }
                }
            }
        }
        mySkin.sharedMesh = new Mesh();
        // With mergeSubMeshes false, each part stays its own submesh and lines up with its
        // materials in the order they were added; with useMatrices false, the CombineInstance
        // transforms are ignored.
        mySkin.sharedMesh.CombineMeshes(ci.ToArray(), false, false);
        mySkin.bones = bonelist.ToArray();
        mySkin.materials = mList.ToArray();
        GetComponent<Animation>().Play("idle1");
    }
}
