/*
 * A serializable holder for the map camera's initial position.
 */
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using DataSet;

/*--------------------------------------------------------------------------------
 マップ画面初期設定可変データ調整
//--------------------------------------------------------------------------------*/
[System.Serializable]
public class MapViewData
{
	public  Vector3Serializer		camPos;
}
