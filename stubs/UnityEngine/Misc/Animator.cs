// Stand-in for Unity's Animator: parameters are stored, nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [EngineLink] readonly Dictionary<string, float> m_Params = new Dictionary<string, float>();

        public void Play(string stateName) { }
        public void SetBool(string name, bool value) { m_Params[name] = value ? 1f : 0f; }
        public bool GetBool(string name) { return m_Params.TryGetValue(name, out float v) && v != 0f; }
        // Without a controller no transition consumes a trigger: it stays set.
        public void SetTrigger(string name) { m_Params[name] = 1f; }
    }
}
