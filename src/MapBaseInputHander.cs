/*
 * Keeps one floating map-base label on screen: Set fills it from a base record, and Update moves
 * it every frame. Set runs first. It stores the owning MainMapBase and the record id, then sets
 * the name, head marker, flag and unit icons, the summed unit HP and the red blink. Until Set has
 * run, _mainMapBase is null and the per-frame placement returns at once. After that, each frame
 * asks the map for the record's screen position. It then scales that position, size and opacity
 * from the depth value and the main camera's height.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

using CoreSystem;

/*--------------------------------------------------------------------------------
 フィールドマップステータス表示部
//--------------------------------------------------------------------------------*/
public class MapBaseInputHander : ComponentsBase
{
	/*--------------------------------------------------------------------------------
	 定義
	//--------------------------------------------------------------------------------*/
	//フィールド領域名表示
	[SerializeField][SetComponent("Image/Text")] private
	Text			m_Text;

	//見出し表示アクティブ
	[SerializeField][SetComponent("Image/Head")] private
	GameObject		_Head;

	//隊表示 10
	[SerializeField][SetComponent("icons/ic{0}",10)] private
	Image[]			m_Ic;

	//国旗表示
	[SerializeField][SetComponent("Image/Flag")] private
	Image			_Flag;

	//部隊体力表示
	[SerializeField][SetComponent("Image/HpText")] private
	CoreSystem.valueControl _HpText;

	//赤色点滅表示
	[SerializeField][SetComponent("Image/red")] private
	Image			_red;

	//参照先のMapBaseレコード番号
	[SerializeField] private
	int				_index;

	//マップベース
	private
	MainMapBase		_mainMapBase;

	//入力値
	private
	Vector3			_updateVector = Vector3.zero;


	/*--------------------------------------------------------------------------------
	 初期化
	//--------------------------------------------------------------------------------*/
	void Start()
	{
		
	}

	void Update()
	{
		// Runs before Set as well; the null check inside makes those frames do nothing.
		OnUpdatePositionInput();
	}

	/*--------------------------------------------------------------------------------
	 自動設定
	//--------------------------------------------------------------------------------*/
	public void Set(MainMapBase m, DataSet.MapBaseDataSet mp)
	{
		//記録
		_index = mp.id;
		// Stored so the per-frame placement and both pointer-position getters can query the map;
		// they depend on this call having happened.
		_mainMapBase = m;

		//基地名
		m_Text.text = mp.name;

		//国土か非国土
		_Head.SetActive(mp.head);

		//国旗
		_Flag.sprite = BinaryLoad.LoadSpriteMultiple("ui_icon_flags",ExValue.flagImage[(int)mp.dominion]);

		//部隊アイコン
		int hp = 0;
		// Reads mp.corps[0] to [9] and m_Ic[0] to [9], so both need at least ten entries.
		for(int i = 0;i < 10;i++)
		{
			//誰か確認
			DataSet.DivisionData tmp = _userData.Divisions.enemy.Find(a => a.index == mp.corps[i]);

			//リーダー画像設定
			if(tmp != null)
			{
				m_Ic[i].sprite = BinaryLoad.LoadSpriteMultiple("ics",tmp.GetLeaderImage());

				//敵の体力合計
				foreach(DataSet.UnitData d in tmp.unit)
		        {
		        	if(d != null)
		        	{
		        		// hp is declared outside the loop, so it keeps growing across corps; after
		        		// the last pass the HP text holds the total of every found division's
		        		// non-null units.
		        		hp += d.hp.now;
		        	}
		        }
			}

			//hpがゼロなら消す
			if(hp != 0)
			{
				_HpText.gameObject.SetActive(true);
				// Shown only while the running total is non-zero; a total of zero hides the HP
				// text.
				_HpText.value1 = hp;
			}
			else
			{
				_HpText.gameObject.SetActive(false);
			}

			//アクティブしない場合は
			m_Ic[i].gameObject.SetActive(tmp != null);
		}

		//出撃可能な基地か
		if(mp.IsDominionPlayerToEnamy())
		{
			_red.enabled = true;
			// Fades alpha to 0 over one second, linearly, and SetLoops(-1) repeats it without end.
			_red.DOFade(0f,1f).SetEase(Ease.Linear).SetLoops(-1);
		}
		else
		{
			// Stops any running fade on the image before hiding it, so a later Set can start a
			// fresh loop.
			_red.DOKill();
			_red.enabled = false;
		}
	}

	/*--------------------------------------------------------------------------------
	 ポインターの3D変位を取得
	//--------------------------------------------------------------------------------*/
	public Vector3 GetPointerPosiotion()
	{
		// Returns the owning map's position, not this label's.
		return _mainMapBase.transform.position;
	}

	public Vector2 GetPointerPosiotion2()
	{
		Vector3 vector = _mainMapBase.transform.position;
		// Drops y and keeps x and z, giving the ground-plane position as (x, z).
		return new Vector2(vector.x,vector.z);
	}

	/*--------------------------------------------------------------------------------
	 相対位置
	//--------------------------------------------------------------------------------*/
	public void OnUpdatePositionInput()
	{
		if(_mainMapBase == null)
		{
			return;
		}

		Vector3 sp = _mainMapBase.GetScreenPosition(_index);

		//スクリーン座標に設定
		sp.x = Screen.width * (sp.x / 1280);
		// Treats sp as laid out on a 1280×720 grid and scales it to the real screen; for example,
		// x=640 on a 1920-wide screen becomes 960.
		sp.y = Screen.height * (sp.y / 720);

		//ポインター位置更新
		transform.position = sp;

		//距離を計算してサイズと透明度を調整
		float size = Mathf.Clamp(Mathf.InverseLerp(300f,75f,sp.z),0.2f,1f);

		//ノードのサイズを変動させる
		GetComponent<RectTransform>().sizeDelta = new Vector3(150f * size,200f * size);
		
		//ノードの透明度を変動させる
		CanvasGroup group = GetComponent<CanvasGroup>();

		//距離に応じて変化
		float camy = Camera.main.transform.position.y;
		if(camy < 150f)
		{
			// A camera height from 100 to 120 fades the label in; for example, 110 gives alpha
			// 0.5, and 100 or below gives 0.
			group.alpha = Mathf.InverseLerp(100f,120f,camy);
		}
		else
		{
			// From 150 up, the label fades out between 300 and 400; for example, 350 gives 0.5,
			// and 400 or higher gives 0.
			group.alpha = Mathf.InverseLerp(400f,300f,camy);
		}
	}


}
