// Stand-in for the Unity engine (UnityEngine): the world of game objects, their components and
// the messages sent to their scripts. Plain, without rendering; only what this project calls.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal virtual bool destroyed => false;

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, Quaternion.identity);
        }

        /// <summary>
        /// The rotation argument is ignored here and the copy keeps the original's angles, unlike
        /// Unity, which applies the rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.transform.position = position;
            copy.Activate();
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Only game objects can be destroyed in this stub, since a component fails the cast.
            // Unity removes just that component.
            Engine.doomed.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).keep = true;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.All<T>().Find(c => true);
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.All<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true, dead, keep, prefab;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        internal override bool destroyed => dead;

        // In a scene (not a prefab), not destroyed, and active with all its parents.
        internal bool Live => !dead && active && (transform.parent == null ? !prefab : transform.parent.gameObject.Live);

        public void SetActive(bool value)
        {
            bool was = Live;
            active = value;
            if (!was)
            {
                Activate();
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (Live && !Engine.building)
            {
                component.Woken();
            }
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently here, while Unity's default
            // SendMessage logs an error for a missing receiver.
            foreach (Component c in components.ToArray())
            {
                (c as MonoBehaviour)?.Call(methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.Live && o.name == name);
        }

        internal void Activate()
        {
            if (Live && !Engine.building)
            {
                foreach (Component c in components.ToArray())
                {
                    c.Woken();
                }
                foreach (Transform child in transform.children.ToArray())
                {
                    child.gameObject.Activate();
                }
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component c in components.GetRange(1, components.Count - 1))
            {
                copy.components.Add(c.Clone(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        internal void Kill()
        {
            dead = true;
            transform.parent = null;
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Kill();
            }
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        internal override bool destroyed => gameObject.dead;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        // Called when the component comes into an active scene object.
        internal virtual void Woken()
        {
        }

        internal virtual Component Clone(GameObject to)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = to;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public virtual bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void Woken()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
        }

        internal override Component Clone(GameObject to)
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone(to);
            copy.awoken = copy.started = false;
            return copy;
        }

        internal void Call(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.timers.RemoveAll(t => t.owner == this && t.routine == null);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Timer timer = new Engine.Timer { owner = this, routine = routine };
            Engine.timers.Add(timer);
            timer.Resume();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Only position passes to children in this stub. Rotation and scale are plain values that
    /// children don't inherit, unlike in Unity.
    /// </summary>
    public class Transform : Component
    {
        private Vector3 world;
        private Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get { return world; }
            set
            {
                Vector3 move = value - world;
                world = value;
                foreach (Transform child in children)
                {
                    child.position += move;
                }
            }
        }

        public Transform parent
        {
            get { return up; }
            set
            {
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }

        public Transform Find(string n)
        {
            // Matches direct children by name only. Unity's Transform.Find also takes paths with
            // slashes.
            return children.Find(c => c.gameObject.name == n);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
