/*
 * Base for UI views that play a queue of text cues over several frames. Callers fill the queue
 * with AddCue and start it with ExecCue; while isStandBy is true, LateUpdate runs ExecCueUpdate,
 * which waits out outstanding calls and timers, then reads cues until one ends the frame. Built-in
 * tags are handled here and any other goes to the subclass's OnExecCue, counting as an outstanding
 * call until EndSynchronized or OnSubCounter takes it back. An empty queue or a stop tag invokes
 * the callback and resets the cue state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public abstract class ViewBase : ComponentsBase {

	public enum ViewStatus{
		StandBy,
		Processing,
		Wait
	}
	
	private ViewStatus m_isState;
	private Queue<string> m_cueList;
	private bool  m_isCueExec;

	/// <summary>
	/// Seconds left before the next cue is read; -1 means paused until WaitReleaser.
	/// </summary>
	private float m_waitCounter;
	/// <summary>
	/// Cues handed to OnExecCue that have not reported back; no cue is read while this is above
	/// zero.
	/// </summary>
	private int	  m_callCounter;

	public UnityAction callback;
	protected IEnumerator nowCoroutine;

	bool m_isWait;

	protected string _Token;
	
	public ViewStatus isState{
		get{
			return m_isState;
		}
	}

	protected List<Coroutine> CoroutineList = new List<Coroutine>();

	public Queue<string> cueList {
		get {
			if (m_cueList == null) {
				m_cueList = new Queue<string> ();
			}
			return m_cueList;
		}
	}

	public bool isCueExec{
		get{
			return m_isCueExec;
		}
	}
	
	bool m_isStandBy = true;
	public bool isStandBy{
		get{
			return m_isStandBy;
		}
		set{
			m_isStandBy = value;
		}
	}

	public string Token{
		get{
			return _Token;
		}
	}

	// Use this for initialization
	void Awake () {
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void LateUpdate () {
		if(m_isCueExec && m_isStandBy){
			ExecCueUpdate();
		}
	}
	
	void FixedUpdate () {
	}
	
	public void SetInitialize(){
		SetInitialize(null);
	}
	public abstract void SetInitialize(object obj);


	[System.ObsoleteAttribute("Update()を使ってください", false)]
	protected virtual void UpdateView(){
	}
	
	public abstract void DrawUpdate();
	
	public void ResetCue(){
		Debug.Log("ViewBase.ResetCue");
		cueList.Clear();
		m_isCueExec = false;
		m_waitCounter = 0;
		m_callCounter = 0;
	}
	
	public void AddCue(string s){
		Debug.Log("ViewBase.AddCue= " + s); 
		cueList.Enqueue(s);
	}
	
	public void AddCue(string[] str){
		foreach(var s in str){
			AddCue(s);
		} 
	}
	
	public void ExecCue(UnityAction cb){
		Debug.Log("ViewBase.ExecCue= " + cb);
		callback = cb;
		m_isCueExec = true;
	}
	
	public void ExecCue(){
		ExecCue(null);
	}
	
	public void ResetCoroutineList(){
		foreach(var c in CoroutineList){
			StopCoroutine(c);
		}
		CoroutineList.Clear();
	}
	
	public void AddCoroutineList(IEnumerator c){
		CoroutineList.Add(StartCoroutine(c));
	}

	/// <summary>
	/// Completes every DOTween tween, not just this view's, and clears the cues without invoking
	/// the callback.
	/// </summary>
	public void ExecCueStop(){
		StopAllCoroutines();
		DOTween.CompleteAll();
		CoroutineList.Clear();
		ResetCue();
	}
	
	public abstract void OnExecCue(string[] tag);
	
	/// <summary>
	/// ResetCue runs after the callback, so cues queued and ExecCue called inside the callback are
	/// discarded.
	/// </summary>
	protected void ExecCueStopEnd(){
		Debug.Log("ViewBase." + gameObject.name + ".ExecCueUpdate.End= " + callback);
		m_isCueExec = false;
		if(callback != null) callback();
		ResetCue();
		m_isState = ViewStatus.StandBy;
	}
	
	public void ExecStop(){
		StopAllCoroutines();
	}
	
	protected char SplitToken = ' ';
	
	/// <summary>
	/// Unused slots stay null, so tag[1] is null for a one-word cue; more than 20 words throws.
	/// </summary>
	protected string[] GetParse(string s){
		var list  = s.Split(SplitToken);
		var res = new string[20];
		
		for(int i = 0; i < list.Length; i ++){
			if(list[i] != null){
				res[i] = list[i].Trim();
			}
		}
		
		return res;
	}
	
	
	protected bool TagCheck(string[] s, string d){
		return s[0].Equals(d);
	}
	
	protected int OnSubCounter(){
		return m_callCounter --;
	}
	
	protected int EndSynchronized(){
		Debug.Log("EndSynchronized= " + m_callCounter);
		return m_callCounter --;
	}

	/// <summary>
	/// Only a waitunlock wait is released, timed or paused, at once.
	/// </summary>
	public void WaitReleaser(){
		if(m_isState == ViewStatus.Wait && m_isWait){
			m_isWait = false;
			m_waitCounter = 0;
			m_callCounter = 0;
		}
	}
	
	protected void ExecCueUpdate(){
		if(m_callCounter > 0) return;
		
		if(m_waitCounter == -1){
			return;
		}
		
		if(m_waitCounter > 0){
			m_waitCounter -= Time.deltaTime;
			if(m_waitCounter < 0) m_waitCounter = 0;
			return;
		}
		
		if(cueList.Count == 0){
			ExecCueStopEnd();
			return;
		}
		
		Debug.Log("ViewBase." + gameObject.name + ".ExecCueUpdate= " + cueList.Count);
		m_isState = ViewStatus.Processing;
		
		ResetCoroutineList();
		
		m_callCounter = 0;
		m_waitCounter = 0;
		m_isWait = false;

		// Cues run back to back: each sent to OnExecCue adds a call and the loop goes on, while a
		// built-in tag ends the frame. For "fade", "move", "wait 0.5", both calls must report back
		// before the 0.5 s timer starts.
		while(cueList.Count > 0){
			if(ExecTagPrimitive(cueList))return;
		}
	}
	
	//細かい複雑になることが前提のタグのギミックはOnExecCueのメソッドで上書きしてしまう。
	protected virtual bool ExecTagPrimitive(Queue<string> cl){
		var tag = GetParse(cl.Dequeue());
		
		Debug.Log("ViewBase." + gameObject.name + ".ExecCueUpdate.tag= " + tag[0]);
		
		switch(tag[0]){
		case "stop" :
			ExecCueStopEnd();
			return true;
		case "wait" :
			// With no argument the timer stays 0, so reading resumes next frame.
			if(!string.IsNullOrEmpty(tag[1])) {
				m_waitCounter = float.Parse(tag[1]);
			}
			m_isState = ViewStatus.Wait;
			Debug.Log("ViewBase.waitTime= " + m_callCounter + " time= " + m_waitCounter);
			return true;
		case "waitunlock" :
			if(!string.IsNullOrEmpty(tag[1])) {
				if(tag[1] == "pause"){
					m_waitCounter = -1;
				}else{
					m_waitCounter = float.Parse(tag[1]);
				}
			}
			m_isWait = true;
			m_isState = ViewStatus.Wait;
			Debug.Log("ViewBase.waitTime= " + m_callCounter + " time= " + m_waitCounter);
			return true;
		case "waitTime" :
			// A missing argument makes float.Parse throw.
			float time = float.Parse(tag[1]);
			m_waitCounter = time;
			m_isState = ViewStatus.Wait;
			Debug.Log("ViewBase.waitTime= " + m_callCounter + " time= " + m_waitCounter);
			return true;
		case "Lock" :
		case "lock" :
			CoreModalControl.Instance.setLock(false);
			return true;
		case "unLock" :
		case "unlock" :
			CoreModalControl.Instance.setLock(true, tag[1]);
			return true;
		}

		OnExecCue(tag);
		
		++ m_callCounter;
		return false;
	}
	
	public Coroutine StartCoroutineEnd(IEnumerator e){
		return StartCoroutine(e);
	}
	
	/// <summary>
	/// Replays e step by step, then returns one outstanding call so the cue queue can move on.
	/// </summary>
	public IEnumerator StartCoroutineEndCoroutine(IEnumerator e){
		while(e.MoveNext()){
			yield return e.Current;
		}
		EndSynchronized();
	}
	
}
