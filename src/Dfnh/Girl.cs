/*
 * Drives the player character. Trigger scripts append codes to TriggerList, and Update handles the
 * first one: 0 is a landing, -1 or 1 a hit. A landing runs DropHandler, which has SceneMgr place a
 * doufu and then scores the landing. A hit ends the game, plays the knock-back and dispatches
 * "Fuhuo" one second later. Play switches between idle, ready and jump.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using BraneZo;

namespace Dfnh
{
    // 女孩
    public class Girl : MonoBehaviour
    {
        public Animator Anim;
        private ActionType _actionType;
        public bool IsJump = false;
        public bool IsDrop = false;
        public bool IsTrigger = false;
        public Transform TrTrigger;
        /// <summary>
        /// Filled with 0 by DropTrigger, -1 by LeftHitTrigger and 1 by RightHitTrigger. Only entry
        /// 0 is read, and the whole list is then cleared.
        /// </summary>
        public List<int> TriggerList = new List<int>();
        public int Lianji = 0;
        public int Score = 0;
        public int Level = 0;

        private GameObject _effectObj;

        void Awake()
        {
            Anim = this.gameObject.GetComponentInChildren<Animator>();
            Play(ActionType.Idle);

            _effectObj = SResources.Load<GameObject>("Effects/drop").CreateLocalChildByPrefab(this.gameObject);
            _effectObj.transform.localPosition = new Vector3(0, -1, 0);
            _effectObj.SetActive(false);
        }

        void Update()
        {
            // While a landing is being handled, further contacts pile up in the list and are
            // cleared with it 0.2 seconds later.
            if (IsTrigger)
                return;

            if (TriggerList.Count > 0)
            {
                IsTrigger = true;
                int code = TriggerList[0];
                if (code == 0)
                {
                    DropHandler();
                }
                else
                {
                    Log.Debug("游戏结束");
                    // On a hit, IsTrigger is released at once and the list cleared below, unlike a
                    // landing, which waits 0.2 seconds.
                    IsTrigger = false;
                    CommonDate.GameOver = true;
                    this.transform.DOKill();
                    HitHandler(code);
                    SSoundManager.PlayOnce(ClipsManager.HitClip);

                    this.gameObject.Invoke(1, () => { EventControl.Dispatch(this, "Fuhuo"); });
                    TriggerList.Clear();
                }
            }
        }

        public void Play(ActionType type)
        {
            _actionType = type;
            switch (type)
            {
                case ActionType.Idle:
                    IdleHandler();
                    break;
                case ActionType.Ready:
                    ReadyHandler();
                    break;
                case ActionType.Jump:
                    JumpHandler();
                    break;
            }
        }

        /// <summary>
        /// Code -1 moves her to local x -2 and code 1 to x 2, over 0.5 seconds. Meanwhile y rises
        /// to 2 in 0.2 seconds and then settles at 1. Any other code does nothing.
        /// </summary>
        private void HitHandler(int code)
        {
            if (code == -1)
            {
                Anim.Play("hit_left");
                this.transform.DOLocalMoveX(-2, 0.5f);
                this.transform.DOLocalMoveY(2, 0.2f).OnComplete(() =>
                {
                    this.transform.DOLocalMoveY(1, 0.5f);
                });
            }
            else if (code == 1)
            {
                Anim.Play("hit_right");
                this.transform.DOLocalMoveX(2, 0.5f);
                this.transform.DOLocalMoveY(2, 0.2f).OnComplete(() =>
                {
                    this.transform.DOLocalMoveY(1, 0.5f);
                });
            }
        }

        private void IdleHandler()
        {
            if (_actionType != ActionType.Idle)
                return;

            Anim.Play("idle");
        }

        /// <summary>
        /// Resets Lianji and returns her to the local origin, so it also serves as the revive pose.
        /// Clearing IsJump lets the next jump start.
        /// </summary>
        public void ReadyHandler()
        {
            Lianji = 0;
            this.transform.localPosition = Vector3.zero;
            Anim.Play("ready");
            IsJump = false;
        }

        public void WinHandler()
        {
            this.gameObject.Invoke(0.5f, () => { Anim.Play("win"); });
            this.gameObject.Invoke(0.2f, () => { SSoundManager.PlayOnce(ClipsManager.WinClip); });

            GameObject effect =
                SResources.Load<GameObject>("TX/TX_Win").CreateLocalChildByPrefab(this.gameObject);
            Destroy(effect, 10);
        }

        /// <summary>
        /// She rises to local y 2.2 in 0.4 seconds, then sets IsDrop and falls to 0 in 0.6 seconds.
        /// IsJump stays true until that fall ends, unless DropHandler clears it first, so taps
        /// during the jump are ignored. The scale tween only delays the "drop" animation by 0.2
        /// seconds.
        /// </summary>
        private void JumpHandler()
        {
            if (IsJump) // 在跳跃中
            {
                return;
            }

            IsJump = true;
            SSoundManager.PlayOnce(ClipsManager.JumpClip);
            Log.Info("JumpHandler");

            Anim.Play("jump");

            this.transform.DOLocalMoveY(2.2f, 0.4f)
                .SetEase(Ease.OutCirc)
                .OnComplete(() =>
                {
                    IsDrop = true;
                    this.transform.DOLocalMoveY(0, 0.6f)
                        .OnComplete(() => { IsJump = false; });
                    this.transform.DOScale(Vector3.one, 0.2f).OnComplete(() => { Anim.Play("drop"); });
                });
        }

        /// <summary>
        /// Level counts landings. JumpFinish runs before scoring, so the next prop already exists
        /// when the score events go out.
        /// </summary>
        public void DropHandler()
        {
            Level++;
            Anim.Play("drop");
            IsJump = false;
            SceneMgr.Instance.JumpFinish();
            // 延时 关闭掉落碰撞器
            this.gameObject.Invoke(0.2f, () =>
            {
                IsTrigger = false;
                TriggerList.Clear();
                CommonDate.IsDropTrigger = false;
            });

            // 加分
            float offset = Mathf.Abs(this.transform.position.x - TrTrigger.position.x);
            // A landing within 0.5 world units of the trigger's x raises Lianji (at most 12),
            // plays "combo_" plus Lianji, and awards Lianji + 1 points capped at 5, so repeated
            // close landings give 2, 3, 4, 5, 5. Any other landing resets Lianji and gives 1
            // point.
            if (offset < 0.5f)
            {
                Lianji++;
                if (Lianji >= 12)
                {
                    Lianji = 12;
                }

                SSoundManager.PlayOnce(SResources.Load<AudioClip>("AudioClip/combo_" + Lianji));
                _effectObj.SetActive(false);
                _effectObj.SetActive(true);
                int points = Lianji + 1;
                if (points > 5) points = 5;
                Score += points;
                EventControl.Dispatch<int>(this, "AddScore", points);
            }
            else
            {
                Lianji = 0;
                SSoundManager.PlayOnce(ClipsManager.LandClip);
                Score += 1;
                EventControl.Dispatch<int>(this, "AddScore", 1);
            }

            SDKManager.Instance.Vibrate(20);
        }
    }
}
