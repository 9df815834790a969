/*
 * Plays a flip-book by showing one child Image at a time and hiding the rest, advancing every
 * JiangeTime seconds and wrapping back to the first frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace BraneZo
{
    public class SFrameAnimation : MonoBehaviour
    {
        public List<Image> Images = new List<Image>();
        public int CurFrame = 0;
        public float JiangeTime = 0.5f;//每张图片停留的时间，这个是间隔时间，帧频为1/JiangeTime
        private float _curTime = 0;
        void Start()
        {
            // Child Images are appended to any listed in the Inspector, so frame order is the list
            // first, then hierarchy order.
            Images.AddRange(gameObject.GetComponentsInChildren<Image>());
            gameObject.HideAllChild();
            Images[CurFrame].gameObject.SetActive(true);
        }

        void Update()
        {
            _curTime += Time.deltaTime;
            if (_curTime >= JiangeTime)
            {
                // Resetting to 0 drops the overshoot; example: 3 images at 0.5 s give a cycle of
                // about 1.5 s, slightly longer by the frame overshoot.
                _curTime = 0;
                CurFrame++;
                if (CurFrame >= Images.Count)
                {
                    CurFrame = 0;
                }
                gameObject.HideAllChild();
                Images[CurFrame].gameObject.SetActive(true);
            }
        }
    }
}
