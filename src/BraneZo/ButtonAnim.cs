/*
 * Moves MoveImg to TargetPosition while the button is held down and back to its resting place on
 * release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace BraneZo
{
    public class ButtonAnim : MonoBehaviour
    {
        public Image MoveImg;
        public Vector3 TargetPosition;
        public Vector3 StartPosition;

        void Start()
        {
            // The resting position is read from the scene at Start, overwriting any StartPosition
            // set in the Inspector.
            StartPosition = MoveImg.transform.localPosition;
            gameObject.OnDown(BtnOnDown);
            gameObject.OnUp(BtnOnUp);
        }
        public void BtnOnDown(GameObject btn)
        {
            MoveImg.transform.localPosition = TargetPosition;
        }
        public void BtnOnUp(GameObject btn)
        {
            MoveImg.transform.localPosition = StartPosition;
        }
    }
}
