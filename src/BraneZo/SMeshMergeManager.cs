/*
 * Merges the meshes under this object into fewer, larger meshes to cut draw calls. Awake groups
 * the children by the name of their first material, builds a new root named like this object,
 * combines each group into it, then deactivates the originals. CombineMesh does the work: it bakes
 * each mesh's world transform into a new Mesh and starts a new chunk when the next mesh would take
 * the vertex count past 64000. MulityMaterialsCombine is a context-menu alternative that combines
 * all children under every distinct material.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace BraneZo
{
    public class SMeshMergeManager : MonoBehaviour
    {
        public Transform TrParent;
        public const int NewDrawCalls = 20;
        private Dictionary<GameObject, List<SkinnedMeshRenderer>>
        _skinnedRenderDict = new Dictionary<GameObject, List<SkinnedMeshRenderer>>();//指导合并的字典
        Dictionary<GameObject, Transform> trDict = new Dictionary<GameObject, Transform>();
        public List<Material> CombineMats = new List<Material>();
        public bool IsAddCollider = false;
        void Awake()
        {
            SameMaterialCombine();
            // The originals are hidden only after the combined copies exist, so the scene shows
            // each mesh once.
            gameObject.SetActive(false);
        }
        [ContextMenu("Same Material Combine")]
        public void SameMaterialCombine()
        {
            //相同材质合并
            MeshFilter[] mfs = gameObject.GetComponentsInChildren<MeshFilter>();
            // Grouping is by material name, so different materials sharing a name fall into one
            // group, and a renderer with no materials joins no group.
            Dictionary<string, List<MeshFilter>> dict = new Dictionary<string, List<MeshFilter>>();
            Vector3 centerPos = Vector3.zero;
            for (int i = 0; i < mfs.Length; i++)
            {
                // Every filter counts toward the center, including those left out of the groups.
                centerPos += mfs[i].transform.position;
                Material[] mats = mfs[i].GetComponent<MeshRenderer>().sharedMaterials;
                if (mats.Length > 0)
                {
                    if (!dict.ContainsKey(mats[0].name))
                    {
                        List<MeshFilter> list = new List<MeshFilter>();
                        dict.Add(mats[0].name, list);
                    }
                    dict[mats[0].name].Add(mfs[i]);
                }
            }
            Transform newTr = new GameObject(gameObject.name).transform;
            // The new root sits at the children's average x and z with y at 0; the combined meshes
            // keep world-space vertices, so this position doesn't move them.
            newTr.position = new Vector3((centerPos / mfs.Length).x, 0, (centerPos / mfs.Length).z);//除了（1，0，1）有偏移量
            if (IsAddCollider)
            {
                // AddBoxCollider's Start later sizes a collider from the tallest combined child.
                newTr.gameObject.AddComponent<AddBoxCollider>();
            }
            foreach (var item in dict)
            {
                if (CombineMats.Count > 0)
                {
                    // A non-empty CombineMats overrides each group's own materials.
                    CombineMesh(newTr, item.Value, CombineMats.ToArray());
                }
                else
                {
                    CombineMesh(newTr, item.Value, item.Value[0].GetComponent<MeshRenderer>().sharedMaterials);
                }
            }
        }

        [ContextMenu("Mulity Materials Combine")]
        public void MulityMaterialsCombine()
        {
            MeshFilter[] mfs = gameObject.GetComponentsInChildren<MeshFilter>();
            List<Material> mats = new List<Material>();
            for (int i = 0; i < mfs.Length; i++)
            {
                Material[] subMats = mfs[i].GetComponent<MeshRenderer>().sharedMaterials;
                for (int j = 0; j < subMats.Length; j++)
                {
                    // List.Contains compares references, so each distinct material appears once,
                    // in first-seen order.
                    if (!mats.Contains(subMats[j]))
                    {
                        mats.Add(subMats[j]);
                    }
                }
            }
            //创建父物体
            Transform newTr = new GameObject(gameObject.name).transform;
            CombineMesh(newTr, mfs.ToList(), mats.ToArray());
        }

        /// <summary>
        /// 合并网格
        /// </summary>
        public void CombineMesh(Transform tr, List<MeshFilter> list, Material[] mats)
        {
            // Builds GameObjects named after mats[0] plus a running index, each with a
            // MeshRenderer using mats, and parents them under tr; tr goes under TrParent when that
            // is set. mats must be non-empty.
            if (list.Count < 0) return;
            if (TrParent != null)
            {
                tr.SetParent(TrParent);
            }
            int curVertexCount = 0;
            int index = 0;
            MeshFilter newMf = new GameObject(mats[0].name + "_" + index).AddComponent<MeshFilter>();
            newMf.gameObject.AddComponent<MeshRenderer>().sharedMaterials = mats;
            newMf.sharedMesh = new Mesh();
            List<CombineInstance> instance = new List<CombineInstance>();
            for (int i = 0; i < list.Count; i++)
            {
                CombineInstance ci = new CombineInstance();
                ci.mesh = list[i].sharedMesh;
                // localToWorldMatrix bakes each mesh's world placement into the vertices, so the
                // new object at the origin draws them in place.
                ci.transform = list[i].transform.localToWorldMatrix;
                instance.Add(ci);
                // Example: meshes of 30000, 30000 and 10000 vertices reach 60000 after the second,
                // and adding 10000 would pass 64000, so chunk _0 holds two meshes and _1 the
                // third.
                curVertexCount += list[i].sharedMesh.vertexCount;
                // The chunk closes before the next mesh would take it past 64000.
                if (i + 1 < list.Count && curVertexCount + list[i + 1].sharedMesh.vertexCount > 64000)
                {
                    newMf.sharedMesh.CombineMeshes(instance.ToArray());
                    newMf.transform.SetParent(tr);
                    //清空重来
                    curVertexCount = 0;
                    index++;
                    newMf = new GameObject(mats[0].name + "_" + index).AddComponent<MeshFilter>();
                    newMf.gameObject.AddComponent<MeshRenderer>().sharedMaterials = mats;
                    newMf.sharedMesh = new Mesh();
                    instance.Clear();
                }
            }
            // The last chunk is combined after the loop; with a non-empty list it holds at least
            // the final mesh.
            newMf.sharedMesh.CombineMeshes(instance.ToArray());
            newMf.transform.SetParent(tr);
        }

        /// <summary>
        /// Writes obj with BinaryFormatter to model.fbx under the data path, creating or
        /// overwriting it; obj must be serializable, and the bytes are .NET serialization output
        /// whatever the extension. The using declaration closes the stream when the method ends.
        /// </summary>
        public void SaveFbx(object obj)
        {
            System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using System.IO.Stream stream = new System.IO.FileStream(Application.dataPath + "/model.fbx", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            formatter.Serialize(stream, obj);
        }
    }
}
