using UnityEngine;

namespace BraneZo
{
    /// <summary>
    /// One live instance of T: the one that woke, else the one found in the scene, else a new
    /// object named after T.
    /// </summary>
    public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                }
                if (_instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    _instance = obj.AddComponent<T>();
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            _instance = this as T;
        }

        protected virtual void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }

    /// <summary>
    /// The object that lives for the whole game and hosts shared coroutines and sound.
    /// </summary>
    public class CommonSingleton : UnitySingleton<CommonSingleton>
    {
    }
}
