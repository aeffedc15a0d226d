/*
 * Draws a grid of 40 medal blocks plus a separate block for slot 0, the pool, where block i shows
 * medal i+1. It remembers the unit from the last draw so that a redraw keeps the same
 * selectability filter.
 */
using System.Collections.Generic;
using CoreSystem;
using DataSet;
using UnityEngine;

public class MedallionListHandler : ComponentsBase,ICallUpdareDraw
        {
        [SerializeField][SetComponent("buttom/back/Medallionz")]      
        private MedallionBlockHandler _Medallionz;
        [SerializeField][SetComponent("List/Medallion{0}",40)]      
        private MedallionBlockHandler[] _medals;
        private UnitData _UnitData;
        [SerializeField]
        private bool _test;

        // Use this for initialization
        void Start()
            {
            }

        // Update is called once per frame
        void Update()
            {
            }

        public void DrawDataReset()
            {
            int i = 0;
            int w=1;
            while(i<40)
                {
                // Clears the left and right selection of each of the 40 blocks, so the array must
                // hold at least 40.
                _medals[i].SetLRReset();
                i++;
                w++;
                }
            } 
        public void DrawData(UnitData u)
            {
            _UnitData = u;
            if(_Medallionz != null)
                {
                _Medallionz.DrawData(0,_userData.medalData[0],_userData.forceData.medals[0],true,true);
                }
            int i = 0;
            int w=1;
            while(i<40)
                {
                bool sell = true;
                // A medal is not selectable when its rank limit is above the unit's rank or the
                // unit has the checked type; with no unit, every medal stays selectable.
                if(u!= null)
                    sell = !(_userData.medalData[w].limit > u.rank || u.type =="英雄");

                // Test mode shows every medal with a count of 10, ignoring what is owned.
                if(_test)
                    _medals[i].DrawData(w,_userData.medalData[w],10,true,sell);
                else
                    _medals[i].DrawData(w,_userData.forceData.IsMedals(w) ? _userData.medalData[w] : null,_userData.forceData.medals[w],_userData.forceData.IsMedals(w),sell);
                i++;
                w++;
                }
            }                  

        public void OnCallUpdareDraw()
            {
            // Redraws with the unit from the last DrawData call, which may be null.
            DrawData(_UnitData);
            }

        }
