/*
 * A tap on Btn_Sound or Btn_Shake flips its flag in CommonDate.UserData, applies it at once to
 * AudioListener.volume or SDKManager.IsVibrate, and rewrites both labels through ShowLabs.
 * Btn_Close destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using BraneZo;
using BraneZo.UI;

namespace Dfnh
{
    /// <summary>
    /// Turns sound and vibration on or off; the choice is saved with UserData.
    /// </summary>
    public class UiSettingPanel : UiPanel
    {
        public Text SoundLab;
        public Text ShakeLab;

        protected override void Awake()
        {
            base.Awake();
            SoundLab = gameObject.GetTextByName("Lab_Sound");
            ShakeLab = gameObject.GetTextByName("Lab_Shake");
            // Fills both labels once on wake; after that, every toggle calls ShowLabs again.
            ShowLabs();
        }

        public override void BtnClick(GameObject btn)
        {
            base.BtnClick(btn);
            Log.Debug(btn.name);
            SSoundManager.PlayOnce(ClipsManager.BtnClip);
            switch (btn.name)
            {
                case "Btn_Sound":
                    CommonDate.UserData.IsSound = !CommonDate.UserData.IsSound;
                    // Volume is all or nothing: 1 when on, 0 when off.
                    AudioListener.volume = CommonDate.UserData.IsSound ? 1 : 0;
                    ShowLabs();
                    break;
                case "Btn_Shake":
                    CommonDate.UserData.IsShake = !CommonDate.UserData.IsShake;
                    SDKManager.IsVibrate = CommonDate.UserData.IsShake;
                    ShowLabs();
                    break;
                case "Btn_Close":
                    CloseImmediate();
                    break;
            }
        }

        /// <summary>
        /// Sets both labels from the saved flags, so each label always shows the state that is
        /// currently stored.
        /// </summary>
        private void ShowLabs()
        {
            SoundLab.text = CommonDate.UserData.IsSound ? "开" : "关";
            ShakeLab.text = CommonDate.UserData.IsShake ? "开" : "关";
        }
    }
}
