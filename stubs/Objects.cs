// Stand-in for Unity's scene objects: Object, GameObject, MonoBehaviour and Transform, with the
// lifecycle order the scripts rely on (Awake, OnEnable, Start, Update, OnDisable).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>A live copy of a GameObject (a loaded prefab), with new components of the same classes.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here, and its new components keep default field
            // values; Unity's Instantiate takes any Object and copies its components' serialized
            // fields.
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)");
            foreach (var c in source.components)
                copy.AddComponent(c.GetType());
            return copy as T;
        }

        /// <summary>
        /// A component passed here fails the cast; Unity's DestroyImmediate also destroys a single
        /// component.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            ((GameObject)obj).Destroy();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        readonly bool live;
        bool active = true;

        public readonly Transform transform = new Transform();

        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>A prefab asset is not live: it is never found, updated or woken.</summary>
        internal GameObject(string name, bool live)
        {
            this.name = name;
            this.live = live;
            if (live)
                Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && live && !destroyed;

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.active && o.name == name);
        }

        public T AddComponent<T>() where T : MonoBehaviour
        {
            return (T)AddComponent(typeof(T));
        }

        internal MonoBehaviour AddComponent(Type type)
        {
            var c = (MonoBehaviour)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
                Enable(c);
            return c;
        }

        /// <summary>
        /// Here an object's coroutines keep running after SetActive(false); Unity stops them when
        /// the GameObject is deactivated.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == active)
                return;
            active = value;
            if (live)
                foreach (var c in components.ToArray())
                    if (value)
                        Enable(c);
                    else
                        c.Call("OnDisable");
        }

        /// <summary>
        /// A component without that method is skipped silently; Unity's SendMessage logs an error
        /// when no component receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToArray())
                c.Call(methodName, value);
        }

        static void Enable(MonoBehaviour c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                c.Call("Awake");
            }
            c.Call("OnEnable");
        }

        internal void Destroy()
        {
            if (activeInHierarchy)
                foreach (var c in components.ToArray())
                    c.Call("OnDisable");
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(this);
        }
    }

    public class MonoBehaviour : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1);
        }

        /// <summary>Calls the method after time seconds of game time, then every repeatRate seconds (once if negative).</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Start(this, Invoking(methodName, time, repeatRate), methodName);
        }

        IEnumerator Invoking(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Call(methodName);
                if (repeatRate < 0)
                    yield break;
                yield return new WaitForSeconds(repeatRate);
            }
        }

        public void CancelInvoke()
        {
            Engine.Stop(this, invoke => invoke != null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.Stop(this, invoke => invoke == methodName);
        }

        /// <summary>Runs the coroutine to its first yield at once, then on from the frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Start(this, routine, null);
        }

        public void StopAllCoroutines()
        {
            Engine.Stop(this, invoke => invoke == null);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>Calls a method found by name, private ones too; an exception in it is logged, as Unity does.</summary>
        internal void Call(string methodName, params object[] args)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public class Transform
    {
        public Vector3 eulerAngles;

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // Angles are added axis by axis, so a negative turn can leave a negative angle; Unity
            // composes rotations as quaternions and reports eulerAngles from 0 to 360.
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
