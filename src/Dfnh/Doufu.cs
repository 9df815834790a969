/*
 * Records in Dir the side a spawned doufu model came from, and takes the girl from SceneMgr on
 * wake.
 */
using UnityEngine;
using BraneZo;

namespace Dfnh
{
    // 豆腐
    public class Doufu : MonoBehaviour
    {
        private Girl girl;
        public int Dir;
        public bool IsHandler = false;

        void Awake()
        {
            girl = SceneMgr.Instance.GirlScript;
        }

        void Update()
        {
            if (CommonDate.GameOver)
                return;

            if (IsHandler)
                return;
        }
    }
}
