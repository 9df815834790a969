using UnityEngine;

namespace BraneZo.UI
{
    public class UiManager
    {
        /// <summary>
        /// The reference size the UI is laid out for, portrait.
        /// </summary>
        public static Vector2 FixedSize = new Vector2(1080, 1920);
    }
}
