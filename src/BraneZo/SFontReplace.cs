/*
 * Sets TmpFont on every Text component below this object by walking the hierarchy recursively; it
 * is run from the context menu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BraneZo
{
    public class SFontReplace : MonoBehaviour
    {
        public Font TmpFont;

        [ContextMenu("FontReplace")]
        public void Replace()
        {
            ForEach(transform);
            Debug.Log("Replace Font Finish!");
        }
        public void ForEach(Transform tr)
        {
            for (int i = 0; i < tr.childCount; i++)
            {
                var child = tr.GetChild(i);
                // Recurses into each child first, so a child's Text is set after those in its
                // subtree; the root's own Text isn't touched.
                if (child.childCount >= 0)
                {
                    ForEach(child);
                }
                Text text = child.GetComponent<Text>();
                if (text != null)
                {
                    text.font = TmpFont;
                }
            }
        }
    }
}
