/*
 * Caches the prop's Animator, whose speed CreateProps sets, and switches it off once the game is
 * over, freezing the prop.
 */
using UnityEngine;
using BraneZo;

namespace Dfnh
{
    public class Prop : MonoBehaviour
    {
        public bool IsFinish = false;
        public Animator Anim;

        void Awake()
        {
            Anim = this.gameObject.GetComponent<Animator>();
        }

        void Update()
        {
            if (CommonDate.GameOver)
            {
                Anim.enabled = false;
            }
        }
    }
}
