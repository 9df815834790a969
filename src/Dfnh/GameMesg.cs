/*
 * Holds the message names "GameStart" and "Jump" as static strings.
 */
using UnityEngine;
using BraneZo;

namespace Dfnh
{
    public class GameMesg
    {
        public static string GameStart = "GameStart";
        public static string Jump = "Jump";
    }
}
