// Stand-in for the Unity engine's object model (GameObject, components, transforms), written for this project:
// no rendering, physics or audio device; Engine.cs runs the messages and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool _destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var component in Engine.Components())
            {
                if (type.IsInstanceOfType(component) && component.gameObject.activeInHierarchy)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            var aNull = ReferenceEquals(a, null) || a._destroyed;
            var bNull = ReferenceEquals(b, null) || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Compares references only, so a destroyed object is not Equals to null in this stub;
        /// Unity's Equals, like its ==, treats a destroyed object as null.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Gives the bare name, while Unity's ToString adds the type in brackets after the name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        private readonly Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            Engine._objects.Add(this);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && !_destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            Engine.Attach(this, component);
            Engine.Refresh(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (var component in _components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// This object first, then its active children depth-first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found)
        {
            foreach (var component in _components)
            {
                if (component is T)
                {
                    found.Add((T)(object)component);
                }
            }
            foreach (Transform child in _transform)
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Collect(found);
                }
            }
        }

        /// <summary>
        /// Calls the named method, private or not, on every component of this object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var component in _components.ToArray())
            {
                if (!component._destroyed)
                {
                    Engine.Invoke(component, methodName);
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return _gameObject.GetComponent(type);
        }

        public T GetComponentInChildren<T>()
        {
            return _gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _gameObject.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName)
        {
            _gameObject.SendMessage(methodName);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                Engine.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _live;
        internal bool _started;
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine at once up to its first yield; the frame loop resumes it after that.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + name + " is inactive.");
                return coroutine;
            }
            _coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in _coroutines)
            {
                coroutine._done = true;
            }
            _coroutines.Clear();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        [SerializeField]
        private Vector3 _localPosition;
        [SerializeField]
        private Vector3 _localScale = Vector3.one;
        [SerializeField]
        private Quaternion _localRotation = Quaternion.identity;

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        /// <summary>
        /// Setting the parent keeps the local values; the object wakes or sleeps with its new parent.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null)
                {
                    _parent._children.Remove(this);
                }
                _parent = value;
                if (value != null)
                {
                    value._children.Add(this);
                }
                Engine.Refresh(gameObject);
            }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        /// <summary>
        /// Matches only a direct child's exact name, so a path with slashes finds nothing here,
        /// whereas Unity's Find walks such a path down the hierarchy.
        /// </summary>
        public Transform Find(string childName)
        {
            return _children.Find(child => child.name == childName);
        }

        /// <summary>
        /// Adds the turn to each stored Euler angle separately, which agrees with Unity's Rotate
        /// only for turns about a single axis.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            var angles = localEulerAngles;
            localEulerAngles = new Vector3(angles.x + xAngle, angles.y + yAngle, angles.z + zAngle);
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }
    }

    public class Collider : Component
    {
        [SerializeField]
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public sealed class Coroutine
    {
        private readonly IEnumerator _routine;
        private double _resumeTime;
        private int _resumeFrame;
        internal bool _done;

        internal Coroutine(IEnumerator routine)
        {
            _routine = routine;
        }

        internal bool Due
        {
            get { return !_done && Engine.FrameCount >= _resumeFrame && Time._time + 1e-4 >= _resumeTime; }
        }

        internal void Step()
        {
            if (!_routine.MoveNext())
            {
                _done = true;
                return;
            }
            // Anything yielded other than WaitForSeconds waits just one frame in this stub, a
            // nested Coroutine included, whereas Unity waits for a nested coroutine to finish.
            var wait = _routine.Current as WaitForSeconds;
            _resumeTime = wait != null ? Time._time + wait._seconds : 0;
            _resumeFrame = Engine.FrameCount + 1;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
