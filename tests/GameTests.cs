/*
 * Each test boots the game through Game.Start, optionally with saved JSON, and drives it with text
 * commands that Host.Run must accept: taps on named buttons, timed waits, landings and side hits.
 * It then checks the top panel, the static CommonDate flags and user data, and scene transforms.
 * Game.Start has to come first, since it resets the shared statics and builds the scene. The waits
 * are spaced so that delayed panels and transitions have finished before the asserts run.
 */
using System.Collections.Generic;
using Assets.Code.UI.UIShop;
using BraneZo;
using Dfnh;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameTests
    {
        [Fact]
        public void StartShowsSavedCoinsRecordAndLevelOnTheMenu()
        {
            // The JSON is written to the data folder before the scene is built, so the menu shows
            // these values as soon as it opens.
            Game.Start("{\"Coin\":250,\"Record\":7,\"MapId\":3}");

            UiMenuPanel menu = Game.Panel<UiMenuPanel>();
            // Host.Top proves the menu is the frontmost panel, which is more than its merely
            // existing.
            Assert.Same(menu, Host.Top());
            Assert.Equal("250", menu.CoinLab.text);
            Assert.Equal("历史记录：7层", menu.RecordLab.text);
            Assert.Equal("第 3 关", menu.GuankaLab.text);
        }

        [Fact]
        public void LevelOneIsWonOnTheTenthLandingAndTheResultsRaiseTheLevel()
        {
            var host = Game.Start();
            // The 1.2 s wait lets the level finish starting before the finish marker is read.
            host.Play("tap Btn_Guanka", "wait 1.2");
            Assert.True(SceneMgr.Instance.TrFinish.gameObject.activeSelf);
            Assert.Equal(900, SceneMgr.Instance.TrFinish.localPosition.y);

            // After nine centred landings the bar is filled to 9 of 10, so 0.9, and the level is
            // not yet won.
            for (int i = 0; i < 9; i++)
            {
                host.Land();
            }
            Assert.False(CommonDate.IsWin);
            Assert.Equal(0.9f, Game.Panel<UiPlayPanel>().ProgressImg.fillAmount);

            // The tenth landing sets IsWin and GameOver at once, with no wait needed.
            host.Land();
            Assert.True(CommonDate.IsWin);
            Assert.True(CommonDate.GameOver);
            // The 2.6 s wait covers the delay before the play panel closes and the results open;
            // MapId has already moved from 1 to 2.
            host.Play("wait 2.6");
            Assert.Null(Game.Panel<UiPlayPanel>());
            Assert.Same(Game.Panel<UiResultPanel>(), Host.Top());
            Assert.Equal(2, CommonDate.UserData.MapId);
            // The camera zooms out to fit the ten tofu.
            Assert.Equal(0.5f, SceneMgr.Instance.TrMap.localScale.x);
        }

        [Fact]
        public void FromLevelElevenOnEachLevelNeedsOneMoreTofu()
        {
            var host = Game.Start("{\"MapId\":11}");
            host.Play("tap Btn_Guanka");
            // At level 11 the finish sits at y 3000, against 900 at level 1.
            Assert.Equal(3000, SceneMgr.Instance.TrFinish.localPosition.y);
        }

        [Fact]
        public void EndlessModeLabelsFloorsAndHasNoFinish()
        {
            var host = Game.Start();
            host.Play("tap Btn_Wujin", "wait 1.2");
            Transform props = SceneMgr.Instance.TrProps;
            // The starting tofu carries floor 0, and each landing adds a tofu labelled one floor
            // higher, so the last one carries floor 10 after ten landings.
            Assert.Equal("第0层", props.GetTextByName("Text").text);
            // Endless mode hides the progress bar.
            Assert.False(Game.Panel<UiPlayPanel>().ProgressImg.gameObject.activeSelf);

            for (int i = 0; i < 10; i++)
            {
                host.Land();
            }
            Assert.Equal("第10层", props.GetChild(props.childCount - 1).GetTextByName("Text").text);
            // Ten landings here neither show a finish nor end the game, unlike level mode where
            // the tenth landing wins.
            Assert.False(SceneMgr.Instance.TrFinish.gameObject.activeSelf);
            Assert.False(CommonDate.IsWin);
            Assert.False(CommonDate.GameOver);
        }

        [Fact]
        public void CentredLandingsBuildACombo_AnOffCentreOneScoresOneAndResetsIt()
        {
            var host = Game.Start();
            host.Play("tap Btn_Guanka", "wait 1.2");
            Girl girl = SceneMgr.Instance.GirlScript;
            var points = new List<int>();
            // Five centred landings come first, then one moved 1 unit off centre.
            foreach (float offset in new[] { 0, 0, 0, 0, 0, 1f })
            {
                int before = girl.Score;
                host.Land(offset);
                points.Add(girl.Score - before);
            }

            // Centred landings add 2, 3, 4 and 5, then stay at 5; the off-centre one adds 1 and
            // resets Lianji. The total is 2+3+4+5+5+1 = 20, the figure the score label shows.
            Assert.Equal(new[] { 2, 3, 4, 5, 5, 1 }, points);
            Assert.Equal(0, girl.Lianji);
            Assert.Equal("20", Game.Panel<UiPlayPanel>().ScoreLab.text);
            // Seven props means the starting one plus one for each of the six landings.
            Assert.Equal(7, SceneMgr.Instance.TrProps.childCount);
            Assert.Equal(-600, SceneMgr.Instance.TrDesk.localPosition.y);
            CreateProps create = SceneMgr.Instance.CreateProps;
            // The next tofu is already placed at y -208, with its animation running at half speed.
            Assert.Equal(-208, create.PropObj.transform.localPosition.y);
            Assert.Equal(0.5f, create.Prop.Anim.speed);
        }

        [Fact]
        public void ASideHitOffersARevive_TheAdRevivesAndClosingGivesTheResults()
        {
            var host = Game.Start();
            // GameOver is set 0.8 s after the hit, but the revive panel is not shown yet.
            host.Play("tap Btn_Guanka", "wait 1.2", "hit left", "wait 0.8");
            Assert.True(CommonDate.GameOver);
            Assert.Null(Game.Panel<UiFuhuoPanel>());

            host.Play("wait 0.3", "tap Btn_Close");
            Assert.Same(Game.Panel<UiFuhuoPanel>(), Host.Top());
            // The prop that hit is kept so the test can later show that it was replaced.
            GameObject hitBy = SceneMgr.Instance.CreateProps.PropObj;
            // Watching the ad clears GameOver and closes the revive panel; 1.1 s later a new prop
            // has spawned.
            host.Play("tap Btn_Ad");
            Assert.False(CommonDate.GameOver);
            Assert.Null(Game.Panel<UiFuhuoPanel>());
            host.Play("wait 1.1");
            Assert.NotSame(hitBy, SceneMgr.Instance.CreateProps.PropObj);

            // When the revive is closed without an ad, the results open. MapId stays at 1 because
            // the level was not won.
            host.Play("hit right", "wait 1.1", "wait 2", "tap Btn_Close", "wait 1.6");
            Assert.Null(Game.Panel<UiFuhuoPanel>());
            Assert.Null(Game.Panel<UiPlayPanel>());
            Assert.Same(Game.Panel<UiResultPanel>(), Host.Top());
            Assert.Equal(1, CommonDate.UserData.MapId);
        }

        [Fact]
        public void EndlessResultsKeepTheRecordAndCreditTheScoreOnTheMenu()
        {
            var host = Game.Start("{\"Coin\":10,\"Record\":1}");
            host.Play("tap Btn_Wujin", "wait 1.2");
            host.Land();
            host.Land();
            host.Play("hit left", "wait 1.1");
            // Two landings beat the saved record of 1, so the revive panel shows a new record of
            // 2.
            Assert.Equal("最新历史记录2层", Game.Panel<UiFuhuoPanel>().ContentLab.text);

            host.Play("wait 2", "tap Btn_Close", "wait 1.6");
            // Two centred landings score 2+3 = 5, the same combo as in the combo test.
            Assert.Equal("5", Game.Panel<UiResultPanel>().ScoreLab.text);
            Assert.Equal(2, CommonDate.UserData.Record);

            host.Play("tap Btn_Home");
            UiMenuPanel menu = Game.Panel<UiMenuPanel>();
            Assert.Same(menu, Host.Top());
            // Going home resets the desk and leaves only the starting prop, but the coins are not
            // credited yet.
            Assert.Equal(0, SceneMgr.Instance.TrDesk.localPosition.y);
            Assert.Equal(1, SceneMgr.Instance.TrProps.childCount);
            Assert.Equal(10, CommonDate.UserData.Coin);
            host.Play("wait 1.6");
            // After 1.6 s the score is added to the coins, 10+5 = 15, and the menu label follows.
            Assert.Equal(15, CommonDate.UserData.Coin);
            Assert.Equal("15", menu.CoinLab.text);
        }

        [Fact]
        public void SettingsTurnSoundAndVibrationOff()
        {
            var host = Game.Start();
            host.Play("tap Btn_Setting");
            UiSettingPanel settings = Game.Panel<UiSettingPanel>();
            Assert.Same(settings, Host.Top());
            Assert.Equal("开", settings.SoundLab.text);

            // The sound switch mutes AudioListener, and the shake switch clears
            // SDKManager.IsVibrate along with the saved flag.
            host.Play("tap Btn_Sound", "tap Btn_Shake");
            Assert.False(CommonDate.UserData.IsSound);
            Assert.Equal(0, AudioListener.volume);
            Assert.Equal("关", settings.SoundLab.text);
            Assert.False(CommonDate.UserData.IsShake);
            Assert.False(SDKManager.IsVibrate);
            Assert.Equal("关", settings.ShakeLab.text);

            host.Play("tap Btn_Close");
            Assert.Same(Game.Panel<UiMenuPanel>(), Host.Top());
        }

        [Fact]
        public void TheShopSellsWhatCoinsReach_AndTheGameUsesTheNewSkinAndTofu()
        {
            var host = Game.Start("{\"Coin\":250}");
            host.Play("tap Btn_Skin", "tap Skin_3", "tap Doufu_2");
            // Skin 3 and tofu 2 cost 200 together, so 250 becomes 50. Skin 0 is owned from the
            // start, and the girl is rebuilt from the role_3 prefab.
            Assert.Equal(50, CommonDate.UserData.Coin);
            Assert.Equal(new[] { 0, 3 }, CommonDate.UserData.NnLockSkins);
            Assert.Equal(3, CommonDate.UserData.CurSkinId);
            Assert.Equal(2, CommonDate.UserData.CurToufuId);
            Assert.Equal("role_3(Clone)", SceneMgr.Instance.GirlObj.name);
            Assert.Equal("50", Game.Panel<UiShopPanel>().CoinLab.text);

            // With 50 coins, tapping skin 4 leaves both the coins and the current skin unchanged.
            host.Play("tap Skin_4");
            Assert.Equal(50, CommonDate.UserData.Coin);
            Assert.Equal(3, CommonDate.UserData.CurSkinId);

            // Skin 0 is already owned, so selecting it costs nothing and swaps the girl back.
            host.Play("tap Skin_0", "tap Btn_Close");
            Assert.Equal(0, CommonDate.UserData.CurSkinId);
            Assert.Equal("role_0(Clone)", SceneMgr.Instance.GirlObj.name);
            Assert.Same(Game.Panel<UiMenuPanel>(), Host.Top());
            Assert.Equal("50", Game.Panel<UiMenuPanel>().CoinLab.text);

            host.Play("tap Btn_Guanka", "wait 1.2");
            // The chosen tofu prefab is used both for the starting prop and for the prop being
            // spawned.
            Assert.Equal("doufu_2(Clone)", SceneMgr.Instance.TrProps.GetChild(0).name);
            Assert.Equal("doufu_2(Clone)", SceneMgr.Instance.CreateProps.PropObj.GetChildByName("TrProp").transform.GetChild(0).name);
        }
    }
}
