/*
 * Each frame, snaps the camera to a fixed offset from LookTarget: targetTop above it and
 * targetSlide behind it on z. The camera copies the target's local rotation as it is.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

using CoreSystem;

public class MapCameraView : ComponentsBase
{
	/*--------------------------------------------------------------------------------
	 定義
	//--------------------------------------------------------------------------------*/

	//注視対象
	[SerializeField] private
	Transform		LookTarget;

	//注視対象
	[SerializeField] private
	Transform		markTarget;

	//カメラ位置
	public
	float			targetSlide		= 80.0f;	//後ろ左右位置調整
	/// <summary>
	/// Height added to the target's y.
	/// </summary>
	public
	float			targetTop		= 50;	//上下
	public
	float			minAngle		= 45;
	public
	float			maxAngle		= 65;

	/*--------------------------------------------------------------------------------
	 初期化
	//--------------------------------------------------------------------------------*/
	void Start()
	{
		
	}

	/// <summary>
	/// Runs every frame, so LookTarget must be assigned or this throws each frame.
	/// </summary>
	void Update()
	{
		//位置
		transform.position = new Vector3(
								LookTarget.position.x,
								LookTarget.position.y + targetTop,
								LookTarget.position.z - targetSlide
							);

		//傾き(範囲制限なし)
		transform.localEulerAngles = new Vector3(
								LookTarget.localEulerAngles.x,
								LookTarget.localEulerAngles.y,
								LookTarget.localEulerAngles.z
							);
	}
}
