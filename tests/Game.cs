using System;
using System.IO;
using BraneZo;
using BraneZo.UI;
using Dfnh;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep their state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts the game as a fresh launch would, and plays commands through the example's Host.</summary>
    static class Game
    {
        public static Host Start(string saved = null, string folder = null)
        {
            StandIn.Reset();
            Application.persistentDataPath = folder ?? Path.Combine(Path.GetTempPath(), "DfnhTests", Guid.NewGuid().ToString());
            if (saved != null)
            {
                File.WriteAllText(Path.Combine(Application.persistentDataPath, "LocalDataMgr.json"), saved);
            }
            LocalDataMgr.JsonData = string.Empty;
            CommonDate.GameOver = false;
            CommonDate.IsWujin = false;
            CommonDate.IsWin = false;
            Host.BuildScene();
            return new Host();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                StandIn.Frame(Host.FrameTime);
            }
        }

        public static void Play(this Host host, params string[] commands)
        {
            foreach (string command in commands)
            {
                Assert.True(host.Run(command), command);
            }
        }

        /// <summary>Jumps onto the sliding tofu, centred unless moved by offset, and lands.</summary>
        public static void Land(this Host host, float offset = 0)
        {
            host.Play("tap Btn_Jump", "slide");
            SceneMgr.Instance.CreateProps.PropObj.transform.localPosition += new Vector3(offset, 0, 0);
            host.Play("land", "wait 0.3");
        }

        public static T Panel<T>() where T : UiPanel
        {
            return PanelRoot.WinPanel.GetChildPanel<T>();
        }

        public static string Output(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
