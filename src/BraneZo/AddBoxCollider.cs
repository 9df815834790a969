/*
 * Gives this object one box collider copied from its tallest direct child: each child gets a
 * temporary collider, the tallest one's center and size are kept, and the temporaries are removed.
 * Start runs this automatically, and both methods can also be run from the context menu.
 */
using UnityEngine;

namespace BraneZo
{
    public class AddBoxCollider : MonoBehaviour
    {
        public Vector3 Collider;
        //子物体中最大y的box的size画当前的box
        void Start()
        {
            AddCollider();
        }

        /// <summary>
        /// 子物体中最大y的box的size画当前的box
        /// </summary>
        [ContextMenu("AddApartmentsBoxCollider")]
        public void AddApartmentsCollider()
        {
            // A freshly added BoxCollider is fitted to its object's renderer bounds, so each
            // child's temporary collider measures that child, and the parent's own starting size
            // is the height to beat.
            BoxCollider newBox = gameObject.AddComponent<BoxCollider>();
            for (int i = 0; i < transform.childCount; i++)
            {
                BoxCollider cBox = transform.GetChild(i).gameObject.AddComponent<BoxCollider>();
                if (newBox.size.y < cBox.size.y)
                {
                    // The child's local position is added so the center, given in the child's
                    // space, lands in this object's space.
                    newBox.center = cBox.center + cBox.transform.localPosition;
                    newBox.size = cBox.size;
                }
                // DestroyImmediate also works when run from the context menu in edit mode, where
                // Destroy is not allowed.
                DestroyImmediate(cBox);
            }
            // Only the height and center come from the children; the footprint is fixed at 5 by 5.
            newBox.size = new Vector3(5, newBox.size.y, 5);
        }

        /// <summary>
        /// 子物体中最大y的box的size画当前的box
        /// </summary>
        [ContextMenu("AddCollider")]
        public void AddCollider()
        {
            BoxCollider newBox = gameObject.AddComponent<BoxCollider>();
            for (int i = 0; i < transform.childCount; i++)
            {
                BoxCollider cBox = transform.GetChild(i).gameObject.AddComponent<BoxCollider>();
                if (newBox.size.y < cBox.size.y)
                {
                    newBox.center = cBox.center + cBox.transform.localPosition;
                    newBox.size = cBox.size;
                }
                DestroyImmediate(cBox);
            }
        }
    }
}
