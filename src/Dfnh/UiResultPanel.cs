using UnityEngine;
using UnityEngine.UI;
using BraneZo;
using BraneZo.UI;

namespace Dfnh
{
    /// <summary>
    /// The results of a run: it shows the score, keeps the endless record, opens the next level
    /// after a win, and hands the score to the menu as coins.
    /// </summary>
    public class UiResultPanel : UiPanel
    {
        public Text ScoreLab;

        protected override void Awake()
        {
            base.Awake();
            Girl girl = SceneMgr.Instance.GirlScript;
            ScoreLab = gameObject.GetTextByName("Lab_Score");
            ScoreLab.text = girl.Score.ToString();
            if (CommonDate.IsWujin)
            {
                if (girl.Level > CommonDate.UserData.Record)
                {
                    CommonDate.UserData.Record = girl.Level;
                }
            }
            else if (CommonDate.IsWin)
            {
                CommonDate.UserData.MapId++;
            }
        }

        public override void BtnClick(GameObject btn)
        {
            base.BtnClick(btn);
            Log.Debug(btn.name);
            SSoundManager.PlayOnce(ClipsManager.BtnClip);
            switch (btn.name)
            {
                case "Btn_Home":
                    // The score is kept first, because GoMenu rebuilds the girl.
                    int score = SceneMgr.Instance.GirlScript.Score;
                    SceneMgr.Instance.GoMenu();
                    ParentPanel.GetChildPanel<UiMenuPanel>().Show();
                    EventControl.Dispatch<int>(this, "AddCoin", score);
                    CloseImmediate();
                    break;
            }
        }
    }
}
