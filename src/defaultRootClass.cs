/*
 * Handles root-node events by copying a node's options into shared game data or static fields
 * before the node's scene runs; each handler returns 0. The avg starters pick the scenario file
 * and optional jump label and reset the read index only when no save was loaded. The movie and
 * splash starters read a name, a float duration and a third string.
 */
using UnityEngine;
using RootManagers;

public class defaultRootClass : RootManagerEvent {

	public int SetAvgStarter(){
		AvgSystem.avgDataControlUser controlData = GameDatas.Instance.avgDataUser;
		Debug.Log("controlData.jumpfile= " + controlData.jumpfile);
		Debug.Log("controlData.jumplabel= " + controlData.jumplabel);
		// With no options nothing changes. An empty first option falls back to the node name; e.g.
		// options ["", "L1"] set filename to the node name and jumplabel to L1.
		if( m_option.Length > 0 ){
			if(!string.IsNullOrEmpty(m_option[0])){
				controlData.filename = m_option[0];
			}else{
				controlData.filename = m_node.Name;
			}
			if( m_option.Length>1 && !string.IsNullOrEmpty( m_option[1] ) ){
				controlData.jumplabel = m_option[1];
			}
			controlData.onLoaded = GameDatas.isLoaded;
			if(!GameDatas.isLoaded){
				controlData.indexNum = 0;
			}
		}
		return 0;
	}
	public int SetAvgStarterName(){
		AvgSystem.avgDataControlUser controlData = GameDatas.Instance.avgDataUser;
		if(m_option.Length > 0){
			controlData.filename = m_node.Name;
			controlData.onLoaded = GameDatas.isLoaded;
			if(!GameDatas.isLoaded){
				controlData.indexNum = 0;
			}
		}
		return 0;
	}
	public int onDgnStarter(){return 0;}
	public int onBatStarter(){return 0;}
	public int onTopStarter(){return 0;}
	public int SetMovieStarter(){
		// Expects three options: movie name, duration parsed as a float, and mode; without a name
		// and a duration nothing is set. float.Parse throws on malformed text.
		if(!string.IsNullOrEmpty(m_option[0]) && !string.IsNullOrEmpty(m_option[1])){
			moviePlayControl.movieName = m_option[0];
			moviePlayControl.duration = float.Parse(m_option[1]);
			moviePlayControl.mode = m_option[2];
		}
		return 0;
	}
	public int SetSplashSceneStarter(){
		if(!string.IsNullOrEmpty(m_option[0]) && !string.IsNullOrEmpty(m_option[1])){
			SplashSceneControl.imageFile = m_option[0];
			SplashSceneControl.duration = float.Parse(m_option[1]);
			SplashSceneControl.soundFile = m_option[2];
		}
		return 0;
	}
}
