using UnityEngine;
using UnityEngine.UI;
using BraneZo;
using BraneZo.UI;

namespace Dfnh
{
    /// <summary>
    /// The screen during a run: the jump button, the score, and the progress to the finish in
    /// level mode. It opens the revive offer when the girl is hit.
    /// </summary>
    public class UiPlayPanel : UiPanel
    {
        public Text ScoreLab;
        public Image ProgressImg;

        protected override void Awake()
        {
            base.Awake();
            ScoreLab = gameObject.GetTextByName("Lab_Score");
            ProgressImg = gameObject.GetChildByName("Img_Progress").GetComponent<Image>();
            // Endless mode has no finish, so no progress.
            ProgressImg.gameObject.SetActive(!CommonDate.IsWujin);
            EventControl.AddListener<int>(this, "AddScore", AddScoreHandler);
            EventControl.AddListener(this, "Fuhuo", FuhuoHandler);
        }

        void Update()
        {
            ProgressImg.fillAmount = SceneMgr.CurProgress;
        }

        public override void BtnClick(GameObject btn)
        {
            base.BtnClick(btn);
            Log.Debug(btn.name);
            SSoundManager.PlayOnce(ClipsManager.BtnClip);
            switch (btn.name)
            {
                case "Btn_Jump":
                    SceneMgr.Instance.JumpHandler();
                    break;
            }
        }

        private void AddScoreHandler(int score)
        {
            ScoreLab.text = SceneMgr.Instance.GirlScript.Score.ToString();
        }

        private void FuhuoHandler()
        {
            ParentPanel.NewChildPanel<UiFuhuoPanel>("UI/UIFuhuo/UiFuhuoPanel").Show();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventControl.RemvoeListener(this);
        }
    }
}
