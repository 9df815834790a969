/*
 * Holds static state shared across scripts (the game-over, win and mode flags, and the loaded
 * UserData) and defines the saved player data type.
 */
using System.Collections.Generic;
using UnityEngine;
using BraneZo;

namespace Dfnh
{
    public class CommonDate
    {
        public static bool GameOver = false;
        public static bool IsDropTrigger = false;
        /// <summary>
        /// Stays null until it is assigned; SceneMgr.Awake reads it without a null check.
        /// </summary>
        public static UserData UserData = null;
        public const int SkinMax = 11;
        public const int DoufuMax = 10;
        public static bool IsWujin = false;
        public static bool IsWin = false;
    }

    public class UserData
    {
        public int Coin;
        public int Record;
        public int MapId;
        public List<int> NnLockSkins;
        public int CurSkinId;
        public List<int> NnLockToufus;
        public int CurToufuId;
        public bool IsSound;
        public bool IsShake;

        /// <summary>
        /// A new record starts on map 1, with id 0 in both unlocked lists and sound and shake on.
        /// Coin, Record and the current ids start at 0.
        /// </summary>
        public UserData()
        {
            MapId = 1;
            NnLockSkins = new List<int>() { 0, };
            NnLockToufus = new List<int>() { 0, };
            IsSound = true;
            IsShake = true;
        }
    }
}
