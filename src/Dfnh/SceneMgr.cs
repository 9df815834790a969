/*
 * Runs a round. GameStart resets the counters, places the finish marker in level mode, readies the
 * girl and starts spawning one second later. Each landing calls JumpFinish, which stacks a doufu,
 * increments Cnt, updates progress or the IsWujin label, spawns the next prop and lowers the desk.
 * GameOver zooms out and opens the result panel, FuhuoHandler resumes play, and GoMenu rebuilds
 * the role and the doufu.
 */
using DG.Tweening;
using UnityEngine;
using BraneZo;
using UnityEngine.UI;

namespace Dfnh
{
    public class SceneMgr : UnitySingleton<SceneMgr>
    {
        public Transform TrGirl;
        public Transform TrProps;
        public Transform TrCreateProps;
        public Transform TrDesk;
        public Transform TrFinish;
        public Transform TrMap;

        public GameObject GirlObj;
        public Girl GirlScript;
        public CreateProps CreateProps;
        public int Cnt = 0;
        private int finishLevel;
        /// <summary>
        /// The ratio Cnt / finishLevel, updated only outside IsWujin mode.
        /// </summary>
        public static float CurProgress = 0;

        /// <summary>
        /// Needs CommonDate.UserData loaded and the named children present before it runs.
        /// </summary>
        void Awake()
        {
            TrGirl = transform.GetChildByName("Tr_Role");
            TrProps = transform.GetChildByName("Tr_Props");
            TrDesk = transform.GetChildByName("Tr_desk");
            TrFinish = transform.GetChildByName("Tr_Finish");
            TrMap = transform.GetChildByName("Tr_Map");
            TrMap.localScale = Vector3.one;
            TrMap.localPosition = new Vector3(0, 0f, 760);

            TrFinish.gameObject.SetActive(false);

            CreateProps = gameObject.GetChildByName("Tr_CreateProps").GetComponent<CreateProps>();

            ChangeRole(CommonDate.UserData.CurSkinId);
            ChangeDoufu(CommonDate.UserData.CurToufuId);
        }

        /// <summary>
        /// 更换皮肤
        /// </summary>
        /// <param name="skinId"></param>
        public void ChangeRole(int skinId)
        {
            // The old role is destroyed and a fresh Girl is attached to the new one, so GirlScript
            // refers to the role just built.
            if (GirlObj != null)
            {
                Destroy(GirlObj);
            }

            GirlObj = SResources.Load<GameObject>("Role/role_" + CommonDate.UserData.CurSkinId)
                .CreateLocalChildByPrefab(TrGirl.gameObject);
            if (GirlObj != null)
            {
                GirlScript = GirlObj.AddComponent<Girl>();
            }
        }

        public void ChangeDoufu(int toufuId)
        {
            // Removes every stacked doufu under TrProps and leaves one base doufu of the current
            // model.
            TrProps.ClearAllChild();
            SResources.Load<GameObject>("Doufu/doufu_" + CommonDate.UserData.CurToufuId)
                .CreateLocalChildByPrefab(TrProps.gameObject);
        }

        public void GameStart()
        {
            CommonDate.GameOver = false;

            Cnt = 0;
            CurProgress = 0;

            if (CommonDate.IsWujin)
            {
                TrFinish.gameObject.SetActive(false);
                TrProps.GetTextByName("Text").text = $"第0层";
            }
            else
            {
                // Maps 1 to 10 need 10 + 2 × (MapId - 1) landings (map 1: 10, map 10: 28); later
                // maps start at 31 for map 11 and add one per map. The marker at y = (finishLevel
                // - 1) × 100 matches the 100-per-landing spacing.
                if (CommonDate.UserData.MapId <= 10)
                {
                    finishLevel = (CommonDate.UserData.MapId - 1) * 2 + 10;
                }
                else
                {
                    finishLevel = 30 + CommonDate.UserData.MapId - 10;
                }

                TrFinish.gameObject.SetActive(true);
                CurProgress = 0;
                int y = (finishLevel - 1) * 100;
                TrFinish.localPosition = new Vector3(0, y, 0);
            }

            GirlScript.Play(ActionType.Ready);

            // 生成道具
            if (CreateProps != null)
            {
                CreateProps.gameObject.SetActive(true);
                this.gameObject.Invoke(1, CreateProps.SpawerProp);
            }
        }

        public void GoMenu()
        {
            ChangeRole(CommonDate.UserData.CurSkinId);
            ChangeDoufu(CommonDate.UserData.CurToufuId);
            CreateProps.gameObject.ClearAllChild();
            TrMap.localScale = Vector3.one;
            TrMap.localPosition = new Vector3(0, 0f, 760);
            TrDesk.localPosition = Vector3.zero;
        }

        public void GameOver()
        {
            // After more than 3 landings the map scales to 5 / Cnt. For example, Cnt 10 gives 0.5,
            // while Cnt 4 gives 1.25, which is capped at 1.
            if (Cnt > 3)
            {
                float tempScale = 500f / (Cnt * 100);
                if (tempScale > 1)
                {
                    tempScale = 1;
                }

                TrMap.DOScale(tempScale, 0.3f);
                TrMap.DOLocalMove(new Vector3(0, 250, 760), 0.3f);
            }

            this.gameObject.Invoke(1.5f, () =>
            {
                PanelRoot.WinPanel.GetChildPanel<UiPlayPanel>().CloseImmediate();
                PanelRoot.WinPanel.NewChildPanel<UiResultPanel>("UI/UIResult/UiResultPanel").Show();
            });
        }

        // 复活
        public void FuhuoHandler()
        {
            // GameOver is cleared before the delayed FinishHandler so that SpawerProp spawns a
            // prop instead of deactivating the spawner.
            CommonDate.GameOver = false;
            this.gameObject.Invoke(1f, CreateProps.FinishHandler);
            GirlScript.ReadyHandler();
        }

        public void JumpHandler()
        {
            GirlScript.Play(ActionType.Jump);
        }

        public void JumpFinish()
        {
            // 落地放豆腐
            GameObject doufu =
                SResources.Load<GameObject>("Doufu/doufu_" + CommonDate.UserData.CurToufuId)
                    .CreateLocalChildByPrefab(TrProps.gameObject);
            // The doufu takes the current prop's TrProp position, so this must run before
            // FinishHandler replaces the prop.
            doufu.transform.position = CreateProps.PropObj.GetChildByName("TrProp").transform.position;

            Cnt++;

            if (CommonDate.IsWujin)
            {
                doufu.GetTextByName("Text").text = $"第{Cnt}层";
            }
            else
            {
                CurProgress = (float) Cnt / finishLevel;
                Log.Debug($"cnt: {Cnt} -- CurProgress: {CurProgress}");
                // Reaching finishLevel wins the round. The FinishHandler call below then sees
                // GameOver set and disables the spawner, and the result follows one second later.
                if (Cnt >= finishLevel)
                {
                    CommonDate.GameOver = true;
                    CommonDate.IsWin = true;
                    GirlScript.WinHandler();
                    this.gameObject.Invoke(1, GameOver);
                }
            }

            CreateProps.FinishHandler();
            // Lowers the desk 100 units per landing; GoMenu puts it back at zero.
            TrDesk.DOLocalMoveY(-100 * Cnt, 0.2f);
        }
    }
}
