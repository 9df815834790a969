/*
 * Wraps iOS in-app purchase calls and Unity's Social login. A purchase stores its callback in
 * buyHandler and calls native code on iPhone; the result comes back through BuyProductSuccess or
 * BuyProudctFailed, which run the handler once and clear it. On other platforms a purchase reports
 * success for the requested product without any native code. Login authenticates the local user,
 * stores a query-style user string and sends OnMessage to this object; GetUserInfo returns that
 * string. Init should run first on iPhone so native code receives this object's name.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BraneZo
{
    public class AppStoreHelper : UnitySingleton<AppStoreHelper>
    {
        [DllImport("__Internal")]
        private static extern void _BuyProduct(string productId);

        [DllImport("__Internal")]
        private static extern void _InitAppStorePay(string callBackObjectName);

        [DllImport("__Internal")]
        private static extern void _StartBuyProduct(string serverId, string orderId, string exInfo, string productId);

        private static string MSG_LOGIN_SUCCESS = "loginSuccess";
        private static string MSG_LOGIN_FAIL = "loginFail";
        private string _userInfo = string.Empty;

        /// <summary>
        /// Only one purchase can be pending: a new StartBuyProduct or BuyProduct replaces a handler
        /// not yet called.
        /// </summary>
        private Action<bool, string> buyHandler;
        /// <summary>
        /// Last message handed to DebugUnityMessage, kept static so it can be read from anywhere.
        /// </summary>
        public static string LogMesg = string.Empty;

        public void Init()
        {
            Log.Debug("Set AppStorePay Call Back GameObject Name " + gameObject.name);
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                _InitAppStorePay(gameObject.name);
            }
        }

        public void StartBuyProduct(string productId, string serverId, string orderId, string exInfo, Action<bool, string> callback)
        {
            // Set before the native call so a result that comes back for this purchase finds the
            // handler.
            buyHandler = callback;

            Log.Debug(string.Format(@"--- start buy --- serrverid: {0} -- orderId: {1} -- exinfo: {2} -- productId: {3}", serverId, orderId, exInfo, productId));

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                _StartBuyProduct(serverId, orderId, exInfo, productId);
            }
            else
            {
                if (buyHandler != null)
                {
                    // Off iPhone there is no store call: the lambda given to gameObject.Invoke
                    // with 1 reports true with the product id, then clears the handler.
                    gameObject.Invoke(1, () =>
                    {
                        buyHandler(true, productId);
                        buyHandler = null;
                    });
                }
            }
        }
        public void BuyProduct(string productId, Action<bool, string> callback)
        {
            buyHandler = callback;

            Log.Debug(string.Format(@"--- BuyProduct ---productId: {0}", productId));

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                _BuyProduct(productId);
            }
            else
            {
                if (buyHandler != null)
                {
                    gameObject.Invoke(1, () =>
                    {
                        buyHandler(true, productId);
                        buyHandler = null;
                    });
                }
            }
        }
        /// <summary>
        /// Receives the native success result; the handler is cleared after the call so a repeated
        /// message can't grant the product twice.
        /// </summary>
        private void BuyProductSuccess(string productInfo)
        {
            Log.Debug("--- buy success ---" + productInfo);

            if (buyHandler != null)
            {
                buyHandler(true, productInfo);
                buyHandler = null;
            }
        }

        /// <summary>
        /// Mirrors the success path but reports false; productInfo is passed through unchanged.
        /// </summary>
        private void BuyProudctFailed(string productInfo)
        {
            Log.Debug("--- buy failed ---" + productInfo);
            if (buyHandler != null)
            {
                buyHandler(false, productInfo);
                buyHandler = null;
            }
        }

        private void DebugUnityMessage(string logMessage)
        {
            Log.Debug("--- Debug : " + logMessage);
            LogMesg = logMessage;
        }

        public void QuickLogin()
        {
            Log.Debug("--- quick login ---");
            // Authenticate runs _HandleAuthenticated with the result when authentication
            // completes.
            Social.localUser.Authenticate(_HandleAuthenticated);
        }

        private void _HandleAuthenticated(bool success)
        {
            // Cleared first so a failed login leaves GetUserInfo returning empty rather than an
            // earlier user's string.
            _userInfo = string.Empty;
            Log.Debug("--- login static ---: " + success);
            if (success)
            {
                Debug.Log("--- login success ---");

                // Example: an id of 42 and a name of Ann give
                // "type=type&id=42&userName=Ann&password=pw&token=123".
                _userInfo = _CreateUserInfo("type", Social.localUser.id, Social.localUser.userName, "pw", "123");

                // SendMessage calls OnMessage on every component of this GameObject; with the
                // default options Unity logs an error if none has it.
                this.SendMessage("OnMessage", MSG_LOGIN_SUCCESS);
            }
            else
            {
                this.SendMessage("OnMessage", MSG_LOGIN_FAIL);
            }
        }

        private string _CreateUserInfo(string type, string userId, string userName, string password, string token)
        {
            return "type=" + type + "&id=" + userId + "&userName=" + userName + "&password=" + password + "&token=" + token;
        }

        public string GetUserInfo()
        {
            Log.Debug("--- app Store Helper userInfo : " + _userInfo);
            return _userInfo;
        }
    }
}
