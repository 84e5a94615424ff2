// Stand-in for Unity (UnityEngine.Material, MaterialPropertyBlock, Shader): materials keep the properties, textures
// and keywords the scripts set, by name or by Shader.PropertyToID id, and give them back. Nothing is drawn.
namespace UnityEngine
{
    using System.Collections.Generic;

    // The values of a material or a property block, keyed by property id.
    internal sealed class PropertyStore
    {
        internal readonly object self;
        internal readonly Dictionary<int, object> values = new Dictionary<int, object>();
        internal readonly HashSet<string> keywords = new HashSet<string>();

        internal PropertyStore(object self, PropertyStore from = null)
        {
            this.self = self;
            if (from != null) CopyFrom(from);
        }

        internal void CopyFrom(PropertyStore from)
        {
            values.Clear();
            foreach (var kv in from.values) values[kv.Key] = kv.Value;
            keywords.Clear();
            keywords.UnionWith(from.keywords);
        }

        internal void Set(int id, object value) => values[id] = value;
        internal T Get<T>(int id, T otherwise) => values.TryGetValue(id, out object v) && v is T t ? t : otherwise;
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        // A shader's source is art the tree lacks: a blank shader declares Unity's two basic properties.
        internal readonly HashSet<int> declared = new HashSet<int> { PropertyToID("_Color"), PropertyToID("_MainTex") };

        Shader(string name) { this.name = name; }

        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(name ?? "", out int id)) ids[name ?? ""] = id = ids.Count + 1;
                return id;
            }
        }

        // Any name gives the one (blank) shader of that name.
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (shaders)
            {
                // Unity's Shader.Find returns null for a name it cannot find; this stub instead
                // makes a blank shader for any name, and makes it anew if the stored one was
                // destroyed.
                if (!shaders.TryGetValue(name, out Shader s) || !s) shaders[name] = s = new Shader(name);
                return s;
            }
        }
    }

    public class Material : Object
    {
        static readonly int colorId = Shader.PropertyToID("_Color"), mainTexId = Shader.PropertyToID("_MainTex");

        PropertyStore store;
        Shader shaderRef;
        int queue = -1;

        // Instantiate copies the fields: a copy takes the values of the store it shares, then keeps its own.
        PropertyStore Store => store != null && store.self == this ? store : store = new PropertyStore(this, store);

        Material() { }   // for Instantiate

        public Material(Shader shader) { shaderRef = shader; name = shader != null ? shader.name : ""; }

        public Material(Material source)
        {
            shaderRef = source.shaderRef;
            name = source.name;
            queue = source.queue;
            store = new PropertyStore(this, source.Store);
        }

        public Shader shader { get => shaderRef; set => shaderRef = value; }

        // The shader's queue (Geometry, 2000) unless the material sets its own.
        public int renderQueue { get => queue >= 0 ? queue : 2000; set => queue = value; }

        public Color color { get => GetColor(colorId); set => SetColor(colorId, value); }
        public Texture mainTexture { get => GetTexture(mainTexId); set => SetTexture(mainTexId, value); }

        public bool HasProperty(string name) => HasProperty(Shader.PropertyToID(name));
        /// <summary>
        /// In Unity only the shader's properties count. This stub also counts any property that was
        /// set on the material.
        /// </summary>
        public bool HasProperty(int id) => Store.values.ContainsKey(id) || shaderRef != null && shaderRef.declared.Contains(id);

        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int id, Color value) => Store.Set(id, value);
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public Color GetColor(int id) => Store.Get(id, id == colorId ? Color.white : Color.clear);
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int id, float value) => Store.Set(id, value);
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int id) => Store.Get(id, 0f);
        public void SetInt(string name, int value) => SetFloat(name, value);
        public void SetVector(string name, Vector4 value) => Store.Set(Shader.PropertyToID(name), value);
        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public void SetTexture(int id, Texture value) => Store.Set(id, value);
        public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));
        public Texture GetTexture(int id) => Store.Get<Texture>(id, null);

        public void EnableKeyword(string keyword) => Store.keywords.Add(keyword);
        public bool IsKeywordEnabled(string keyword) => Store.keywords.Contains(keyword);
    }

    public sealed class MaterialPropertyBlock
    {
        readonly PropertyStore store = new PropertyStore(null);

        internal void CopyFrom(MaterialPropertyBlock other)
        {
            if (other != null) store.CopyFrom(other.store);
            else store.CopyFrom(new PropertyStore(null));
        }

        public void Clear() => store.values.Clear();
        public void SetColor(string name, Color value) => store.Set(Shader.PropertyToID(name), value);
        public void SetColor(int id, Color value) => store.Set(id, value);
        public void SetVector(string name, Vector4 value) => store.Set(Shader.PropertyToID(name), value);
        public void SetVector(int id, Vector4 value) => store.Set(id, value);
        public void SetTexture(string name, Texture value) => store.Set(Shader.PropertyToID(name), value);
        public void SetTexture(int id, Texture value) => store.Set(id, value);
    }
}
