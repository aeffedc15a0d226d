/*
 * Lists each .bytes file found recursively under the streaming-assets scenario folder as a button
 * named after the file. A click stores that name in the shared avg user data with index 0, then
 * either loads the avgViews scene or takes the root manager's "next" node.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.IO;
using RootManagers;

public class AvgCheckControl : MonoBehaviour {

	public GameObject btn;
	
	// Use this for initialization
	void Start () {
		string path = Application.streamingAssetsPath + "/scenario";
		string[] mes = Directory.GetFiles(path,"*.bytes", SearchOption.AllDirectories);
		for(int i=0;i<mes.Length;i++){
			string fn = Path.GetFileNameWithoutExtension(mes[i]);
			GameObject go = (GameObject)Instantiate(btn);
			go.transform.parent = GameObject.Find("Canvas/Panel").transform;
			go.name = fn;
			Transform tr = go.transform.Find("Text");
			Text mt = ((Text)tr.transform.GetComponent<Text>());
			mt.text = fn;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void OnAvg(BaseEventData eventData){
		AvgSystem.avgDataControlUser ud = GameDatas.Instance.avgDataUser;
		// The clicked button's name is the file name set in Start, so it selects that scenario
		// from the start.
		ud.filename = eventData.selectedObject.name;
		ud.indexNum = 0;
		SceneManager.LoadScene("avgViews");
	}
	public void OnAvgRoot(BaseEventData eventData){
		AvgSystem.avgDataControlUser ud = GameDatas.Instance.avgDataUser;
		ud.filename = eventData.selectedObject.name;
		ud.indexNum = 0;
		RootManager.GoRootNode("next");
	}
	public void OnDebugMain(){
		RootManager.GoRootNode("back");
	}
}
