/*
 * Walks a graph of nodes read from compressed binary files under streaming assets, keeping the
 * position in the save set that GameDatas.Instance holds. A RootManager in the start scene loads
 * the system data once, reloads node data whenever the current node's file changes, waits for text
 * resources, then acts on the current node according to mode. Depending on the mode it loads the
 * node's scene, or it runs the node's option events and steps to the next node by reloading the
 * start scene. Node data, system data and the event dispatchers are static, so they outlive those
 * scene loads. Static helpers change the position or the pending branch name, then load the start
 * scene, the RootManagerEnd scene or nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CoreSystem;

namespace RootManagers
{
    /// <summary>
    /// ノードコントローラ
    /// </summary>
    public class RootManager : MonoBehaviour
    {
        /// <summary>
        /// Name of the node file whose data sits in m_nodedatas. Start reloads node data only when
        /// the current node's file differs from it, and startRootNode(string, string) reuses
        /// m_nodedatas when asked for this same name. Being static, it keeps its value across scene
        /// loads.
        /// </summary>
        private static string backupFile = "none";
        /// <summary>
        /// Set to true by Start; as a static it stays true for every later RootManager in the same
        /// run.
        /// </summary>
        public static bool isStart;
        // -1:展開 0:通常 1:早送り 2:選択肢 99:デバッグ
        public int mode = 0;

        public string debugStartFile = string.Empty;
        /// <summary>
        /// Passed to GameDatas.Instance.loadProcess by the mode -1 branch.
        /// </summary>
        public int debugStartNumber = 0;

        /// <summary>
        /// Data of the node file named by backupFile. It is static, so it survives the reload of
        /// the start scene that each step through the graph uses.
        /// </summary>
        private static NodeEditDataSave m_nodedatas;
        /// <summary>
        /// System data such as the start node file, the version numbers and the sceneTypes table.
        /// It is loaded once, in the first Start that finds it null.
        /// </summary>
        private static NodeEditSystemData m_nodesystemdatas;

        /// <summary>
        /// Scene loaded by OnReturnTitle.
        /// </summary>
        public static readonly string titleSceneName = "TitleScene";

        public static NodeEditDataSave nodedatas { get { return m_nodedatas; } }
        public static NodeEditSystemData nodesystemdatas { get { return m_nodesystemdatas; } }
        private GameDatas m_gdata { get { return GameDatas.Instance; } }
        /// <summary>
        /// Reads the singleton on every access rather than keeping a reference of its own.
        /// </summary>
        private RootManagerSaveSet m_rmsav { get { return GameDatas.Instance.rootManagerSave; } }
        /// <summary>
        /// Dispatcher for the node option events and for the OnEndNode call in onEndNode; Start
        /// creates it if it is still null.
        /// </summary>
        private static defaultNodeEventClass m_nodeEvent = null;
        public static defaultNodeEventClass nodeEvent { get { return m_nodeEvent; } }
        /// <summary>
        /// Dispatcher for the scene-type event named by sceneTypes[sceneType].Events; Start creates
        /// it if it is still null.
        /// </summary>
        private static defaultRootClass m_sceneEvent = null;
        public static defaultRootClass sceneEvent { get { return m_sceneEvent; } }

        /// <summary>
        /// Loading image. Start hides it, and the mode -1 and mode 0 branches show it when the node
        /// asks for it.
        /// </summary>
        [SerializeField]
        private Image m_CanvasImage = null;
        /// <summary>
        /// loadStart fills it with the async load progress when it is assigned.
        /// </summary>
        [SerializeField]
        private Image m_progressBar = null;

        void Awake()
        {
            // Text loading starts here, before Start. SetTextSync then waits for
            // TextResource.isLoaded before any node runs, since the node branches fetch save
            // titles through TextResource.Get.
            CoreSystem.TextResource.Initialize("jp");
        }

        /// <summary>
        /// Prepares data for the current node before running it, in this order: system data and the
        /// start position on the first run only, node data when the file changed, fallbacks for
        /// null statics, and last the wait for text resources. The order matters because the file
        /// comparison reads currentNode, which the first-run step may have just set.
        /// </summary>
        private void Start()
        {
            GameDatas.FullScreenCheck();

            isStart = true;

            if (m_nodesystemdatas == null)
            {
                m_nodesystemdatas = BinaryLoad.LoadFromBinaryFileZip<NodeEditSystemData>(Application.streamingAssetsPath + "/data/nodesystem.dat");
                // Builds the version text from the system data. With major 1, minor 5 and string
                // "b" it reads "1.05 b", with the minor padded to two digits.
                GameDatas.Instance.gameVersion = string.Format("{0}.{1:00} {2}", m_nodesystemdatas.gameVersions.gameMajor, m_nodesystemdatas.gameVersions.gameMiner, m_nodesystemdatas.gameVersions.gameString);

                // First run only: nextNode is cleared to id -1 with an empty file, and the
                // position moves to node 0 of the start file, whatever the save set held before.
                m_rmsav.nextNode.Reset();
                m_rmsav.currentNode.Set(0, m_nodesystemdatas.startNode);
            }

            // backupFile takes the new name before loading, so a later Start with the same file
            // does not load it again, whatever this load produced.
            if (backupFile != m_rmsav.currentNode.file)
            {
                backupFile = m_rmsav.currentNode.file;
                m_nodedatas = BinaryLoad.LoadFromBinaryFileZip<NodeEditDataSave>(Application.streamingAssetsPath + "/data/" + backupFile + ".dat");
            }

            // Any static that is still null, including node data the load did not supply, is
            // replaced by an empty object so the calls below have something to call.
            m_nodedatas = m_nodedatas ?? new NodeEditDataSave();
            m_nodeEvent = m_nodeEvent ?? new defaultNodeEventClass();
            m_sceneEvent = m_sceneEvent ?? new defaultRootClass();

            Debug.Log("RootManager.Start ----------> " + m_rmsav.currentNode.file +"(" + m_rmsav.currentNode.id + ") <--------------------");

            // The loading image starts hidden; only a node with loadImage set turns it on.
            if (m_CanvasImage != null)
            {
                m_CanvasImage.gameObject.SetActive(false);
            }
            //言語ロード待ち
            StartCoroutine(SetTextSync());
        }

        private IEnumerator SetTextSync()
        {
            // Polls once per frame; yield return 0 resumes on the next frame.
            while (CoreSystem.TextResource.isLoaded == false )
            {
                yield return 0;
            }

            StartProcessExec();
        }

        /// <summary>
        /// Waits until the end of the frame, then handles the current node by mode in the same way
        /// as StartProcessExec; the comments there describe each branch.
        /// </summary>
        private IEnumerator StartExec()
        {
            yield return new WaitForEndOfFrame();
            RootManagerDataNode nd = m_nodedatas.findNodeDatas(m_rmsav.currentNode.id);
            if (nd != null)
            {
                switch (mode)
                {
                case -1:    //展開（セーブ/ロードのみ実施）
                    if (nd.loadImage && m_CanvasImage != null)
                    {
                        m_CanvasImage.gameObject.SetActive(true);

                        if (m_CanvasImage != null && !string.IsNullOrEmpty(nd.loadImageFile))
                        {
                            m_CanvasImage.GetComponent<Image>().sprite = BinaryLoad.Load<Sprite>(nd.loadImageFile, BinaryLoad.LoadType.Auto);
                        }
                    }

                    GameDatas.Instance.saveloadUserCheckAll();
                    SetIsNode();
                    m_rmsav.status = 1;
                    m_rmsav.NodeName = nd.Name;
                    m_rmsav.loadSceneName = nd.sceneName;
                    if (nd.saveTitle != 0)
                    {
                        m_rmsav.SaveName = CoreSystem.TextResource.Get("system_node", string.Format("savetitle_{0:00}", nd.saveTitle));
                    }
                    eventCalls(nd, coreEventClassBase.EventType.Init);
                    m_rmsav.status = 2;
                    GameDatas.Instance.loadProcess(debugStartNumber);
                    break;
                case 0:      // 通常
                    if (nd.loadImage && m_CanvasImage != null)
                    {
                        m_CanvasImage.gameObject.SetActive(true);

                        if (m_CanvasImage != null && !string.IsNullOrEmpty(nd.loadImageFile))
                        {
                            m_CanvasImage.GetComponent<Image>().sprite = BinaryLoad.Load<Sprite>(nd.loadImageFile, BinaryLoad.LoadType.Auto);
                        }
                    }

                    GameDatas.Instance.saveloadUserCheckAll();
                    SetIsNode();
                    m_rmsav.status = 1;
                    m_rmsav.NodeName = nd.Name;
                    m_rmsav.loadSceneName = nd.sceneName;
                    if (nd.saveTitle != 0)
                    {
                        m_rmsav.SaveName = CoreSystem.TextResource.Get("system_node" , string.Format("savetitle_{0:00}", nd.saveTitle));
                    }
                    eventCalls(nd, coreEventClassBase.EventType.Init);
                    m_rmsav.status = 2;
                    if (!string.IsNullOrEmpty(m_rmsav.loadSceneName))
                    {
                        SceneManager.LoadScene(m_rmsav.loadSceneName);
                    }
                    break;
                case 1:     //早送り
                    if (nd.stopSound)
                    {
                        CoreSystem.SoundManager5.Instance.StopBgm();
                    }
                    CoreSystem.SoundManager5.Instance.StopSoundAll();
                    SetIsNode();

                    m_rmsav.status = 3;
                    if (nd.saveTitle != 0)
                    {
                        m_rmsav.SaveName = CoreSystem.TextResource.Get("system_node", string.Format("savetitle_{0:00}", nd.saveTitle));
                    }
                    m_rmsav.NodeName = nd.Name;
                    if (nd.outNode.Count > 0)
                    {
                        m_rmsav.nextNode.id = nd.outNode[0].id;
                    }
                    m_rmsav.nextNode.file = m_rmsav.currentNode.file;

                    Debug.Log("RootManager.InNode " + m_rmsav.nextNode.file + "(" + m_rmsav.nextNode.id + ") --> " + m_rmsav.currentNode.file + "(" + m_rmsav.currentNode.id + ")");

                    if (nd.nodeModeType == 7)
                    {
                        Debug.Log("RootManager.SubNext " + m_rmsav.currentNode.file + "(" + m_rmsav.currentNode.id + ") --> " + nd.subFile + "(0)");
                        eventCalls(nd, coreEventClassBase.EventType.Pre);
                        m_rmsav.stackList.Add(new RootManagerSaveSet.isNodeData(m_rmsav.nextNode));
                        m_rmsav.currentNode.Set(0,nd.subFile);
                        startRootNode();
                    }
                    else if (nd.nodeModeType == 6)
                    {
                        if (m_rmsav.stackList.Count > 0)
                        {
                            int n = m_rmsav.stackList.Count-1;
                            Debug.Log("RootManager.SubRetrun " + m_rmsav.currentNode.file + "(" + m_rmsav.currentNode.id + ") --> " + m_rmsav.stackList[n].file + "(" + m_rmsav.stackList[n].id + ")");
                            m_rmsav.currentNode.Set(m_rmsav.stackList[n]);
                            m_rmsav.stackList.RemoveAt(n);
                        }
                        startRootNode();
                    }
                    else if (nd.nodeModeType == 3)
                    {
                        Debug.Log("RootManager.End ");
                        eventCalls(nd, coreEventClassBase.EventType.Pre);
                        OnReturnTitle();
                    }
                    else
                    {

                        bool eventSkip = nd.skipScreen;
                        if (!GameDatas.isLoaded)
                        {

                            int ret = eventCalls(nd, coreEventClassBase.EventType.Pre);
                            if (ret == 1)
                            {
                                eventSkip = true;
                            }
                            if (ret == 2)
                            {
                                onEndNode(nd, false);
                                startRootNode();
                                break;
                            }
                            if (ret == 3)
                            {
                                startRootNode();
                                break;
                            }

                        }

                        Debug.Log("eventSkip1= " + eventSkip);
                        if (nd.sceneType < m_nodesystemdatas.sceneTypes.Count)
                        {
                            m_rmsav.loadSceneName = m_nodesystemdatas.sceneTypes[nd.sceneType].Files;
                        }
                        else
                        {
                            m_rmsav.loadSceneName = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(nd.sceneName) && nd.sceneName != "-")
                        {
                            m_rmsav.loadSceneName = nd.sceneName;
                        }

                        Debug.Log("loadSceneName= [" + m_rmsav.loadSceneName + "]");

                        if (string.IsNullOrEmpty(m_rmsav.loadSceneName))
                        {
                            eventSkip = true;
                        }

                        Debug.Log("eventSkip2= " + eventSkip);

                        if (!eventSkip)
                        {
                            int ev = nd.sceneType >= m_nodesystemdatas.sceneTypes.Count ? 0 : m_sceneEvent.callFunction(m_nodesystemdatas.sceneTypes[nd.sceneType].Events
                                                        , new object[] { m_rmsav, nd, coreEventClassBase.EventType.Scene, nd.sceneOption, -1 }
                                                        , null);
                            if (ev > 0)
                            {
                                eventSkip = true;
                            }
                        }
                        if (!eventSkip)
                        {
                            m_rmsav.status = 4;
                            GameDatas.isLoaded = false;
                            if (!string.IsNullOrEmpty(m_rmsav.loadSceneName))
                            {
                                SceneManager.LoadScene(m_rmsav.loadSceneName);
                            }
                        }
                        else
                        {
                            if (nd.outNode.Count > 0) {
                                onEndNode(nd, true);
                                startRootNode();
                            }
                        }
                    }
                    break;
                case 2:     // 選択肢
                    GameDatas.isLoaded = false;
                    onEndNode(nd, true);
                    startRootNode();
                    break;
                case 99:    //デバッグ用
                    m_rmsav.status = 1;
                    m_rmsav.NodeName = nd.Name;
                    m_rmsav.loadSceneName = nd.sceneName;
                    m_rmsav.SaveName = CoreSystem.TextResource.Get("system_node" , string.Format("savetitle_{0:00}" , nd.saveTitle));
                    eventCalls(nd, coreEventClassBase.EventType.End);
                    m_rmsav.currentNode.id = m_rmsav.debug;
                    m_rmsav.debug = -1;
                    startRootNode();
                    break;
                }
            }
        }

        /// <summary>
        /// Finds the current node by id in the loaded file and handles it by mode. When no node has
        /// that id, nothing runs and the start scene stays as it is.
        /// </summary>
        private void StartProcessExec()
        {
            RootManagerDataNode nd = m_nodedatas.findNodeDatas(m_rmsav.currentNode.id);
            if (nd != null)
            {
                switch (mode)
                {
                case -1:    //展開（セーブ/ロードのみ実施）
                    // The image shows only when the node sets loadImage and the scene has one
                    // assigned. Without a loadImageFile it shows with whatever sprite it already
                    // had.
                    if (nd.loadImage && m_CanvasImage != null)
                    {
                        m_CanvasImage.gameObject.SetActive(true);

                        if (m_CanvasImage != null && !string.IsNullOrEmpty(nd.loadImageFile))
                        {
                            m_CanvasImage.GetComponent<Image>().sprite = BinaryLoad.Load<Sprite>(nd.loadImageFile, BinaryLoad.LoadType.Auto);
                        }
                    }

                    GameDatas.Instance.saveloadUserCheckAll();
                    SetIsNode();
                    // status is 1 while the Init option events run and 2 after them, so handlers,
                    // which receive the save set, can tell where in this sequence they are.
                    m_rmsav.status = 1;
                    m_rmsav.NodeName = nd.Name;
                    m_rmsav.loadSceneName = nd.sceneName;
                    // A saveTitle of 0 keeps the previous SaveName. Otherwise the key is built
                    // with two-digit padding and looked up in the system_node table, so 7 gives
                    // "savetitle_07" and 123 gives "savetitle_123".
                    if (nd.saveTitle != 0)
                    {
                        m_rmsav.SaveName = CoreSystem.TextResource.Get("system_node" , string.Format("savetitle_{0:00}", nd.saveTitle));
                    }
                    eventCalls(nd, coreEventClassBase.EventType.Init);
                    m_rmsav.status = 2;
                    // This branch ends by handing over to GameDatas.Instance.loadProcess with
                    // debugStartNumber instead of loading a scene.
                    GameDatas.Instance.loadProcess(debugStartNumber);
                    break;
                case 0:      // 通常
                    if (nd.loadImage && m_CanvasImage != null)
                    {
                        m_CanvasImage.gameObject.SetActive(true);

                        if (m_CanvasImage != null && !string.IsNullOrEmpty(nd.loadImageFile))
                        {
                            m_CanvasImage.GetComponent<Image>().sprite = BinaryLoad.Load<Sprite>(nd.loadImageFile, BinaryLoad.LoadType.Auto);
                        }
                    }

                    GameDatas.Instance.saveloadUserCheckAll();
                    SetIsNode();
                    m_rmsav.status = 1;
                    m_rmsav.NodeName = nd.Name;
                    // Mode 0 takes the node's sceneName as it stands, without the sceneTypes
                    // lookup or the "-" check that mode 1 applies.
                    m_rmsav.loadSceneName = nd.sceneName;
                    if (nd.saveTitle != 0)
                    {
                        m_rmsav.SaveName = CoreSystem.TextResource.Get("system_node", string.Format("savetitle_{0:00}", nd.saveTitle));
                    }
                    eventCalls(nd, coreEventClassBase.EventType.Init);
                    m_rmsav.status = 2;
                    // With an empty scene name nothing is loaded and the controller stays in the
                    // start scene.
                    if (!string.IsNullOrEmpty(m_rmsav.loadSceneName))
                    {
                        SceneManager.LoadScene(m_rmsav.loadSceneName);
                    }
                    break;
                case 1:     //早送り
                    // BGM stops only when the node sets stopSound, but all other sounds stop on
                    // every node handled here.
                    if (nd.stopSound)
                    {
                        CoreSystem.SoundManager5.Instance.StopBgm();
                    }
                    CoreSystem.SoundManager5.Instance.StopSoundAll();
                    // Records the node as visited before any event can move the position.
                    SetIsNode();

                    m_rmsav.status = 3;
                    if (nd.saveTitle != 0)
                    {
                        m_rmsav.SaveName = CoreSystem.TextResource.Get("system_node" , string.Format("savetitle_{0:00}" , nd.saveTitle));
                    }
                    m_rmsav.NodeName = nd.Name;
                    // The default next node is the first outgoing link, in the same file. A node
                    // with no outgoing links leaves nextNode.id as it was, while the file is still
                    // set to the current one.
                    if (nd.outNode.Count > 0)
                    {
                        m_rmsav.nextNode.id = nd.outNode[0].id;
                    }
                    m_rmsav.nextNode.file = m_rmsav.currentNode.file;

                    Debug.Log("RootManager.InNode " + m_rmsav.nextNode.file + "(" + m_rmsav.nextNode.id + ") --> " + m_rmsav.currentNode.file + "(" + m_rmsav.currentNode.id + ")");

                    // Type 7 calls into another file. After the Pre events, the default next node
                    // is pushed onto stackList as the return point and the position moves to node
                    // 0 of subFile. The reload then runs Start, which loads subFile because it
                    // differs from backupFile.
                    if (nd.nodeModeType == 7)
                    {
                        Debug.Log("RootManager.SubNext " + m_rmsav.currentNode.file + "(" + m_rmsav.currentNode.id + ") --> " + nd.subFile + "(0)");
                        eventCalls(nd, coreEventClassBase.EventType.Pre);
                        // A new isNodeData copies nextNode, so later changes to nextNode do not
                        // alter the pushed entry.
                        m_rmsav.stackList.Add(new RootManagerSaveSet.isNodeData(m_rmsav.nextNode));
                        m_rmsav.currentNode.Set(0,nd.subFile);
                        startRootNode();
                    }
                    else if (nd.nodeModeType == 6)
                    {
                        // Type 6 returns from a sub-file: the top of stackList becomes the
                        // position and is removed, last in first out. No option events run for
                        // this type. With an empty stack the position is left unchanged before the
                        // reload.
                        if (m_rmsav.stackList.Count > 0)
                        {
                            int n = m_rmsav.stackList.Count-1;
                            Debug.Log("RootManager.SubRetrun " + m_rmsav.currentNode.file + "(" + m_rmsav.currentNode.id + ") --> " + m_rmsav.stackList[n].file + "(" + m_rmsav.stackList[n].id + ")");
                            m_rmsav.currentNode.Set(m_rmsav.stackList[n]);
                            m_rmsav.stackList.RemoveAt(n);
                        }
                        startRootNode();
                    }
                    else if (nd.nodeModeType == 3)
                    {
                        // Type 3 ends the graph: Pre events run, then OnReturnTitle resets the
                        // position and loads the title scene.
                        Debug.Log("RootManager.End ");
                        eventCalls(nd, coreEventClassBase.EventType.Pre);
                        OnReturnTitle();
                    }
                    else
                    {

                        // Every other node type: eventSkip starts from the node's skipScreen flag
                        // and can only be turned on below, never off.
                        bool eventSkip = nd.skipScreen;
                        // Pre events are skipped while GameDatas.isLoaded is true; the scene-load
                        // path below and onEndNode set it back to false.
                        if (!GameDatas.isLoaded)
                        {

                            // The result is that of the last option event. A result of 1 skips the
                            // scene, and 2 ends the node without Post events and moves on. A
                            // result of 3 reloads the start scene without moving, and 3 is what
                            // SetToRootNode returns after it changes the position. -1 (no events
                            // ran), 0 and any other value carry on normally.
                            int ret = eventCalls(nd, coreEventClassBase.EventType.Pre);
                            if (ret == 1)
                            {
                                eventSkip = true;
                            }
                            if (ret == 2)
                            {
                                onEndNode(nd, false);
                                startRootNode();
                                break;
                            }
                            if (ret == 3)
                            {
                                startRootNode();
                                break;
                            }

                        }

                        Debug.Log("eventSkip1= " + eventSkip);
                        // The scene is chosen from sceneTypes[sceneType].Files when the index is
                        // in range, else it is empty. A node sceneName other than empty or "-"
                        // overrides it. With Files "Adv", sceneName "-" gives "Adv" and sceneName
                        // "Battle" gives "Battle".
                        if (nd.sceneType < m_nodesystemdatas.sceneTypes.Count)
                        {
                            m_rmsav.loadSceneName = m_nodesystemdatas.sceneTypes[nd.sceneType].Files;
                        }
                        else
                        {
                            m_rmsav.loadSceneName = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(nd.sceneName) && nd.sceneName != "-")
                        {
                            m_rmsav.loadSceneName = nd.sceneName;
                        }

                        Debug.Log("loadSceneName= [" + m_rmsav.loadSceneName + "]");

                        // Having no scene to load counts as a skip, so such a node passes straight
                        // on to its next node.
                        if (string.IsNullOrEmpty(m_rmsav.loadSceneName))
                        {
                            eventSkip = true;
                        }

                        Debug.Log("eventSkip2= " + eventSkip);

                        if (!eventSkip)
                        {
                            // This indexes sceneTypes again by sceneType. With sceneType out of
                            // range, no scene-type event runs and the node's own scene loads.
                            int ev = nd.sceneType >= m_nodesystemdatas.sceneTypes.Count ? 0 : m_sceneEvent.callFunction(m_nodesystemdatas.sceneTypes[nd.sceneType].Events
                                                        , new object[] { m_rmsav, nd, coreEventClassBase.EventType.Scene, nd.sceneOption, -1 }
                                                        , null);
                            // Any positive return from the scene-type event also turns the scene
                            // load into a skip.
                            if (ev > 0)
                            {
                                eventSkip = true;
                            }
                        }
                        if (!eventSkip)
                        {
                            // Status 4 and a cleared isLoaded mark that the node's scene takes
                            // over; this controller goes no further with the node.
                            m_rmsav.status = 4;
                            GameDatas.isLoaded = false;
                            if (!string.IsNullOrEmpty(m_rmsav.loadSceneName))
                            {
                                SceneManager.LoadScene(m_rmsav.loadSceneName);
                            }
                        }
                        else
                        {
                            // A skipped node advances, with Post events, only when it has outgoing
                            // links. A skipped node without links loads nothing, and the
                            // controller stays in the start scene.
                            if (nd.outNode.Count > 0) {
                                onEndNode(nd, true);
                                startRootNode();
                            }
                        }
                    }
                    break;
                case 2:     // 選択肢
                    // Mode 2 does not pick a default next node. After running Post events,
                    // onEndNode moves to whatever nextNode holds, or to a link named in over.
                    GameDatas.isLoaded = false;
                    onEndNode(nd, true);
                    startRootNode();
                    break;
                case 99:    //デバッグ用
                    // The mode 99 branch runs End events rather than Init and always sets
                    // SaveName, giving "savetitle_00" for a saveTitle of 0. It then jumps to the
                    // id held in debug within the same file, and resets debug to -1 so the jump is
                    // used once.
                    m_rmsav.status = 1;
                    m_rmsav.NodeName = nd.Name;
                    m_rmsav.loadSceneName = nd.sceneName;
                    m_rmsav.SaveName = CoreSystem.TextResource.Get("system_node" , string.Format("savetitle_{0:00}" , nd.saveTitle));
                    eventCalls(nd, coreEventClassBase.EventType.End);
                    m_rmsav.currentNode.id = m_rmsav.debug;
                    m_rmsav.debug = -1;
                    startRootNode();
                    break;
                }
            }
        }

        /// <param name="ev">trueだとEnventを発動</param>
        private int onEndNode(RootManagerDataNode nd, bool ev)
        {
            // Finishes the current node and moves the position on. isLoaded is cleared first, so
            // the next node runs its Pre events. It returns 1 when it moved and 0 when the node
            // has no outgoing links; the callers in this file ignore the result.
            GameDatas.isLoaded = false;

            if (nd.outNode.Count > 0)
            {
                // Post events, when ev is true, run before OnEndNode, so either can still change
                // nextNode or over before they are read below.
                m_rmsav.status = 5;
                if (ev)
                {
                    eventCalls(nd, coreEventClassBase.EventType.Post);
                }
                // OnEndNode is called on every move, with the Post event type and an empty option
                // string, whether or not ev is set.
                m_nodeEvent.callFunction("OnEndNode"
                    , new object[] { m_rmsav, nd, coreEventClassBase.EventType.Post, string.Empty, -1 }
                    , null);

                // A branch name in over takes priority over nextNode.id. A name not found among
                // the outgoing nodes leaves nextNode.id as it is. over is always cleared, so it
                // applies to one transition only.
                if (!string.IsNullOrEmpty(m_rmsav.over))
                {
                    int id = nd.GetNodeId(m_rmsav.over);
                    if (id != -1) m_rmsav.nextNode.id = id;
                }
                m_rmsav.over = string.Empty;

                Debug.Log("RootManager.Next " + m_rmsav.currentNode.file + "(" + m_rmsav.currentNode.id + ") --> " + m_rmsav.nextNode.file + "(" + m_rmsav.nextNode.id + ")");

                // The position takes both file and id from nextNode, so a nextNode carrying
                // another file name also switches files, and Start then reloads node data for it.
                m_rmsav.currentNode.Set(m_rmsav.nextNode);
                return 1;
            }
            else
            {
                // With no outgoing links the position stays, and nextNode and over are left
                // untouched.
                m_rmsav.status = 6;
                return 0;
            }
        }

        /// <param name="nd"></param>
        /// <returns>0:通常 , 1:演出のみ2:end処理へ</returns>
        private int eventCalls(RootManagerDataNode nd, coreEventClassBase.EventType tp)
        {
            // Runs the node's options of the form name@option through m_nodeEvent, in list order.
            // Each call gets type tp and the previous handler's result as its last argument,
            // starting from -1. Options without '@' are skipped. "SetFlag@a;b" calls SetFlag with
            // "a;b", while in "A@b@c" only "b" is passed. The result is the last handler's return,
            // or -1 when no option ran.
            int eventskip = -1;

            foreach (string s in nd.options)
            {
                if (s.IndexOf('@') == -1) continue;

                string[] sp = s.Split(new char[] { '@' });
                eventskip = m_nodeEvent.callFunction(sp[0], new object[] { m_rmsav, nd, tp, sp[1] , eventskip}, null);
            }
            return eventskip;

        }


        /// <summary>
        /// Loads loadSceneName asynchronously with activation held back. Unity reports progress
        /// only up to 0.9 while activation is off, so the loop fills the progress bar until then,
        /// waits one more second and then lets the scene activate.
        /// </summary>
        IEnumerator loadStart()
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(m_rmsav.loadSceneName);
            async.allowSceneActivation = false;

            while (async.progress < 0.9f)
            {
                if (m_progressBar != null)
                {
                    m_progressBar.fillAmount = async.progress;
                }
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForSeconds(1.0f);
            async.allowSceneActivation = true;
            yield return null;
        }

        // Update is called once per frame
        void Update()
        {
        }

        //２周目？
        public void SetIsNode()
        {
            // Adds the current position to the visited list once. addInit makes sure the list
            // exists, and an entry with the same file and id already present stops the add, so
            // repeated visits add nothing.
            m_rmsav.addInit();
            RootManagerSaveSet.isNodeData nd = m_rmsav.isNodes.Find(a => a.file == m_rmsav.currentNode.file && a.id == m_rmsav.currentNode.id);
            if (nd != null) return;
            // Stores a copy, so later moves of currentNode do not change the entry.
            m_rmsav.isNodes.Add(new RootManagerSaveSet.isNodeData(m_rmsav.currentNode));
        }
        public static int GetNodeNo(string s)
        {
            // Looks the name up in the node file loaded now, not in any other file.
            return m_nodedatas.findNodes(s);
        }

        public static void startRootNode()
        {
            // Reloading the start scene creates a new RootManager whose Start picks up
            // currentNode; this is how each step through the graph is taken here.
            SceneManager.LoadScene("RootManagerStart");
        }

        /// <summary>
        /// 次ノードロードを起動（現在のノードを変更する
        /// /n=-1/sは指定なし別ファイル指定
        /// </summary>
        /// <param name="n"></param>
        public static void startRootNode(int n, string s)
        {
            // An n of -1 keeps the id, and an empty s keeps the file. The start scene is reloaded
            // only when at least one of them changes the position. startRootNode(-1, "ch2") keeps
            // the id but switches to file ch2.
            if (n != -1)
            {
                GameDatas.Instance.rootManagerSave.currentNode.id = n;
            }
            if (!string.IsNullOrEmpty(s))
            {
                GameDatas.Instance.rootManagerSave.currentNode.file = s;
            }
            if (n != -1 || !string.IsNullOrEmpty(s))
            {
                SceneManager.LoadScene("RootManagerStart");
            }
        }

        public static void startRootNode(string m ,string s)
        {
            // The node number is looked up in the file s names, or in the file loaded now when s
            // is empty or names that file.
            NodeEditDataSave d = (string.IsNullOrEmpty(s) || s == backupFile) ? m_nodedatas : BinaryLoad.LoadFromBinaryFileZip<NodeEditDataSave>(Application.streamingAssetsPath + "/data/" + s + ".dat");
            // When no data is available, n is -1, so only the file named by s can change the
            // position.
            int n = d != null ? d.findNodes(m) : -1;
            Debug.Log("-------------------->" + n +"/" + s);
            startRootNode(n,s);

        }

        /// <summary>
        /// ノードを次ノードに移行して、ＥＶＥＮＴを実行する　→ GoRootNodeに変更
        /// 次に移行するノードが一つしかないノード、typeを参照してどのノードに移行するか、決定する
        /// </summary>
        [System.Obsolete("GoRootNodeに変更")]
        public static void goRootNode()
        {
            // These obsolete overloads only forward to the GoRootNode overload that takes the same
            // argument.
            GoRootNode();
        }

        /// <summary>
        ///  ノードを次ノードに移行して、ＥＶＥＮＴを実行する
        /// </summary>
        /// <param name="s"></param>
        [System.Obsolete("GoRootNodeに変更")]
        public static void goRootNode(string s)
        {
            GoRootNode(s);
        }
        [System.Obsolete("GoRootNodeに変更")]
        /// //特定の次ノードに進むには定義を上書き　SelectのDisableを行わなくなる
        public static void goRootNode(int n)
        {
            GoRootNode(n);
        }

        /// <summary>
        /// ノードを次ノードに移行して、ＥＶＥＮＴを実行する
        /// 次に移行するノードが一つしかないノード、typeを参照してどのノードに移行するか、決定する
        /// </summary>
        /// 
        public static void GoRootNode()
        {
            // Leaves nextNode and over as they stand and loads RootManagerEnd.
            SceneManager.LoadScene("RootManagerEnd");
        }

        /// <summary>
        /// ノードを次ノードに移行して、ＥＶＥＮＴを実行する
        /// </summary>
        /// <param name="s"></param>
        public static void GoRootNode(string s)
        {
            // The branch name goes to over, which onEndNode matches against the node's link names
            // ahead of nextNode.id.
            GameDatas.Instance.rootManagerSave.over = s;
            SceneManager.LoadScene("RootManagerEnd");
        }
        /// //特定の次ノードに進むには定義を上書き　SelectのDisableを行わなくなる
        public static void GoRootNode(int n)
        {
            RootManagerSaveSet sv = GameDatas.Instance.rootManagerSave;
            // over is cleared together with setting the id, so a branch name left from earlier
            // cannot override this id in onEndNode.
            sv.nextNode.id = n;
            sv.over = string.Empty;
            SceneManager.LoadScene("RootManagerEnd");
        }

        public static void GoToRootNode(int n , string s)
        {
            // Sets the position directly and always reloads the start scene. The current node is
            // not ended, so no Post or OnEndNode events run and nextNode is untouched. Unlike
            // startRootNode(int, string), any negative n, not only -1, keeps the id.
            RootManagerSaveSet sv = GameDatas.Instance.rootManagerSave;
            if (!string.IsNullOrEmpty(s))
            {
                sv.currentNode.file = s;
            }
            if (n > -1)
            {
                sv.currentNode.id = n;
            }
            sv.over = string.Empty;
            SceneManager.LoadScene("RootManagerStart");
        }

        //ＥＶＥＮＴ開始地点から次に進むノードを呼ぶ即時反映なし　None=3
        public static int SetToRootNode(int n , string s)
        {
            // Makes the same position change as GoToRootNode but loads no scene. When the returned
            // 3 is the last option event's result during Pre, the controller reloads the start
            // scene, which then runs the new position.
            RootManagerSaveSet sv = GameDatas.Instance.rootManagerSave;
            if (!string.IsNullOrEmpty(s))
            {
                sv.currentNode.file = s;
            }
            if (n > -1)
            {
                sv.currentNode.id = n;
            }
            sv.over = string.Empty;
            return 3;
        }

        /// <summary>
        /// 次に進むノード名を指定する
        /// </summary>
        /// <param name="s"></param>
        public static void nextRootNode(string s)
        {
            // Only records the branch name; nothing moves until onEndNode next runs.
            GameDatas.Instance.rootManagerSave.over = s;
        }

        /// <summary>
        /// タイトルに戻る
        /// </summary>
        public static void OnReturnTitle()
        {
            // Resets the position to node 0 of the start file with status 2, lets user data react,
            // then loads the title scene. It reads m_nodesystemdatas, so a Start must have loaded
            // the system data first.
            RootManagerSaveSet sv = GameDatas.Instance.rootManagerSave;
            sv.currentNode.Set(0,m_nodesystemdatas.startNode);
            sv.status = 2;

            GameDatas.Instance.userData.OnReturnTitle();
            SceneManager.LoadScene(titleSceneName);
        }
    }

    /// <summary>
    /// Outgoing link of a node. id is the target node in the same file, and name is what GetNodeId
    /// and over match against. A link made with the parameterless constructor points at id -1.
    /// </summary>
    [System.Serializable]
    public class OutNodes
    {
        public string name;
        public string memo;
        public int id;
        public OutNodes()
        {
            name = string.Empty;
            memo = string.Empty;
            id = -1;
        }
        public OutNodes(string n , int i)
        {
            name = n;
            id = i;
            memo = string.Empty;
        }
        public OutNodes(OutNodes d)
        {
            name = d.name;
            id = d.id;
            memo = d.memo;
        }
    }

    /// <summary>
    /// One node of the graph as stored in a node file. The parameterless constructor sets sceneName
    /// and nodeEvent to "-", and the int constructor leaves them empty. The mode 1 branch of
    /// StartProcessExec treats both an empty and a "-" sceneName as having no scene of its own.
    /// </summary>
    [System.Serializable]
    public class RootManagerDataNode
    {
        public int id;
        public int group;
        public string Name = string.Empty;
        /// <summary>
        /// Links in order; in mode 1 the first one is the default next node.
        /// </summary>
        public List<OutNodes> outNode;
        /// <summary>
        /// A value of 0 leaves the save name unchanged; other values select a savetitle text entry.
        /// </summary>
        public int saveTitle;
        public string Tags = string.Empty;

        public string sceneEvent = string.Empty;
        public string sceneName = string.Empty;
        /// <summary>
        /// Index into the system data's sceneTypes, whose entries give the default scene and the
        /// scene-type event.
        /// </summary>
        public int sceneType;

        /// <summary>
        /// eventCalls runs entries of the form name@option as events and ignores the others.
        /// </summary>
        public List<string> options;
        /// <summary>
        /// Option string handed to the scene-type event.
        /// </summary>
        public string sceneOption = string.Empty;

        public string nodeEvent = string.Empty;

        public bool loadImage = false;
        public string loadImageFile = string.Empty;
        /// <summary>
        /// Stops BGM when the node is handled in mode 1; other sounds stop regardless of this flag.
        /// </summary>
        public bool stopSound = true;

        /// <summary>
        /// In mode 1, 7 enters subFile, 6 returns to the last stacked position and 3 returns to the
        /// title; any other value runs the node normally.
        /// </summary>
        public int nodeModeType = 0;

        /// <summary>
        /// Starting value of the scene skip in mode 1. When true, the node advances without loading
        /// a scene, provided it has a link.
        /// </summary>
        public bool skipScreen = false;
        public bool systemNode = false;

        public string memo = string.Empty;
        /// <summary>
        /// File that a type 7 node enters, at node 0.
        /// </summary>
        public string subFile = string.Empty;


        public RootManagerDataNode()
        {
            id = 0;
            group = 0;
            Name = string.Empty;
            outNode = new List<OutNodes>();

            saveTitle = 0;
            Tags = string.Empty;

            sceneEvent = string.Empty;
            sceneName = "-";
            sceneType = 0;
            options = new List<string>();
            sceneOption = string.Empty;
            nodeEvent = "-";
            loadImage = false;
            loadImageFile = string.Empty;
            stopSound = true;
            nodeModeType = 0;
            skipScreen = false;
            systemNode = false;
            memo = string.Empty;
            subFile = string.Empty;
        }
        public RootManagerDataNode(int i)
        {
            id = i;
            group = 0;
            Name = string.Empty;
            outNode = new List<OutNodes>();

            saveTitle = 0;
            Tags = string.Empty;

            sceneEvent = string.Empty;
            sceneName = string.Empty;
            sceneType = 0;
            options = new List<string>();
            sceneOption = string.Empty;
            nodeEvent = string.Empty;
            loadImage = false;
            loadImageFile = string.Empty;
            stopSound = true;
            nodeModeType = 0;
            skipScreen = false;
            systemNode = false;
            memo = string.Empty;
            subFile = string.Empty;
        }

        /// <summary>
        /// Copies id itself and everything else through setData.
        /// </summary>
        public RootManagerDataNode(RootManagerDataNode d)
        {
            id = d.id;
            setData(d);
        }

        /// <summary>
        /// This returns the id of the first outgoing node with the given name. An unknown name
        /// gives -1.
        /// </summary>
        public int GetNodeId(string name)
        {
            int n = outNode.FindIndex(a => a.name == name);
            if (n != -1)
            {
                return outNode[n].id;
            }
            return -1;
        }

        public void setData(RootManagerDataNode d)
        {
            // Copies every field except id, so copying onto an existing node keeps its id. The
            // link and option lists are rebuilt, with each link copied, so the two nodes share no
            // list.
            group = d.group;
            Name = d.Name;
            outNode = new List<OutNodes>();
            foreach (OutNodes o in d.outNode)
            {
                outNode.Add(new OutNodes(o));
            }
            saveTitle = d.saveTitle;
            Tags = d.Tags;
            sceneEvent = d.sceneEvent;
            sceneName = d.sceneName;
            sceneType = d.sceneType;
            options = new List<string>();
            foreach (string s in d.options)
            {
                options.Add(s);
            }
            sceneOption = d.sceneOption;
            nodeEvent = d.nodeEvent;
            loadImage = d.loadImage;
            loadImageFile = d.loadImageFile;
            stopSound = d.stopSound;
            nodeModeType = d.nodeModeType;
            skipScreen = d.skipScreen;
            systemNode = d.systemNode;
            memo = d.memo;
            subFile = d.subFile;
        }
    }

    /// <summary>
    /// Base for event handlers. callFunction unpacks the argument array in the order RootManager
    /// builds it (save set, node, event type, option string, previous result) into protected
    /// fields, then hands name and option to execFunction.
    /// </summary>
    public class RootManagerEvent : coreEventClassBase
    {
        protected RootManagerSaveSet m_savenode;
        protected RootManagerDataNode m_node;
        protected EventType m_type;
        protected string[] m_option;
        protected int m_prevReturn;

        public RootManagerEvent()
        {
        }

        public override int callFunction(string name, object[] arg, object[] option)
        {
            m_savenode = (RootManagerSaveSet)arg[0];
            m_node = (RootManagerDataNode)arg[1];
            m_type = (EventType)arg[2];
            // The previous result is -1 for the first option event, and always -1 for the
            // scene-type and OnEndNode calls.
            m_prevReturn = (int)arg[4];
            // A fresh ten-slot array is made on each call. "a;b" fills slots 0 and 1 and leaves
            // the rest null, and an empty option string fills slot 0 with an empty string.
            m_option = new string [10];
            if (arg[3] != null)
            {
                string[] ss = ((string)arg[3]).Split(new char[] { ';' });
                for (int i = 0; i < ss.Length; i++)
                {
                    m_option[i] = ss[i];
                }
            }

            return execFunction(name, option);

        }

        /// <summary>
        /// nextゴトー関連
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int SetGoNode(string name)
        {
            // This returns -1 only when callFunction has not yet supplied the save set and node.
            // Otherwise nextNode.id is set from the branch name, and an unknown name leaves it as it is.
            if (m_savenode != null && m_node != null)
            {
                int id = m_node.GetNodeId(name);
                Debug.Log("SetGoNode(" + name + ")= " + id);
                if (id != -1) m_savenode.nextNode.id = id;
                return 0;
            }
            return -1;
        }

    }
}

/// <summary>
/// Declares no members. It is only marked serializable, and it sits outside the RootManagers
/// namespace.
/// </summary>
[System.Serializable]
public class SavedViewData
{
}

namespace RootManagers
{
    /// <summary>
    /// Serializable navigation state shared through GameDatas.Instance.rootManagerSave. It holds
    /// the position, the default next node, the return stack for sub-files, the visited list,
    /// status, the texts for save entries and a pending branch name.
    /// </summary>
    [System.Serializable]
    public class RootManagerSaveSet
    {
        /// <summary>
        /// Called before the fields are filled by formatters that honour OnDeserializing; here it
        /// only logs.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            Debug.Log("OnDeserializing");
        }

        /// <summary>
        /// The node's Name, copied when the node runs.
        /// </summary>
        public string NodeName = string.Empty;

        // 1 load 2 saveload 3 save
        public int loadmode = 0;

        // 1 事前 2 展開済み 3 演出　4 ENDへ　5 次ノードへ 6 そのまま
        public int status = 0;
        /// <summary>
        /// Scene chosen for the current node; the mode 0 and mode 1 branches load it.
        /// </summary>
        public string loadSceneName = string.Empty;
        /// <summary>
        /// Text found for the node's saveTitle.
        /// </summary>
        public string SaveName = string.Empty;
        public string SaveSubName = string.Empty;

        /// <summary>
        /// Pending branch name. GoRootNode(string) and nextRootNode set it, and onEndNode uses and
        /// clears it. GoRootNode(int), GoToRootNode and SetToRootNode also clear it.
        /// </summary>
        public string over = string.Empty;

        /// <summary>
        /// A file and node id pair. Set and the copy constructor copy the fields, so stored entries
        /// stay apart from currentNode and nextNode.
        /// </summary>
        [System.Serializable]
        public class isNodeData
        {
            public string file;
            public int id;
            public int count; //未使用だった予定　未使用

            public isNodeData()
            {
                Reset();
            }
            public isNodeData(isNodeData d)
            {
                Set(d);
            }
            public isNodeData(int i , string f)
            {
                Set(i,f);
            }
            /// <summary>
            /// id -1 with an empty file is the cleared state given to nextNode on the first run.
            /// </summary>
            public void Reset()
            {
                file = string.Empty;
                id = -1;
                count = 0;
            }
            public void Set(isNodeData d)
            {
                file = d.file;
                id = d.id;
                count = d.count;
            }
            public void Set(int i , string f)
            {
                file = f;
                id = i;
                count = 0;
            }
        }

        public int snapNode = -1;

        /// <summary>
        /// Target id for the mode 99 branch, which resets it to -1 once it is used.
        /// </summary>
        public int debug = -1;
        /// <summary>
        /// Visited positions added by SetIsNode.
        /// </summary>
        public List<isNodeData> isNodes;
        public isNodeData currentNode;
        public isNodeData nextNode;
        /// <summary>
        /// Return points pushed by type 7 nodes and popped by type 6 nodes, last in first out.
        /// </summary>
        public List<isNodeData> stackList;



        public RootManagerSaveSet()
        {
            NodeName = string.Empty;
            loadmode = 0;
            status = 0;
            loadSceneName = string.Empty;
            SaveName = string.Empty;
            SaveSubName = string.Empty;
            over = string.Empty;
            snapNode = -1;
            debug = -1;
            isNodes = new List<isNodeData>();
            // Starts at node 0 with no file, with nextNode at -1. The first Start replaces this
            // position with node 0 of the start file.
            currentNode = new isNodeData(0,string.Empty);
            nextNode = new isNodeData(-1, string.Empty);


            stackList = new List<isNodeData>();
        }

        public void addInit()
        {
            // Recreates the visited list when it is null, so SetIsNode can search it.
            if (isNodes == null) isNodes = new List<isNodeData>();
        }
    }
}
