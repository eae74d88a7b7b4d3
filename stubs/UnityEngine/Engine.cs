// Stands in for Unity's player loop: the host calls Frame for each frame and Quit at the end.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine {
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frameCount;
        static bool inFrame, atEndOfFrame;
        static float fixedTime;

        class Routine {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeTime;
            public int resumeFrame;
            public bool endOfFrame;
        }

        /// <summary>
        /// Calls a Unity message by name, private ones too, if the behaviour has it.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message) {
            for (System.Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (method != null) {
                    method.Invoke(behaviour, null);
                    return;
                }
            }
        }

        static List<MonoBehaviour> Live() {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void SendAll(string message) {
            foreach (MonoBehaviour behaviour in Live()) {
                if (!behaviour.destroyed) {
                    Send(behaviour, message);
                }
            }
        }

        /// <summary>
        /// One frame: Start once, FixedUpdate for each fixed step that has come, Update, then the
        /// coroutines whose wait is over, those waiting for the end of the frame, and the destroys.
        /// </summary>
        public static void Frame(float deltaTime) {
            frameCount++;
            inFrame = true;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.started)) {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            // Every fixed step that has built up runs, however many; Unity stops catching up once
            // Time.maximumDeltaTime is used up.
            for (fixedTime += deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime) {
                SendAll("FixedUpdate");
            }
            SendAll("Update");
            Resume(false);
            atEndOfFrame = true;
            Resume(true);
            atEndOfFrame = false;
            inFrame = false;
            foreach (Object obj in destroyQueue.ToList()) {
                Object.DestroyImmediate(obj);
            }
            destroyQueue.Clear();
        }

        /// <summary>
        /// Sends OnApplicationQuit, as Unity does when the player quits.
        /// </summary>
        public static void Quit() {
            SendAll("OnApplicationQuit");
        }

        /// <summary>
        /// Destroys every object, as loading a new scene does.
        /// </summary>
        public static void Clear() {
            foreach (GameObject obj in objects.ToList()) {
                Object.DestroyImmediate(obj);
            }
            routines.Clear();
            destroyQueue.Clear();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
            Step(new Routine { owner = owner, body = body });
        }

        static void Step(Routine routine) {
            if (!routine.body.MoveNext()) {
                return;
            }
            object wait = routine.body.Current;
            routine.endOfFrame = wait is WaitForEndOfFrame;
            // Any yielded value but WaitForSeconds and WaitForEndOfFrame waits one frame here, a
            // yielded IEnumerator included, whereas Unity runs that IEnumerator as a nested
            // coroutine and waits for it to end.
            routine.resumeFrame = frameCount + (routine.endOfFrame && inFrame && !atEndOfFrame ? 0 : 1);
            routine.resumeTime = wait is WaitForSeconds seconds ? Time.time + seconds.seconds : 0f;
            routines.Add(routine);
        }

        static void Resume(bool endOfFrame) {
            foreach (Routine routine in routines.ToList()) {
                if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy) {
                    routines.Remove(routine);
                } else if (routine.endOfFrame == endOfFrame && routine.resumeFrame <= frameCount && Time.time >= routine.resumeTime) {
                    routines.Remove(routine);
                    Step(routine);
                }
            }
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame {
    }
}
