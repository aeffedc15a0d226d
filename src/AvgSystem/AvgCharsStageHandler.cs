/*
 * Manages ten character sprite slots, numbered 0 to 9, each with an optional sub-sprite bound as
 * its child. SetControlComponents finds the slots by child path and links each sub-sprite to its
 * main sprite. SetSprite and SetSubSprite apply a list of image data by slot id and hide every
 * slot the list leaves out. GetSprite and GetSubSprite capture only the transforms of all ten
 * slots, and SetClear hides everything and resets the transforms.
 */
using System.Collections.Generic;
using UnityEngine;


namespace AvgSystem
{
    public class AvgCharsStageHandler : ComponentsBase
    {
        //描画用スプライト
        //0〜9まで
        [SerializeField] private AvgMoveHandler[] m_Sprites = new AvgMoveHandler[10];

        //描画用サブスプライト
        //Sprite0/subSprite0 のように、同じ番号のスプライトの子として設定
        [SerializeField] private AvgMoveHandler[] m_subSprites = new AvgMoveHandler[10];

        public AvgMoveHandler[] Sprites{
            get{return m_Sprites;}
        }

        public AvgMoveHandler[] subSprites{
            get{return m_subSprites;}
        }

        // Use this for initialization
        void Start () {
            
        }
        
        // Update is called once per frame
        void Update () {
        
        }

        /// <summary>
        /// moveInit is called on the main sprite with no null check, so every main slot must be
        /// bound. Sub-sprites may be null because setClearSprite skips them.
        /// </summary>
        public void SetClear(){
            for(int i = 0; i < 10; i++){
                m_Sprites[i].moveInit();
                setClearSprite(m_Sprites[i]);
                setClearSprite(m_subSprites[i]);
            }
        }

        public void setClearSprite(AvgMoveHandler sp){
            if(sp != null){
                sp.spriteRenderer.enabled = false;
                sp.spriteRenderer.sprite = null;
                sp.transform.localPosition = Vector3.zero;
                sp.transform.localScale = Vector3.one;
                sp.transform.localEulerAngles = Vector3.zero;
            }
        }

        /// <summary>
        /// The data id indexes the slot array directly, so it must lie in 0 to Length-1. When sk is
        /// true, the stored transform and color are applied as well. Example: with ids 2 and 5 in
        /// the list, slots 0, 1, 3, 4 and 6 to 9 lose their sprite and are hidden.
        /// </summary>
        public void SetSprite(List<avgViewImageData> listobj , bool sk , bool ed){
            List<bool> flags = new List<bool>();
            for(var i = 0; i < m_Sprites.Length; i++){
                flags.Add(false);
            }
            for(var cnt = 0; cnt < listobj.Count; cnt++){
                avgViewImageData data = listobj[cnt];
                if(data != null){
                    var id = data.id;
                    if(m_Sprites[id] != null){
                        m_Sprites[id].updateSpriteData(data , data.pivot.x ,data.pivot.y , BinaryLoad.LoadType.Auto , ed);
                        m_Sprites[id].spriteRenderer.enabled = data.enable;
                        m_Sprites[id].spriteBillboard.enabled = data.bill;
                        if(sk){
                            m_Sprites[id].setData2Transform(data);
                            m_Sprites[id].setData2Color(data);
                        }
                        flags[id] = true;
                    }
                }
            }
            // This pass has no null check, so it needs every main slot bound.
            for(var i = 0; i < flags.Count; i++){
                if(!flags[i]){
                    m_Sprites[i].spriteRenderer.sprite = null;
					m_Sprites[i].spriteRenderer.enabled = false;
                }
            }
        }

        /// <summary>
        /// Follows the same flow as SetSprite, except that the billboard is left unchanged, sk
        /// applies only color, and unbound slots are skipped when hiding.
        /// </summary>
        public void SetSubSprite(List<avgViewImageData> listobj , bool sk , bool ed){
            List<bool> flags = new List<bool>();
            for(var i = 0; i < m_subSprites.Length; i++){
                flags.Add(false);
            }
            for(var cnt = 0; cnt < listobj.Count; cnt++){
                avgViewImageData data = listobj[cnt];
                if(data != null){
                    var id = data.id;
                    if(m_subSprites[id] != null){
                        m_subSprites[id].updateSpriteData(data , data.pivot.x ,data.pivot.y , BinaryLoad.LoadType.Auto , ed);
                        m_subSprites[id].spriteRenderer.enabled = data.enable;
                        if(sk){
                            m_subSprites[id].setData2Color(data);
                        }
                        flags[id] = true;
                    }
                }
            }
            for(var i = 0; i < flags.Count; i++){
                if(!flags[i] && m_subSprites[i] != null){
                    m_subSprites[i].spriteRenderer.sprite = null;
					m_subSprites[i].spriteRenderer.enabled = false;
                }
            }
        }

        /// <summary>
        /// Each entry carries only a TransformSerializer; id is not set, so the list position marks
        /// the slot.
        /// </summary>
        public List<avgViewImageData> GetSprite(){
            List<avgViewImageData> listobj = new List<avgViewImageData>();
            for(var cnt = 0; cnt < 10; cnt++){
                avgViewImageData data = new avgViewImageData();
                listobj.Add(data);
                data.transform = new TransformSerializer(m_Sprites[cnt].transform);
            }
            return listobj;
        }

        public List<avgViewImageData> GetSubSprite(){
            List<avgViewImageData> listobj = new List<avgViewImageData>();
            for(var cnt = 0; cnt < 10; cnt++){
                avgViewImageData data = new avgViewImageData();
                listobj.Add(data);
                // An unbound sub-sprite still gets an entry, so the list keeps ten items in slot
                // order.
                if(m_subSprites[cnt] != null){
                    data.transform = new TransformSerializer(m_subSprites[cnt].transform);
                }
            }
            return listobj;
        }

        /// <summary>
        /// Nulls every slot first so that SetControlComponents starts its lookups from empty
        /// references.
        /// </summary>
        public override void ResetControlComponents(){
            for(var i = 0; i < 10 ; i++){
                m_Sprites[i] = null;
                m_subSprites[i] = null;
            }
            SetControlComponents();
        }

		public override void SetControlComponents(){
            for(var i = 0; i < 10 ; i++){
                // For i = 3 the paths are Sprite3 and Sprite3/subSprite3.
                m_Sprites[i] = CheckComponents<AvgMoveHandler>(m_Sprites[i] , "Sprite"+i) ;
                m_subSprites[i] = CheckComponents<AvgMoveHandler>(m_subSprites[i] , "Sprite"+i+"/subSprite"+i) ;
                // The parent link is made only when both the sprite and its sub-sprite were found.
                if(m_Sprites[i] != null && m_subSprites[i] != null){
                    m_Sprites[i].SetSpriteParent(m_subSprites[i]);
                }
            }
        }
    }
}
