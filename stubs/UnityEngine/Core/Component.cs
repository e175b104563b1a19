// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity's engine is not available here):
// the GameObject accessors, enabled with OnEnable/OnDisable, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each accessor forwards to the GameObject set through AttachTo; with no owner, only transform
    /// and name cope, and the others throw.
    /// </summary>
    public class Component : Object
    {
        private GameObject owner;

        internal void AttachTo(GameObject _owner)
        {
            owner = _owner;
        }

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner != null ? owner.transform : null; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public new string name
        {
            get { return owner != null ? owner.name : base.name; }
            set { if (owner != null) { owner.name = value; } else { base.name = value; } }
        }

        public bool CompareTag(string _tag)
        {
            return owner.CompareTag(_tag);
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type _type) { return owner.GetComponent(_type); }
        public bool TryGetComponent<T>(out T _component) { return owner.TryGetComponent(out _component); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public void GetComponents<T>(List<T> _results) { owner.GetComponents(_results); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool _includeInactive) { return owner.GetComponentInChildren<T>(_includeInactive); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool _includeInactive) { return owner.GetComponentsInChildren<T>(_includeInactive); }
        public void GetComponentsInChildren<T>(bool _includeInactive, List<T> _results) { owner.GetComponentsInChildren(_includeInactive, _results); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public T GetComponentInParent<T>(bool _includeInactive) { return owner.GetComponentInParent<T>(_includeInactive); }
        public T[] GetComponentsInParent<T>() { return owner.GetComponentsInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool _includeInactive) { return owner.GetComponentsInParent<T>(_includeInactive); }

        public void SendMessage(string _methodName) { owner.SendMessage(_methodName); }
        public void SendMessage(string _methodName, object _value) { owner.SendMessage(_methodName, _value); }
        public void SendMessage(string _methodName, object _value, SendMessageOptions _options) { owner.SendMessage(_methodName, _value, _options); }
        public void SendMessage(string _methodName, SendMessageOptions _options) { owner.SendMessage(_methodName, _options); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) { return; }
                isEnabled = value;
                PlayerLoop.EnabledChanged(this);
            }
        }

        internal void SetEnabledWithoutNotify(bool _value)
        {
            isEnabled = _value;
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && gameObject != null && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; } = true;

        public static void print(object _message)
        {
            Debug.Log(_message);
        }

        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, _routine);
        }

        public Coroutine StartCoroutine(string _methodName)
        {
            // A name with no matching method makes GetMethod return null, so this line throws,
            // whereas Unity logs an error and starts nothing.
            IEnumerator routine = (IEnumerator)GetType().GetMethod(_methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            return StartCoroutine(routine);
        }

        public void StopCoroutine(Coroutine _routine)
        {
            Coroutines.Stop(_routine);
        }

        public void StopCoroutine(IEnumerator _routine)
        {
            Coroutines.Stop(this, _routine);
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }

        public void Invoke(string _methodName, float _time)
        {
            Invokes.Add(this, _methodName, _time, -1f);
        }

        public void InvokeRepeating(string _methodName, float _time, float _repeatRate)
        {
            Invokes.Add(this, _methodName, _time, _repeatRate);
        }

        public void CancelInvoke()
        {
            Invokes.Cancel(this, null);
        }

        public void CancelInvoke(string _methodName)
        {
            Invokes.Cancel(this, _methodName);
        }

        public bool IsInvoking()
        {
            return Invokes.IsInvoking(this, null);
        }

        public bool IsInvoking(string _methodName)
        {
            return Invokes.IsInvoking(this, _methodName);
        }
    }
}
