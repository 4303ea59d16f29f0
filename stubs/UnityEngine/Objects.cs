// Stand-in for Unity: objects, game objects, components, transforms and scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int instanceId = System.Threading.Interlocked.Increment(ref lastId);
        internal bool destroyed;
        string objectName = string.Empty;

        internal virtual bool IsDead => destroyed;

        public virtual string name { get => objectName; set => objectName = value ?? string.Empty; }

        static bool Alive(Object o) => (object)o != null && !o.IsDead;

        /// <summary>Unity's fake null: a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !Alive(a), bNull = !Alive(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);
        public override int GetHashCode() => instanceId;
        public override string ToString() => $"{name} ({GetType().Name})";

        public static Object Instantiate(Object original) => World.Current.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            World.Current.Clone(original, position, rotation);

        /// <summary>Deferred to the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj) { if (Alive(obj)) World.Current.DestroyLater(obj); }
        public static void DestroyImmediate(Object obj) { if (Alive(obj)) World.Current.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj) { if (Alive(obj)) World.Current.KeepOnLoad(obj); }
    }

    public sealed class GameObject : Object
    {
        internal readonly World world;
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool isActiveSelf = true;
        string goTag = "Untagged";
        int goLayer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            world = World.Current;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            base.name = name;
            world.Register(this);
        }

        public override string name
        {
            get => base.name;
            set { string old = base.name; base.name = value; world?.Reindex(this, old, null); }
        }

        public string tag
        {
            get => goTag;
            // Any string is accepted here and null becomes "Untagged", unlike Unity, which throws
            // when the tag is not defined in its tag manager.
            set { string old = goTag; goTag = value ?? "Untagged"; world.Reindex(this, null, old); }
        }

        /// <summary>
        /// Any int is stored in this stub, while Unity only accepts layers 0 to 31.
        /// </summary>
        public int layer { get => goLayer; set => goLayer = value; }
        public GameObject gameObject => this;
        public bool activeSelf => isActiveSelf;

        public bool activeInHierarchy =>
            isActiveSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (isActiveSelf == value) return;
            isActiveSelf = value;
            // Only a switch to active notifies the world. Deactivating just clears the flag,
            // unlike Unity, which calls OnDisable on the object's enabled behaviours.
            if (value) world.OnActivated(this);
        }

        public T AddComponent<T>() where T : Component => (T)world.AddComponent(this, typeof(T), true);

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (!c.destroyed && c is T t) return t;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (!c.destroyed && t.Name == type) return c;
            return null;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy) return null;
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            var list = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Light light => GetComponent<Light>();
        public NetworkView networkView => GetComponent<NetworkView>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();

        public void SendMessage(string methodName) => world.SendMessage(this, methodName, null, false, true);
        public void SendMessage(string methodName, object value) => world.SendMessage(this, methodName, value, true, true);

        public static GameObject Find(string name) => World.Current.FindByName(name);
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = World.Current.FindByTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) => World.Current.FindByTag(tag);
    }

    public class Component : Object
    {
        GameObject owner;
        internal override bool IsDead => destroyed || owner == null || owner.destroyed;
        internal void Attach(GameObject go) => owner = go;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }

        public T GetComponent<T>() where T : class => owner.GetComponent<T>();
        public Component GetComponent(string type) => owner.GetComponent(type);
        public T GetComponentInChildren<T>() where T : class => owner.GetComponentInChildren<T>();
        public T[] GetComponents<T>() where T : class => owner.GetComponents<T>();

        public Renderer renderer => owner.renderer;
        public Collider collider => owner.collider;
        public Light light => owner.light;
        public NetworkView networkView => owner.networkView;
        public Rigidbody rigidbody => owner.rigidbody;
        public Animation animation => owner.animation;
        public AudioSource audio => owner.audio;
        public Camera camera => owner.camera;

        public void SendMessage(string methodName) => owner.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);

        /// <summary>Copies this engine component's own state onto a fresh copy during Instantiate.</summary>
        internal virtual void CopyTo(Component copy, Func<object, object> remap) { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal override void CopyTo(Component copy, Func<object, object> remap) => ((Behaviour)copy).enabled = enabled;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal World.Handler[] phases;

        public void Invoke(string methodName, float time) => gameObject.world.AddInvoke(this, methodName, time);
    }

    public sealed class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        // The world pose, kept until this transform or one above it changes.
        bool worldValid;
        Vector3 worldPos, worldScale;
        Quaternion worldRot;

        public Vector3 localPosition { get => localPos; set { localPos = value; Invalidate(); } }
        public Quaternion localRotation { get => localRot; set { localRot = value.Normalized(); Invalidate(); } }
        public Vector3 localScale { get => localScl; set { localScl = value; Invalidate(); } }

        void Invalidate()
        {
            worldValid = false;
            foreach (Transform child in children) if (child.worldValid) child.Invalidate();
        }

        void Refresh()
        {
            if (worldValid) return;
            if (parentTransform == null) { worldPos = localPos; worldRot = localRot; worldScale = localScl; }
            else
            {
                worldRot = parentTransform.rotation * localRot;
                worldScale = Vector3.Scale(parentTransform.lossyScale, localScl);
                worldPos = parentTransform.TransformPoint(localPos);
            }
            worldValid = true;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 pos = position; Quaternion rot = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                Invalidate();
                // Only world position and rotation are restored, so the world scale follows the
                // new parent. Unity's parent setter also adjusts local scale to keep the world
                // scale.
                position = pos; rotation = rot;
            }
        }

        internal void DetachFromParent() { parentTransform?.children.Remove(this); parentTransform = null; Invalidate(); }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform FindChild(string name)
        {
            // Only direct children are matched, by exact name. Unity's Transform.Find also accepts
            // a path such as "a/b" that walks down through descendants.
            foreach (Transform child in children) if (child.gameObject.name == name) return child;
            return null;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 lossyScale { get { Refresh(); return worldScale; } }

        public Vector3 position
        {
            get { Refresh(); return worldPos; }
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get { Refresh(); return worldRot; }
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value.Normalized();
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x != 0 ? local.x / s.x : 0, s.y != 0 ? local.y / s.y : 0, s.z != 0 ? local.z / s.z : 0);
        }

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.World ? translation : TransformDirection(translation);

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRot * q;
            else rotation = q * rotation;
        }
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) localRotation = localRot * q;
            else rotation = q * rotation;
        }

        internal override void CopyTo(Component copy, Func<object, object> remap)
        {
            var t = (Transform)copy;
            t.localPosition = localPosition; t.localRotation = localRot; t.localScale = localScale;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
