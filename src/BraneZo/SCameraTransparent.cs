/*
 * Fades scenery that blocks the view between this camera object and its parent, used as the
 * player. A trigger box added at Start fades whatever overlaps it and restores it on exit; Update
 * also raycasts toward the player plus RayOffset each frame, fades every hit and restores
 * renderers hit before but not this frame. Fading swaps each material's color and shader to the
 * transparent pair; restoring sets white and OrginShader. The object needs a parent, as Update
 * reads it every frame.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BraneZo
{
    public class SCameraTransparent : MonoBehaviour
    {
        public Vector3 RayOffset;
        Transform _transform;
        Transform _player;
        List<MeshRenderer> _currentRends;
        List<MeshRenderer> _lastRends;
        public Shader TranShader;
        public Shader OrginShader;
        /// <summary>
        /// Tint applied while faded; with the transparent shader its alpha sets how much shows
        /// through.
        /// </summary>
        public Color32 color = new Color32(112, 124, 174, 61);
        /// <summary>
        /// Share of the camera-to-target distance the ray covers; the ray stops short of the target
        /// by the rest.
        /// </summary>
        [Range(0, 100)]
        public float DistancePercent = 95;

        void Awake()
        {
            // Fallback shaders are looked up by name when none is assigned; Shader.Find returns
            // null if the shader isn't in the build.
            if (TranShader == null)
            {
                TranShader = Shader.Find("Legacy Shaders/Transparent/Diffuse");
            }
            if (OrginShader == null)
            {
                OrginShader = Shader.Find("Mobile/Diffuse");
            }
        }
        void Start()
        {
            _transform = transform;
            _player = _transform.parent;
            _currentRends = new List<MeshRenderer>();
            _lastRends = new List<MeshRenderer>();
            // The trigger lets OnTriggerStay and OnTriggerExit fire for colliders it overlaps;
            // Unity also needs a Rigidbody on one side for trigger events.
            BoxCollider box = gameObject.AddComponent<BoxCollider>();
            box.isTrigger = true;
        }
        void OnDestroy()
        {
            EventControl.RemvoeListener(this);
        }
        //设置获得的游戏物体的设置
        void OnTriggerStay(Collider c)
        {
            // Reapplies the fade on every physics step while the collider overlaps.
            SetAlpha(c.transform, true);
        }
        void OnTriggerExit(Collider c)
        {
            SetAlpha(c.transform, false);
        }
        void SetAlpha(Transform t, bool alpha)
        {
            MeshRenderer[] rends = t.GetComponentsInChildren<MeshRenderer>();
            if (rends != null)
            {
                foreach (MeshRenderer targetRend in rends)
                {
                    // Reading materials gives this renderer its own copies, so the change doesn't
                    // reach other objects sharing the material.
                    Material[] mats = targetRend.materials;
                    foreach (Material mat in mats)
                    {
                        if (!alpha)
                        {
                            // Restoring doesn't recall earlier values: every material ends white
                            // with OrginShader.
                            mat.color = Color.white;
                            mat.shader = OrginShader;
                        }
                        else
                        {
                            mat.color = color;
                            mat.shader = TranShader;
                        }
                    }
                }
            }
        }
        void Update()
        {
            Vector3 pos = _player.position + RayOffset;
            Vector3 subDir = pos - _transform.position;
            float distance = Vector3.Distance(_transform.position, pos);
            // Example: a target 10 units away with DistancePercent 95 gives 9.5; nearHit lies 0.95
            // of the way along subDir, so the ray is 9.5 long.
            float percentDis = distance / 100 * DistancePercent;
            Vector3 nearHit = _transform.position + percentDis / distance * subDir;
            float reDistance = Vector3.Distance(_transform.position, nearHit);
            RaycastHit[] hits = Physics.RaycastAll(_transform.position, subDir, reDistance);
            foreach (RaycastHit hit in hits)
            {
                SetAlpha(hit.transform, true);
                //获取其身上的MeshRenderer组件，进行下一步存储
                // SetAlpha fades the children too, so their renderers are tracked as well.
                foreach (MeshRenderer rend in hit.transform.GetComponentsInChildren<MeshRenderer>())
                {
                    if (!_currentRends.Contains(rend))
                    {
                        _currentRends.Add(rend);
                    }
                }
            }
            //恢复不再遮挡的物体
            for (int i = _lastRends.Count - 1; i >= 0; i--)
            {
                MeshRenderer rend = _lastRends[i];
                // A renderer hit earlier but not this frame is restored; a destroyed one compares
                // false and is just dropped.
                if (!_currentRends.Contains(rend))
                {
                    if (rend)
                    {
                        SetAlpha(rend.transform, false);
                    }
                    _lastRends.RemoveAt(i);
                }
            }
            // This frame's hits join the list checked next frame.
            _lastRends.AddRange(_currentRends);
            _currentRends.Clear();
        }
    }
}
