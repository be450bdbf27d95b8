// A stand-in for the Unity engine: objects, components and messages, run for real by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies a GameObject and its components' fields into the scene; Awake runs at once.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
            copy.transform.position = position;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                // Components are copied field by field, so a reference to another object still
                // points at the original. Unity instead clones the hierarchy and points references
                // inside it at the copies.
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) { b.awoken = b.started = false; b.routines = new List<MonoBehaviour.Routine>(); }
                copy.components.Add(clone);
            }
            Engine.Awake(copy);
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            // The object leaves the scene at once, and a component passed here is ignored. Unity
            // destroys after the current update and also removes components.
            if (obj is GameObject g) Engine.scene.Remove(g);
        }
    }

    public class GameObject : Object
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();
        internal readonly List<Component> components = new();
        public bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        // Calls the named method on a script, as a coroutine when it returns IEnumerator; false when it has none.
        internal static bool Invoke(MonoBehaviour b, string method, object value)
        {
            var key = (b.GetType(), method, value == null ? 0 : 1);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == key.Item3);
            if (m == null) return false;
            if (m.Invoke(b, value == null ? null : new[] { value }) is IEnumerator routine) b.StartCoroutine(routine);
            return true;
        }

        internal bool Call(string method, object value)
        {
            bool found = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) found |= Invoke(b, method, value);
            return found;
        }

        public void SendMessage(string method, object value = null)
        {
            if (!Call(method, value)) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        /// <summary>
        /// Reaches only this object, unlike Unity, which also sends to its children.
        /// </summary>
        public void BroadcastMessage(string method) { SendMessage(method); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.scene.Where(g => g.active && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Routine { public IEnumerator body; public int frame; public double wake; }
        internal bool awoken, started;
        internal List<Routine> routines = new();

        // Runs to the first yield; Engine resumes it on later frames.
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine };
            if (Step(r)) routines.Add(r);
        }

        internal void Resume()
        {
            foreach (var r in routines.ToList())
                if (r.frame < Engine.frameCount && Engine.time >= r.wake && !Step(r)) routines.Remove(r);
        }

        static bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = Engine.frameCount;
            r.wake = r.body.Current is WaitForSeconds w ? Engine.time + w.seconds : 0;
            return true;
        }
    }
}
