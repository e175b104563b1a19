// Stand-in for UnityEngine.Animator (Unity's engine is not available here): keeps the parameters set; nothing is animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1,
        CullCompletely = 2
    }

    /// <summary>Parameters by name, so Get returns what Set stored; a trigger reads as a true bool until it is reset.</summary>
    public class Animator : Behaviour
    {
        [Serializable]
        private class Parameter
        {
            public string name;
            public float value;
        }

        private List<Parameter> parameters = new List<Parameter>();
        private float speedValue = 1f;
        private AnimatorCullingMode cullingModeValue = AnimatorCullingMode.AlwaysAnimate;
        private string stateName = "";
        private float stateNormalizedTime;

        public float speed
        {
            get { return speedValue; }
            set { speedValue = value; }
        }

        public AnimatorCullingMode cullingMode
        {
            get { return cullingModeValue; }
            set { cullingModeValue = value; }
        }

        public void SetBool(string _name, bool _value)
        {
            Set(_name, _value ? 1f : 0f);
        }

        public void SetFloat(string _name, float _value)
        {
            Set(_name, _value);
        }

        public float GetFloat(string _name)
        {
            return Get(_name);
        }

        public void SetTrigger(string _name)
        {
            Set(_name, 1f);
        }

        /// <summary>Records the state asked for; nothing is played.</summary>
        public void Play(string _stateName, int _layer = -1, float _normalizedTime = float.NegativeInfinity)
        {
            stateName = _stateName;
            stateNormalizedTime = _normalizedTime;
        }

        private void Set(string _name, float _value)
        {
            foreach (Parameter parameter in parameters)
            {
                if (parameter.name == _name)
                {
                    parameter.value = _value;
                    return;
                }
            }
            // Any name is accepted here, and a name not yet known is added as a new parameter;
            // Unity's Animator has only its controller's parameters and warns about an unknown
            // name.
            parameters.Add(new Parameter { name = _name, value = _value });
        }

        private float Get(string _name)
        {
            foreach (Parameter parameter in parameters)
            {
                if (parameter.name == _name) { return parameter.value; }
            }
            // An unknown name gives 0 here with no message, where Unity also logs a warning.
            return 0f;
        }
    }
}
