/*
 * Caches SceneMgr's Girl on wake, so SceneMgr.GirlScript must already be set.
 */
using UnityEngine;
using BraneZo;

namespace Dfnh
{
    public class DoufuTriger : MonoBehaviour
    {
        private Girl girl;

        void Awake()
        {
            girl = SceneMgr.Instance.GirlScript;
        }

        void Update()
        {
            if (CommonDate.GameOver)
                return;
        }
    }
}
