/*
 * Queues hit code -1 on the Girl for every 2D trigger contact. Gravity scale 0 keeps its
 * Rigidbody2D from falling.
 */
using UnityEngine;
using BraneZo;

namespace Dfnh
{
    public class LeftHitTrigger : MonoBehaviour
    {
        public Rigidbody2D Rigidbody;

        void Awake()
        {
            Rigidbody = this.gameObject.GetComponent<Rigidbody2D>();
            Rigidbody.gravityScale = 0;
        }

        void OnTriggerEnter2D(Collider2D col)
        {
            Log.Info("LeftHitTrigger...");
            SceneMgr.Instance.GirlScript.TriggerList.Add(-1);
        }
    }
}
