// Stand-in for the game engine's runtime (UnityEngine.SceneManagement): the scene's objects, the frame
// loop, coroutines, Instantiate and Destroy, messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Runs the whole scene in place of the engine. roots holds the top objects. Frame advances
    /// time and calls Start once on each awoken, enabled behaviour, then Update. It then steps the
    /// waiting coroutines, calls LateUpdate and finally unlinks the objects that Destroy queued.
    /// Messages are found by name and parameter count through reflection, and a message or
    /// coroutine step that throws is logged rather than passed on. Clone copies a hierarchy by
    /// building fresh components and copying their serialised fields, remapping references that
    /// point inside the copied tree, then runs Awake and OnEnable for the active part.
    /// </summary>
    public static class SceneManager
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int readyFrame;
        }

        internal static bool Busy
        {
            get { return routines.Count > 0; }
        }

        internal static void Reset()
        {
            roots.Clear();
            routines.Clear();
            doomed.Clear();
        }

        // every object of the scene, depth-first in hierarchy order, active or not
        internal static List<GameObject> All()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                Walk(root, all);
            }
            return all;
        }

        static void Walk(GameObject obj, List<GameObject> all)
        {
            all.Add(obj);
            foreach (Transform child in obj.transform.children)
            {
                Walk(child.gameObject, all);
            }
        }

        static List<Behaviour> Live()
        {
            return All().SelectMany(o => o.components.OfType<Behaviour>()).ToList();
        }

        internal static void Frame()
        {
            Time.Advance();
            foreach (Behaviour b in Live())
            {
                if (b && !b.started && b.awoken && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine)
                    {
                        StartCoroutine((MonoBehaviour)b, routine);
                    }
                }
            }
            Each("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (Ready(r))
                {
                    Step(r);
                }
            }
            Each("LateUpdate");
            foreach (GameObject obj in doomed.ToArray())
            {
                Unlink(obj);
            }
            doomed.Clear();
        }

        static void Each(string method)
        {
            foreach (Behaviour b in Live())
            {
                if (b && b.started && b.isActiveAndEnabled)
                {
                    Call(b, method);
                }
            }
        }

        /// <summary>
        /// Any yielded value other than an AsyncOperation or a CustomYieldInstruction resumes on
        /// the next frame, so a yielded IEnumerator that is not a CustomYieldInstruction is not
        /// waited for here; Unity runs such a yielded coroutine and resumes only when it ends.
        /// </summary>
        static bool Ready(Routine r)
        {
            object wait = r.body.Current;
            if (wait is AsyncOperation op)
            {
                return op.isDone;
            }
            if (wait is CustomYieldInstruction custom)
            {
                return !custom.keepWaiting;
            }
            return Time.frameCount >= r.readyFrame;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            routines.Remove(r);
            if (more)
            {
                r.readyFrame = Time.frameCount + 1;
                routines.Add(r);
            }
        }

        // calls a message method on a component, public or not, and logs what it throws
        internal static object Call(Component target, string method, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), method, args.Length);
            if (m == null)
            {
                return null;
            }
            return Invoke(m, target, args);
        }

        internal static MethodInfo Find(Type type, string method, int count)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                return null;
            }
        }

        internal static void Broadcast(GameObject obj, string method, object[] args)
        {
            List<MonoBehaviour> receivers = new List<MonoBehaviour>(obj.components.OfType<MonoBehaviour>());
            foreach (Transform child in obj.transform.children)
            {
                receivers.AddRange(child.gameObject.GetComponentsInChildren<MonoBehaviour>());
            }
            bool received = false;
            foreach (MonoBehaviour mb in receivers)
            {
                MethodInfo m = Find(mb.GetType(), method, args.Length);
                if (m != null)
                {
                    received = true;
                    Invoke(m, mb, args);
                }
            }
            if (!received)
            {
                Debug.LogError("BroadcastMessage " + method + " has no receiver!");
            }
        }

        internal static void Awaken(Component component)
        {
            if (component is Behaviour b && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.enabled)
                {
                    Call(b, "OnEnable");
                }
            }
        }

        internal static void Activated(GameObject obj)
        {
            List<GameObject> all = new List<GameObject>();
            Walk(obj, all);
            foreach (GameObject o in all.Where(o => o.activeInHierarchy))
            {
                foreach (Component c in o.components.ToArray())
                {
                    if (c is Behaviour b && b.awoken)
                    {
                        if (b.enabled)
                        {
                            Call(b, "OnEnable");
                        }
                    }
                    else
                    {
                        Awaken(c);
                    }
                }
            }
        }

        /// <summary>
        /// Only GameObjects are queued; destroying a component does nothing in this stub, while
        /// Unity removes that component at the end of the frame.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj is GameObject g && !doomed.Contains(g))
            {
                doomed.Add(g);
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy is called on the removed objects' behaviours here, unlike
        /// Unity, which calls them when it destroys an object.
        /// </summary>
        static void Unlink(GameObject obj)
        {
            if (obj.transform.parent != null)
            {
                obj.transform.parent.children.Remove(obj.transform);
            }
            roots.Remove(obj);
            List<GameObject> all = new List<GameObject>();
            Walk(obj, all);
            foreach (GameObject o in all)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
        }

        // Instantiate: clones the whole hierarchy of the original; references into it are remapped
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, pair.Value, map);
                }
            }
            roots.Add(copy);
            if (copy.activeInHierarchy)
            {
                Activated(copy);
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = (Component)Activator.CreateInstance(c.GetType());
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = CloneTree(child.gameObject, map).transform;
                childCopy.parent = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        // the fields the engine serialises: public or [SerializeField], of a kind it can keep
        static IEnumerable<FieldInfo> Serialised(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Instance | BindingFlags.DeclaredOnly))
                {
                    // Fields of type object count as serialised here and are copied by
                    // Instantiate, which Unity's serialiser does not do.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && Kept(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool Kept(Type t)
        {
            if (t.IsArray)
            {
                return Kept(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Kept(t.GetGenericArguments()[0]);
            }
            return t == typeof(object) || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialised(from.GetType()))
            {
                f.SetValue(to, Copy(f.GetValue(from), map));
            }
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            if (!Kept(value.GetType()))
            {
                return null;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Copy(array.GetValue(i), map), i);
                }
                return copy;
            }
            object result = Activator.CreateInstance(value.GetType(), true);
            if (value is IList list)
            {
                foreach (object item in list)
                {
                    ((IList)result).Add(Copy(item, map));
                }
                return result;
            }
            CopyFields(value, result, map);
            return result;
        }

        // AddComponent: a null serialised string becomes "", a null list, array or serialisable class a new one
        internal static void SetDefaults(object component)
        {
            foreach (FieldInfo f in Serialised(component.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(component) != null || t == typeof(object) || typeof(Object).IsAssignableFrom(t) || t.IsValueType)
                {
                    continue;
                }
                f.SetValue(component, t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true));
            }
        }
    }
}
