// Stand-in for the Unity player's loop: the scene's objects, Unity's messages by reflection
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, ...), end-of-frame destroys, scene
// loads through the builders the host registered, and one frame at a time (see Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Loop
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static string activeSceneName = "";

        private static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> pendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
        private static readonly List<GameObject> deferred = new List<GameObject>();
        private static int buildDepth;
        private static int creationCounter;

        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            Dictionary<string, MethodInfo> byName;
            if (!messageCache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                messageCache[type] = byName;
            }
            string key = name + "/" + argCount;
            MethodInfo found;
            if (byName.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                    break;
            }
            byName[key] = found;
            return found;
        }

        internal static object Send(Object target, string message, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), message, args.Length);
            if (m == null)
                return null;
            return Call(target, m, args);
        }

        internal static object Call(Object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
            }
            return null;
        }

        // ---- scene membership ----

        internal static void AddToScene(GameObject go)
        {
            go.creationOrder = ++creationCounter;
            sceneObjects.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (go.isAsset)
                return;
            Register(c);
            if (!go.activeInHierarchy)
                return;
            if (buildDepth > 0)
            {
                deferred.Add(go);
                return;
            }
            ActivateComponent(c);
        }

        private static void Register(Component c)
        {
            if (c is MonoBehaviour)
                behaviours.Add((MonoBehaviour)c);
            else if (c is Collider2D)
                colliders.Add((Collider2D)c);
            else if (c is Camera)
                cameras.Add((Camera)c);
        }

        private static void Unregister(Component c)
        {
            if (c is MonoBehaviour)
                behaviours.Remove((MonoBehaviour)c);
            else if (c is Collider2D)
                colliders.Remove((Collider2D)c);
            else if (c is Camera)
                cameras.Remove((Camera)c);
        }

        // A GameObject put under an asset (a prefab) leaves the scene with its children.
        internal static void MoveToAssets(GameObject go)
        {
            go.isAsset = true;
            sceneObjects.Remove(go);
            foreach (Component c in go.components)
                Unregister(c);
            foreach (Transform child in go.transform.children)
                MoveToAssets(child.gameObject);
        }

        // Makes a clone (built outside the scene) part of the scene, with messages if it is active.
        internal static void AddTreeToScene(GameObject root)
        {
            AddTreeToSceneNoMessages(root);
            if (root.activeInHierarchy)
                Activate(root);
        }

        private static void AddTreeToSceneNoMessages(GameObject go)
        {
            go.isAsset = false;
            AddToScene(go);
            foreach (Component c in go.components)
                Register(c);
            foreach (Transform child in go.transform.children)
                AddTreeToSceneNoMessages(child.gameObject);
        }

        internal static int RootIndex(GameObject go)
        {
            int index = 0;
            foreach (GameObject o in sceneObjects)
            {
                if (o == go)
                    return index;
                if (!o.destroyed && o.transform.parent == null)
                    index++;
            }
            return 0;
        }

        internal static void SetRootIndex(GameObject go, int index)
        {
            if (!sceneObjects.Remove(go))
                return;
            int roots = 0;
            for (int i = 0; i < sceneObjects.Count; i++)
            {
                GameObject o = sceneObjects[i];
                if (o.destroyed || o.transform.parent != null)
                    continue;
                if (roots == index)
                {
                    sceneObjects.Insert(i, go);
                    return;
                }
                roots++;
            }
            sceneObjects.Add(go);
        }

        internal static IEnumerable<Component> FindActive(Type type)
        {
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                        yield return c;
                }
            }
        }

        // ---- activation ----

        internal static void Activate(GameObject go)
        {
            if (buildDepth > 0)
            {
                deferred.Add(go);
                return;
            }
            ActivateTree(go);
        }

        private static void ActivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                    return;
                if (!c.destroyed)
                    ActivateComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                if (child.gameObject.activeSelf && child.parent == go.transform)
                    ActivateTree(child.gameObject);
            }
        }

        private static void ActivateComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
            {
                c.OnActivated();
                return;
            }
            if (!mb.awakeCalled)
            {
                mb.awakeCalled = true;
                Send(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null)
                {
                    c.OnDeactivated();
                    continue;
                }
                if (mb.enableCalled)
                {
                    mb.enableCalled = false;
                    Send(mb, "OnDisable");
                }
                Coroutines.StopAll(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
            }
        }

        internal static void EnableBehaviour(MonoBehaviour mb)
        {
            if (buildDepth > 0)
            {
                deferred.Add(mb.gameObject);
                return;
            }
            ActivateComponent(mb);
        }

        internal static void DisableBehaviour(MonoBehaviour mb)
        {
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Send(mb, "OnDisable");
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject)
                DestroyGameObject((GameObject)obj);
            else if (obj is Component)
                DestroyComponent((Component)obj);
            else
                obj.destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (!go.isAsset && go.activeInHierarchy)
                Deactivate(go);
            SendOnDestroy(go);
            Transform parent = go.transform.parent;
            if (parent != null)
                parent.children.Remove(go.transform);
            MarkDestroyed(go);
        }

        private static void SendOnDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awakeCalled && !mb.destroyed)
                {
                    mb.awakeCalled = false;
                    Send(mb, "OnDestroy");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                SendOnDestroy(child.gameObject);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour)
                    Coroutines.StopAll((MonoBehaviour)c);
            }
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.enableCalled)
                {
                    mb.enableCalled = false;
                    Send(mb, "OnDisable");
                }
                if (mb.awakeCalled)
                {
                    mb.awakeCalled = false;
                    Send(mb, "OnDestroy");
                }
                Coroutines.StopAll(mb);
            }
            else if (!c.gameObject.isAsset && c.gameObject.activeInHierarchy)
            {
                c.OnDeactivated();
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        private static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                List<Object> due = new List<Object>();
                for (int i = pendingDestroys.Count - 1; i >= 0; i--)
                {
                    if (pendingDestroys[i].Value <= Time.time)
                    {
                        due.Insert(0, pendingDestroys[i].Key);
                        pendingDestroys.RemoveAt(i);
                    }
                }
                if (due.Count == 0)
                    break;
                foreach (Object o in due)
                    DestroyNow(o);
            }
        }

        private static void Compact()
        {
            sceneObjects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(o => o.destroyed);
            colliders.RemoveAll(o => o.destroyed);
            cameras.RemoveAll(o => o.destroyed);
        }

        // ---- scenes ----

        internal static void RequestLoad(string sceneName, AsyncOperation op)
        {
            pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
        }

        private static void ProcessLoads()
        {
            while (pendingLoads.Count > 0)
            {
                KeyValuePair<string, AsyncOperation> load = pendingLoads[0];
                // A queued load waits here for as long as allowSceneActivation is false. Once it
                // is let through, LoadNow tears down the old scene and runs the whole builder at
                // the start of one Step, rather than over several frames as an asynchronous load
                // in Unity does.
                if (load.Value != null && !load.Value.allowSceneActivation)
                    return;
                pendingLoads.RemoveAt(0);
                LoadNow(load.Key, load.Value);
            }
        }

        private static void LoadNow(string sceneName, AsyncOperation op)
        {
            Action build;
            if (!sceneBuilders.TryGetValue(sceneName, out build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings (no builder registered).");
                return;
            }
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad)
                    DestroyGameObject(go);
            }
            Compact();
            activeSceneName = sceneName;
            Build(build);
            if (op != null)
                op.Complete();
        }

        // Runs a scene builder; Awake/OnEnable wait until the whole scene is built, as in Unity.
        private static void Build(Action build)
        {
            buildDepth++;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                buildDepth--;
            }
            if (buildDepth > 0)
                return;
            List<GameObject> toActivate = new List<GameObject>(deferred);
            deferred.Clear();
            foreach (GameObject go in toActivate)
            {
                if (!go.destroyed && !go.isAsset && go.activeInHierarchy)
                    ActivateTree(go);
            }
        }

        // ---- the frame ----

        internal static void Step()
        {
            Time.Advance();
            Input.NewFrame();
            ProcessLoads();
            RunStarts();
            // Only Update is sent here: Step calls no FixedUpdate and no LateUpdate, which Unity's
            // player loop calls as well.
            RunUpdates();
            Coroutines.Tick();
            // Triggers are checked after Update and the coroutines, so OnTriggerEnter2D arrives
            // late in the frame. In Unity, the physics step and its trigger messages come before
            // Update.
            Physics2D.CheckTriggers();
            ProcessDestroys();
            Compact();
        }

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.startCalled || !mb.enableCalled || mb.destroyed || !mb.gameObject.activeInHierarchy)
                        continue;
                    mb.startCalled = true;
                    any = true;
                    IEnumerator routine = Send(mb, "Start") as IEnumerator;
                    if (routine != null && !mb.destroyed && mb.gameObject.activeInHierarchy)
                        mb.StartCoroutine(routine);
                }
            }
        }

        private static void RunUpdates()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.startCalled || !mb.enableCalled || mb.destroyed || !mb.gameObject.activeInHierarchy)
                    continue;
                MethodInfo update = FindMethod(mb.GetType(), "Update", 0);
                if (update != null)
                    Call(mb, update, new object[0]);
            }
        }

        internal static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awakeCalled && mb.enableCalled)
                    Send(mb, message, args);
            }
        }

        internal static void Reset()
        {
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null)
                    DestroyGameObject(go);
            }
            sceneObjects.Clear();
            behaviours.Clear();
            colliders.Clear();
            cameras.Clear();
            sceneBuilders.Clear();
            pendingDestroys.Clear();
            pendingLoads.Clear();
            deferred.Clear();
            buildDepth = 0;
            activeSceneName = "";
            Coroutines.Reset();
            Physics2D.Reset();
        }
    }
}
