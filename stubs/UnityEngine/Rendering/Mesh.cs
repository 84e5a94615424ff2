// Stand-in for Unity (UnityEngine.Mesh, CombineInstance, UnityEngine.Rendering.SubMeshDescriptor, MeshUpdateFlags): a
// mesh keeps its vertex data and an index buffer split into sub-meshes; normals and CombineMeshes are computed for real.
namespace UnityEngine.Rendering
{
    public enum MeshUpdateFlags { Default = 0, DontValidateIndices = 1, DontResetBoneBounds = 2, DontNotifyMeshUsers = 4, DontRecalculateBounds = 8 }

    // A sub-mesh is a range of the mesh's index buffer.
    public struct SubMeshDescriptor
    {
        internal SubMeshDescriptor(int indexStart, int indexCount)
        {
            this.indexStart = indexStart;
            this.indexCount = indexCount;
        }

        public int indexStart { get; set; }
        public int indexCount { get; set; }
    }
}

namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine.Rendering;

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public sealed class Mesh : Object
    {
        Vector3[] verts = new Vector3[0], norms = new Vector3[0];
        Vector2[] uvs = new Vector2[0];
        int[] indices = new int[0];
        SubMeshDescriptor[] subs = { new SubMeshDescriptor(0, 0) };

        public Mesh() { }

        public int vertexCount => verts.Length;
        public int subMeshCount => subs.Length;
        public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])(value ?? new Vector3[0]).Clone(); }
        public Vector3[] normals => (Vector3[])norms.Clone();
        public Vector2[] uv { get => (Vector2[])uvs.Clone(); set => uvs = (Vector2[])(value ?? new Vector2[0]).Clone(); }

        // All sub-meshes' triangles; setting them makes the mesh one sub-mesh.
        public int[] triangles
        {
            get => Enumerable.Range(0, subs.Length).SelectMany(Triangles).ToArray();
            set
            {
                int[] t = value ?? new int[0];
                if (t.Any(i => i < 0 || i >= verts.Length)) { Debug.LogError("Mesh.triangles: some indices are referencing out of bounds vertices."); return; }
                SetParts(new[] { t });
            }
        }

        int[] Triangles(int submesh)
        {
            SubMeshDescriptor d = subs[submesh];
            var result = new int[d.indexCount];
            Array.Copy(indices, d.indexStart, result, 0, Math.Min(d.indexCount, Math.Max(0, indices.Length - d.indexStart)));
            return result;
        }

        void SetParts(IList<int[]> parts)
        {
            subs = new SubMeshDescriptor[parts.Count];
            var all = new List<int>();
            for (int i = 0; i < parts.Count; i++)
            {
                subs[i] = new SubMeshDescriptor(all.Count, parts[i].Length);
                all.AddRange(parts[i]);
            }
            indices = all.ToArray();
        }

        public SubMeshDescriptor GetSubMesh(int index) => subs[index];
        /// <summary>
        /// The flags are ignored, and the range is not checked against the index buffer. Unity
        /// validates the indices unless DontValidateIndices is given.
        /// </summary>
        public void SetSubMesh(int index, SubMeshDescriptor desc, MeshUpdateFlags flags = MeshUpdateFlags.Default) => subs[index] = desc;

        // Each vertex's normal is the normalized sum of its triangles' (area-weighted) normals.
        public void RecalculateNormals()
        {
            var n = new Vector3[verts.Length];
            int[] t = triangles;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 face = Vector3.Cross(verts[t[i + 1]] - verts[t[i]], verts[t[i + 2]] - verts[t[i]]);
                n[t[i]] += face; n[t[i + 1]] += face; n[t[i + 2]] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            norms = n;
        }

        // Each instance brings its mesh's vertices (moved by its matrix when useMatrices) and one sub-mesh's triangles,
        // as one sub-mesh each, or all in one when mergeSubMeshes.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            var v = new List<Vector3>(); var n = new List<Vector3>(); var u = new List<Vector2>();
            var parts = new List<int[]>();
            CombineInstance[] used = combine.Where(ci => ci.mesh != null).ToArray();
            bool withNormals = used.All(ci => ci.mesh.norms.Length == ci.mesh.verts.Length);
            bool withUV = used.Any(ci => ci.mesh.uvs.Length > 0);
            foreach (CombineInstance ci in used)
            {
                Mesh m = ci.mesh;
                int start = v.Count;
                for (int i = 0; i < m.verts.Length; i++)
                {
                    v.Add(useMatrices ? ci.transform.MultiplyPoint(m.verts[i]) : m.verts[i]);
                    if (withNormals) n.Add(useMatrices ? ci.transform.MultiplyVector(m.norms[i]).normalized : m.norms[i]);
                    if (withUV) u.Add(i < m.uvs.Length ? m.uvs[i] : Vector2.zero);
                }
                parts.Add(m.Triangles(ci.subMeshIndex).Select(i => i + start).ToArray());
            }
            verts = v.ToArray();
            norms = n.ToArray();
            uvs = u.ToArray();
            SetParts(mergeSubMeshes ? new[] { parts.SelectMany(p => p).ToArray() } : parts);
        }
    }
}
