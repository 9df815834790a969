/*
 * Checks the services around the game: how often the save file is written, reward ads, vibration
 * and analytics logging, timed purchase answers and refused sign-in. Tests that need no scene only
 * reset the shared static state.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using BraneZo;
using Dfnh;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ServiceTests
    {
        [Fact]
        public void UserDataIsSavedOnceASecondAndLoadedOnTheNextStart()
        {
            var host = Game.Start();
            string file = LocalDataMgr.Instance.DataPath;
            // A start without saved text leaves the save file empty.
            Assert.Equal("", File.ReadAllText(file));

            // LocalDataMgr keeps to wall-clock time.
            CommonDate.UserData.Coin = 42;
            host.Play("wait 0.1");
            // A frame soon after the change does not save; only the frame after a real one-second
            // sleep writes the file.
            Assert.Equal("", File.ReadAllText(file));
            Thread.Sleep(1000);
            host.Play("wait 0.1");
            Assert.Contains("\"Coin\":42", File.ReadAllText(file));

            // Restarting in the same folder loads the file just written instead of starting fresh.
            Game.Start(folder: Application.persistentDataPath);
            Assert.Equal(42, CommonDate.UserData.Coin);
            Assert.Equal("42", Game.Panel<UiMenuPanel>().CoinLab.text);
        }

        [Fact]
        public void OffMobileAdsAreReadyAndRewardOnce()
        {
            StandIn.Reset();
            int rewards = 0;
            Assert.True(AdManager.Instance.IsReady(ADType.RewardVideo));
            AdManager.Instance.ShowAd(ADType.RewardVideo, () => rewards++);
            // The second ShowAd has no callback, so the count proves the first reward fired
            // exactly once.
            AdManager.Instance.ShowAd(ADType.RewardVideo);
            Assert.Equal(1, rewards);
        }

        [Fact]
        public void VibrationHonoursTheSwitch_AnalyticsOnlyLog()
        {
            StandIn.Reset();
            SDKManager.IsVibrate = true;
            Assert.Contains("Vibrate:20", Game.Output(() => SDKManager.Instance.Vibrate(20)));
            SDKManager.IsVibrate = false;
            Assert.Equal("", Game.Output(() => SDKManager.Instance.Vibrate(20)));
            SDKManager.IsVibrate = true;

            // Mono, which Unity runs, starts the type initializer as soon as Event is compiled.
            RuntimeHelpers.RunClassConstructor(typeof(UMManager).TypeHandle);
            Assert.Contains("UM Event key:Guanka", Game.Output(() => UMManager.Event("Guanka")));
        }

        [Fact]
        public void PurchasesAnswerAfterASecond_SignInIsRefused()
        {
            StandIn.Reset();
            var answers = new System.Collections.Generic.List<string>();
            AppStoreHelper.Instance.BuyProduct("coins", (ok, id) => answers.Add(ok + " " + id));
            // The answer arrives on the 30th frame and not the 29th; StartBuyProduct is answered
            // after the same number of frames.
            Game.Frames(29);
            Assert.Empty(answers);
            Game.Frames(1);
            AppStoreHelper.Instance.StartBuyProduct("skin", "s1", "o1", "", (ok, id) => answers.Add(ok + " " + id));
            Game.Frames(30);
            // Both purchases report success with their own product id.
            Assert.Equal(new[] { "True coins", "True skin" }, answers);

            // The listener sits on the helper's object so the helper's message reaches OnMessage;
            // sign-in answers loginFail and leaves the user info empty.
            LoginListener listener = AppStoreHelper.Instance.gameObject.AddComponent<LoginListener>();
            AppStoreHelper.Instance.QuickLogin();
            Assert.Equal("loginFail", listener.Message);
            Assert.Equal("", AppStoreHelper.Instance.GetUserInfo());
        }

        /// <summary>
        /// Keeps the last string passed to OnMessage so the test can read it.
        /// </summary>
        class LoginListener : MonoBehaviour
        {
            public string Message;

            void OnMessage(string message)
            {
                Message = message;
            }
        }
    }
}
