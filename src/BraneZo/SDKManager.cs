/*
 * Drives device vibration through a native SDK: Awake gets a Java SdkManager instance on Android,
 * or initializes the iOS side with this object's name, and Vibrate dispatches to it. The static
 * IsVibrate switch turns every Vibrate call into a no-op when false.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using BraneZo;

namespace BraneZo
{
    public class SDKManager : UnitySingleton<SDKManager>
    {
        AndroidJavaObject _sdk;
        AndroidJavaObject _instance;
        public static bool IsVibrate = true;

        [DllImport("__Internal")]
        private static extern void _InitSdk(string name);
        [DllImport("__Internal")]
        private static extern void _GetLongVibrate();
        [DllImport("__Internal")]
        private static extern void _GetLowVibrate();
        protected override void Awake()
        {
            base.Awake();
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    _sdk = new AndroidJavaClass("com.wellalixgame.sdk.SdkManager");
                    // Later calls go to this instance, fetched with the GameObject's name, not to
                    // the class.
                    _instance = _sdk.CallStatic<AndroidJavaObject>("GetInstance", gameObject.name);
                    break;
                case RuntimePlatform.IPhonePlayer:
                    _InitSdk(gameObject.name);
                    break;
                default:
                    break;
            }
        }
        public void Init()
        {
        }
        /// <summary>
        /// 震动 ms
        /// </summary>
        public void Vibrate(int time)
        {
            // IsVibrate is checked before logging, so muted calls leave no log line.
            if (!IsVibrate)
            {
                return;
            }
            Log.Critical("Vibrate:" + time);
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    // Android doesn't use time: it always sends this fixed pattern and -1 to
                    // SetVibrator.
                    long[] pattern = { 0, 10 };
                    _instance.Call("SetVibrator", pattern, -1);
                    break;
                case RuntimePlatform.IPhonePlayer:
                    // iOS maps time to two strengths: 150 ms picks the long vibration and 50 ms
                    // the low one; exactly 100 counts as long.
                    if (time >= 100)
                    {
                        _GetLongVibrate();
                    }
                    else
                    {
                        _GetLowVibrate();
                    }
                    break;
                default:
                    break;
            }
        }
        private bool IsChinese()
        {
            return Application.systemLanguage == SystemLanguage.Chinese;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
