// Stand-in for the Unity engine: the frame loop that a host runs, messages and coroutines.
// EngineLoop is the stand-in's own host API; the engine itself has no such class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Collider2D mouseOver, mousePressed;

        public static float frameTime = 1f / 60f;
        public static int frameCount { get; private set; }
        // Application.Quit ends the host's loop.
        public static bool quit { get; internal set; }

        // The folder that holds ProjectSettings, found from the program's folder upwards.
        internal static string projectFolder
        {
            get
            {
                for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
                    if (File.Exists(Path.Combine(dir, "ProjectSettings", "TagManager.asset"))) return dir;
                throw new DirectoryNotFoundException("ProjectSettings/TagManager.asset");
            }
        }

        // Destroys every object, kept ones too, and starts time and input afresh.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
            components.Clear();
            routines.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            Input.Reset();
            Application.platform = RuntimePlatform.LinuxPlayer;
            quit = false;
            mouseOver = mousePressed = null;
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !quit; i++) Frame();
        }

        public static void RunFor(float seconds)
        {
            Run(Mathf.CeilToInt(seconds / frameTime));
        }

        public static void Frame()
        {
            frameCount++;
            // Each frame advances by the fixed frameTime times timeScale here, while Unity
            // measures the real time each frame took.
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (AudioSource a in Live<AudioSource>()) a.Advance(frameTime);

            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            MouseEvents();
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            Resume(r => !(r.wait is WaitForEndOfFrame) && r.frame < frameCount && Time.time >= r.until);
            foreach (Animator a in Live<Animator>())
                if (a.isActiveAndEnabled) a.UpdateStates();

            Camera cam = Camera.main;
            if (cam != null)
            {
                RenderTexture source = new RenderTexture(1, 1, 0), destination = new RenderTexture(1, 1, 0);
                foreach (Component c in cam.gameObject.components.ToArray())
                    if (c is Behaviour b && b.isActiveAndEnabled) Send(c, "OnRenderImage", source, destination);
            }
            Resume(r => r.wait is WaitForEndOfFrame);
            Input.EndFrame();
        }

        static T[] Live<T>() => components.OfType<T>().ToArray();

        // OnMouseOver/Exit/Down/Up go to the collider under the mouse.
        static void MouseEvents()
        {
            Camera cam = Camera.main;
            RaycastHit2D[] hits = cam == null ? new RaycastHit2D[0] : Physics2D.RaycastAll(cam.ScreenPointToRay(Input.mousePosition).origin, Vector2.zero);
            Collider2D hit = hits.Length > 0 ? hits[0].collider : null;
            // No OnMouseEnter, OnMouseDrag or OnMouseUpAsButton is ever sent here, though Unity
            // sends them as well.
            if (mouseOver != hit)
            {
                if (mouseOver) mouseOver.SendMessage("OnMouseExit");
                mouseOver = hit;
            }
            if (hit) hit.SendMessage("OnMouseOver");
            if (hit && Input.GetMouseButtonDown(0))
            {
                mousePressed = hit;
                hit.SendMessage("OnMouseDown");
            }
            if (mousePressed && Input.GetMouseButtonUp(0))
            {
                Collider2D pressed = mousePressed;
                mousePressed = null;
                pressed.SendMessage("OnMouseUp");
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Coroutine r = new Coroutine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return r;
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine r in routines.Where(ready).ToArray())
                if (routines.Contains(r)) Step(r);
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.
        static void Step(Coroutine r)
        {
            bool more;
            // An exception from a coroutine stops it and leaves Frame here, while Unity logs it
            // and goes on with the frame.
            try { more = r.body.MoveNext(); }
            catch { routines.Remove(r); throw; }
            if (!more || r.owner.destroyed)
            {
                routines.Remove(r);
                return;
            }
            r.wait = r.body.Current;
            r.frame = frameCount;
            r.until = r.wait is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        // Calls a script's message if its class has one; the engine's own components take none.
        internal static void Send(Component target, string name, params object[] args)
        {
            if (!(target is MonoBehaviour) || target.destroyed) return;
            MethodInfo m = Find(target.GetType(), name);
            if (m != null) Invoke(m, target, m.GetParameters().Length == 0 ? null : args);
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            // Exceptions from a script's message reach the host's caller here instead of being
            // logged, as Unity does.
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void LoadScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) Object.Destroy(go);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
