using UnityEngine;
using System.Collections.Generic;

namespace BraneZo
{
    /// <summary>
    /// Analytics event bridge; events reach the SDK only on Android, other platforms only log them.
    /// </summary>
    public class UMManager
    {
        /// <summary>
        /// The Java class is created in the static initializer, on first use of UMManager on any
        /// platform.
        /// </summary>
        protected static AndroidJavaObject UM = new AndroidJavaClass("com.wellalixgame.um.UMManager");
        public UMManager()
        {

        }
        /// <summary>
        /// Only this overload is static; the two below need an instance.
        /// </summary>
        public static void Event(string key)
        {
            Log.Critical("UM Event key:" + key);
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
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
                    // The dictionary is passed through AndroidJavaObject calls as is, so the Java
                    // side must accept the proxied argument.
                    UM.CallStatic("Event", key, dict);
                    break;
                case RuntimePlatform.IPhonePlayer:
                    break;
                default:
                    break;
            }
        }
    }
}
