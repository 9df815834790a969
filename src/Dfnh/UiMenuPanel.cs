/*
 * Main menu panel. It shows coins, Record and MapId from UserData, starts a round in IsWujin or
 * level mode, opens the settings or the shop, and plays a coin effect on "AddCoin". Starting a
 * round hides the menu, opens the play panel and then calls SceneMgr.GameStart, which reads the
 * mode flags set just before.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using BraneZo;
using BraneZo.UI;

namespace Dfnh
{
    public class UiMenuPanel : UiPanel
    {
        public Text RecordLab;
        public Text CoinLab;
        public Text GuankaLab;
        public GameObject CoinAnim;
        public GameObject CoinObj;

        protected override void Awake()
        {
            base.Awake();
            CoinAnim = gameObject.GetChildByName("CoinAnim");
            CoinObj = gameObject.GetChildByName("Obj_Coin");
            RecordLab = gameObject.GetTextByName("Lab_Record");
            CoinLab = gameObject.GetTextByName("Lab_Coin");
            GuankaLab = gameObject.GetTextByName("Lab_Guanka");
            // The "AddCoin" listener lasts until OnDestroy, so coins can still arrive while the
            // menu is hidden. The banner is shown only if it is ready at wake.
            EventControl.AddListener<int>(this, "AddCoin", AddCoinHandler);

            if (AdManager.Instance.IsReady(ADType.Banner))
            {
                AdManager.Instance.ShowAd(ADType.Banner);
            }
        }

        public override void Show()
        {
            base.Show();
            CoinObj.SetActive(true);
            CoinLab.text = CommonDate.UserData.Coin.ToString();
            RecordLab.text = $"历史记录：{CommonDate.UserData.Record}层";
            GuankaLab.text = $"第 {CommonDate.UserData.MapId} 关";
        }

        public override void BtnClick(GameObject btn)
        {
            base.BtnClick(btn);
            Log.Debug(btn.name);
            switch (btn.name)
            {
                case "Btn_Wujin": // 无尽
                    CommonDate.IsWujin = true;
                    GameStart();
                    UMManager.Event("Wujin");
                    break;
                case "Btn_Guanka":
                    // Level mode also clears IsWin; IsWujin mode leaves IsWin as it was.
                    CommonDate.IsWujin = false;
                    CommonDate.IsWin = false;
                    GameStart();
                    UMManager.Event("Guanka");
                    break;
                case "Btn_Setting":
                    ParentPanel.NewChildPanel<UiSettingPanel>("UI/UISetting/UiSettingPanel").Show();
                    break;
                case "Btn_Skin":
                    // The coin display is hidden while the shop is open, and Show turns it back
                    // on.
                    CoinObj.SetActive(false);
                    SSoundManager.PlayOnce(ClipsManager.BtnClip);
                    ParentPanel.NewChildPanel<Assets.Code.UI.UIShop.UiShopPanel>("UI/UIShop/UiShopPanel").Show();
                    break;
            }
        }

        /// <summary>
        /// Coins are added only after 1.5 seconds, as CoinAnim plays. The label then pulses to 1.2
        /// scale and back over 0.6 seconds before CoinAnim turns off. For example, 50 coins saved
        /// plus 100 received shows 50 until the delay, then 150.
        /// </summary>
        private void AddCoinHandler(int coin)
        {
            CoinAnim.SetActive(true);
            SSoundManager.PlayOnce(ClipsManager.CoinClip);

            this.gameObject.Invoke(1.5f, () =>
            {
                CommonDate.UserData.Coin += coin;
                CoinLab.text = CommonDate.UserData.Coin.ToString();
                CoinLab.transform.DOScale(Vector3.one * 1.2f, 0.3f).OnComplete(() =>
                {
                    CoinLab.transform.DOScale(Vector3.one, 0.3f).OnComplete(() => { CoinAnim.SetActive(false); });
                });
            });
        }

        /// <summary>
        /// The mode flags must be set before this runs, and SceneMgr.GameStart is called only after
        /// the play panel exists.
        /// </summary>
        private void GameStart()
        {
            SSoundManager.PlayOnce(ClipsManager.GameStartClip);
            Hide();
            ParentPanel.NewChildPanel<UiPlayPanel>("UI/UIPlay/UiPlayPanel").Show();
            SceneMgr.Instance.GameStart();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventControl.RemvoeListener(this);
        }
    }
}
