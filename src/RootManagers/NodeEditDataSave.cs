using System.Collections.Generic;

namespace RootManagers
{
    /// <summary>
    /// ノードファイル（data/&lt;file&gt;.dat）
    /// </summary>
    [System.Serializable]
    public class NodeEditDataSave
    {
        public List<RootManagerDataNode> nodeDatas = new List<RootManagerDataNode>();

        /// <summary>
        /// The node with id i, or null if there is none.
        /// </summary>
        public RootManagerDataNode findNodeDatas(int i)
        {
            return nodeDatas.Find(a => a.id == i);
        }

        /// <summary>
        /// The id of the first node named s, or -1 if there is none.
        /// </summary>
        public int findNodes(string s)
        {
            RootManagerDataNode nd = nodeDatas.Find(a => a.Name == s);
            if (nd != null)
            {
                return nd.id;
            }
            return -1;
        }
    }
}
