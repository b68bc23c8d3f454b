// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which
// can't be had here. Not Unity's code: only the members the scripts in src/ call, written from
// those callers, plus Engine, the host's part (scenes, finding objects, the frame loop). What the
// player would see or hear and nothing else shows is printed through Engine.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>The host's part: registered scene builders, the scene's objects and the frame loop.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new();
        public static readonly Dictionary<int, Action> Scenes = new();
        public static Action<string> Log = Console.WriteLine;
        /// <summary>Real seconds a frame; Time.deltaTime is this times Time.timeScale.</summary>
        public const float Step = 0.02f;
        public static bool Quit;
        internal static bool Building;
        internal static int? PendingScene;
        internal static readonly List<GameObject> Doomed = new();
        internal static readonly List<Routine> Routines = new();

        public static GameObject Find(string name) => Objects.FirstOrDefault(o => o.name == name);

        /// <summary>Runs frames for that many real seconds.</summary>
        public static void Run(float seconds)
        {
            for (float t = Step / 2; t < seconds; t += Step) Frame();
        }

        public static void Frame()
        {
            if (PendingScene is int scene) Load(scene);
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Live().Where(b => !b.started))
            {
                b.started = true;
                if (b.Call("Start") is IEnumerator routine) ((MonoBehaviour)b).StartCoroutine(routine);
            }
            foreach (var b in Live().Where(b => b.started)) b.Call("Update");
            foreach (var r in Routines.ToArray()) r.Tick();
            LeanTween.Advance();
            foreach (var o in Doomed.ToArray()) o.Remove();
            Doomed.Clear();
        }

        static List<Behaviour> Live() => Objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.enabled).ToList();

        static void Load(int scene)
        {
            PendingScene = null;
            Objects.Clear(); Routines.Clear(); Doomed.Clear(); LeanTween.Tweens.Clear();
            Building = true;
            Scenes[scene]();
            Building = false;
            foreach (var o in Objects.Where(o => o.transform.parent == null && o.activeSelf).ToList()) o.Lifecycle(true);
            Log($"scene {scene} loaded");
        }
    }

    /// <summary>A coroutine, or an Invoke when it has a method name.</summary>
    internal class Routine
    {
        internal MonoBehaviour owner;
        internal IEnumerator steps;
        internal string method;
        internal float due;

        internal void Tick()
        {
            if (Time.time < due || !Engine.Routines.Contains(this)) return;
            if (method != null) { Engine.Routines.Remove(this); owner.Call(method); }
            else if (!steps.MoveNext()) Engine.Routines.Remove(this);
            else due = Time.time + (steps.Current is WaitForSeconds w ? w.seconds : 0);
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies only GameObjects: for a component, the cast gives null and Copy throws, unlike
        /// Unity, which clones the component's whole object and returns the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = (original as GameObject).Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf) copy.Lifecycle(true);
            Engine.Log($"{copy.name} appears at {position}");
            return copy as T;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.Doomed.Add(obj as GameObject);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        /// <summary>A RectTransform takes the place of the Transform, as in Unity.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            // Adding a behaviour calls neither Awake nor OnEnable here, unlike Unity, which calls
            // both at once on an active object. A behaviour added at run time to an active object
            // gets Start and Update from the next Frame without ever getting Awake.
            var c = new T { gameObject = this };
            if (c is Transform t) { components.Remove(transform); transform = t; }
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (Engine.Building) return;
            Engine.Log($"{name} {(value ? "shown" : "hidden")}");
            if (was != activeInHierarchy) Lifecycle(value);
        }

        /// <summary>Awake and OnEnable, or OnDisable, down the hierarchy; coroutines and invokes stop.</summary>
        internal void Lifecycle(bool on)
        {
            foreach (var b in components.OfType<Behaviour>().ToArray())
            {
                if (!on) Engine.Routines.RemoveAll(r => r.owner == b);
                if (on && !b.awake) { b.awake = true; b.Call("Awake"); }
                if (b.enabled) b.Call(on ? "OnEnable" : "OnDisable");
            }
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Lifecycle(on);
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.parent = parent;
            foreach (var c in components.Where(c => c is not Transform)) copy.components.Add(c.CopyTo(copy));
            foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal void Remove()
        {
            if (activeInHierarchy) Lifecycle(false);
            transform.parent = null;
            Forget();
            Engine.Log($"{name} destroyed");
        }

        void Forget()
        {
            Engine.Objects.Remove(this);
            foreach (var child in transform.children) child.gameObject.Forget();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        internal bool awake, started;
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (awake && gameObject.activeInHierarchy) Call(value ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// Calls the script's own method of that name, as the engine does its messages; an error is
        /// printed and the frame goes on.
        /// </summary>
        internal object Call(string method)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Engine.Log($"{e.GetType().Name} in {GetType().Name}.{method}: {e.Message}");
                return null;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Engine.Log(message?.ToString());

        public void Invoke(string methodName, float time) =>
            Engine.Routines.Add(new Routine { owner = this, method = methodName, due = Time.time + time });

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { owner = this, steps = routine };
            Engine.Routines.Add(r);
            r.Tick();
        }
    }

    public class Transform : Component
    {
        Vector3 place;
        Transform up;
        internal readonly List<Transform> children = new();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new(1, 1, 1);

        /// <summary>Children move with their parent; rotation is kept per object.</summary>
        public Vector3 position
        {
            get => place;
            set
            {
                var shift = value - place;
                place = value;
                foreach (var child in children) child.position += shift;
            }
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Transform parent
        {
            get => up;
            set { up?.children.Remove(this); up = value; value?.children.Add(this); }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            // The children shift with the new position but neither orbit nor turn, unlike Unity,
            // where children follow their parent's rotation.
            rotation = turn * rotation;
        }
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
        public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    /// <summary>Euler angles in Unity's order: z, then x, then y.</summary>
    public struct Quaternion
    {
        const float Deg = MathF.PI / 180;
        N.Quaternion q;
        Quaternion(N.Quaternion q) => this.q = q;

        public static Quaternion identity => new(N.Quaternion.Identity);
        public static Quaternion Euler(float x, float y, float z) => new(N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg));
        public static Quaternion AngleAxis(float angle, Vector3 axis) => new(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * Deg));

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            var z = N.Vector3.Normalize(forward);
            var x = N.Vector3.Normalize(N.Vector3.Cross(upwards, z));
            var y = N.Vector3.Cross(z, x);
            return new(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 x = this * new Vector3(1, 0, 0), y = this * Vector3.up, z = this * Vector3.forward;
                return new(Angle(MathF.Asin(Math.Clamp(-z.y, -1, 1))), Angle(MathF.Atan2(z.x, z.z)), Angle(MathF.Atan2(x.y, y.y)));
            }
        }

        static float Angle(float radians) => (radians / Deg % 360 + 360) % 360;
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.q * b.q);
    }

    public static class Random
    {
        static readonly System.Random rng = new();
        /// <summary>The max is left out.</summary>
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
        /// <summary>The max is taken in.</summary>
        public static float Range(float min, float max) => min + (max - min) * rng.Next(0x1000001) / 0x1000000f;
    }

    /// <summary>Kept in a plain key=value file, written on every change, so values survive a restart.</summary>
    public static class PlayerPrefs
    {
        static string file = "playerprefs.txt";
        static Dictionary<string, int> values;

        /// <summary>Setting it reads that file anew, as a restart of the program would.</summary>
        public static string path { get => file; set { file = value; values = null; } }

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out var v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Values go to this file in the working directory on every SetInt, unlike Unity, which
            // keeps PlayerPrefs in platform storage and writes them on quit or on
            // PlayerPrefs.Save.
            File.WriteAllLines(file, Values.Select(p => $"{p.Key}={p.Value}"));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Log("application quit");
            Engine.Quit = true;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Engine.Log($"sound: {clip.name}");
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first active object carrying a Camera, ignoring tag and enabled state,
        /// unlike Unity, which returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material = new();
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Engine.Log($"{this.name} animator: {name}");
        public void ResetTrigger(string name) => Engine.Log($"{this.name} animator: {name} cleared");
    }

    /// <summary>Alive until its duration has run since it was enabled.</summary>
    public class ParticleSystem : Behaviour
    {
        public float duration = 1;
        float since;

        void OnEnable() => since = Time.time;

        /// <summary>
        /// Alive only while duration seconds of game time have not passed since OnEnable, unlike
        /// Unity, where it depends on particles still living or being emitted.
        /// </summary>
        public bool IsAlive(bool withChildren) => Time.time - since < duration
            || withChildren && transform.children.Any(c => c.GetComponent<ParticleSystem>()?.IsAlive(true) == true);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Collider : Component { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Does nothing, unlike Unity, where AddComponent also adds the required component when it
        /// is missing.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) => menuItem = itemName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        float amount;
        /// <summary>What the slider's value change is wired to.</summary>
        public Action onValueChanged;
        /// <summary>
        /// Sets without clamping and fires on every set, passing no argument, unlike Unity's
        /// Slider, which clamps to its min and max and invokes onValueChanged with the new value
        /// only when the value changes.
        /// </summary>
        public float value { get => amount; set { amount = value; onValueChanged?.Invoke(); } }
    }

    /// <summary>Only its alpha, which LeanTween.alpha fades.</summary>
    public class Image : Behaviour
    {
        public float alpha = 1;
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene switches at the start of the next frame; static fields stay.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.PendingScene = sceneBuildIndex;
            Engine.Log($"loading scene {sceneBuildIndex}");
        }
    }
}
