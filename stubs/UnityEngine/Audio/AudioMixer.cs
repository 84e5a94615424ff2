// Stand-in for Unity (UnityEngine.Audio.AudioMixer, AudioMixerGroup): a mixer keeps the exposed parameters scripts
// set. Its groups are in the mixer asset the tree lacks: a path no group has yet gets a blank group of that path, kept
// for the next lookups.
namespace UnityEngine.Audio
{
    using System.Collections.Generic;
    using System.Linq;

    public class AudioMixerGroup : Object
    {
        internal readonly string path;

        internal AudioMixerGroup(string path)
        {
            this.path = path;
            name = path.Substring(path.LastIndexOf('/') + 1);
        }
    }

    public class AudioMixer : Object
    {
        sealed class Own
        {
            internal readonly AudioMixer self;
            internal readonly Dictionary<string, float> values = new Dictionary<string, float>();
            internal readonly List<AudioMixerGroup> groups = new List<AudioMixerGroup>();
            internal Own(AudioMixer self) { this.self = self; }
        }

        Own own;
        Own O => own != null && own.self == this ? own : own = new Own(this);

        internal AudioMixer() { }

        public bool SetFloat(string name, float value) { O.values[name] = value; return true; }

        public bool GetFloat(string name, out float value) => O.values.TryGetValue(name, out value);

        // The groups whose path ("Master/Sfx") holds the sub-path, in the hierarchy's order.
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            subPath = (subPath ?? "").Trim('/');
            if (subPath.Length == 0) subPath = "Master";
            if (!O.groups.Any(g => g.path == subPath || g.path.EndsWith("/" + subPath))) O.groups.Add(new AudioMixerGroup(subPath));
            return O.groups.Where(g => g.path.Contains(subPath)).OrderBy(g => g.path, System.StringComparer.Ordinal).ToArray();
        }
    }
}
