/*
 * Holds references to eight background sprite slots, a 3D background object and four lights
 * (point, left and right spot, directional), and copies scene data into and out of them. The Set
 * methods take avgViewImageData or avgViewLightData.ValueData and push the values onto each
 * AvgMoveHandler's SpriteRenderer, Light and Transform. The Get methods build new data objects
 * from the current transforms and light settings. SetControlComponents fills the references by
 * child name through CheckComponents, and ResetControlComponents clears them first so every one is
 * looked up again. The light setters skip a light whose handler is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace AvgSystem
{
    /// <summary>
    /// アクティブシーンの背景とライトの管理を行うクラス。
    /// </summary>
    public class AvgBackStageHandler : ComponentsBase
    {
        /// <summary>
        /// Returns the backing array itself, so a caller that replaces an element changes the slot
        /// this class uses.
        /// </summary>
        public AvgMoveHandler[] bgSprites{get{return m_bgSprites;}}
        [SerializeField]
        private AvgMoveHandler[] m_bgSprites = new AvgMoveHandler[8];

        // ライト
        public AvgMoveHandler Pointlight { get { return m_Pointlight; } }
        [SerializeField]
        private AvgMoveHandler m_Pointlight;
        public AvgMoveHandler SpotlightL { get { return m_SpotlightL; } } 
        [SerializeField]
        private AvgMoveHandler m_SpotlightL;
        public AvgMoveHandler SpotlightR { get { return m_SpotlightR; } } 
        [SerializeField]
        private AvgMoveHandler m_SpotlightR;
        public AvgMoveHandler DirectLight { get { return m_DirectLight; } } 
        [SerializeField]
        private AvgMoveHandler m_DirectLight;

        // 背景3D表示用コンポネント
        public AvgMoveHandler bg3d { get { return m_bg3d; } }
        [SerializeField]
        private AvgMoveHandler m_bg3d;

        // ダミー画像
        [SerializeField]
        private Sprite m_clearImage;

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// 背景の非表示化。
        /// </summary>
		public void SetClear()
        {
            // Clears every slot: moveInit runs on the handler first, then setClearSprite hides it
            // and resets its transform.
            for(int i = 0; i < 8; ++i)
            {
                m_bgSprites[i].moveInit();
                setClearSprite(m_bgSprites[i]);
            }
        }

        /// <summary>
        /// スプライトクリアー。
        /// </summary>
        /// <param name="sp">背景オブジェクト</param>
        public void setClearSprite(AvgMoveHandler sp)
        {
            // A null handler is skipped. Otherwise the renderer is hidden, its sprite is dropped,
            // and the transform goes back to the parent's origin at unit scale with no rotation.
            if(sp != null)
            {
                sp.spriteRenderer.enabled = false;
                sp.spriteRenderer.sprite = null;
                sp.transform.localPosition = Vector3.zero;
                sp.transform.localScale = Vector3.one;
                sp.transform.localEulerAngles = Vector3.zero;
            }
        }

        /// <summary>
        /// ポイントライトの設定
        /// </summary>
        /// <param name="LightData">設定値</param>
        public void SetPointlight(avgViewLightData.ValueData LightData)
        {
            if(Pointlight != null)
            {
                // Only enable, position, intensity, color and range are applied to the point
                // light; rotation and angle in the data are not read.
                Pointlight.lights.enabled = LightData.enable;
                Pointlight.transform.localPosition = LightData.position.toVector3();
                Pointlight.lights.intensity = LightData.intensity;
                Pointlight.lights.color = LightData.color.toColor();
                Pointlight.lights.range = LightData.range;

            }
        }

        /// <summary>
        /// Picks the left or right spotlight from side; any other side value leaves sl null, so
        /// nothing is changed.
        /// </summary>
        public void SetSpotlight(SpotSide side, avgViewLightData.ValueData LightData)
        {
            AvgMoveHandler sl = null;
            switch (side)
            {
                case SpotSide.Left: sl = SpotlightL; break;
                case SpotSide.Right: sl = SpotlightR; break;
            }
            if (sl != null)
            {
                sl.lights.enabled = LightData.enable;
                sl.transform.localPosition = LightData.position.toVector3();
                // Rotation is written in world space (eulerAngles), while position is written as a
                // local position.
                sl.transform.eulerAngles = LightData.rotation.toVector3();
                sl.lights.intensity = LightData.intensity;
                sl.lights.color = LightData.color.toColor();
                sl.lights.range = LightData.range;
                sl.lights.spotAngle = LightData.angle;
            }
        }

        /// <summary>
        /// Only enable, intensity and color are applied to the directional light; its transform is
        /// left as it is.
        /// </summary>
        public void SetDirectLight(avgViewLightData.ValueData LightData)
        {
            if (DirectLight != null)
            {
                DirectLight.lights.enabled = LightData.enable;
                DirectLight.lights.intensity = LightData.intensity;
                DirectLight.lights.color = LightData.color.toColor();
            }
        }

        /// <summary>
        /// Applies each entry to the slot given by its id, then hides every slot that no entry
        /// filled. When sk is true, the entry's transform is also copied onto the slot; ed is
        /// passed on to updateSpriteData. Example: a list with ids 0 and 3 updates slots 0 and 3,
        /// and slots 1, 2 and 4 to 7 lose their sprite and have their renderer disabled.
        /// </summary>
        public void SetBGSprite(List<avgViewImageData> listobj, bool sk, bool ed)
        {
            Debug.Log("SetBGSprite= " + listobj.Count);
            // One flag per slot, marking which slots this call filled.
            List<bool> btmp = new List<bool>();
            for(int i = 0; i < m_bgSprites.Length; i++)
            {
                btmp.Add(false);
            }
            for (int i = 0; i < listobj.Count; i++)
            {
                avgViewImageData dobj = listobj[i];
                if (dobj != null) {
                    // The id is used directly as the array index, so it must lie within 0 and the
                    // array length minus one.
                    int index = dobj.id;
                    if(m_bgSprites[index] != null) {
                        m_bgSprites[index].updateSpriteData(dobj, dobj.pivot.x, dobj.pivot.y, BinaryLoad.LoadType.Auto, ed);
                        // Visibility follows the entry's enable flag and is set after
                        // updateSpriteData.
                        m_bgSprites[index].spriteRenderer.enabled = dobj.enable;
                        if(sk)
                        {
                            m_bgSprites[index].setData2Transform(dobj);
                        }
                        // A slot is marked only when its handler exists, so a null slot stays
                        // unmarked.
                        btmp[index] = true;
                    }
                }
			}

            // Second pass: every slot not filled above is emptied and hidden, whatever it showed
            // before.
            for(int i = 0; i < btmp.Count; i++)
            {
                if(!btmp[i])
                {
                    m_bgSprites[i].spriteRenderer.sprite = null;
                    m_bgSprites[i].spriteRenderer.enabled = false;
                }
            }
        }

        /// <summary>
        /// Returns a new data object that carries only the 3D background's transform.
        /// </summary>
        public avgViewImageData GetBg3D()
        {
            avgViewImageData ad = new avgViewImageData();
            ad.transform = new TransformSerializer(bg3d.transform);
            return ad;
        }

        public void GetBGSprite(List<avgViewImageData> obj)
        {
            for (int i = 0; i < obj.Count; i++)
            {
                // Entry i takes the transform of slot i, so the list is matched to slots by
                // position, not by each entry's id.
                obj[i].transform = new TransformSerializer(m_bgSprites[i].transform);
            }
        }

        /// <summary>
        /// Reads the lights back into a new avgViewLightData. A light whose handler is null leaves
        /// that part of the result as the constructor made it.
        /// </summary>
        public avgViewLightData GetLights()
        {
            avgViewLightData ad = new avgViewLightData();
            if (Pointlight != null)
            {
                ad.point.enable = Pointlight.lights.enabled;
                ad.point.position = new Vector3Serializer(Pointlight.transform.localPosition);
                ad.point.intensity = Pointlight.lights.intensity;
                ad.point.range = Pointlight.lights.range;
            }
            if (SpotlightL != null)
            {
                ad.spotL.enable = SpotlightL.lights.enabled;
                ad.spotL.position = new Vector3Serializer(SpotlightL.transform.localPosition);
                // Read in world space, the same space SetSpotlight writes.
                ad.spotL.rotation = new Vector3Serializer(SpotlightL.transform.eulerAngles);
                ad.spotL.intensity = SpotlightL.lights.intensity;
                ad.spotL.range = SpotlightL.lights.range;
                ad.spotL.angle = SpotlightL.lights.spotAngle;
            }
            if (SpotlightR != null)
            {
                ad.spotR.enable = SpotlightR.lights.enabled;
                ad.spotR.position = new Vector3Serializer(SpotlightR.transform.localPosition);
                ad.spotR.rotation = new Vector3Serializer(SpotlightR.transform.eulerAngles);
                ad.spotR.intensity = SpotlightR.lights.intensity;
                ad.spotR.range = SpotlightR.lights.range;
                ad.spotR.angle = SpotlightR.lights.spotAngle;
            }
            if (DirectLight != null)
            {
                ad.direct.enable = DirectLight.lights.enabled;
                ad.direct.intensity = DirectLight.lights.intensity;
                ad.direct.color = new ColorSerializer(DirectLight.lights.color);
            }
            return ad;
        }

        /// <summary>
        /// Nulls every reference so that SetControlComponents looks each one up again instead of
        /// keeping the serialized ones.
        /// </summary>
        public override void ResetControlComponents()
        {
            for(int i = 0; i < 8; i++)
            {
                m_bgSprites[i] = null;
            }
            m_bg3d = null;
            m_Pointlight = null;
            m_DirectLight = null;
            m_SpotlightL = null;
            m_SpotlightR = null;
            
            SetControlComponents();
        }

        public override void SetControlComponents()
        {
            for (int i = 0; i < 8; i++)
            {
                // Slot names run from "bg_Sprite0" to "bg_Sprite7", each passed with the current
                // reference to CheckComponents.
                m_bgSprites[i] = CheckComponents<AvgMoveHandler>(m_bgSprites[i], "bg_Sprite" + i);
            }
            m_bg3d = CheckComponents<AvgMoveHandler>(m_bg3d, "bg3d");
            m_Pointlight = CheckComponents<AvgMoveHandler>(m_Pointlight, "Point light");
            m_DirectLight = CheckComponents<AvgMoveHandler>(m_DirectLight, "Directional light");
            m_SpotlightL  = CheckComponents<AvgMoveHandler>(m_SpotlightL, "SpotlightL");
            m_SpotlightR  = CheckComponents<AvgMoveHandler>(m_SpotlightR, "SpotlightR");
        }

    }
}
