/*
 * Loads a resource of type T by path through Resources.Load.
 */
using UnityEngine;

namespace BraneZo
{
    public class SResources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Resources.Load<T>(path);
        }
    }
}
