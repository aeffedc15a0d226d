/*
 * Turns mouse drags, the scroll wheel, zoom buttons and controller axes into Vector3 offsets.
 * Every offset goes out through the single m_Drag event. x and z carry ground movement and y
 * carries zoom. Drag handling is incremental: each OnDrag sends the change since the last event,
 * then moves startPos forward. The SetMapViewPosision overloads edit the stored map view position
 * one component group at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using CoreSystem;

//--------------------------------------------------------------------------------
//  マップ画面移動ポインター移動操作
//--------------------------------------------------------------------------------
public
class MapMoveHandler : ComponentsBase,IPointerClickHandler,IBeginDragHandler,IDragHandler
{
	/*--------------------------------------------------------------------------------
	 コールバック
	//--------------------------------------------------------------------------------*/
	[System.Serializable]
	public class PositionEvent : UnityEvent<Vector3>
	{

	}

	/*--------------------------------------------------------------------------------
	 定義
	//--------------------------------------------------------------------------------*/

	//マップベース情報を管理している親
	[SerializeField] private
	MapControl		m_ControlBase;

	//ドラッグイベント
	[SerializeField] private
	PositionEvent	m_Drag;

	//クリックイベント
	[SerializeField] private
	PositionEvent	m_DoubleClick;

	//キーでの操作無効域
	[SerializeField] private
	float			_KeyDeadZone = 0f;

	//マウス入力値
	public
	Vector2			startPos;
	/// <summary>
	/// Last scaled drag offset.
	/// </summary>
	public
	Vector2			nPos;


	//スピード
	[SerializeField]
	private
	float			_moveSpeed = 2;


	/*--------------------------------------------------------------------------------
	 初期化
	//--------------------------------------------------------------------------------*/
	void Start()
	{

	}

	/*--------------------------------------------------------------------------------
	 更新
	//--------------------------------------------------------------------------------*/
	void Update()
	{

	}

	/*--------------------------------------------------------------------------------
	 キー更新
	//--------------------------------------------------------------------------------*/
	public
	void OnKeyUpdate()
	{
		//コントローラー非対応
		if(GameDatas.Instance != null && GameDatas.Instance.optionData.defaultOption.controlerMode != OptionInformation.keyMode.Controler)
		{
			// Axis handling runs only in controller mode; when GameDatas.Instance is null, it runs
			// anyway.
			return;
		}

		float	hValue	= Input.GetAxis("Horizontal2");
		float	vValue	= Input.GetAxis("Vertical2");

		float	hValue2	= Input.GetAxis("Horizontal");
		float	vValue2	= Input.GetAxis("Vertical");

		//マップ移動
		if(Mathf.Abs(hValue) > _KeyDeadZone || Mathf.Abs(vValue) > _KeyDeadZone)
		{
			Vector3		moveVector	= Vector3.zero;

			// The secondary stick moves the map, scaled by 3; for example, a full tilt right sends
			// x=3.
			moveVector.x = (hValue * 3f);
			moveVector.z = (vValue * 3f);

			m_Drag.Invoke(moveVector);
		}
		//パン
		else
		if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
		{
			//ドラッグ動作ストップ
			eventSystem.sendNavigationEvents = false;

			// 横
			if(Mathf.Abs(hValue2) > _KeyDeadZone)
			{
				Vector3		moveVector	= Vector3.zero;

				// With Shift held, the primary axes pan at 20 per unit. Only one axis applies per
				// frame, and horizontal wins.
				moveVector.x += (hValue2 * 20f);

				m_Drag.Invoke(moveVector);
			}
			else
			// 縦
			if(Mathf.Abs(vValue2) > _KeyDeadZone)
			{
				Vector3		moveVector	= Vector3.zero;

				moveVector.z += (vValue2 * 20f);

				m_Drag.Invoke(moveVector);
			}
		}
		//ズーム
		else
		if(Input.GetButtonDown("RightButton2"))
		{
			CoreModalControl.ExecuteEventClick("uiInfo_bt_zoomin");
		}
		else
		if(Input.GetButtonDown("LeftButton2"))
		{
			CoreModalControl.ExecuteEventClick("uiInfo_bt_zoomout");
		}
		else
		{
			//ドラッグ動作復帰
			eventSystem.sendNavigationEvents = true;
		}
	}

	public
	void OnBeginDrag(PointerEventData eventData)
	{
		//開始位置記録
		startPos = eventData.position;
  	}

 	//--------------------------------------------------------------------------------
 	//  ドラッグ更新
 	//--------------------------------------------------------------------------------
	public
	void OnDrag(PointerEventData eventData)
	{
		//差分値
		nPos = (startPos - eventData.position) * GameDatas.Instance.optionData.defaultOption.movespeed;

		//座標移動
		Vector3	moveVector	= new Vector3(nPos.x,0,nPos.y);
		// The offset is the previous position minus the current one. For example, a 10-pixel move
		// right at speed 1 sends x=-10.
		m_Drag.Invoke(moveVector);

		//位置記録
		startPos = eventData.position;
	}

	//--------------------------------------------------------------------------------
	//  スクロールズーム
	//--------------------------------------------------------------------------------
	public
	void OnWheelScroll()
	{
		float	wheel	= Input.GetAxis("Mouse ScrollWheel");
		if(wheel != 0)
		{
			Vector3		zoomVector	= Vector3.zero;

			//上
			if(wheel < 0)
			{
				// Only the sign of the wheel counts: scrolling down sends y=+20 and scrolling up
				// sends y=-20.
				zoomVector.y = 20f;
			}
			//下
			else
			if(wheel > 0)
			{
				zoomVector.y = -20f;
			}

			m_Drag.Invoke(zoomVector);
		}
	}

	//--------------------------------------------------------------------------------
	//  キーズーム線形移動
	//--------------------------------------------------------------------------------
	public
	void OnPointerClickZoomIn(coreButtonEventData e)
	{
		Vector3		zoomVector	= Vector3.zero;
		// The zoom buttons send fixed steps of ±50 on y.
		zoomVector.y	= -50;
		m_Drag.Invoke(zoomVector);
	}
	public
	void OnPointerClickZoomOut(coreButtonEventData e)
	{
		Vector3		zoomVector	= Vector3.zero;
		zoomVector.y	= 50;
		m_Drag.Invoke(zoomVector);
	}

	//--------------------------------------------------------------------------------
	//  クリック
	//--------------------------------------------------------------------------------
	public
	void OnPointerClick(PointerEventData eventData)
	{
	}

	/*--------------------------------------------------------------------------------
	 プロパティ操作
	//--------------------------------------------------------------------------------*/
	public
	void SetMapViewPosision(float x,float y,float z)
	{
		// Read, modify and write back, so components not passed keep their stored values.
		Vector3 tmp = _userData.gameData.GetMapViewPosision();
		tmp.x = x;
		tmp.y = y;
		tmp.z = z;

		_userData.gameData.SetMapViewPosision(tmp);
	}
	public
	void SetMapViewPosision(float x,float z)
	{
		Vector3 tmp = _userData.gameData.GetMapViewPosision();
		tmp.x = x;
		tmp.z = z;

		_userData.gameData.SetMapViewPosision(tmp);
	}

	public
	void SetMapViewPosision(float y)
	{
		Vector3 tmp = _userData.gameData.GetMapViewPosision();
		tmp.y = y;

		_userData.gameData.SetMapViewPosision(tmp);
	}
}
