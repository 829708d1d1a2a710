// Stand-in for Unity's Animator: parameters and the played state are stored, nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [EngineLink] readonly Dictionary<string, float> m_Params = new Dictionary<string, float>();
        [EngineLink] string m_State = "";
        public float speed = 1f;

        // Host-facing: the last state passed to Play.
        public string currentState { get { return m_State; } }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { m_State = stateName; }
        public void SetBool(string name, bool value) { m_Params[name] = value ? 1f : 0f; }
        public bool GetBool(string name) { return Get(name) != 0f; }
        // Without a controller no transition consumes a trigger: it stays set until ResetTrigger.
        public void SetTrigger(string name) { m_Params[name] = 1f; }
        public void ResetTrigger(string name) { m_Params[name] = 0f; }
        public void SetFloat(string name, float value) { m_Params[name] = value; }
        public float GetFloat(string name) { return Get(name); }
        public void SetInteger(string name, int value) { m_Params[name] = value; }
        public int GetInteger(string name) { return (int)Get(name); }

        float Get(string name)
        {
            float v;
            return m_Params.TryGetValue(name, out v) ? v : 0f;
        }
    }
}
