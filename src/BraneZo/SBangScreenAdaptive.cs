/*
 * Shifts this UI element on elongated screens: in portrait it moves down, in landscape right, by
 * FixOffset scaled to the UI reference size, and only when the long side exceeds Odd times the
 * short side.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using BraneZo.UI;

namespace BraneZo
{
    public class SBangScreenAdaptive : MonoBehaviour
    {
        public float Offset;
        public float Odd;
        public const int FixOffset = 96;
        void Start()
        {
            Odd = 1.8f;
            if (Screen.height > Screen.width)
            {
                // Example: FixedSize.x of 1080 on a 1080x2340 screen gives 96, and 2340/1080 ≈
                // 2.17 > 1.8, so the element drops 96 units.
                Offset = UiManager.FixedSize.x / Screen.width * FixOffset;
                if ((1f * Screen.height / Screen.width) > Odd)
                {
                    transform.localPosition -= new Vector3(0, Offset, 0);
                }
            }
            else
            {
                Offset = UiManager.FixedSize.y / Screen.height * FixOffset;
                if ((1f * Screen.width / Screen.height) > Odd)
                {
                    transform.localPosition += new Vector3(Offset, 0, 0);
                }
            }
        }
    }
}
