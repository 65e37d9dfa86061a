/*
 * Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
 * MonoBehaviour): names, tags, active flags, components, Instantiate copies and Destroy. A destroyed
 * object compares equal to null and gets nothing more from the engine. Not the engine's code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    /// <summary>
    /// Object.Destroy only queues a GameObject; any other Object, such as a component, is left in
    /// place. Unity destroys components too.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
        internal bool dead;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.dead;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    }
                }
            }
            copy.name += "(Clone)";
            copy.asset = false;
            copy.transform.parentTransform = null;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Activate(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = (GameObject)original.MemberwiseClone();
            map[original] = copy;
            copy.components = new List<Component>();
            foreach (Component c in original.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.Cloned();
                map[c] = k;
                copy.components.Add(k);
            }
            Engine.objects.Add(copy);
            foreach (Transform child in original.transform)
            {
                copy.transform.children.Add(Clone(child.gameObject, map).transform);
            }
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is GameObject g) Engine.destroys.Add((g, Engine.time + t));
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool asset;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !dead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is Behaviour b && !Engine.Quiet(this) && activeInHierarchy) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (dead || activeSelf == value) return;
            List<GameObject> wasActive = Engine.Tree(this).Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            if (Engine.Quiet(this)) return;
            if (value) Engine.Activate(this);
            else wasActive.ForEach(Engine.Sleep);
        }

        /// <summary>
        /// In this stub a tag that no object has gives null. Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) =>
            Engine.Active().FirstOrDefault(g => g.tag == tag);

        /// <summary>
        /// The primitive gets only a renderer with a material named Default. In Unity a primitive
        /// also gets a mesh filter and a collider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var g = new GameObject(type.ToString());
            g.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Default" };
            return g;
        }

        /// <summary>Calls the named method, private and static ones too, on each behaviour that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (dead) return;
            foreach (Behaviour b in GetComponents<Behaviour>()) Engine.Call(b, methodName, value);
        }
    }

    public enum PrimitiveType { Cube }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started, enabledSent;
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (dead || isEnabled == value) return;
                isEnabled = value;
                if (Engine.Quiet(gameObject) || !gameObject.activeInHierarchy) return;
                if (value) Engine.Wake(this);
                else if (enabledSent)
                {
                    enabledSent = false;
                    Engine.Call(this, "OnDisable");
                }
            }
        }

        internal override void Cloned() => awoken = started = enabledSent = false;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public static void print(object message) => Console.WriteLine(message);
    }
}
