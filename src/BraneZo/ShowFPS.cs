/*
 * Measures frames per second over windows of fpsMeasuringDelta seconds and draws the latest value
 * in red at the top right of the screen. Init attaches it to the CommonSingleton GameObject.
 */
using UnityEngine;

namespace BraneZo
{
    public class ShowFPS : MonoBehaviour
    {
        public float fpsMeasuringDelta = 0.5f;//FPS刷新率
        float timePassed;
        int m_FrameCount = 0;
        float m_FPS = 0;
        public static void Init()
        {
            CommonSingleton.Instance.gameObject.AddComponent<ShowFPS>();
        }
        void Start()
        {
            timePassed = 0.0f;
        }
        void Update()
        {
            m_FrameCount = m_FrameCount + 1;
            timePassed = timePassed + Time.deltaTime;
            if (timePassed > fpsMeasuringDelta)
            {
                // Example: 31 frames over 0.52 s give about 59.6; the count and timer then restart
                // for the next window.
                m_FPS = m_FrameCount / timePassed;
                timePassed = 0.0f;
                m_FrameCount = 0;
            }
        }
        void OnGUI()
        {
            GUIStyle style = new GUIStyle();
            style.normal.background = null;    //这是设置背景填充的
            style.normal.textColor = new Color(1.0f, 0.0f, 0.0f);   //设置字体颜色的
            style.fontSize = 16;       //当然，这是字体大小
            // The label starts 100 pixels from the right edge; OnGUI can run several times per
            // frame, so the text is redrawn on each pass.
            GUI.Label(new Rect(Screen.width - 100, 10, 200, 60), "FPS: " + m_FPS, style);//在屏幕右上角显示FPS
        }
    }
}
