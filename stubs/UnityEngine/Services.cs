// Stand-in for the Unity engine, not Unity itself: the device, resources and services. This is a
// Linux player, so no Android or iPhone branch runs; no sign-in service is here.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer,
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
    }

    public static class Application
    {
        static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "Dfnh", "persistent");
        static string _dataPath = Path.Combine(Path.GetTempPath(), "Dfnh", "data");

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Always English here, while Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;

        /// <summary>
        /// Unity's dataPath and persistentDataPath are read-only; here both can be set, and every
        /// read creates the folder.
        /// </summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(_persistentDataPath).FullName;
            set => _persistentDataPath = value;
        }

        public static string dataPath
        {
            get => Directory.CreateDirectory(_dataPath).FullName;
            set => _dataPath = value;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height are read-only in Unity, where the display decides them; here tests set
        /// them.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Resources
    {
        /// <summary>Art is not in this repository: a blank placeholder named after the path's last part.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(T) == typeof(GameObject))
            {
                return (T)(Object)new GameObject(name, true);
            }
            T asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = name;
            return asset;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Unity's JsonUtility writes fields only, while this serializer also writes public
        /// properties.
        /// </summary>
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public static class Social
    {
        public static SocialPlatforms.LocalUser localUser { get; } = new SocialPlatforms.LocalUser();
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            // As in Unity, Java classes are reachable only on Android, which this stand-in never is.
            if (Application.platform != RuntimePlatform.Android)
            {
                throw new NotSupportedException("JNI: no Java class " + className + " off Android");
            }
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }
    }

    public class AsyncOperation
    {
        public float progress => 1;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public string id = string.Empty;
        public string userName = string.Empty;

        /// <summary>No sign-in service here: it always refuses.</summary>
        public void Authenticate(Action<bool> callback)
        {
            callback(false);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// No scene is loaded here; Unity's call starts loading the named scene.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return new AsyncOperation();
        }
    }
}
