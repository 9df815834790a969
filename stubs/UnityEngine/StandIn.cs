// Stand-in for the Unity engine, not Unity itself: the player loop. StandIn is its own class, not
// Unity API: the host runs each frame with StandIn.Frame, and tests clear the scene with Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class StandIn
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        static double time;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double wakeAt;
            public bool endOfFrame;
        }

        /// <summary>One frame: Start and Update, coroutines, OnGUI, end of frame, then the destroys due.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frame++;
            foreach (MonoBehaviour b in Live())
            {
                // Start and Update alternate per behaviour here, so one behaviour's Update can run
                // before another's Start; Unity runs every pending Start before the frame's first
                // Update.
                if (!b.started && b.on)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                if (b.on)
                {
                    Call(b, "Update");
                }
            }
            Resume(false);
            foreach (MonoBehaviour b in Live())
            {
                Call(b, "OnGUI");
            }
            Resume(true);
            foreach (var d in doomed.Where(d => d.at <= time).ToArray())
            {
                doomed.Remove(d);
                DestroyNow(d.target);
            }
        }

        /// <summary>Destroys every object in the scene and forgets all pending work.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToArray())
            {
                DestroyNow(o);
            }
            doomed.Clear();
            routines.Clear();
        }

        static MonoBehaviour[] Live()
        {
            return objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.on).ToArray();
        }

        /// <summary>Awake on first activation, then OnEnable or OnDisable as the state changes.</summary>
        internal static void Refresh(GameObject root)
        {
            foreach (GameObject o in root.Tree(true).ToArray())
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!b.awoken && !b.destroyed && o.activeInHierarchy)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    bool on = !b.destroyed && b.awoken && b.enabled && o.activeInHierarchy;
                    if (on != b.on)
                    {
                        b.on = on;
                        Call(b, on ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        /// <summary>Calls the most derived method of that name, as Unity does; false when there is none.</summary>
        internal static bool Call(object target, string method, object value = null)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m == null)
                {
                    continue;
                }
                try
                {
                    m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return true;
            }
            return false;
        }

        internal static void Destroy(Object target, float delay)
        {
            doomed.Add((target, time + delay));
        }

        internal static void DestroyNow(Object target)
        {
            if (target == null)
            {
                return;
            }
            GameObject root = target as GameObject;
            Component[] dying = root != null
                ? root.Tree(true).SelectMany(o => o.components).ToArray()
                : new[] { (Component)target };
            foreach (Component c in dying)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b && b.on)
                {
                    b.on = false;
                    Call(b, "OnDisable");
                }
                if (c is MonoBehaviour a && a.awoken)
                {
                    Call(a, "OnDestroy");
                }
            }
            if (root == null)
            {
                ((Component)target).gameObject.components.Remove((Component)target);
                return;
            }
            foreach (GameObject o in root.Tree(true).ToArray())
            {
                o.destroyed = true;
                objects.Remove(o);
            }
            root.transform.parent?.children.Remove(root.transform);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Advance(r))
            {
                routines.Add(r);
            }
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time,
        // WaitForEndOfFrame the end of this frame.
        static bool Advance(Routine r)
        {
            if (!r.body.MoveNext())
            {
                return false;
            }
            r.frame = frame;
            // Any other yielded value, such as an AsyncOperation, just waits one frame here; Unity
            // waits until that operation is done.
            r.wakeAt = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
            r.endOfFrame = r.body.Current is WaitForEndOfFrame;
            return true;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (r.endOfFrame == endOfFrame && (endOfFrame ? frame >= r.frame : frame > r.frame) && time >= r.wakeAt)
                {
                    routines.Remove(r);
                    if (Advance(r))
                    {
                        routines.Add(r);
                    }
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
