using System.Collections.Generic;

namespace RootManagers
{
    /// <summary>
    /// ノードシステム設定（data/nodesystem.dat）
    /// </summary>
    [System.Serializable]
    public class NodeEditSystemData
    {
        [System.Serializable]
        public class GameVersion
        {
            public int gameMajor;
            public int gameMiner;
            public string gameString = string.Empty;
        }

        /// <summary>
        /// Files is the scene to load for the type, Events the defaultRootClass method run before it.
        /// </summary>
        [System.Serializable]
        public class SceneType
        {
            public string Files = string.Empty;
            public string Events = string.Empty;
        }

        public GameVersion gameVersions = new GameVersion();
        /// <summary>
        /// 開始ノードファイル名（data/&lt;startNode&gt;.dat）
        /// </summary>
        public string startNode = string.Empty;
        /// <summary>
        /// RootManagerDataNode.sceneType indexes this list.
        /// </summary>
        public List<SceneType> sceneTypes = new List<SceneType>();
    }
}
