// Stand-in for Unity (UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, MeshFilter, TrailRenderer,
// LineRenderer): renderers keep their materials, sorting, shadow settings and property blocks; they draw nothing.
// A renderer of missing art starts with the blank default material.
namespace UnityEngine
{
    using System.Collections.Generic;
    using UnityEngine.Rendering;

    public class Renderer : Component
    {
        // What belongs to this renderer alone: the material copies .material made, and the property blocks
        // (per material index; -1 for the whole renderer).
        sealed class Own
        {
            internal readonly Renderer self;
            internal readonly HashSet<Material> instances = new HashSet<Material>();
            internal readonly Dictionary<int, MaterialPropertyBlock> blocks = new Dictionary<int, MaterialPropertyBlock>();
            internal Own(Renderer self) { this.self = self; }
        }

        Material[] mats = { ArtPlaceholders.DefaultMaterial };
        Own own;
        Own O => own != null && own.self == this ? own : own = new Own(this);

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;

        public Material sharedMaterial
        {
            get => mats.Length > 0 ? mats[0] : null;
            set
            {
                mats = mats.Length == 0 ? new Material[1] : (Material[])mats.Clone();
                mats[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])mats.Clone();
            set => mats = (Material[])(value ?? new Material[0]).Clone();
        }

        // As in Unity, reading .material(s) gives this renderer its own copies of its shared materials, once.
        public Material material
        {
            get => Instance(0);
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < mats.Length; i++) Instance(i);
                return (Material[])mats.Clone();
            }
            set => sharedMaterials = value;
        }

        Material Instance(int index)
        {
            if (index >= mats.Length || mats[index] == null) return null;
            if (!O.instances.Contains(mats[index]))
            {
                var copy = new Material(mats[index]) { name = mats[index].name + " (Instance)" };
                mats = (Material[])mats.Clone();
                mats[index] = copy;
                O.instances.Add(copy);
            }
            return mats[index];
        }

        public void GetPropertyBlock(MaterialPropertyBlock properties) => GetPropertyBlock(properties, -1);
        public void GetPropertyBlock(MaterialPropertyBlock properties, int materialIndex) =>
            properties.CopyFrom(O.blocks.TryGetValue(materialIndex, out MaterialPropertyBlock b) ? b : null);

        public void SetPropertyBlock(MaterialPropertyBlock properties) => SetPropertyBlock(properties, -1);

        // A null block clears the renderer's (or that material's) block.
        public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex)
        {
            if (properties == null) { O.blocks.Remove(materialIndex); return; }
            var copy = new MaterialPropertyBlock();
            copy.CopyFrom(properties);
            O.blocks[materialIndex] = copy;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public bool updateWhenOffscreen { get; set; }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;   // Unity's serialized name, which a prefab placeholder sets
        OwnerMark instanced;

        public Mesh sharedMesh { get => m_Mesh; set { m_Mesh = value; instanced = null; } }

        // As in Unity, reading .mesh gives this filter its own copy of the shared mesh, once.
        public Mesh mesh
        {
            get
            {
                if (m_Mesh != null && instanced?.self != this)
                {
                    m_Mesh = Instantiate(m_Mesh);
                    instanced = new OwnerMark(this);
                }
                return m_Mesh;
            }
            set => sharedMesh = value;
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        public float startWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public AnimationCurve widthCurve { get; set; } = new AnimationCurve(new Keyframe(0f, 1f));
    }

    public sealed class LineRenderer : Renderer
    {
        // The line's point count is in the missing art: the line holds as many points as are set.
        Vector3[] points = new Vector3[0];

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= points.Length) System.Array.Resize(ref points, index + 1);
            points[index] = position;
        }
    }
}
