/*
 * Loads a scene asynchronously and calls back when done, running the wait as a coroutine on
 * CommonSingleton because this class isn't a MonoBehaviour.
 */
using System;
using System.Collections;
using UnityEngine;
using BraneZo;

namespace BraneZo
{
    public class SSceneManager
    {
        public SSceneManager()
        {
        }
        public static void LoadSceneAsync(string sceneName, Action onFinish)
        {
            AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
            CommonSingleton.Instance.StartCoroutine(LoadSceneAsync(sceneName, async, onFinish));
        }
        static IEnumerator LoadSceneAsync(string sceneName, AsyncOperation async, Action onFinish)
        {
            // Checked at the end of each frame; progress reaches 1 once the scene has loaded and
            // activated, then onFinish runs.
            while (async.progress < 1)
            {
                yield return new WaitForEndOfFrame();
            }
            BraneZo.Log.Critical("Load Scene Async Finish: " + sceneName);
            if (onFinish != null)
            {
                onFinish();
            }
        }
    }
}
