/*
 * Runs the trophy screen. OnOpen gives each active TroBlock its achievement level in order and
 * locks input. It fades the front overlay in over 0.3 seconds, then unlocks input and ends the
 * modal event. OnClose locks input and fades out before ending the event. The two test methods
 * rerun the TrophyCheck calculations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrophyControl : ControlBase {
	[SerializeField, SetComponent("Panel")] private CanvasGroup _canvs;
	[SerializeField] private TroBlock[] _blocks;
	[SerializeField, SetComponent("Front")] private ViewObjectData _Front;
	//-----------------------------------------------------
	void Awake () {
		_Front.SetAnchoredPositionZero();
	}
	// Start is called before the first frame update
	void Start () {

	}
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void OnReturnTitle(CoreSystem.coreButtonEventData ev){
		CoreModalControl.Instance.restorModalEvent(()=>{
			RootManagers.RootManager.OnReturnTitle();
		});
	}
	public override void OnOpen()
	{
		isShow = true;
		var j = 0;
		for (int i = 0; i < _blocks.Length; i++) {
			// j advances only for active blocks. If block 2 is inactive, block 3 receives
			// achievements[2], so the number of active blocks must not exceed the achievement
			// array length.
			if(_blocks[i].gameObject.activeSelf==false)continue;
			_blocks[i].SetTro(GameDatas.Instance.systemData.achievements[j]);
			j++;
		}
		OnlockInput();
		StartCoroutine(ShowMotion());
	}
	public override void OnClose()
	{
		isShow = false;
		OnlockInput();
		StartCoroutine(CloseMotion());
	}

	public override void OnKeyUpdate()
	{
	}
	public override void OnAddModal()
	{
		CoreModalControl.Instance.activeModal(this.gameObject);
	}

	//右クリック
	public override void OnRightClick(){
		// Right click acts as a click on the Toggle4 button at this path.
		CoreModalControl.ExecuteEventClick("TrophyCanvas/Panel/Toggle4");
	}
	//トロフィーアニメ
	IEnumerator ShowMotion(){
		_Front.FrontFadeIn(0.3f);

		yield return new WaitForSeconds(0.3f);
		// Input stays locked until the 0.3 second fade completes.
		OnUnlockInputFirst();
		EndModelEvent();
	}
	//トロフィー閉じる
	IEnumerator CloseMotion(){
		_Front.FrontFadeOut(0.2f);

		yield return new WaitForSeconds(0.2f);
		EndModelEvent();
	}
	
	public void OnTestCheckClear(){
		TrophyCheck.CheckClear();
	}
	
	public void OnTestCheck(){
		TrophyCheck.Check();
	}
}
