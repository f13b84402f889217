// Stand-in for the Unity engine (not the engine, not a renderer): the host's frame loop, time, input and
// IMGUI. Host is the stand-in's own part: the example and the tests run frames and give input through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<Exception> errors = new List<Exception>();
        static string pendingLevel;
        static GameObject mouseTarget;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Builds a level's objects when Application.LoadLevel hands it over, since scenes are not written.</summary>
        public static Action<string> BuildLevel;
        /// <summary>The last level that Application.LoadLevel loaded.</summary>
        public static string level { get; private set; }

        public static void UsePrefsFile(string path) { PlayerPrefs.UseFile(path); }
        public static void SetScreen(int width, int height) { Screen.widthValue = width; Screen.heightValue = height; }
        public static void SetPlatform(RuntimePlatform platform) { Application.platformValue = platform; }
        public static Vector3 mousePosition { set { Input.mouse = value; } }
        public static void PressMouse() { Input.buttonHeld = Input.buttonDown = true; }
        public static void ReleaseMouse() { Input.buttonHeld = false; Input.buttonUp = true; }
        public static void PressKey(string key) { Input.keysHeld.Add(key); Input.keysDown.Add(key); }
        public static void PressKey(KeyCode key) { PressKey(Input.KeyName(key)); }
        public static void ReleaseKey(string key) { Input.keysHeld.Remove(key); Input.keysUp.Add(key); }
        public static void ReleaseKey(KeyCode key) { ReleaseKey(Input.KeyName(key)); }
        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

        /// <summary>Presses and releases the mouse at a screen point, one frame each.</summary>
        public static void Click(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            PressMouse();
            Frame();
            ReleaseMouse();
            Frame();
        }

        /// <summary>Runs frames until that much game time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Frame(deltaTime);
        }

        /// <summary>One frame: time, physics, mouse messages, Start, Update, coroutines, LateUpdate, OnGUI,
        /// destroys, then a level load asked for during the frame.</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            // Physics moves once per frame by that frame's deltaTime, before the mouse messages
            // and Start, whereas Unity steps it in FixedUpdate at a fixed interval that can run
            // zero or several times in one frame.
            Physics.Step(deltaTime, touching);
            MouseMessages();
            foreach (MonoBehaviour m in Behaviours())
                if (!m.started && m.isActiveAndEnabled) { m.started = true; Call(m, "Start", null); }
            Each("Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && Time.now >= co.wakeAt - 1e-5f && (co.waitFor == null || co.waitFor.done)) Step(co);
            coroutines.RemoveAll(co => co.done);
            Each("LateUpdate");
            // OnGUI runs once per frame here, whereas Unity calls it once for each GUI event, with
            // layout and repaint passes, so it can run several times a frame.
            Each("OnGUI");
            foreach (var d in destroys.ToArray())
                if (d.at <= Time.now + 1e-5f) { destroys.Remove(d); DestroyNow(d.obj); }
            Input.buttonDown = Input.buttonUp = false;
            Input.keysDown.Clear();
            Input.keysUp.Clear();
            if (pendingLevel != null)
            {
                string name = pendingLevel;
                pendingLevel = null;
                foreach (GameObject go in scene.ToArray()) if (!go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
                Time.timeSinceLevelLoad = 0;
                level = name;
                BuildLevel?.Invoke(name);
            }
        }

        /// <summary>Clears the scene, time, input, screen, platform, records and prefs in memory.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray()) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            scene.Clear();
            coroutines.Clear();
            destroys.Clear();
            errors.Clear();
            touching.Clear();
            pendingLevel = level = null;
            BuildLevel = null;
            mouseTarget = null;
            Time.now = Time.timeSinceLevelLoad = Time.deltaTime = 0;
            Input.Reset();
            GUI.Reset();
            Application.Reset();
            Screen.Reset();
            Debug.Reset();
            Gizmos.Reset();
            PlayerPrefs.Reset();
        }

        internal static void LoadLevel(string name) { pendingLevel = name; }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return scene.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour m in Behaviours()) if (m.started && m.isActiveAndEnabled) Call(m, message, null);
        }

        /// <summary>
        /// Only OnMouseDown and OnMouseDrag are sent here, whereas Unity also sends OnMouseUp,
        /// OnMouseUpAsButton, OnMouseEnter, OnMouseOver and OnMouseExit.
        /// </summary>
        static void MouseMessages()
        {
            if (Input.buttonDown && Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.PositiveInfinity))
            {
                mouseTarget = hit.collider.gameObject;
                mouseTarget.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            else if (Input.buttonHeld && mouseTarget) mouseTarget.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
            if (!Input.buttonHeld) mouseTarget = null;
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                go.transform.parentValue?.children.Remove(go.transform);
                foreach (Component c in go.components) { if (c is MonoBehaviour m) Call(m, "OnDestroy", null); c.destroyed = true; }
                scene.Remove(go);
            }
            else if (obj is Component c) { if (c is MonoBehaviour m) Call(m, "OnDestroy", null); c.gameObject.components.Remove(c); }
            obj.destroyed = true;
        }

        /// <summary>Resumes a coroutine up to its next yield.</summary>
        internal static void Step(Coroutine co)
        {
            if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { co.done = true; return; }
            object y = co.routine.Current;
            co.waitFor = y as Coroutine;
            co.wakeAt = Time.now + Math.Max(y is WaitForSeconds w ? w.seconds : 0f, 1e-4f);
        }

        /// <summary>Calls the named method of a script, public or not, with the value when it takes one; an exception
        /// is logged, as the engine does, and kept in errors.</summary>
        internal static bool Call(MonoBehaviour target, string methodName, object value)
        {
            MethodInfo method = null;
            for (Type t = target.GetType(); method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == methodName && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length == (value == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
            if (method == null) return false;
            ParameterInfo[] ps = method.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator routine) target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        static void Report(Exception e)
        {
            errors.Add(e);
            Debug.LogError(e.ToString());
        }

        internal static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }
    }

    public static class Time
    {
        internal static float now;
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    /// <summary>
    /// Only seven keys exist, numbered 0 to 6, unlike Unity's KeyCode, which has many more and
    /// gives keys other numbers, such as 27 for Escape and 32 for Space.
    /// </summary>
    public enum KeyCode { None, Escape, Space, Keypad1, Keypad2, Keypad3, Keypad4 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static bool buttonHeld, buttonDown, buttonUp;
        internal static readonly HashSet<string> keysHeld = new HashSet<string>(), keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
        internal static Touch[] touches = new Touch[0];

        internal static void Reset()
        {
            mouse = Vector3.zero;
            buttonHeld = buttonDown = buttonUp = false;
            keysHeld.Clear(); keysDown.Clear(); keysUp.Clear();
            touches = new Touch[0];
        }

        /// <summary>The engine's name of a key, as GetKeyDown(string) takes it.</summary>
        internal static string KeyName(KeyCode key)
        {
            string n = key.ToString();
            return n.StartsWith("Keypad") ? "[" + n.Substring(6) + "]" : n.ToLowerInvariant();
        }

        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Only button 0 is modelled, so buttons 1 and 2 always give false, unlike Unity, where
        /// they report the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
        public static bool GetMouseButton(int button) { return button == 0 && buttonHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
        public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(KeyName(key)); }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(KeyName(key)); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(KeyName(key)); }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    /// <summary>Immediate-mode GUI: what is drawn is recorded; a button is clicked when the mouse is released
    /// inside its rect (GUI y runs from the top of the screen).</summary>
    public static class GUI
    {
        internal static readonly List<(Rect rect, Texture2D texture)> drawn = new List<(Rect, Texture2D)>();
        public static GUISkin skin { get; set; }

        internal static void Reset() { drawn.Clear(); skin = null; }

        public static void DrawTexture(Rect position, Texture2D image) { drawn.Add((position, image)); }

        /// <summary>
        /// The text is ignored, nothing is drawn and only the release is checked, so a release
        /// inside the rect counts even when the press began elsewhere, whereas Unity's button also
        /// needs the press to be on it.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            return Input.buttonUp && position.Contains(new Vector2(Input.mouse.x, Screen.height - Input.mouse.y));
        }
    }
}
