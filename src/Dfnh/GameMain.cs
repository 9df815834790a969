using UnityEngine;
using BraneZo;
using BraneZo.UI;

namespace Dfnh
{
    /// <summary>
    /// The start, on the UI root: it loads the saved data, sets up sound, vibration, ads and clips,
    /// and opens the menu. It wakes before SceneMgr, which reads the saved skin and tofu.
    /// </summary>
    [DefaultExecutionOrder(-100)]
    public class GameMain : MonoBehaviour
    {
        void Awake()
        {
            LocalDataMgr.Instance.Init();
            if (string.IsNullOrEmpty(LocalDataMgr.JsonData))
            {
                CommonDate.UserData = new UserData();
            }
            else
            {
                CommonDate.UserData = JsonUtility.FromJson<UserData>(LocalDataMgr.JsonData);
            }
            // LocalDataMgr calls this once a second before it writes JsonData to disk.
            LocalDataMgr.UpdateAction = () => { LocalDataMgr.JsonData = JsonUtility.ToJson(CommonDate.UserData); };

            SDKManager.Instance.Init();
            SDKManager.IsVibrate = CommonDate.UserData.IsShake;
            AudioListener.volume = CommonDate.UserData.IsSound ? 1 : 0;
            AdManager.Instance.Init();
            ClipsManager.Init();

            PanelRoot.WinPanel = this.gameObject.AddComponent<UiPanel>();
            PanelRoot.WinPanel.NewChildPanel<UiMenuPanel>("UI/UIMenu/UiMenuPanel").Show();
        }
    }
}
