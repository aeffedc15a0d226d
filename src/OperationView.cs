using UnityEngine;
using DG.Tweening;

public class OperationView : ViewStandardBase
{
    [SerializeField][SetComponent("Panel")] ViewObjectDatas _Panel;
    /// <summary>[=cue:!tag0+tag1+tag2]
	/// cueが起動したときに呼び出される
	/// <para> tag0[tag.open = 開く][tag.close = 閉じる]</para>
	/// </summary>
	public override void OnExecCue(string[] tag){
        switch (tag[0])
        {
            // Uses the standard slide motions shared through ViewStandardBase.
            case "open": StartCoroutine(ShowSlideMotionStandard()); break;
            case "close": StartCoroutine(CloseSlideMotionStandard()); break;
        }
    }
	/// <summary> OperationView -> [=open]
	/// 画面が開かれたときの初期処理で呼び出されてます
	/// </summary>
	public override void SetInitialize(object obj){
	}
	/// <summary> OperationView -> [Show = true]
	/// 表示ONになったときに呼び出されてます
	/// </summary>
	public override void DrawUpdate(){
	}
}
