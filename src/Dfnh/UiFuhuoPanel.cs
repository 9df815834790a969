/*
 * Revive panel. Its close button appears after 2 seconds and ends the round through
 * SceneMgr.GameOver. The ad button plays a reward video if one is ready and resumes play through
 * FuhuoHandler when the video completes. In IsWujin mode the panel also compares Level with the
 * saved Record.
 */
using UnityEngine;
using UnityEngine.UI;
using BraneZo;
using BraneZo.UI;

namespace Dfnh
{
    public class UiFuhuoPanel : UiPanel
    {
        public GameObject CloseBtn;
        public Text ContentLab;

        protected override void Awake()
        {
            base.Awake();
            CloseBtn = gameObject.GetChildByName("Btn_Close");
            ContentLab = gameObject.GetTextByName("Lab_Content");
            CloseBtn.SetActive(false);
            gameObject.Invoke(2, () => { CloseBtn.SetActive(true); });

            if (!CommonDate.IsWujin)
            {
                return;
            }

            ContentLab.gameObject.SetActive(true);
            int cur = SceneMgr.Instance.GirlScript.Level;
            // When Record is above Level, the text shows the gap (Record 30 and Level 25 give 5).
            // When they are equal or Level is higher, it shows Level.
            if (CommonDate.UserData.Record > cur)
            {
                ContentLab.text = $"巨打破记录仅差{CommonDate.UserData.Record - cur}层";
            }
            else
            {
                ContentLab.text = $"最新历史记录{cur}层";
            }
        }

        public override void Show()
        {
            base.Show();
        }

        public override void BtnClick(GameObject btn)
        {
            base.BtnClick(btn);
            Log.Debug(btn.name);
            SSoundManager.PlayOnce(ClipsManager.BtnClip);
            switch (btn.name)
            {
                case "Btn_Close":
                    SceneMgr.Instance.GameOver();
                    CloseImmediate();
                    break;
                case "Btn_Ad":
                    // If no reward video is ready, the tap does nothing and the panel stays open.
                    if (AdManager.Instance.IsReady(ADType.RewardVideo))
                    {
                        AdManager.Instance.ShowAd(ADType.RewardVideo, AdDone);
                    }

                    break;
            }
        }

        private void AdDone()
        {
            SceneMgr.Instance.FuhuoHandler();
            CloseImmediate();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
