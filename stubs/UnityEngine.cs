// Stand-in for the Unity engine, which can't run here: the members that src/ calls, doing what
// Unity does with them, and at the bottom the host's side (Player) that loads scenes and runs
// frames. The Java bridge has no Java behind it: the Android SDK is an ad service and is not
// rebuilt, so each Java construction and call is written as a line on standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public sealed class Coroutine
    {
    }

    public class MonoBehaviour
    {
        readonly List<IEnumerator> routines = new List<IEnumerator>();

        /// <summary>
        /// The routine runs to its first yield at once, then one step a frame until it ends.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(routine);
            return new Coroutine();
        }

        internal void StepCoroutines()
        {
            foreach (var routine in routines.ToArray())
            {
                if (!routine.MoveNext()) routines.Remove(routine);
            }
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
    }

    public static class Application
    {
        public static void Quit() { Player.quit = true; }
    }

    public enum ScreenOrientation { Portrait, Landscape }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    /// <summary>
    /// MoonSharp's script loader on Unity reads the scripts under Resources; there are none here.
    /// </summary>
    public static class Resources
    {
        public static object[] LoadAll(string path, Type systemTypeInstance) { return new object[0]; }
    }

    public class TextAsset
    {
        public string name { get; set; }
        public string text { get; set; }
    }

    public class AndroidJavaObject
    {
        readonly string className;

        internal AndroidJavaObject(string className, bool quiet) { this.className = className; }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Player.Java(className, "new", args);
            Player.listeners.AddRange(args.OfType<AndroidJavaProxy>());
        }

        public void Call(string methodName, params object[] args) { Player.Java(className, methodName, args); }

        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }

        /// <summary>
        /// UnityPlayer's currentActivity gives an object standing for the activity.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName, true); }
    }

    public class AndroidJavaProxy
    {
        readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        /// <summary>
        /// As when Java calls the listener: the proxy's own method of that name and argument count,
        /// each argument converted to its parameter's type.
        /// </summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            var method = Find(methodName, args.Length) ?? throw new MissingMethodException(javaInterface, methodName);
            var values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, values, null);
            return null;
        }

        internal MethodInfo Find(string methodName, int argumentCount)
        {
            return GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == argumentCount);
        }

        public override string ToString() { return javaInterface; }
    }

    /// <summary>
    /// The host's side: the build list, frames, button presses and Java callbacks.
    /// </summary>
    public static class Player
    {
        static Type[] buildList;
        static int? pendingScene;
        internal static readonly List<AndroidJavaProxy> listeners = new List<AndroidJavaProxy>();

        public static int scene { get; private set; }
        public static MonoBehaviour screen { get; private set; }
        public static bool quit { get; internal set; }

        /// <summary>
        /// Each scene is one MonoBehaviour type; scene 0 is made and started first.
        /// </summary>
        public static void Load(params Type[] scenes)
        {
            buildList = scenes;
            listeners.Clear();
            quit = false;
            screen = null;
            Open(0);
        }

        public static void Frame(KeyCode? key = null)
        {
            Input.keyDown = key;
            try
            {
                Message("Update");
                screen.StepCoroutines();
            }
            finally
            {
                Input.keyDown = null;
            }
            if (pendingScene != null)
            {
                int index = pendingScene.Value;
                pendingScene = null;
                Open(index);
            }
        }

        /// <summary>
        /// As a UI Button's OnClick: a public method of the live screen, then a frame.
        /// </summary>
        public static bool Press(string button)
        {
            var method = screen.GetType().GetMethod(button, BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes);
            if (method == null) return false;
            method.Invoke(screen, BindingFlags.DoNotWrapExceptions, null, null, null);
            Frame();
            return true;
        }

        /// <summary>
        /// A Java callback, to the newest kept listener that has that method, then a frame.
        /// </summary>
        public static bool Raise(string methodName, params object[] args)
        {
            var listener = listeners.LastOrDefault(l => l.Find(methodName, args.Length) != null);
            if (listener == null) return false;
            listener.Invoke(methodName, args);
            Frame();
            return true;
        }

        internal static void LoadScene(int index) { pendingScene = index; }

        internal static void Java(string className, string methodName, object[] args)
        {
            Console.WriteLine("java " + className.Substring(className.LastIndexOf('.') + 1) + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        static void Open(int index)
        {
            if (screen != null) Message("OnDestroy");
            scene = index;
            screen = (MonoBehaviour)Activator.CreateInstance(buildList[index]);
            Message("Start");
        }

        /// <summary>
        /// Unity calls Start, Update and OnDestroy by name, whatever their visibility.
        /// </summary>
        static void Message(string name)
        {
            var method = screen.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(screen, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// As in Unity, the scene is swapped at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Player.LoadScene(sceneBuildIndex); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
