/*
 * Keeps one JSON string in memory and mirrors it to a file under persistentDataPath. Awake loads
 * the file, or creates it from the current string; then once a second Update runs UpdateAction and
 * writes JsonData back. Other code edits the static string, and saving follows within about a
 * second.
 */
using System;
using System.IO;
using UnityEngine;

namespace BraneZo
{
    public class LocalDataMgr : UnitySingleton<LocalDataMgr>
    {
        public string DataPath;
        public static string JsonData = string.Empty;
        public static Action UpdateAction;
        private DateTime _curTime;
        protected override void Awake()
        {
            base.Awake();
            DataPath = Path.Combine(Application.persistentDataPath, "LocalDataMgr.json");
            if (File.Exists(DataPath))
            {
                JsonData = File.ReadAllText(DataPath);
            }
            else
            {
                // On first run the file is created holding whatever JsonData contains at that
                // point.
                File.WriteAllText(DataPath, JsonData);
            }
            _curTime = DateTime.Now;
            Log.Info("LocalDataMgr: " + JsonData);
            Log.Debug("Data: " + DateTime.Now.DayOfYear);
        }
        public void Init()
        {
        }
        void Update()
        {
            if ((DateTime.Now - _curTime).TotalSeconds >= 1)
            {
                _curTime = DateTime.Now;
                if (UpdateAction != null)
                {
                    // Runs before the write so changes made by the listener are saved in the same
                    // tick.
                    UpdateAction();
                } 
                File.WriteAllText(DataPath, JsonData);
            }
        }
    }
}
