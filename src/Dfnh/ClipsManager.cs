/*
 * Holds the game's sound effects as static AudioClip fields that any script can pass to
 * SSoundManager.PlayOnce. Init fills all nine fields from paths under "AudioClip/".
 */
using UnityEngine;
using BraneZo;

namespace Dfnh
{
    public class ClipsManager
    {
        public static AudioClip BtnClip;
        public static AudioClip GameStartClip;
        public static AudioClip JumpClip;
        public static AudioClip Doufu1Clip;
        public static AudioClip Doufu2Clip;
        public static AudioClip HitClip;
        public static AudioClip LandClip;
        public static AudioClip WinClip;
        public static AudioClip CoinClip;

        /// <summary>
        /// Every field stays null until this runs, so it must be called before any clip is played.
        /// Calling it again reassigns each field from the same paths.
        /// </summary>
        public static void Init()
        {
            GameStartClip = SResources.Load<AudioClip>("AudioClip/11_GameStart");
            BtnClip = SResources.Load<AudioClip>("AudioClip/10_ButtonTap");
            JumpClip = SResources.Load<AudioClip>("AudioClip/1_GirlJump");
            Doufu1Clip = SResources.Load<AudioClip>("AudioClip/2_TofuBound2");
            Doufu2Clip = SResources.Load<AudioClip>("AudioClip/2_TofuBound");
            HitClip = SResources.Load<AudioClip>("AudioClip/4_GirlHit");
            LandClip = SResources.Load<AudioClip>("AudioClip/5_GirlLand");
            WinClip = SResources.Load<AudioClip>("AudioClip/9_Celebrate");
            CoinClip = SResources.Load<AudioClip>("AudioClip/coin");
        }
    }
}
