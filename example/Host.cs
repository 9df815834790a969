using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using BraneZo;
using BraneZo.UI;
using Dfnh;

namespace Example
{
    /// <summary>
    /// Unity's part: the scene it would load, and the player's taps and the physics contacts as
    /// typed commands. Each command takes one frame; wait runs frames at 30 per second.
    /// </summary>
    public class Host
    {
        public const float FrameTime = 1f / 30;
        public const string Commands = "tap NAME, slide, land, hit left, hit right, wait S";
        /// <summary>Paces frames in real time, as the example does; tests do not.</summary>
        public bool RealTime;

        public static void BuildScene()
        {
            new GameObject("Canvas").AddComponent<GameMain>();
            GameObject scene = new GameObject("SceneMgr");
            foreach (string name in new[] { "Tr_Role", "Tr_Props", "Tr_desk", "Tr_Finish", "Tr_Map", "Tr_CreateProps" })
            {
                new GameObject(name).transform.SetParent(scene.transform, false);
            }
            scene.transform.Find("Tr_CreateProps").gameObject.AddComponent<CreateProps>();
            scene.AddComponent<SceneMgr>();
            StandIn.Frame(FrameTime);
        }

        /// <summary>Plays one command; false when there is no such command.</summary>
        public bool Run(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case "tap" when words.Length == 2:
                    Tap(words[1]);
                    break;
                case "slide":
                    GameObject prop = Prop();
                    if (prop != null)
                    {
                        Vector3 position = prop.transform.position;
                        position.x = SceneMgr.Instance.GirlScript.transform.position.x;
                        prop.transform.position = position;
                    }
                    break;
                case "land":
                    Touch<DropTrigger>("Drop");
                    break;
                case "hit" when words.Length == 2 && words[1] == "left":
                    Touch<LeftHitTrigger>("LeftHit");
                    break;
                case "hit" when words.Length == 2 && words[1] == "right":
                    Touch<RightHitTrigger>("RightHit");
                    break;
                case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                    for (int i = 1; i < Math.Round(seconds / FrameTime); i++)
                    {
                        Frame();
                    }
                    break;
                default:
                    return false;
            }
            Frame();
            return true;
        }

        void Frame()
        {
            StandIn.Frame(FrameTime);
            if (RealTime)
            {
                Thread.Sleep(TimeSpan.FromSeconds(FrameTime));
            }
        }

        /// <summary>The panel a tap reaches: the last one shown.</summary>
        public static UiPanel Top()
        {
            return PanelRoot.WinPanel.GetComponentsInChildren<UiPanel>().Last();
        }

        /// <summary>The player taps a button of the topmost shown panel.</summary>
        static void Tap(string name)
        {
            UiPanel panel = Top();
            GameObject button = panel.gameObject.GetChildByName(name);
            if (button == null || !button.activeInHierarchy)
            {
                Console.WriteLine($"{name} is not shown on {panel.name}");
                return;
            }
            panel.BtnClick(button);
        }

        /// <summary>The girl touches a sensor of the sliding tofu.</summary>
        static void Touch<T>(string sensor) where T : Component
        {
            Prop()?.GetChildByName(sensor).GetComponent<T>().SendMessage("OnTriggerEnter2D", null);
        }

        static GameObject Prop()
        {
            GameObject prop = SceneMgr.Instance.CreateProps.PropObj;
            if (prop == null)
            {
                Console.WriteLine("No tofu is sliding yet");
            }
            return prop;
        }
    }
}
