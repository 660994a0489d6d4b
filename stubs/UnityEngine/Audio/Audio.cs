// Stand-in for UnityEngine.Audio: an AudioMixer keeps its exposed parameters, groups and snapshots; nothing sounds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public List<AudioMixerGroup> groups { get; } = new List<AudioMixerGroup>();

        public List<AudioMixerSnapshot> snapshots { get; } = new List<AudioMixerSnapshot>();

        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public AudioMixerSnapshot currentSnapshot { get; internal set; }

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);

        public bool ClearFloat(string name) => parameters.Remove(name);

        public AudioMixerGroup AddGroup(string name)
        {
            AudioMixerGroup group = new AudioMixerGroup { name = name, audioMixer = this };
            groups.Add(group);
            return group;
        }

        public AudioMixerSnapshot AddSnapshot(string name)
        {
            AudioMixerSnapshot snapshot = new AudioMixerSnapshot { name = name, audioMixer = this };
            snapshots.Add(snapshot);
            return snapshot;
        }

        public AudioMixerGroup[] FindMatchingGroups(string subPath) => groups.Where(g => subPath == null || g.name.Contains(subPath)).ToArray();

        public AudioMixerSnapshot FindSnapshot(string name) => snapshots.FirstOrDefault(s => s.name == name);

        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
        {
            int best = 0;
            for (int i = 1; i < weights.Length; i++)
            {
                if (weights[i] > weights[best])
                {
                    best = i;
                }
            }
            if (snapshots.Length > 0)
            {
                currentSnapshot = snapshots[best];
            }
        }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; internal set; }

        public void TransitionTo(float timeToReach) => audioMixer.currentSnapshot = this;
    }
}
