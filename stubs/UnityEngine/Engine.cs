// Stand-in for the Unity player loop: scene building, messages by name, frames, coroutines and
// the destroy queue. The host and the tests run every frame through Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static float fixedTime;
        internal static bool inFixedStep;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
        }

        public static void Frame()
        {
            SceneManager.LoadPending();
            Time.frameCount++;
            Time.time += Time.deltaTime;
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                RunStarts();
                inFixedStep = true;
                Send("FixedUpdate");
                Physics.Step();
                inFixedStep = false;
            }
            RunStarts();
            Send("Update");
            RunRoutines();
            foreach (var item in destroyQueue.Where(d => d.time <= Time.time).ToList())
            {
                destroyQueue.Remove(item);
                Kill(item.target is GameObject g ? Tree(g).SelectMany(o => o.components.Cast<Object>().Prepend(o)) : new[] { item.target });
            }
            Input.EndFrame();
        }

        public static void Quit()
        {
            foreach (Component c in objects.SelectMany(g => g.components).ToList())
            {
                Call(c, "OnApplicationQuit");
            }
            Clear();
            PlayerPrefs.Save();
        }

        internal static void Clear()
        {
            Kill(objects.SelectMany(g => g.components.Cast<Object>().Prepend(g)));
            destroyQueue.Clear();
            routines.Clear();
        }

        internal static void Build(Action build)
        {
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            Wake(objects.SelectMany(g => g.components));
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
            {
                foreach (GameObject g in Tree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        static bool Enabled(Component c)
        {
            return !(c is Behaviour b) || b.enabled;
        }

        internal static void Wake(IEnumerable<Component> components)
        {
            if (building)
            {
                return;
            }
            foreach (Component c in components.ToList())
            {
                if (Object.Alive(c) && c.gameObject.activeInHierarchy)
                {
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        Call(c, "Awake");
                    }
                    if (Enabled(c) && !c.enabledSent && c.gameObject.activeInHierarchy)
                    {
                        c.enabledSent = true;
                        Call(c, "OnEnable");
                    }
                }
            }
        }

        internal static void Disable(IEnumerable<Component> components)
        {
            foreach (Component c in components.Where(c => c.enabledSent).ToList())
            {
                c.enabledSent = false;
                Call(c, "OnDisable");
            }
        }

        static void Kill(IEnumerable<Object> targets)
        {
            List<Object> list = targets.Where(Object.Alive).ToList();
            List<Component> components = list.OfType<Component>().ToList();
            Disable(components);
            foreach (Component c in components.Where(c => c.awoken))
            {
                Call(c, "OnDestroy");
            }
            foreach (Object o in list)
            {
                o.destroyed = true;
                if (o is GameObject g)
                {
                    objects.Remove(g);
                    g.transform.SetParentRaw(null);
                }
                else
                {
                    ((Component)o).owner.components.Remove((Component)o);
                }
            }
        }

        static void RunStarts()
        {
            List<Component> waiting;
            while ((waiting = Live().Where(c => !c.started && c.awoken && Enabled(c)).ToList()).Count > 0)
            {
                foreach (Component c in waiting.Where(c => Object.Alive(c) && c.gameObject.activeInHierarchy))
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
        }

        internal static List<Component> Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
        }

        static void Send(string message)
        {
            foreach (Component c in Live().Where(c => c.started))
            {
                if (Object.Alive(c) && c.gameObject.activeInHierarchy && Enabled(c))
                {
                    Call(c, message);
                }
            }
        }

        /// <summary>
        /// This sends even to an inactive target and silently skips a message no component defines,
        /// whereas Unity's SendMessage ignores inactive objects and by default logs an error for a
        /// missing receiver.
        /// </summary>
        internal static void Send(GameObject target, string message, object argument)
        {
            foreach (Component c in target.components.ToList())
            {
                Call(c, message, argument);
            }
        }

        internal static void Call(Component c, string message, params object[] args)
        {
            MethodInfo method;
            Type type = c.GetType();
            if (!methods.TryGetValue((type, message), out method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= args.Length);
                }
                methods[(type, message)] = method;
            }
            if (method != null)
            {
                Report(() => method.Invoke(c, args.Take(method.GetParameters().Length).ToArray()));
            }
        }

        /// <summary>
        /// Exceptions from messages and coroutines are printed to standard output as type, message
        /// and only the first stack line, and the frame carries on; Unity also carries on but
        /// writes the whole exception to its log.
        /// </summary>
        internal static void Report(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace?.Split('\n').FirstOrDefault());
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            Resume(routine);
            return new Coroutine();
        }

        static void Resume(Routine routine)
        {
            routines.Remove(routine);
            bool more = false;
            Report(() => more = routine.body.MoveNext());
            if (more)
            {
                // Only WaitForSeconds delays by time here; any other yielded value, a nested
                // coroutine or IEnumerator included, resumes on the next frame, where Unity waits
                // for a nested coroutine to finish.
                WaitForSeconds wait = routine.body.Current as WaitForSeconds;
                routine.resumeAt = Time.time + (wait != null ? wait.seconds : 0f);
                routine.frame = Time.frameCount;
                routines.Add(routine);
            }
        }

        static void RunRoutines()
        {
            foreach (Routine routine in routines.ToList())
            {
                if (!Object.Alive(routine.owner) || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < Time.frameCount && routine.resumeAt <= Time.time)
                {
                    Resume(routine);
                }
            }
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(source, map);
            // Every instance field of each copied component is set, including private ones without
            // SerializeField, where Unity's Instantiate carries over only serialized fields;
            // references into the copied tree are remapped to the copies, as in Unity.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    CopyFields(t, pair.Key, pair.Value, map);
                }
            }
            building = wasBuilding;
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            // The clone's root is always made active here, while Unity's Instantiate gives an
            // inactive copy of an inactive original.
            copy.SetActive(true);
            Wake(Tree(copy).SelectMany(g => g.components));
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        static void CopyFields(Type type, object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                field.SetValue(to, CopyValue(field.GetValue(from), map));
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            object mapped = null;
            if (value == null || map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !(value is string) && !(value is Delegate) && !(value is Object))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                for (Type t = type; t != null; t = t.BaseType)
                {
                    CopyFields(t, value, copy, map);
                }
                return copy;
            }
            return value;
        }
    }
}
