/*
 * Logs analytics events and forwards them to a Java class on Android; on iPhone and other
 * platforms they are only logged. The three Event overloads carry a key alone, a key with one
 * string, or a key with a string map; only the key-only one is static.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BraneZo
{
    public class UMManager
    {
        /// <summary>
        /// The Java class is created in the static initializer, on Android only.
        /// </summary>
        protected static AndroidJavaObject UM = Application.platform == RuntimePlatform.Android ? new AndroidJavaClass("com.wellalixgame.um.UMManager") : null;
        public UMManager()
        {

        }
        public static void Event(string key)
        {
            Log.Critical("UM Event key:" + key);
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    // UM is non-null only on Android, and the Android branches are the only places
                    // it is used.
                    UM.CallStatic("Event", key);
                    break;
                case RuntimePlatform.IPhonePlayer:
                    break;
                default:
                    break;
            }
        }

        public void Event(string key, string str)
        {
            Log.Critical("UM Event key:" + key + " -- str:" + str);
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    UM.CallStatic("Event", key, str);
                    break;
                case RuntimePlatform.IPhonePlayer:
                    break;
                default:
                    break;
            }
        }

        public void Event(string key, Dictionary<string, string> dict)
        {
            Log.Critical("UM Event key:" + key);
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    // A C# dictionary can't cross to Java, so it goes as a java.util.HashMap.
                    AndroidJavaObject map = new AndroidJavaObject("java.util.HashMap");
                    foreach (KeyValuePair<string, string> pair in dict)
                    {
                        // put returns the previous value as a Java object, hence the
                        // AndroidJavaObject type argument.
                        map.Call<AndroidJavaObject>("put", pair.Key, pair.Value);
                    }
                    // The whole map goes as one argument, so Java receives a HashMap holding every
                    // pair.
                    UM.CallStatic("Event", key, map);
                    break;
                case RuntimePlatform.IPhonePlayer:
                    break;
                default:
                    break;
            }
        }
    }
}
