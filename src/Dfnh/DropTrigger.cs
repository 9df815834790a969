/*
 * Turns any 2D trigger contact into a landing: it stores its own transform on the Girl and queues
 * code 0. Gravity scale 0 keeps its body still.
 */
using DG.Tweening;
using UnityEngine;
using BraneZo;

namespace Dfnh
{
    public class DropTrigger : MonoBehaviour
    {
        public Rigidbody2D Rigidbody;

        void Awake()
        {
            Rigidbody = this.gameObject.GetComponent<Rigidbody2D>();
            Rigidbody.gravityScale = 0;
        }

        void OnTriggerEnter2D(Collider2D col)
        {
            Log.Info("DropTrigger...");
            SceneMgr.Instance.GirlScript.TrTrigger = this.transform;
            SceneMgr.Instance.GirlScript.TriggerList.Add(0);
        }
    }
}
