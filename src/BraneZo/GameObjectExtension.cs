using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BraneZo
{
    public static class GameObjectExtension
    {
        /// <summary>
        /// Runs the action after that many seconds on a coroutine of CommonSingleton; it is
        /// skipped if the object was destroyed meanwhile.
        /// </summary>
        public static void Invoke(this GameObject obj, float time, Action action)
        {
            CommonSingleton.Instance.StartCoroutine(DelayInvoke(obj, time, action));
        }

        private static IEnumerator DelayInvoke(GameObject obj, float time, Action action)
        {
            yield return new WaitForSeconds(time);
            if (obj != null)
            {
                action();
            }
        }

        public static void OnDown(this GameObject obj, Action<GameObject> action)
        {
            PointerListener(obj).Down = action;
        }

        public static void OnUp(this GameObject obj, Action<GameObject> action)
        {
            PointerListener(obj).Up = action;
        }

        private static PointerListener PointerListener(GameObject obj)
        {
            PointerListener listener = obj.GetComponent<PointerListener>();
            if (listener == null)
            {
                listener = obj.AddComponent<PointerListener>();
            }
            return listener;
        }

        public static void HideAllChild(this GameObject obj)
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                obj.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Instantiates the prefab under parent at local position zero and scale one.
        /// </summary>
        public static GameObject CreateLocalChildByPrefab(this GameObject prefab, GameObject parent)
        {
            GameObject obj = UnityEngine.Object.Instantiate(prefab, parent.transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            return obj;
        }

        public static GameObject GetChildByName(this GameObject obj, string name)
        {
            Transform tr = obj.transform.GetChildByName(name);
            return tr != null ? tr.gameObject : null;
        }

        /// <summary>
        /// A direct child by name, else the same search in each child, depth first; null if none.
        /// </summary>
        public static Transform GetChildByName(this Transform tr, string name)
        {
            Transform child = tr.Find(name);
            for (int i = 0; child == null && i < tr.childCount; i++)
            {
                child = tr.GetChild(i).GetChildByName(name);
            }
            return child;
        }

        public static void ClearAllChild(this GameObject obj)
        {
            obj.transform.ClearAllChild();
        }

        public static void ClearAllChild(this Transform tr)
        {
            for (int i = 0; i < tr.childCount; i++)
            {
                UnityEngine.Object.Destroy(tr.GetChild(i).gameObject);
            }
        }

        public static Text GetTextByName(this GameObject obj, string name)
        {
            return obj.transform.GetTextByName(name);
        }

        public static Text GetTextByName(this Transform tr, string name)
        {
            return tr.GetChildByName(name).GetComponent<Text>();
        }
    }

    /// <summary>
    /// Hands pointer presses and releases on its object to the actions set by OnDown and OnUp.
    /// </summary>
    public class PointerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Action<GameObject> Down;
        public Action<GameObject> Up;

        public void OnPointerDown(PointerEventData eventData)
        {
            Down?.Invoke(gameObject);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            Up?.Invoke(gameObject);
        }
    }
}
