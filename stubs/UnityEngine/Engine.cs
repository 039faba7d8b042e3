/*
 * A stand-in for the Unity engine: the world and its frame loop. The example drives it one fixed
 * frame at a time. Per frame: pending Starts, Updates, coroutines, 2D physics, destroys, then a
 * pending scene load. Messages (Awake, Start, Update, OnTriggerEnter2D...) are methods found by
 * name, private ones included.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 1f / 30f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static bool building;
        internal static int frameCount;

        /// <summary>For the example: the objects at the top of the hierarchy, in order.</summary>
        public static GameObject[] RootObjects { get { return roots.ToArray(); } }

        /// <summary>Set by Application.Quit; the example's loop ends on it.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>Runs one frame of FrameStep seconds with the input the example has set.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameStep;
            Time.time += FrameStep;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour m && m.awoken && !m.started && Runs(m))
                {
                    m.started = true;
                    Send(m, "Start");
                }
            }
            // Only Start and Update are sent from the frame loop. FixedUpdate and LateUpdate,
            // which Unity also calls, are never sent.
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour m && m.started && Runs(m))
                {
                    Send(m, "Update");
                }
            }
            foreach (Coroutine r in routines.ToArray())
            {
                if (r.stepped < frameCount && Time.time >= r.resumeAt - 0.0001f && routines.Contains(r))
                {
                    Step(r);
                }
            }
            // 2D physics steps once per frame here, after Update and the coroutines, by the
            // frame's own step. Unity steps it in its fixed update loop, before Update.
            Physics2D.Simulate(FrameStep);
            DestroyPending();
            Input.EndFrame();
            SceneManagement.SceneManager.LoadPending();
        }

        private static bool Runs(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Adds the component. As the engine's serialization does, serialized arrays and strings
        /// that are left null start out empty.
        /// </summary>
        internal static void Attach(GameObject go, Component c)
        {
            foreach (FieldInfo f in Serialized(c.GetType()))
            {
                if (f.GetValue(c) != null)
                {
                    continue;
                }
                if (f.FieldType.IsArray)
                {
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
                else if (f.FieldType == typeof(string))
                {
                    f.SetValue(c, "");
                }
            }
            c.owner = go;
            go.components.Add(c);
            components.Add(c);
        }

        /// <summary>Awake for the scripts of every object under go that is active in the hierarchy.</summary>
        internal static void Awaken(GameObject go)
        {
            if (building || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour m && !m.awoken && !m.destroyed && go.activeInHierarchy)
                {
                    m.awoken = true;
                    // No OnEnable follows Awake here, unlike Unity, which sends OnEnable right
                    // after Awake to each enabled script.
                    Send(m, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        internal static void AwakenAll()
        {
            foreach (GameObject root in roots.ToArray())
            {
                Awaken(root);
            }
        }

        internal static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T t && !c.destroyed)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        internal static GameObject Find(GameObject go, string[] path)
        {
            if (!go.activeInHierarchy)
            {
                return null;
            }
            if (go.name == path[path.Length - 1] && Matches(go.transform.parent, path, path.Length - 2))
            {
                return go;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                GameObject found = Find(child.gameObject, path);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static bool Matches(Transform parent, string[] path, int index)
        {
            if (index < 0)
            {
                return true;
            }
            return parent != null && parent.name == path[index] && Matches(parent.parent, path, index - 1);
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            if (t.parentTransform != null)
            {
                t.parentTransform.children.Remove(t);
            }
            else
            {
                roots.Remove(t.gameObject);
            }
            t.parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(t);
            }
            else
            {
                roots.Add(t.gameObject);
            }
        }

        /// <summary>Calls a message method by name if the component's type has one.</summary>
        internal static object Send(Component c, string name, params object[] args)
        {
            MethodInfo method = FindMethod(c.GetType(), name, args.Length);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + " in " + c.GetType().Name + "." + name + ": " + e.InnerException.Message
                    + "\n" + e.InnerException.StackTrace);
                return null;
            }
        }

        private static MethodInfo FindMethod(Type type, string name, int count)
        {
            string key = type.FullName + "." + name + "/" + count;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == count)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        internal static Coroutine StartRoutine(Behaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive");
                return null;
            }
            Coroutine r = new Coroutine { owner = owner, routine = routine };
            routines.Add(r);
            Step(r);
            return r;
        }

        private static void Step(Coroutine r)
        {
            r.stepped = frameCount;
            bool more;
            try
            {
                more = r.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + " in a coroutine of " + r.owner.name + ": " + e.Message + "\n" + e.StackTrace);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.routine.Current as WaitForSeconds;
            // Any other yielded value resumes on the next frame, a yielded Coroutine included,
            // while Unity waits for a yielded Coroutine to finish.
            r.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
        }

        /// <summary>Ends the coroutines whose object is destroyed or no longer active.</summary>
        internal static void StopRoutines()
        {
            routines.RemoveAll(r => r.owner.destroyed || !r.owner.gameObject.activeInHierarchy);
        }

        private static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                else
                {
                    roots.Remove(go);
                }
                // Nothing is sent to the destroyed scripts: no OnDisable and no OnDestroy, both of
                // which Unity sends.
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                components.Remove(c);
            }
            StopRoutines();
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                components.Remove(c);
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>Destroys every root object that is not kept across scene loads.</summary>
        internal static void ClearScene()
        {
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.keepOnLoad)
                {
                    DestroyNow(root);
                }
            }
            pendingDestroy.Clear();
            Physics2D.Forget();
        }

        /// <summary>
        /// Copies a game object (or a component's game object) with its children and components.
        /// Serialized fields (public or [SerializeField]) are copied; references into the copied
        /// hierarchy point at the copies.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, Vector3? position, bool worldPlaced, Quaternion rotation = default(Quaternion)) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, map);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            foreach (KeyValuePair<Object, Object> entry in map)
            {
                if (entry.Key is Component from && !(from is Transform))
                {
                    pairs.Add(new KeyValuePair<Component, Component>(from, (Component)entry.Value));
                }
            }
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            if (parent != null)
            {
                Reparent(copy.transform, parent);
            }
            if (worldPlaced)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            else if (parent == null)
            {
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
                copy.transform.localScale = source.transform.lossyScale;
            }
            Awaken(copy);
            return (T)map[original];
        }

        private static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveQuietly(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rect)
            {
                ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            }
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                    Attach(copy, made);
                    map[c] = made;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, map);
                Reparent(childCopy.transform, copy.transform);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialized(from.GetType()))
            {
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        /// <summary>The fields the engine serializes: public or [SerializeField], and writable.</summary>
        private static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A public field marked [NonSerialized] still counts here, so Clone copies it,
                    // while Unity neither serializes nor copies such a field.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly)
                    {
                        yield return f;
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Other values, such as an instance of a [Serializable] class or a Dictionary, are
            // shared by reference with the copy. Unity copies a serializable class by value and
            // does not copy a Dictionary at all.
            return value;
        }
    }

    public sealed class Coroutine
    {
        internal Behaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int stepped;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
