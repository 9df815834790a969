/*
 * Scatters ten child coin objects out from the midpoint between this object and TrTarget, then
 * sends each one to TrTarget and hides it. Enabling the object starts the effect.
 */
using DG.Tweening;
using UnityEngine;
using BraneZo;

namespace Dfnh
{
    public class CoinScreenAnim : MonoBehaviour
    {
        public Transform TrTarget;
        public Vector3 TmpCoinPoint;

        private float _offset = 2f;

        void OnEnable()
        {
            Play();
        }

        public void Play()
        {
            TmpCoinPoint = (TrTarget.position + this.transform.position) / 2;
            float delay = 0;
            float time = 0.7f;
            // Children 0 to 4 fly to the positive x side and children 5 to 9 to the negative side.
            // The integer Random.Range(8, 10) puts each one 8 or 9 units out, with up to 2 units
            // of vertical jitter. The object needs at least ten children.
            for (int i = 0; i < 5; i++)
            {
                Transform tr = this.transform.GetChild(i);
                Vector3 point = TmpCoinPoint + new Vector3(Random.Range(8, 10),
                    Random.Range(-_offset, _offset), 0);
                delay += 0.1f;
                Anim(tr, delay, time, point, TrTarget.position);
            }

            // Resetting the delay makes both sides start together, each at 0.1, 0.2 up to 0.5
            // seconds.
            delay = 0;
            for (int i = 5; i < 10; i++)
            {
                Transform tr = this.transform.GetChild(i);
                Vector3 point = TmpCoinPoint - new Vector3(Random.Range(8, 10), Random.Range(-_offset, _offset), 0);
                delay += 0.1f;
                Anim(tr, delay, time, point, TrTarget.position);
            }
        }

        private void Anim(Transform tr, float jiange, float time, Vector3 point, Vector3 destPoint)
        {
            tr.localPosition = Vector3.zero;
            tr.gameObject.SetActive(true);
            this.gameObject.Invoke(jiange, () =>
            {
                tr.DOMove(point, time - Random.Range(-0.1f, 0.1f)).SetEase(Ease.Linear);
            });

            // The return leg starts about 0.5 seconds after the delay (0.7 - 0.2, plus or minus
            // 0.1), usually before the outward move ends, so DOKill stops that tween first.
            this.gameObject.Invoke(jiange + time - 0.2f - Random.Range(-0.1f, 0.1f), () =>
            {
                tr.DOKill(false);
                tr.DOMove(destPoint, time).SetEase(Ease.Linear).OnComplete(() =>
                {
                    tr.gameObject.SetActive(false);
                });
            });
        }
    }
}
