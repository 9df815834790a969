/*
 * Routes ad requests by platform: on Android the ad calls go to static methods of a Java adapter
 * class, on iOS to natively linked functions, and elsewhere they act as stubs so game flow still
 * runs. Awake must run before them, since it fetches the Java class and registers an AdListener
 * with it, or passes this object's name to iOS. A reward callback waits in the static AdCallback
 * and runs once before being cleared, either when AdListener hears of a reward on Android or at
 * once inside ShowAd on other platforms. ADType supplies key strings.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using BraneZo;

namespace BraneZo
{
    public class AdManager : UnitySingleton<AdManager>
    {
        /// <summary>
        /// Holds the Java adapter class; it is set only in Awake on Android, so an Android call
        /// made before Awake would hit null.
        /// </summary>
        AndroidJavaObject _ad;
        /// <summary>
        /// Static so AdListener can reach the pending reward callback; it holds one callback, and a
        /// new ShowAd with a callback replaces one not yet fired.
        /// </summary>
        public static Action AdCallback;
        /// <summary>
        /// These are resolved from code linked into the iOS build and are called only when the
        /// platform is iPhone.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void _InitAd(string name);
        [DllImport("__Internal")]
        private static extern bool _IsReady(string key);
        [DllImport("__Internal")]
        private static extern void _LoadAd(string key);
        [DllImport("__Internal")]
        private static extern void _ShowAd(string key);
        [DllImport("__Internal")]
        private static extern void _CloseBanner();

        protected override void Awake()
        {
            base.Awake();
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    _ad = new AndroidJavaClass("com.wellalixgame.ad.AdAdapter");
                    // The listener lets the Java side call back into C# when a reward is granted.
                    _ad.CallStatic("SetAdCallBack", new AdListener());
                    break;
                case RuntimePlatform.IPhonePlayer:
                    // The GameObject's name is handed to native code along with the init call.
                    _InitAd(gameObject.name);
                    break;
                default:
                    break;
            }
        }
        public void Init()
        {
        }

        public bool IsReady(string key)
        {
            BraneZo.Log.Critical("IsReady: " + key);
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return _ad.CallStatic<bool>("IsReady", key);
                case RuntimePlatform.IPhonePlayer:
                    return _IsReady(key);
            }
            // Platforms other than Android and iOS report every ad as ready, so callers there
            // don't wait on an ad that never loads.
            return true;
        }
        public void LoadAd(string key)
        {
            BraneZo.Log.Critical("LoadAd: " + key);
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    _ad.CallStatic("LoadAd", key);
                    break;
                case RuntimePlatform.IPhonePlayer:
                    _LoadAd(key);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 显示广告
        /// </summary>
        public void ShowAd(string key, Action callback)
        {
            // Stored before showing so it is in place when the reward arrives; on the editor path
            // ShowAd runs it before returning.
            AdCallback = callback;
            ShowAd(key);
        }
        public void ShowAd(string key)
        {
            BraneZo.Log.Critical("ShowAd:" + key);
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    _ad.CallStatic("ShowAd", key);
                    break;
                case RuntimePlatform.IPhonePlayer:
                    _ShowAd(key);
                    break;
                default:
                    //回调领取奖励
                    if (AdCallback != null)
                    {
                        // Without a native ad the reward is granted at once; clearing afterward
                        // keeps a later ShowAd without a callback from paying out again.
                        AdCallback();
                        AdCallback = null;
                    }
                    break;
            }
        }
        public void CloseBanner()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    _ad.CallStatic("CloseBanner");
                    break;
                case RuntimePlatform.IPhonePlayer:
                    _CloseBanner();
                    break;
                default:
                    break;
            }
        }
        public void CloseNative()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    _ad.CallStatic("CloseNative");
                    break;
                case RuntimePlatform.IPhonePlayer:
                    // On iOS closing a native ad goes to the same native function as closing a
                    // banner.
                    _CloseBanner();
                    break;
                default:
                    break;
            }
        }
        public void Log(string str)
        {
            BraneZo.Log.Debug(str);
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
    //Android返回回调函数
    public class AdListener : AndroidJavaProxy
    {
        /// <summary>
        /// Java invokes OnRewarded through this proxy, which implements the Java listener interface
        /// named in the base call.
        /// </summary>
        public AdListener()
           : base("com.wellalixgame.ad.AdListener")
        {
        }
        public void OnRewarded(bool state)
        {
            //增加奖励
            if (AdManager.AdCallback != null)
            {
                // The state flag isn't read: any OnRewarded call runs the pending callback once
                // and clears it.
                AdManager.AdCallback();
                AdManager.AdCallback = null;
            }
        }
    }
    public class ADType
    {
        /// <summary>
        /// Key strings of the kind IsReady, LoadAd and ShowAd take; the string value itself is what
        /// crosses to native code.
        /// </summary>
        public const string Banner = "Banner";
        public const string FullScreenVideo = "FullScreenVideo";
        public const string RewardVideo = "RewardVideo";
        public const string Insert = "Insert";
        public const string Native = "Native";
    }
}
