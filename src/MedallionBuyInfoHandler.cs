/*
 * Fills the medal info panel with one medal's name, description and batch price, plus the title
 * cost breakdown against what the unit can spend. DrawData reads MedallionBuyControl.CountPer, so
 * the price and count shown follow the shared batch size. Every field except the name and comment
 * is optional and is skipped when not assigned.
 */
using CoreSystem;
using UnityEngine;

public class MedallionBuyInfoHandler : ComponentsBase
        {
        [SerializeField]
        private MedallionListHandler _MedallionListHandler;

        [SerializeField][SetComponent("back/name")] 
        private valueControl _name;
        [SerializeField][SetComponent("back/comment")] 
        private valueControl _comment;
        [SerializeField][SetComponent("back/cost")] 
        private valueControl _cost;
        [SerializeField][SetComponent("back/medal")] 
        private valueControl _medal;
        [SerializeField][SetComponent("back/upcost")] 
        private valueControl _upcost;
        [SerializeField][SetComponent("back/downcost")] 
        private valueControl _downcost;
        [SerializeField][SetComponent("back/totalcost")] 
        private valueControl _totalcost;


        // Use this for initialization
        void Start()
            {
            }

        // Update is called once per frame
        void Update()
            {
            }
        
        /// <summary>
        /// m holds [left cost, right cost, available amount]. The total field shows the sum of the
        /// first two beside the third. A null array leaves the display unchanged.
        /// </summary>
        public void DrawDataCost(int[] m)
            {
            if(m != null)
                {
                if(_upcost != null)
                    {
                    _upcost.value1 = m[0];
                    }
                if(_downcost != null)
                    {
                    _downcost.value1 = m[1];
                    }
                if(_totalcost != null)
                    {
                    _totalcost.value1 = m[0] + m[1];
                    _totalcost.value2 = m[2];
                    }
                }
            }

        public void DrawData(DataSet.MedalDataSet m)
            {
            if(m != null)
                {
                _name.text = string.Format(TextResource.Get("scene_research","のメダリオン"),m.name);
                _comment.text = m.comment;
                if(_cost != null)
                    {
                    // Shows the price of a whole batch; for example, price 30 with CountPer 10
                    // shows 300.
                    _cost.value1 = m.price * MedallionBuyControl.CountPer;
                    }
                if(_medal != null)
                    {
                    _medal.value1 = MedallionBuyControl.CountPer;
                    }
                }
            else
                {
                // A null medal clears the panel. The name and comment fields are written without a
                // null check, so they must be assigned.
                _name.text = string.Empty;
                _comment.text = string.Empty;
                if(_cost != null)
                    {
                    _cost.value1 = 0;
                    }
                if(_medal != null)
                    {
                    _medal.value1 = 0;
                    }
                }
            }
        }
