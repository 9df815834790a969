using UnityEngine;
using UnityEngine.UI;

namespace BraneZo.UI
{
    /// <summary>
    /// A screen of the UI: its buttons report to BtnClick, and it opens its child panels from
    /// prefabs.
    /// </summary>
    public class UiPanel : MonoBehaviour
    {
        public UiPanel ParentPanel;

        protected virtual void Awake()
        {
            foreach (Button btn in GetComponentsInChildren<Button>(true))
            {
                btn.onClick.AddListener(() => BtnClick(btn.gameObject));
            }
        }

        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        public virtual void BtnClick(GameObject btn)
        {
        }

        public void CloseImmediate()
        {
            DestroyImmediate(gameObject);
        }

        /// <summary>
        /// The prefab at path made a child of this panel, as a T whose ParentPanel is this one.
        /// </summary>
        public T NewChildPanel<T>(string path) where T : UiPanel
        {
            GameObject obj = SResources.Load<GameObject>(path).CreateLocalChildByPrefab(gameObject);
            T panel = obj.GetComponent<T>();
            if (panel == null)
            {
                panel = obj.AddComponent<T>();
            }
            panel.ParentPanel = this;
            return panel;
        }

        /// <summary>
        /// The T among this panel's children, hidden ones included; null if none.
        /// </summary>
        public T GetChildPanel<T>() where T : UiPanel
        {
            foreach (T panel in GetComponentsInChildren<T>(true))
            {
                if (panel != this)
                {
                    return panel;
                }
            }
            return null;
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
