/*
 * Sends Critical, Debug and Info alike to UnityEngine.Debug.Log, so the output does not tell the
 * levels apart.
 */
namespace BraneZo
{
    public class Log
    {
        public static void Critical(string str)
        {
            UnityEngine.Debug.Log(str);
        }

        public static void Debug(string str)
        {
            UnityEngine.Debug.Log(str);
        }

        public static void Info(string str)
        {
            UnityEngine.Debug.Log(str);
        }
    }
}
