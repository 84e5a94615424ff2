// Stand-in for Unity (the imported art: textures, sprites, materials, fonts, sounds, clips, controllers, mixers,
// timelines): the game's art is not in the tree, so an asset is a blank placeholder of its type named after its path.
// Art files shipped under data/Resources load through Resources as such placeholders (PNG pixels, WAV lengths and a
// controller's clip names are read, and a Wavefront OBJ model's vertices and triangles, where the game's code reads a
// mesh's geometry); For(type, path) makes the placeholder of an asset that has no file.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using UnityEngine.Audio;
    using UnityEngine.Timeline;

    internal static class ArtPlaceholders
    {
        internal const int BlankSize = 4;
        internal const float BlankSeconds = 1f;
        static readonly Dictionary<(Type, string), Object> made = new Dictionary<(Type, string), Object>();
        static Material defaultMaterial;

        internal static Material DefaultMaterial => defaultMaterial ? defaultMaterial : defaultMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" };

        [ModuleInitializer]
        internal static void RegisterLoaders()
        {
            Resources.RegisterLoader(typeof(Texture2D), LoadImage, ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".exr");
            Resources.RegisterLoader(typeof(Material), file => Blank(typeof(Material), file), ".mat");
            Resources.RegisterLoader(typeof(AudioClip), LoadSound, ".wav", ".mp3", ".ogg", ".aif", ".aiff");
            Resources.RegisterLoader(typeof(Font), file => Blank(typeof(Font), file), ".ttf", ".otf", ".fontsettings");
            Resources.RegisterLoader(typeof(RuntimeAnimatorController), LoadController, ".controller", ".overrideController");
            Resources.RegisterLoader(typeof(AnimationClip), file => Blank(typeof(AnimationClip), file), ".anim");
            Resources.RegisterLoader(typeof(AudioMixer), file => Blank(typeof(AudioMixer), file), ".mixer");
            Resources.RegisterLoader(typeof(TimelineAsset), file => Blank(typeof(TimelineAsset), file), ".playable");
            Resources.RegisterLoader(typeof(Mesh), LoadModel, ".obj");
        }

        // The blank asset of this type for a path, made once; null for a type that is not art.
        internal static Object For(Type type, string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            lock (made)
            {
                if (made.TryGetValue((type, path), out Object asset) && asset) return asset;
                asset = Blank(type, path);
                if (asset != null) made[(type, path)] = asset;
                return asset;
            }
        }

        internal static Object Blank(Type type, string path)
        {
            string name = Path.GetFileNameWithoutExtension(path.Replace('\\', '/').TrimEnd('/'));
            Object asset;
            if (type == typeof(Texture) || type == typeof(Texture2D)) asset = BlankTexture(name);
            else if (type == typeof(Sprite)) asset = new Sprite();
            else if (type == typeof(Material)) asset = new Material(Shader.Find("Standard"));
            else if (type == typeof(Shader)) return Shader.Find(name);
            else if (type == typeof(Font)) asset = new Font();
            else if (type == typeof(AudioClip)) asset = new AudioClip(name, (int)(44100 * BlankSeconds), 44100);
            else if (type == typeof(AnimationClip)) asset = BlankClip(name);
            else if (type == typeof(RuntimeAnimatorController)) asset = new RuntimeAnimatorController();
            else if (type == typeof(AudioMixer)) asset = new AudioMixer();
            else if (type == typeof(TimelineAsset) || type == typeof(Playables.PlayableAsset)) asset = ScriptableObject.CreateInstance<TimelineAsset>();
            else if (type == typeof(Mesh)) asset = new Mesh();
            else return null;
            asset.name = name;
            return asset;
        }

        static Texture2D BlankTexture(string name) => new Texture2D(BlankSize, BlankSize) { name = name };

        internal static AnimationClip BlankClip(string name) => new AnimationClip { name = name, length = BlankSeconds };

        static Object LoadImage(string file)
        {
            Texture2D t = BlankTexture(Path.GetFileNameWithoutExtension(file));
            t.LoadImage(File.ReadAllBytes(file));
            return t;
        }

        // A controller file names its clips, one a line: "name", its length in seconds where it matters (else the blank
        // length), then "loop" for a looping one and "function@time" for each event the clip calls; the first clip is the
        // default state. Empty: none.
        static Object LoadController(string file)
        {
            var controller = (RuntimeAnimatorController)Blank(typeof(RuntimeAnimatorController), file);
            foreach (string line in File.ReadAllLines(file))
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                AnimationClip clip = BlankClip(words[0]);
                float length = 0;
                bool timed = words.Length > 1 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out length);
                if (timed) clip.length = length;
                foreach (string word in words.Skip(timed ? 2 : 1))
                    if (word == "loop") clip.isLooping = true;
                    else clip.AddEvent(new AnimationEvent { functionName = word.Split('@')[0], time = Float(word.Split('@')[1]) });
                controller.clips.Add(clip);
            }
            return controller;
        }

        // An OBJ model: its vertices ("v x y z") and triangles ("f a b c", counted from 1).
        static Object LoadModel(string file)
        {
            var vertices = new List<Vector3>();
            var triangles = new List<int>();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 4 && p[0] == "v")
                    vertices.Add(new Vector3(Float(p[1]), Float(p[2]), Float(p[3])));
                else if (p.Length == 4 && p[0] == "f")
                    for (int i = 1; i < 4; i++) triangles.Add(int.Parse(p[i].Split('/')[0]) - 1);
            }
            return new Mesh { vertices = vertices.ToArray(), triangles = triangles.ToArray() };
        }

        static float Float(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

        // A WAV file's header gives the clip's real length; other formats get the blank length.
        static Object LoadSound(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            byte[] b = File.ReadAllBytes(file);
            if (b.Length < 44 || b[0] != 'R' || b[1] != 'I' || b[8] != 'W') return Blank(typeof(AudioClip), file);
            int channels = 1, frequency = 44100, bits = 16;
            for (int at = 12; at + 8 <= b.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(b, at, 4);
                int size = BitConverter.ToInt32(b, at + 4);
                if (id == "fmt ") { channels = BitConverter.ToInt16(b, at + 10); frequency = BitConverter.ToInt32(b, at + 12); bits = BitConverter.ToInt16(b, at + 22); }
                if (id == "data") return new AudioClip(name, Math.Min(size, b.Length - at - 8) / Math.Max(1, channels * bits / 8), frequency);
                at += 8 + size + (size & 1);
            }
            return Blank(typeof(AudioClip), file);
        }
    }
}
