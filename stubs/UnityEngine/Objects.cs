// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
// Real: the hierarchy, active state, components, messages found by name, coroutines, cloning and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }

        public static implicit operator bool(Object exists) { return !ReferenceEquals(exists, null) && !exists.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !(a ? true : false), bNull = !(b ? true : false);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && !this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            // For an object that is neither GameObject nor Component, this stub makes a shallow
            // copy: reference fields such as lists stay shared with the original, and the name
            // gets no "(Clone)" suffix. Unity creates a new object with its own copy of the
            // serialized data and names it with "(Clone)".
            if (go == null && comp == null) return (Object)original.MemberwiseClone();
            GameObject source = go ?? comp.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = source.CloneInto(map, null);
            clone.name = source.name + "(Clone)";
            foreach (object o in map.Values) if (o is Component) RemapFields((Component)o, map);
            clone.AwakeTree();
            return go != null ? (Object)clone : (Object)map[comp];
        }

        static void RemapFields(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v == null) continue;
                    object mapped;
                    if (map.TryGetValue(v, out mapped)) { f.SetValue(c, mapped); continue; }
                    Array arr = v as Array;
                    if (arr != null) { Array copy = (Array)arr.Clone(); for (int i = 0; i < copy.Length; i++) { object e = copy.GetValue(i); if (e != null && map.TryGetValue(e, out mapped)) copy.SetValue(mapped, i); } f.SetValue(c, copy); continue; }
                    IList list = v as IList;
                    if (list != null && v.GetType().IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) copy.Add(e != null && map.TryGetValue(e, out mapped) ? mapped : e);
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        public static void Destroy(Object obj)
        {
            if (obj) PlayerLoop.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go != null) go.DestroyTree();
            else if (obj is Component) ((Component)obj).DestroyComponent();
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go != null) go.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal bool keepOnLoad;
        internal readonly List<Component> components = new List<Component>();
        bool activeSelf = true;
        readonly Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            all.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is accepted in this stub. Unity only allows layers 0 to 31 and logs an error for
        /// any other value.
        /// </summary>
        public int layer { get; set; }

        public bool activeInHierarchy { get { return activeSelf && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool before = activeInHierarchy;
            activeSelf = value;
            if (before != activeInHierarchy) ActiveChanged();
        }

        public void SetActiveRecursively(bool state)
        {
            bool before = activeInHierarchy;
            SetSelfRecursively(state);
            if (before || activeInHierarchy) ActiveChanged();
        }

        void SetSelfRecursively(bool state)
        {
            activeSelf = state;
            foreach (Transform c in tr.children) c.gameObject.SetSelfRecursively(state);
        }

        // Sends Awake/OnEnable/OnDisable down the tree to match the new active state.
        internal void ActiveChanged()
        {
            if (activeInHierarchy) AwakeTree();
            else
            {
                foreach (Component c in components.ToArray()) if (c is Behaviour) ((Behaviour)c).ChangeEnabledState(false);
                foreach (Transform c in tr.children.ToArray()) c.gameObject.ActiveChanged();
            }
        }

        internal void AwakeTree()
        {
            if (!activeInHierarchy || destroyed) return;
            foreach (Component c in components.ToArray()) if (c is Behaviour) ((Behaviour)c).ChangeEnabledState(true);
            foreach (Transform c in tr.children.ToArray()) c.gameObject.AwakeTree();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is Behaviour && activeInHierarchy) ((Behaviour)c).ChangeEnabledState(true);
            return c;
        }

        // Puts a new component on this object (and in the physics world if it takes part).
        Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is Rigidbody) Physics.bodies.Add((Rigidbody)c);
            if (c is BoxCollider) Physics.boxes.Add((BoxCollider)c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform c in tr.children)
            {
                T found = c.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components) if (c is T && !c.destroyed) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform c in tr.children) c.gameObject.Collect(list, includeInactive);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).Call(methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            // This stub never reports a missing receiver here, whatever options says. Unity, under
            // RequireReceiver, logs an error when no object in the hierarchy has the method.
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform c in tr.children.ToArray()) c.gameObject.BroadcastMessage(methodName, parameter, options);
        }

        internal GameObject CloneInto(Dictionary<object, object> map, Transform parent)
        {
            GameObject clone = new GameObject(name);
            clone.activeSelf = activeSelf;
            clone.layer = layer;
            map[this] = clone;
            map[tr] = clone.tr;
            clone.tr.CopyFrom(tr);
            if (parent != null) clone.tr.SetParentInternal(parent);
            foreach (Component c in components)
            {
                if (c == tr || c.destroyed) continue;
                map[c] = clone.Attach(c.CloneComponent());
            }
            foreach (Transform child in tr.children) child.gameObject.CloneInto(map, clone.tr);
            return clone;
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform c in tr.children.ToArray()) c.gameObject.DestroyTree();
            foreach (Component c in components.ToArray()) c.DestroyComponent();
            destroyed = true;
            tr.SetParentInternal(null);
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go != null ? go.transform : null; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }

        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }

        internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }

        internal virtual void DestroyComponent()
        {
            if (destroyed) return;
            if (this is Behaviour) ((Behaviour)this).ChangeEnabledState(false);
            if (this is MonoBehaviour && ((MonoBehaviour)this).awoken) ((MonoBehaviour)this).Call("OnDestroy", null);
            destroyed = true;
            if (go != null) go.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool enabledSelf = true;
        internal bool running;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (go != null) ChangeEnabledState(value && go.activeInHierarchy);
            }
        }

        // Brings the behaviour to the running state `on` (Awake once, then OnEnable/OnDisable).
        internal virtual void ChangeEnabledState(bool on) { running = on && enabledSelf; }

        internal override Component CloneComponent()
        {
            Behaviour b = (Behaviour)base.CloneComponent();
            b.running = false;
            return b;
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal bool done;
        internal int startFrame;
    }

    public class YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override void ChangeEnabledState(bool on)
        {
            bool was = running;
            if (on && !awoken && go.activeInHierarchy)
            {
                awoken = true;
                PlayerLoop.Register(this);
                Call("Awake", null);
                if (destroyed) return;
            }
            base.ChangeEnabledState(on);
            if (running && !was) Call("OnEnable", null);
            else if (!running && was) { Call("OnDisable", null); coroutines.Clear(); }
        }

        internal override Component CloneComponent()
        {
            MonoBehaviour m = (MonoBehaviour)base.CloneComponent();
            m.awoken = m.started = false;
            m.coroutines = new List<Coroutine>();
            return m;
        }

        // Calls the message method `name` declared on this behaviour's class or a base, public or not.
        internal bool Call(string name, object arg)
        {
            MethodInfo m = FindMessage(GetType(), name, arg);
            if (m == null) return false;
            object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
            if (result is IEnumerator) StartCoroutine((IEnumerator)result);
            return true;
        }

        static readonly Dictionary<(Type, string, Type), MethodInfo> cache = new Dictionary<(Type, string, Type), MethodInfo>();

        static MethodInfo FindMessage(Type type, string name, object arg)
        {
            var key = (type, name, arg == null ? null : arg.GetType());
            MethodInfo found;
            lock (cache)
                if (cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))))
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            lock (cache) cache[key] = found;
            return found;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this, startFrame = Time.frameCount };
            co.stack.Push(routine);
            coroutines.Add(co);
            PlayerLoop.Step(co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Transform parent
        {
            get { return parentT; }
            set
            {
                // Unity keeps the world position, rotation and scale when re-parenting.
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = lossyScale;
                bool before = go.activeInHierarchy;
                // Nothing here stops a transform from being made a child of itself or of one of
                // its own descendants. Unity refuses such a parent and logs an error.
                SetParentInternal(value);
                position = pos;
                rotation = rot;
                Vector3 ps = parentT != null ? parentT.lossyScale : Vector3.one;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                if (before != go.activeInHierarchy) go.ActiveChanged();
            }
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        internal void SetParentInternal(Transform p)
        {
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
        }

        internal void CopyFrom(Transform t) { localPos = t.localPos; localRot = t.localRot; localScl = t.localScl; }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 ps = parentT != null ? parentT.lossyScale : Vector3.one;
                return new Vector3(ps.x * localScl.x, ps.y * localScl.y, ps.z * localScl.z);
            }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPos, localRot, localScl);
                return parentT != null ? parentT.localToWorldMatrix * local : local;
            }
        }

        public Vector3 position
        {
            get { return parentT != null ? parentT.localToWorldMatrix.MultiplyPoint(localPos) : localPos; }
            set { localPos = parentT != null ? parentT.localToWorldMatrix.inverse.MultiplyPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentT != null ? parentT.rotation * localRot : localRot; }
            set { localRot = parentT != null ? Quaternion.Inverse(parentT.rotation) * value : value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 InverseTransformPoint(Vector3 p) { return localToWorldMatrix.inverse.MultiplyPoint(p); }

        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }

        // Finds a descendant by name or by a "child/grandchild" path.
        public Transform Find(string n)
        {
            Transform cur = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in cur.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }

        /// <summary>
        /// Destroying a Transform on its own does nothing in this stub, and no error is logged.
        /// Unity refuses to destroy a Transform and logs an error.
        /// </summary>
        internal override void DestroyComponent() { }
    }
}
