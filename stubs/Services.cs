// Stand-ins for the Unity services the scripts call: Debug, PlayerPrefs, JsonUtility, Application,
// Resources, AndroidJavaClass, SceneManager and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine($"[{Engine.realTime:0.00}s] {message}");
        }

        public static void LogError(object message)
        {
            Log("Error: " + message);
        }
    }

    /// <summary>Kept in memory for the run of the player.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class Application
    {
        /// <summary>Calls OnApplicationQuit on every component; Engine.Run then ends.</summary>
        public static void Quit()
        {
            foreach (var c in Engine.objects.SelectMany(o => o.components).ToArray())
                c.Call("OnApplicationQuit");
            Engine.quit = true;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A GameObject prefab is the file Resources/path.prefab beside the assemblies, one component
        /// class name a line; anything else that isn't there loads as null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (typeof(T) != typeof(GameObject) || !File.Exists(file))
                return null;
            var prefab = new GameObject(Path.GetFileName(path), false);
            foreach (var line in File.ReadAllLines(file).Where(l => l.Trim() != ""))
                prefab.AddComponent(Engine.FindType(line.Trim()));
            return prefab as T;
        }
    }

    /// <summary>Reaches the stand-in class of that full name; a class that isn't there throws.</summary>
    public class AndroidJavaClass
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = Engine.FindType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            type.GetMethod(methodName).Invoke(null, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)type.GetMethod(methodName).Invoke(null, args);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>The host says which scene is loaded; nothing is unloaded.</summary>
    public static class SceneManager
    {
        static int active = -1;

        public static int sceneCount { get; private set; }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            active = sceneBuildIndex;
            sceneCount = 1;
        }

        internal static void Reset()
        {
            active = -1;
            sceneCount = 0;
        }
    }
}
