/*
 * Drives one scene object from avgViewImageData records, applying a record's image, color, sort
 * order, extra shader textures and transform to the object's sprite, UI image or instantiated
 * prefab, and animating between states with DOTween. updateSpriteData with ed false and
 * updateCam2Transform first place the object at a starting state, which is the record itself or
 * the start that getMoveData builds from its first move entry. setMoveTween or setCamMoveTween
 * then tweens toward the record's final values. The integer moveMode indexes both the typeString
 * enum and the typeStrings ease list, and toNext and m_tweenImage hold the state that the stop
 * methods and moveInit reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using UnityEngine.SceneManagement;

using DG.Tweening;

namespace AvgSystem
{
    public class AvgMoveHandler : ComponentsBase
    {
        #region variable
        private Light m_lights;
        private Animation m_animations;
        private SpriteBillboard m_spriteBillboard;

        /// <summary>
        /// Optional second renderer; when it is set, setData2Color, OnColorUpdated, setColorTween
        /// and stopTween apply this object's color and tween handling to it as well.
        /// </summary>
        [SerializeField]
        private SpriteRenderer m_spriteChild;

        /// <summary>
        /// Name of the extra texture last loaded for each slot, indexed by the n passed to
        /// setData2AddImage (0 or 1), so an unchanged name skips reloading.
        /// </summary>
        private string[] m_addImage = new string[2];
        static MaterialPropertyBlock materialProperty = null;

        /// <summary>
        /// Ordered to match typeString, so a moveMode value indexes straight into this list. Index
        /// 22 (spring) holds Linear but is never read, because spring is handled as a shake before
        /// any lookup. Shake (32) and punch (33) have no entry.
        /// </summary>
        List<Ease> typeStrings = new List<Ease>()
        {
            Ease.InQuad,    // 0
            Ease.OutQuad,   // 1
            Ease.InOutQuad, // 2
            Ease.InCubic,  // 3
            Ease.OutCubic, // 4
            Ease.InOutCubic, // 5
            Ease.InQuart, 
            Ease.OutQuart, 
            Ease.InOutQuart, // 8
            Ease.InQuint,  // 9
            Ease.OutQuint,  // 10
            Ease.InOutQuint,  // 11
            Ease.InSine,  // 12
            Ease.OutSine, 
            Ease.InOutSine,   // 14
            Ease.InExpo,  // 15
            Ease.OutExpo,  // 16
            Ease.InOutExpo, // 17
            Ease.InCirc,  // 18
            Ease.OutCirc,  // 19
            Ease.InOutCirc,   // 20
            Ease.Linear,  // 21
            Ease.Linear,  // 22
            Ease.InBounce,  // 23
            Ease.OutBounce,  // 24
            Ease.InOutBounce,  // 25
            Ease.InBack,    // 26
            Ease.OutBack,  // 27
            Ease.InOutBack,  // 28
            Ease.InElastic, // 29
            Ease.OutElastic,    // 30
            Ease.InOutElastic,   // 31
        };
        /// <summary>
        /// Motion modes stored as the integer moveMode. Values follow declaration order from 0, so
        /// entries 0–31 pair with typeStrings, while spring, shake and punch select the special
        /// motions in setMoveTween and setCamMoveTween.
        /// </summary>
        public enum typeString
        {
            easeInQuad,     // 0
            easeOutQuad,  // 1
            easeInOutQuad,   // 2
            easeInCubic,   // 3
            easeOutCubic,  // 4
            easeInOutCubic, // 5
            easeInQuart, 
            easeOutQuart, 
            easeInOutQuart,  // 8
            easeInQuint,   // 9
            easeOutQuint,  // 10
            easeInOutQuint,  // 11
            easeInSine,  // 12
            easeOutSine, 
            easeInOutSine,    // 14
            easeInExpo,  // 15
            easeOutExpo,   // 16
            easeInOutExpo,  // 17
            easeInCirc,   // 18
            easeOutCirc, // 19
            easeInOutCirc,    // 20
            linear,  // 21
            spring, // 22
            easeInBounce,  // 23
            easeOutBounce,   // 24
            easeInOutBounce,  // 25
            easeInBack,   // 26
            easeOutBack,   // 27
            easeInOutBack,    // 28
            easeInElastic,   // 29
            easeOutElastic,    // 30
            easeInOutElastic,   // 31
            shake,       // 32
            punch       // 33
        }

        /// <summary>
        /// Loop modes whose values 0, 1 and 2 match the moveLoop cases in setPosTween: play once,
        /// restart forever, yoyo forever.
        /// </summary>
        public enum loopString
        {
            none = 0,
            loop,
            pingPong,
        }
        #endregion

        /// <summary>
        /// ライト
        /// </summary>
        public Light lights
        {
            get
            {
                // Looks the component up on first use and keeps it; if the lookup returns null,
                // the next get looks it up again.
                m_lights = m_lights ?? gameObject.GetComponent<Light>();
                return (m_lights);
            }
        }

        /// <summary>
        /// アニメーション
        /// </summary>
        public Animation animations
        {
            get
            {
                m_animations = m_animations ?? gameObject.GetComponent<Animation>();
                return (m_animations);
            }
        }

        /// <summary>
        /// spriteBillboard
        /// </summary>
        public SpriteBillboard spriteBillboard
        {
            get
            {
                m_spriteBillboard = m_spriteBillboard ?? gameObject.GetComponent<SpriteBillboard>();
                return (m_spriteBillboard);
            }
        }
        /// <summary>
        /// m_spriteChild
        /// </summary>
        public SpriteRenderer spriteChild
        {
            get { return (m_spriteChild); }
            set { m_spriteChild=value; }
        }
        public void SetSpriteParent(AvgMoveHandler path)
        {
            // Takes the other handler's sprite renderer as this handler's child, so later color
            // changes and tweens here are applied to it too.
            m_spriteChild = path.spriteRenderer;
        }

        /// <summary>
        /// string To Enum (Index)
        /// </summary>
        // string型からEnum値（Index）に変換
        static public int typeString2Index(string p)
        {
            // Returns the position of p among the enum names, which equals its numeric value
            // because the members have no explicit values. The match is exact and case-sensitive:
            // "linear" gives 21, "Linear" gives -1.
            string[] anames = Enum.GetNames(typeof(typeString));
            for (int i = 0; i < anames.Length; i++)
            {
                if (anames[i].Equals(p))
                {
                    return (i);
                }
            }
            return (-1);
        }

        private void Awake()
        {
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        /// <summary>
        /// spriteData更新
        /// </summary>
        public void updateSpriteData(avgViewImageData dt, float pw, float ph, BinaryLoad.LoadType md, bool ed)
        {
            // With ed true the record's own transform and color are applied at once. With ed false
            // a record that has move data is first placed at the starting state from its first
            // move entry, so a later setMoveTween can animate to the record's values.
            if (ed == true)
            {
                if (dt!=null)
                {
                    Debug.Log("updateSpriteData= " + dt.image);
                    BinaryLoad.updatePng2Sprite(spriteRenderer, dt.image, pw, ph, md);
                    spriteRenderer.enabled = dt.enable;
                    spriteRenderer.sortingOrder = dt.abs;
                    setData2Transform(dt);
                    setData2Color(dt);
                    Debug.Log("_AddTex1= " + dt.addimage[0]);
                    Debug.Log("_AddTex2= " + dt.addimage[1]);
                    // Extra textures always come from the record itself, in slots 0 and 1, bound
                    // to the shader properties _AddTex1 and _AddTex2.
                    setData2AddImage(0,"_AddTex1", dt.addimage[0], md);
                    setData2AddImage(1,"_AddTex2", dt.addimage[1], md);
                }
            }
            else
            {
                if (dt!=null)
                {
                    Debug.Log("updateSpriteData= " + dt.image);
                    BinaryLoad.updatePng2Sprite(spriteRenderer, dt.image, pw, ph, md);
                    spriteRenderer.enabled = dt.enable;
                    spriteRenderer.sortingOrder = dt.abs;
                    avgViewImageData md2 = getMoveData(dt);
                    setData2Transform(md2);
                    setData2Color(md2);
                    Debug.Log("_AddTex1= " + dt.addimage[0]);
                    Debug.Log("_AddTex2= " + dt.addimage[1]);
                    setData2AddImage(0,"_AddTex1", dt.addimage[0], md);
                    setData2AddImage(1,"_AddTex2", dt.addimage[1], md);
                }
                else
                {
                    // Only the ed false path hides the sprite for a null record; with ed true a
                    // null record changes nothing.
                    spriteRenderer.enabled = false;
                }
           }
        }
        
        /// <summary>
        ///  追加テクスチャを読みます。
        /// </summary>
        public void setData2AddImage(int n, string sp, string image, BinaryLoad.LoadType md)
        {
            Material mat = spriteRenderer.material;
            int texture2id = Shader.PropertyToID(sp);
            // A null or empty name clears both the slot's remembered name and the material
            // texture.
            if (string.IsNullOrEmpty(image))
            {                
                m_addImage[n]=string.Empty;
                mat.SetTexture(texture2id, null);
            }
            else
            {
                // Loads only when the name differs from the one last set in this slot, so calling
                // twice with the same name loads once.
                if (image != m_addImage[n])
                {
                    m_addImage[n] = image;
                    Texture2D texAvatarSecondTex = BinaryLoad.LoadTexture(m_addImage[n], md);
                    mat.SetTexture(texture2id, texAvatarSecondTex);
                }
            }
        }

        /// <summary>
        /// カメラだけ設定する。
        /// </summary>
        public void updateCam2Transform(avgViewImageData dt)
        {
            if (dt!=null)            
            {
                // Only the transform is set: to the move start when the record has move data,
                // otherwise to the record.
                avgViewImageData md = getMoveData(dt);
                setData2Transform(md);
            }
        }


        /// <summary>
        /// image更新
        /// </summary>
        public void updatePng2ImageData(avgViewImageData dt, float pw, float ph, BinaryLoad.LoadType md)
        {
            if (dt!=null)            
            {
                // Uses the UI Image on this same object and applies the record's transform
                // directly, without getMoveData.
                UnityEngine.UI.Image image = (UnityEngine.UI.Image)this.gameObject.GetComponent<UnityEngine.UI.Image>();
                BinaryLoad.updatePng2Image(image, dt.image, pw, ph, md);
                image.enabled = dt.enable;
                setData2Transform(dt);
            }
        }


        /// <summary>
        /// Single prefab instance held under this object; updatePrefab2Data creates, swaps or
        /// destroys it.
        /// </summary>
        private GameObject clone;
        /// <summary>
        /// Prefab更新
        /// </summary>
        public void updatePrefab2Data(avgViewImageData dt, BinaryLoad.LoadType md)
        {
            if (dt!=null)            
            {
                GameObject prefab = null;
                Debug.Log("dt.image= " + dt.image);
                // With no instance, an empty image name creates nothing, and a failed load leaves
                // clone null, so the next call tries again.
                if (clone == null)
                {
                    if (!string.IsNullOrEmpty(dt.image))
                    {
                        prefab = BinaryLoad.Load<GameObject>(dt.image + ".prefab", md);
                        if (prefab!=null)
                        {
                            // The instance is created at this object's position with no rotation
                            // and then parented here, so it follows this object's later moves.
                            clone = (GameObject)GameObject.Instantiate(prefab, this.transform.position, Quaternion.identity);
                            clone.transform.parent = this.gameObject.transform;
                        }
                        Debug.Log("prefab= " + prefab);
                    }
                    Debug.Log("clone= " + clone);
                }
                else
                {
                    // An empty image name removes the current instance.
                    if (string.IsNullOrEmpty(dt.image))
                    {
                        GameObject.DestroyImmediate(clone);
                        clone = null;
                    }
                    else
                    {
                        // Prefab reuse relies on the instance name being the file name plus the
                        // "(Clone)" suffix. When that name differs, the old instance is destroyed
                        // and the new prefab is instantiated.
                        if (Path.GetFileNameWithoutExtension(dt.image)+"(Clone)" != clone.name)
                        {
                            GameObject.DestroyImmediate(clone);
                            prefab = BinaryLoad.Load<GameObject>(dt.image + ".prefab", md);
                            if (prefab!=null)
                            {
                                clone = (GameObject)GameObject.Instantiate(prefab, this.transform.position, Quaternion.identity);
                                clone.transform.parent = this.gameObject.transform;
                            }
                        }
                    }
                }
                // The transform is applied to this object, not to the instance, and this runs even
                // when no prefab was loaded.
                setData2Transform(dt);
            }
        }

        /// <summary>
        /// 移動データがあるか判定します。
        /// </summary>
        public bool IsMoveData(avgViewImageData d)
        {
            bool ret = false;
            if (d.moveData.Count > 0)
            {
                // Move data counts only when the first entry lasts longer than zero and is not
                // shake or punch. Spring counts, so getMoveData uses its start state.
                if (d.moveData[0].moveTime > 0.0f )
                {
                    if (d.moveData[0].moveMode != (int)typeString.shake && d.moveData[0].moveMode != (int)typeString.punch)
                    {
                        ret = true;
                    }
                }
            }

            return ret;
        }
        public avgViewImageData getMoveData(avgViewImageData d)
        {
            avgViewImageData md = null;

            if (IsMoveData(d))
            {
                // The starting state comes from the first move entry; without move data the record
                // itself is the start.
                md = d.moveData[0].getAvgViewImageData();
            }
            else
            {
                md = d;
            }

            return md;
        }

        public Vector3 GetScaleScreen(Vector3 v)
        {
            // Finds the world corners of the main camera's view at depth v.z and divides the
            // visible width and height by v.x and v.y. For example, a view 16×9 world units wide
            // at that depth with v = (1920, 1080, 10) gives (16/1920, 9/1080, 1).
            var min = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, v.z));
            var max = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, v.z));

            var scaleScreen = new Vector3()
            {
                x = (max.x - min.x) / v.x,
                y = (max.y - min.y) / v.y,
                z = 1,
            };

            return (scaleScreen);
        }
        /// <summary>
        /// dtの内容を反映させます。
        /// </summary>
        public  void setData2Transform(avgViewImageData p)
        {
            Vector3 sv; 
            
            // Position, scale and rotation are all set in local space from the record, with
            // rotation given as Euler angles.
            sv = p.transform.position.toVector3();
            this.transform.localPosition = sv;

            sv = p.transform.scale.toVector3();
            this.transform.localScale = sv;

            this.transform.localEulerAngles = p.transform.rotation.toVector3();

        }


        /// <summary>
        /// pの内容を反映させます。
        /// </summary>
        public  void setData2Color(avgViewImageData p)
        {
            // The child, when set, takes the same color so both renderers stay matched.
            spriteRenderer.color = p.color.toColor();
            if (m_spriteChild!=null)            
            {
                m_spriteChild.color = spriteRenderer.color;
            }
        }


        /// <summary>
        /// Same mirroring as setData2Color, but from a ready Color value.
        /// </summary>
        private void OnColorUpdated(Color color)
        {
            spriteRenderer.color = color;
            if (m_spriteChild!=null)            
            {
                m_spriteChild.color = spriteRenderer.color;
            }
        }

        /// <summary>
        /// Set from moveNext of the move that setMoveTween starts. While true, setMoveTween ignores
        /// new moves and stopTweenNext leaves running tweens alone; moveInit and stopTween clear
        /// it.
        /// </summary>
        public bool toNext;
        public void moveInit()
        {
            toNext = false;
        }
        /// <summary>
        /// トゥイーンのストップ
        /// </summary>
        public void stopTweenNext()
        {
            // Kills tweens only when the current move was not marked to carry on; the stored
            // record is cleared either way.
            if (toNext == false)
            {
                stopTween();
            }
            m_tweenImage = null;
        }
        public void stopTween()
        {
            // Kills every DOTween tween on the transform, sprite and child and clears the carry-on
            // flag, so the next setMoveTween is accepted.
            transform.DOKill();
            spriteRenderer.DOKill();
            if (m_spriteChild!=null)            
            {
                m_spriteChild.DOKill();
            }
            toNext = false;
            m_tweenImage = null;
        }

        /// <summary>
        /// Record whose move is being played, set by setMoveTween and setCamMoveTween and cleared
        /// by the stop methods.
        /// </summary>
        avgViewImageData m_tweenImage;
        /// <summary>
        /// トゥイーン
        /// </summary>
        public void setMoveTween(avgViewImageData f)
        {
            // A move marked to carry on blocks any new move until moveInit or stopTween resets
            // toNext.
            if (toNext == true)
            {
                return;
            }
            if (f == null)
            {
                return;
            }
            m_tweenImage = f;
            avgViewImageMoveData mv = m_tweenImage.moveData[0];
            // Read before the switch, so the flag applies whichever mode is chosen.
            toNext = m_tweenImage.moveData[0].moveNext;
            Debug.Log("setMoveTween= "+m_tweenImage.moveData[0]);
            switch ((typeString)mv.moveMode)
            {
                // Spring shakes position, rotation and scale around the current values, using the
                // move entry's transform as the shake strengths and moveTime as the duration.
                // Color is not tweened in this case, nor in shake or punch.
                case typeString.spring:
                    transform.DOKill();
                    transform.DOShakePosition(mv.moveTime, mv.transform.position.toVector3()).SetDelay(mv.moveDelay);
                    transform.DOShakeRotation(mv.moveTime, mv.transform.rotation.toVector3()).SetDelay(mv.moveDelay);
                    transform.DOShakeScale(mv.moveTime, mv.transform.scale.toVector3()).SetDelay(mv.moveDelay);
                    break;
                case typeString.shake:
                    {
                        transform.DOKill();
                        // Builds 300 waypoints at random offsets within ±strength on x and y
                        // around the current world position. An offset within 0.05 of the previous
                        // one is replaced by −1.5 times itself, so consecutive points do not
                        // nearly repeat: previous 0.20 and new 0.22 gives −0.33.
                        Vector3 moveEu = mv.transform.position.toVector3();
                        Vector3 movePos = transform.position;
                        var _waypoints = new List<Vector3>();
                        float per = 0.05f;
                        float xp = 0.0f;
                        float yp = 0.0f;
                        for ( var i = 0; i < 300; ++i)
                        {
                            float xd = UnityEngine.Random.Range(-moveEu.x, moveEu.x);
                            float yd = UnityEngine.Random.Range(-moveEu.y, moveEu.y);
                            if ((xp - per <= xd) && (xd <= xp + per))
                            {
                                xp = xd * 1.5f*-1.0f;
                            }
                            else
                            {
                                xp = xd;
                            }
                            if ((yp - per <= yd) && (yd <= yp + per))
                            {
                                yp = yd * 1.5f*-1.0f;
                            }
                            else
                            {
                                yp = yd;
                            }
                            _waypoints.Add(new Vector3(movePos.x + xp, movePos.y + yp, movePos.z));
                        }

                        // The whole path takes ten times moveTime (moveTime 0.5 gives 5 seconds)
                        // and yoyos without end, so it runs until a DOKill such as stopTween.
                        float moveSpeed = 10.0f*mv.moveTime;
                        transform.DOPath(_waypoints.ToArray(), moveSpeed, PathType.Linear, PathMode.Full3D, 10).SetLoops(-1, LoopType.Yoyo);
                    }
                    break;
                case typeString.punch:
                    transform.DOKill();
                    // Punch pushes position, rotation and scale by the move entry's values and
                    // springs back, with duration, vibrato and elasticity given as fixed numbers.
                    transform.DOPunchPosition(mv.transform.position.toVector3(), 36000, 10, 1, false).SetDelay(mv.moveDelay);
                    transform.DOPunchRotation(mv.transform.rotation.toVector3(), 36000, 10, 1).SetDelay(mv.moveDelay);
                    transform.DOPunchScale(mv.transform.scale.toVector3(), 36000, 10, 1).SetDelay(mv.moveDelay);
                    break;
                default:
                    // Every other mode tweens the transform and then the color toward f's final
                    // values.
                    setPosTween(m_tweenImage);
                    setColorTween(m_tweenImage);
                    break;
            }
        }

        /// <summary>
        /// トゥイーンカメラ
        /// </summary>
        public void setCamMoveTween(avgViewImageData f)
        {
            // Works like setMoveTween but without the toNext gate. Spring and punch leave scale
            // alone, shake also offsets z, and the default path tweens only the transform.
            if (f == null)
            {
                return;
            }
            m_tweenImage = f;
            avgViewImageMoveData mv = m_tweenImage.moveData[0];
            switch ((typeString)mv.moveMode)
            {
                case typeString.spring:
                    transform.DOKill();
                    transform.DOShakePosition(mv.moveTime, mv.transform.position.toVector3()).SetDelay(mv.moveDelay);
                    transform.DOShakeRotation(mv.moveTime, mv.transform.rotation.toVector3()).SetDelay(mv.moveDelay);
                    break;
                case typeString.shake:
                    {
                        transform.DOKill();
                        Vector3 moveEu = mv.transform.position.toVector3();
                        Vector3 movePos = transform.position;
                        var _waypoints = new List<Vector3>();
                        float per = 0.05f;
                        float xp = 0.0f;
                        float yp = 0.0f;
                        float zp = 0.0f;
                        for ( var i = 0; i < 300; ++i)
                        {
                            float xd = UnityEngine.Random.Range(-moveEu.x, moveEu.x);
                            float yd = UnityEngine.Random.Range(-moveEu.y, moveEu.y);
                            float zd = UnityEngine.Random.Range(-moveEu.z, moveEu.z);
                            if ((xp - per <= xd) && (xd <= xp + per))
                            {
                                xp = xd * 1.5f*-1.0f;
                            }
                            else
                            {
                                xp = xd;
                            }
                            if ((yp - per <= yd) && (yd <= yp + per))
                            {
                                yp = yd * 1.5f*-1.0f;
                            }
                            else
                            {
                                yp = yd;
                            }
                            if ((zp - per <= zd) && (zd <= zp + per))
                            {
                                zp = zd * 1.5f*-1.0f;
                            }
                            else
                            {
                                zp = zd;
                            }
                            _waypoints.Add(new Vector3(movePos.x + xp, movePos.y + yp, movePos.z+zp));
                        }

                        float moveSpeed = 10.0f*mv.moveTime;
                        transform.DOPath(_waypoints.ToArray(), moveSpeed, PathType.Linear, PathMode.Full3D, 10).SetLoops(-1, LoopType.Yoyo);
                    }
                    break;
                case typeString.punch:
                    transform.DOKill();
                    transform.DOPunchPosition(mv.transform.position.toVector3(), 36000, 10, 1, false).SetDelay(mv.moveDelay);
                    transform.DOPunchRotation(mv.transform.rotation.toVector3(), 36000, 10, 1).SetDelay(mv.moveDelay);
                    break;
                default:
                    setPosTween(m_tweenImage);
                    break;
            }
        }
        public void setPosTween(avgViewImageData f)
        {
            if (f==null)            
            {
                return;
            }
        
            // Uses the first move entry for timing, ease and loop mode, and f's own transform as
            // the target.
            avgViewImageMoveData mv = f.moveData[0];
            switch ((typeString)mv.moveMode)
            {
                // These modes are animated by setMoveTween or setCamMoveTween; here they do
                // nothing and leave running tweens alone.
                case typeString.shake:
                    break;
                case typeString.punch:
                    break;
                case typeString.spring:
                    break;
                default:
                    transform.DOKill();
                    Debug.Log("setMoveTween("+f.transform.position.toVector3()+")= "+mv.moveTime);
                    // Ease comes from typeStrings[moveMode], so 4 gives OutCubic. moveLoop 0 plays
                    // once, 1 restarts forever and 2 yoyos forever; any other value leaves no
                    // transform tween running after the DOKill.
                    switch (mv.moveLoop)            
                    {                
                        case 0:
                            transform.DOLocalMove(f.transform.position.toVector3(), mv.moveTime).SetDelay(mv.moveDelay).SetEase(typeStrings[mv.moveMode]).SetLoops(0);
                            transform.DORotate(f.transform.rotation.toVector3(), mv.moveTime).SetDelay(mv.moveDelay).SetEase(typeStrings[mv.moveMode]).SetLoops(0);
                            transform.DOScale(f.transform.scale.toVector3(), mv.moveTime).SetDelay(mv.moveDelay).SetEase(typeStrings[mv.moveMode]).SetLoops(0);
                            break;
                        case 1:
                            transform.DOLocalMove(f.transform.position.toVector3(), mv.moveTime).SetDelay(mv.moveDelay).SetEase(typeStrings[mv.moveMode]).SetLoops(-1, LoopType.Restart);
                            transform.DORotate(f.transform.rotation.toVector3(), mv.moveTime).SetDelay(mv.moveDelay).SetEase(typeStrings[mv.moveMode]).SetLoops(-1, LoopType.Restart);
                            transform.DOScale(f.transform.scale.toVector3(), mv.moveTime).SetDelay(mv.moveDelay).SetEase(typeStrings[mv.moveMode]).SetLoops(-1, LoopType.Restart);
                            break;
                        case 2:
                            transform.DOLocalMove(f.transform.position.toVector3(), mv.moveTime).SetDelay(mv.moveDelay).SetEase(typeStrings[mv.moveMode]).SetLoops(-1, LoopType.Yoyo);
                            transform.DORotate(f.transform.rotation.toVector3(), mv.moveTime).SetDelay(mv.moveDelay).SetEase(typeStrings[mv.moveMode]).SetLoops(-1, LoopType.Yoyo);
                            transform.DOScale(f.transform.scale.toVector3(), mv.moveTime).SetDelay(mv.moveDelay).SetEase(typeStrings[mv.moveMode]).SetLoops(-1, LoopType.Yoyo);
                            break;
                    }
                    break;
            }
        }
        public void setColorTween(avgViewImageData f)
        {
            if (f==null)            
            {
                return;
            }
            avgViewImageMoveData mv = f.moveData[0];
            spriteRenderer.DOKill();
            // Snaps the color to the move entry's start color, then fades linearly to f's color
            // over moveTime after moveDelay; the child gets the same start color and tween.
            spriteRenderer.color = mv.color.toColor();
            ShortcutExtensions43.DOColor(spriteRenderer, f.color.toColor(), mv.moveTime).SetDelay(mv.moveDelay).SetEase(Ease.Linear);
            if (m_spriteChild!=null)            
            {
                m_spriteChild.color = mv.color.toColor();
                ShortcutExtensions43.DOColor(m_spriteChild, f.color.toColor(), mv.moveTime).SetDelay(mv.moveDelay).SetEase(Ease.Linear);
            }
        }
    }
}
