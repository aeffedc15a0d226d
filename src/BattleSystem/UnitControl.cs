/*
 * Presents one battle unit on screen: entry and slide-in moves, attack, spell and retreat motions,
 * particle effects sent toward other slots, ailment effects, death and revival, and popup damage
 * numbers, plates and speech panels. Most motion is DOTween tweens whose durations pass through
 * BV.SetMove or BV.SetWait. The movement methods set isMove and clear it in a tween callback, so
 * callers can poll it. Start records the resting position and scale that DefaultPostion tweens
 * back to. Sprite poses and ailment visuals are delegated to UMC on the image object. Spawned
 * damage fonts and plates are kept in lists so DelDamage and DelPlate can remove them together.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using CoreSystem;

namespace BattleSystem
{
	public class UnitControl : MonoBehaviour
	{
		public int divi;
		/// <summary>
		/// Slot within the side; Attack treats values below 3 as front row and above 2 as back row,
		/// and divi * 6 + unit forms the index passed to UMC.Death and UMC.Revive.
		/// </summary>
		public int unit;
		public int mode;
		public GameObject image;
		public GameObject shadow;
		public GameObject fontPrefab;					//ダメージフォントプレハブ
		public List<GameObject> platePrefab;				//プレートプレハブ
		public GameObject scriptPrefab;					//セリフプレハブ
		public GameObject effectData;					//エフェクトリスト

		public GameObject status;						//ステータス画像

		public bool active;								//生存状況 true=生存　false=戦闘不能
		public bool isMove;

		/// <summary>
		/// Spawned damage popups; the count stacks each new one higher and is reset only by
		/// DelDamage.
		/// </summary>
		List<GameObject> damages = new List<GameObject>();
		List<GameObject> plates = new List<GameObject>();		//各種表示用(バフやメッセージ)
		GameObject scriptPanel;							//セリフパネル

		/// <summary>
		/// Resting world position and local scale captured in Start; DefaultPostion tweens back to
		/// them.
		/// </summary>
		Vector3 vec3;
		Vector3 scale;

		UnitMotionControl UMC;							//SPRITEモーション組み込みスクリプト
		BattleView BV;
		/// <summary>
		/// Twelve local slot positions: 0–5 have positive x and 6–11 mirror them with negative x;
		/// within each half, 0–2 are the inner column and 3–5 the outer, with z going 2, 1, 0 from
		/// top to bottom.
		/// </summary>
		List<Vector3> surprisePosition;

		/// <summary>
		/// Sprite sorting order from the prefab, restored by DefaultPostion after
		/// SetSurprisePositon, UnitSlider or ProtectionMove change it.
		/// </summary>
		int sortOrder;

		void Awake()
		{
			UMC = image.GetComponent<UnitMotionControl>();

			// GameObject.Find returns null when no object named CanvasUi exists, and the chained
			// GetComponent would then throw.
			BV = GameObject.Find("CanvasUi").GetComponent<BattleView>();

			sortOrder = image.GetComponent<SpriteRenderer>().sortingOrder;
		}

		void Start()
		{
			vec3 = transform.position;
			scale = transform.localScale;

			// Built in Start, so SetSurprisePositon and UnitSlider throw if called before this
			// unit's Start has run.
			surprisePosition = new List<Vector3>()
			{
				new Vector3(2.5f, 2.5f, 2),
				new Vector3(3, 0.5f, 1),
				new Vector3(3.5f, -1.5f, 0),
				new Vector3(6.5f, 2.5f, 2),
				new Vector3(6.75f, 0.5f, 1),
				new Vector3(7, -1.5f, 0),

				new Vector3(-2.5f, 2.5f, 2),
				new Vector3(-3, 0.5f, 1),
				new Vector3(-3.5f, -1.5f, 0),
				new Vector3(-6.5f, 2.5f, 2),
				new Vector3(-6.75f, 0.5f, 1),
				new Vector3(-7, -1.5f, 0)
			};
		}

		//遭遇時のフレイトインオーダー
		public void SetSurprisePositon(int n, int v)
		{
			int p = n;

			// v above 6 wraps, e.g. 8 becomes 2; exactly 6 is kept but gives the same slot as 0
			// through the +6 wrap below.
			if (v > 6)
			{
				v %= 6;
			}

			// Rotates the slot backward by v inside its own half, e.g. n=1, v=3 gives -2, wrapped
			// to 4; n=8, v=2 gives 2-2=0, then 6.
			if (n < 6)
			{
				p = n - v;
				if (p < 0) p += 6;
			}
			else
			{
				n -= 6;

				p = n - v;
				if (p < 0) p += 6;

				p += 6;
			}

			transform.localPosition = surprisePosition[p];

			// Stays at 1 until DefaultPostion restores sortOrder.
			image.GetComponent<SpriteRenderer>().sortingOrder = 1;
		}

		//通常遭遇時
		public void UnitEntryNormal(int t)
		{
			isMove = true;

			// From() makes the tween start at x ±16.5 and end at the current position; slots above
			// 5 enter from the left, and t staggers the start by 0.01 s per slot.
			transform.DOMoveX(t > 5 ? -16.5f : 16.5f, BV.SetMove(0.25f)).
				From().
				SetEase(Ease.OutBounce).
				SetDelay(t * 0.01f).
				OnComplete(() => { isMove = false; });
		}

		//エンカウント遭遇
		public void UnitEntryEncount(int t)
		{
			isMove = true;

			// Same entry as UnitEntryNormal but slower, with a 0.05 s stagger per slot.
			transform.DOMoveX(t > 5 ? -16.5f : 16.5f, BV.SetMove(1)).
				From().
				SetEase(Ease.OutBounce).
				SetDelay(t * 0.05f).
				OnComplete(() => { isMove = false; });
		}

		//背景変更時等のスライドインアウト
		public void UnitSlider(int n)
		{
			isMove = true;

			transform.DOLocalMove(surprisePosition[n], BV.SetMove(1)).
				SetEase(Ease.OutBounce).
				OnComplete(() => { isMove = false; });

			SpriteRenderer sr = image.GetComponent<SpriteRenderer>();
			// One below the order SetSortingOrder gives effects at slot n, so an effect at the
			// same slot draws above the sprite.
			sr.sortingOrder = EffectData.LevelOrder(n) - 1;
		}

		//攻撃演出____________________________________

		void DefaultColors()
		{
			image.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
		}

		delegate void onComplete();
		/// <summary>
		/// UMC.DefaultPostion and the callback are attached to both OnComplete and OnKill, so they
		/// also run if the tween is killed early; the sorting order is restored at once, not when
		/// the move ends.
		/// </summary>
		void DefaultPostion(onComplete callback = null)
		{
			transform.DOMove(vec3, BV.SetMove(0.5f)).
				SetEase(Ease.OutExpo).
				OnComplete(() =>
				{
					UMC.DefaultPostion();
					callback();
				}).
				OnKill(() =>
				{
					UMC.DefaultPostion();
					callback();
				});

			transform.DOScale(scale, BV.SetMove(0.5f));

			image.GetComponent<SpriteRenderer>().sortingOrder = sortOrder;
		}

		//待機
		public void Idle()
		{
			UMC.Idle();
		}

		//詠唱演出
		public void Spell()
		{
			UMC.DefaultPostion();

			Sequence sequence = DOTween.Sequence();

			// Scales to 1.5 instantly, then moves to absolute x -1.5 for the player side or 1.5
			// otherwise; Spell durations bypass BV.SetMove and Spell never sets isMove.
			sequence.Append(transform.DOScale(1.5f, 0));

			sequence.Append(transform.DOMoveX(divi == (int)DIVI.PLAYER ? -1.5f : 1.5f, 0.5f).
				SetEase(Ease.OutQuart));

			// These run together: X scale pulses by +0.25 over 5 yoyo loops, Y pulses over 4 loops
			// after 0.2 s, three hops of height 1 land in place, and the tint flashes 10 times.
			sequence.Append(transform.DOScaleX(0.25f, 0.2f).
				SetRelative().
				SetLoops(5, LoopType.Yoyo)).
				Join(transform.DOScaleY(0.25f, 0.2f).
					SetRelative().
					SetLoops(4, LoopType.Yoyo).
					SetDelay(0.2f)).
				Join(transform.DOJump(new Vector3(0, 0, 0), 1, 1, 0.33f).
					SetRelative().
					SetLoops(3, LoopType.Restart)).
				Join(image.GetComponent<SpriteRenderer>().DOColor
					(new Color(0.5f, 0.25f, 0.5f), 0.1f).
					SetLoops(10, LoopType.Restart));

			sequence.Append(image.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1), 0.1f));

			sequence.AppendInterval(1);

			// MoveComplete tweens back to the resting pose and then calls Idle.
			sequence.AppendCallback(MoveComplete);
		}

		/// <summary>
		/// 対象がキャラクター
		/// </summary>
		//通常攻撃移動
		public void Attack()
		{
			Debug.Log("攻撃移動[" + divi + "]：" + unit);

			isMove = true;

			UMC.DefaultPostion();

			float vec = 0;
			float vec2 = 0;

			// Relative steps by side and row: for PLAYER with unit 4, x moves -3 then +7, ending 4
			// right of the start; a front-row unit moves -2.5 then +2.5, back to the start. For a
			// divi matching neither side both stay 0.
			if (divi == (int)DIVI.PLAYER && unit > 2)			//敵・後衛の場合vec=-3
			{
				vec = -3;
				vec2 = 7;
			}
			else if (divi == (int)DIVI.PLAYER && unit < 3)		//敵・前衛の場合vec=-2.5
			{
				vec = -2.5f;
				vec2 = 2.5f;
			}

			if (divi == (int)DIVI.ENEMY && unit > 2)			//味方・後衛の場合vec=3
			{
				vec = 3;
				vec2 = -7;
			}
			else if (divi == (int)DIVI.ENEMY && unit < 3)		//味方・前衛の場合vec=2.5
			{
				vec = 2.5f;
				vec2 = -2.5f;
			}

			Sequence sequence = DOTween.Sequence();

			sequence.Append(transform.DOMoveX(vec, BV.SetMove(0.5f, false)).
				SetEase(Ease.InBack).
				SetRelative(true));							//前に出る

			sequence.Append(transform.DOMoveX(vec2, BV.SetMove(0.5f, false)).
				SetEase(Ease.InBack).
				SetRelative(true).
				OnComplete(() =>
				{
					// isMove clears after the second step, before the colour effect that follows.
					isMove = false;
				}));										//パンチ

			sequence.Append(image.GetComponent<SpriteRenderer>().DOColor
				(new Color(1, 1f, 0), BV.SetWait(1.5f)).
				SetLoops(-1, LoopType.Yoyo));	//攻撃演出

			sequence.AppendInterval(BV.SetWait(1.5f));

			// Resets the tint to white; returning to the resting position is left to MoveComplete.
			sequence.AppendCallback(DefaultColors);
		}

		//待避移動(通常攻撃時、対象が対を組んでいない場合)
		public void AttackSaved(int c)
		{
			Debug.Log("攻撃待避[" + divi + "]：" + unit);

			isMove = true;

			UMC.DefaultPostion();

			// Absolute target x of ±16, away from the resting slots.
			float vec = divi == (int)DIVI.PLAYER ? -16 : 16;

			// Folds slots 7–12 onto 1–6, e.g. 8 becomes 2, so both halves stagger alike.
			if (c > 6) c = c - 6;

			transform.DOMoveX(vec, BV.SetMove(0.75f)).
				SetEase(Ease.InOutBack).
				SetDelay(c * BV.SetMove(0.05f, false)).
				OnComplete(() =>
				{
					isMove = false;
				});
		}

		/// <summary>
		/// 対象が味方
		/// </summary>
		//味方回復移動
		public void FriendlyAttack()
		{
			isMove = true;

			UMC.DefaultPostion();

			// Relative move of 11 right for the player side, 11 left otherwise.
			float vec = divi == (int)DIVI.PLAYER ? 11 : -11;

			transform.DOMoveX(vec, BV.SetMove(1)).
				SetEase(Ease.InOutBack).
				SetRelative(true).
				OnComplete(() =>
				{
					isMove = false;
				});
		}

		//かばう移動
		public void DefendMove(float x, Vector3 r)
		{
			isMove = true;

			UMC.DefaultPostion();

			// x is a relative offset from the current position.
			transform.DOMoveX(x, BV.SetMove(0.5f)).
				SetRelative().
				SetEase(Ease.OutCubic).
				OnComplete(() =>
				{
					isMove = false;
				});
		}

		/// <summary>
		/// ゆれる
		/// </summary>
		public void ShakeMotion(float duration, float magnitude, int vector)
		{
			UMC.ShakeMotion(duration, magnitude, vector);
		}

		/// <summary>
		/// 回復演出
		/// </summary>
		public void HeelMotion()
		{
			StartCoroutine(UMC.HeelMotion());
		}

		//回避演出---------------------------
		public void AvoidMotion()
		{
			UMC.AvoidMotion();
		}

		//パリング演出---------------------------
		public void ParryingMotion()
		{
			UMC.ParryingMotion();
		}

		//離脱演出-------------------------
		public void MoveComplete()
		{
			DefaultPostion(Idle);
		}

		/// <summary>
		/// バフ、デバフ付加演出
		/// </summary>
		/// <param name="type">0=backhand</param>
		/// <param name="index">エフェクト番号</param>
		/// <param name="sound">効果音</param>
		/// <param name="units">配列</param>
		/// <returns>The effect.</returns>
		public List<GameObject> PlayEffect(int type, int index, string sound, params int[] units)
		{
			Debug.Log("<b>パーティクル発生</b>");

			EffectData ED = effectData.GetComponent<EffectData>();

			List<GameObject> effectObject = new List<GameObject>();


			// One effect object per entry in units, each returned in order.
			for (int j = 0; j < units.Length; j++)
			{				
				int p;							//着弾側の位置
				float w, h;						//着性位置調整
				List<Vector3> effectPath = new List<Vector3>();


				// A null entry at index falls back to effects[0].
				if (ED.effects[index] != null)
				{					
					//生成
					effectObject.Add(Instantiate(ED.effects[index]) as GameObject);
				}
				else
				{					
					//生成
					effectObject.Add(Instantiate(ED.effects[0]) as GameObject);
				}

				// Parented to this unit, so it moves with it unless a case below repositions it.
				effectObject[j].transform.SetParent(this.gameObject.transform);

				//座標（中央）
				effectObject[j].transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 1.5f, gameObject.transform.position.z) +
				EffectSound.GetEfectOffset(index);

				//エフェクト削除処理
				StartCoroutine(OnDestroyParticles(effectObject[j], BV.SetMove(1, false)));


				//効果音
				SoundManager5.Instance.PlaySound("", "se/" + sound, 0);

				switch (type)
				{
				case 0://バックハンド

					// Target codes 0–5 map to slots 0–5 and 10–15 to slots 6–11, e.g. 13 gives 6 +
					// 3 = 9.
					p = (units[j] > 9 ? 1 : 0) * 6 + (units[j] > 9 ? units[j] - 10 : units[j]);
					w = divi == (int)DIVI.ENEMY ? 2.5f : -2.5f;
					h = 0;

					// These three blocks set h to 2 × (unit % 3 − p % 3), e.g. unit 0 aiming at
					// row 2 gives -4, then add a random ±2.5.
					if (unit % 3 == 0)
					{
						if (p % 3 == 0) h = 0;
						if (p % 3 == 1) h = -2;
						if (p % 3 == 2) h = -4;

						h += UnityEngine.Random.Range(-2.5f, 2.5f);
					}
					if (unit % 3 == 1)
					{						
						if (p % 3 == 0) h = 2;
						if (p % 3 == 1) h = 0;
						if (p % 3 == 2) h = -2;

						h += UnityEngine.Random.Range(-2.5f, 2.5f);
					}

					if (unit % 3 == 2)
					{						
						if (p % 3 == 0) h = 4;
						if (p % 3 == 1) h = 2;
						if (p % 3 == 2) h = 0;
						
						h += UnityEngine.Random.Range(-2.5f, 2.5f);
					}

					//重複防止
					h += (p < 3 || p > 8) ?//前中衛か？
						(h < 0 ? -1 : 1) : 0;

					SetSortingOrder(p, effectObject[j]);

					//エフェクトパス作成
					effectPath.Add(new Vector3(transform.position.x + w, transform.position.y + h + 1.5f, transform.position.z + h));
					effectPath.Add(new Vector3(ED.unit[p].position.x, ED.unit[p].position.y + 1.5f, ED.unit[p].position.z));

					// Copied to a local because the lambda would otherwise capture the shared loop
					// variable j and read its final value.
					GameObject pathEffect = effectObject[j];

					Sequence sequence = DOTween.Sequence();

					sequence.Append(effectObject[j].transform.DOPath(effectPath.ToArray(), BV.SetMove(0.5f), PathType.CatmullRom, PathMode.Full3D, 10)
						.SetEase(Ease.InQuad).
						SetDelay(j * BV.SetMove(0.05f, false))
						.OnComplete(() =>
						{
							OnDestroyParticles(pathEffect);
						}));	

					break;

				case 1://バフ、デバフ

					// Buffs only take the target slot's sorting order; the effect stays above this
					// unit.
					p = (units[j] > 9 ? 1 : 0) * 6 + (units[j] > 9 ? units[j] - 10 : units[j]);

					SetSortingOrder(p, effectObject[j]);

					break;

				case 10://召喚(アイオーン)

					// Placed at absolute x of +3 for target codes above 9, -3 otherwise; case 11
					// uses the opposite side.
					Vector3 setVec = new Vector3(units[j] > 9 ? 3 : -3, -0.5f, transform.position.z);
					effectObject[j].transform.position = setVec;

					SetSortingOrder(12, effectObject[j]);
					break;

				case 11://突撃(シヴァ)

					Vector3 setVec2 = new Vector3(units[j] > 9 ? -3 : 3, -0.5f, transform.position.z);
					effectObject[j].transform.position = setVec2;

					SetSortingOrder(12, effectObject[j]);
					break;
				}
			}

			return effectObject;
		}

		/// <summary>
		/// Stops the particle system first, then destroys the object; a destroyed or null object is
		/// ignored.
		/// </summary>
		public void OnDestroyParticles(GameObject obj)
		{
			// パーティクル停止して削除
			if( obj )
			{
				if( obj.GetComponent<ParticleSystem>() )
				{
					obj.GetComponent<ParticleSystem>().Stop();
				}

				Destroy( obj );
			}
		}

		public static IEnumerator OnDestroyParticles(GameObject obj, float time)
		{		
			yield return new WaitForSeconds(time);

			// パーティクル停止して削除
			if( obj )
			{
				if( obj.GetComponent<ParticleSystem>() )
				{
					obj.GetComponent<ParticleSystem>().Stop();
				}

				Destroy( obj );
			}
		}

		/// <summary>
		/// Applies the slot's level order to the root's renderer and to each child found by
		/// GetAllChildren.GetAll that has a particle system and renderer.
		/// </summary>
		public static void SetSortingOrder(int num, GameObject eff)
		{
			int Order = EffectData.LevelOrder(num);			

			if (eff.GetComponent<ParticleSystem>() &&
				eff.GetComponent<ParticleSystem>().transform.GetComponent<Renderer>())
			{
				eff.GetComponent<ParticleSystem>().transform.GetComponent<Renderer>().sortingOrder = Order;
			}

			List<GameObject> children = GetAllChildren.GetAll(eff);

			foreach (GameObject c in children)
			{
				if (c.GetComponent<ParticleSystem>() &&
					c.GetComponent<ParticleSystem>().transform.GetComponent<Renderer>())
				{
					c.GetComponent<ParticleSystem>().transform.GetComponent<Renderer>().sortingOrder = Order;
				}
			}
		}

		//状態異常のエフェクトを表示・非表示
		public void Ailment(List<int> ailment)
		{
			// Starts an effect for each positive entry not yet flagged and stops it for each entry
			// below 1 still flagged; UMC.isAilment must have at least ailment.Count entries.
			UMC.ailment = ailment;

			for (int i = 0; i < ailment.Count; i++)
			{
				if (ailment[i] > 0 && !UMC.isAilment[i])
				{					
					StartCoroutine(UMC.PlayAilment(i));
				}
				if (ailment[i] < 1 && UMC.isAilment[i])
				{					
					StartCoroutine(UMC.StopAilment(i));
				}
			}
		}

		int GetAilmentEffect(int i)
		{			
			// Maps an ailment index to an EFFECT value; 0 and indexes outside 1–10 are returned
			// unchanged, and 7–10 share LOWER_RESISTANCE.
			switch (i)
			{
			case 0:
				break;
			case 1://混乱
				i = (int)EFFECT.CONFUSION;
				break;
			case 2://睡眠
				i = (int)EFFECT.SLEEP;
				break;
			case 3://出血
				i = (int)EFFECT.BLEEDING;
				break;
			case 4://ベルセルク
				i = (int)EFFECT.BERSERKER;
				break;
			case 5://怯え
				i = (int)EFFECT.FATE4;
				break;
			case 6://麻痺
				i = (int)EFFECT.PARALYSIS;
				break;
			case 7://耐性低下-火
			case 8://耐性低下-氷
			case 9://耐性低下-雷
			case 10://耐性低下-闇
				i = (int)EFFECT.LOWER_RESISTANCE;
				break;
			}

			return i;
		}

		string GetAilmentSound(int i)
		{
			//何にもしていない

			return string.Empty;
		}

		//異常効果が消えているか
		public void AilmentCheck()
		{
			// Also calls EndAilment when isAilment is empty.
			if (!UMC.isAilment.Contains(true))
			{				
				UMC.EndAilment();
			}
		}

		//プロテクトムーブ
		public void ProtectionMove(Vector3 vec)
		{		
			// Duration is fixed rather than scaled by BV, and order 15 holds until DefaultPostion
			// restores it.
			transform.DOMove(vec, 0.25f).SetEase(Ease.OutCubic);

			image.GetComponent<SpriteRenderer>().sortingOrder = 15;
		}

		//死亡判定即発動
		public void Death(string scream)
		{
			// e.g. divi 1, unit 2 gives index 8.
			StartCoroutine(UMC.Death(divi * 6 + unit, BV.waitTime, scream));
		}

		//蘇生処理即発動
		public void Revive()
		{
			StartCoroutine(UMC.Revive(divi * 6 + unit, BV.waitTime));
		}

		//蘇生演出----
		public IEnumerator Recovery(StatusControl sc, List<int> s, int heal, string scream)
		{
			Debug.Log("再生処理演出");

			// The status is marked dead first, the death and revive animations play in sequence
			// with a pause between, and the heal is applied only after the revive animation ends.
			sc.Death();

			yield return StartCoroutine(UMC.Death(divi * 6 + unit, BV.waitTime, scream)); 

			yield return new WaitForSeconds(BV.SetWait(0.5f));

			yield return StartCoroutine(UMC.Revive(divi * 6 + unit, BV.waitTime));  

			sc.Recovery(s, heal);

			Debug.Log("再生処理演出　終了");
		}	

		/// <summary>
		/// ダメージ値表示
		/// </summary>
		/// <param name="value">Value.</param>
		public void ViewDamage(int value, string font, Camera cam, GameObject obj, bool down, int c)
		{
			Debug.Log(string.Format("[{0}組 - {1}番]  [{2}] ダメージ数値表示[{4}] = {3}", divi, unit, font, value, damages.Count));

			GameObject go = Instantiate(fontPrefab) as GameObject;
			// Kept inactive until Init, font and value are set, then enabled and played.
			go.gameObject.SetActive(false);

			DamageView DV = go.GetComponent<DamageView>();
			// Each popup sits 25 higher than the last: with two already shown, the offset is 20 +
			// 2 × 25 = 70.
			DV.Init(cam, obj, transform, new Vector2(0, 20 + damages.Count * 25));
			DV.name = string.Format("{0}組-{1}番　[{2}] DM={3}", divi, unit, font, value);

			DV.SetFont(font);
			DV.SetDamage(value);

			go.gameObject.SetActive(true);

			DV.Play(BV.SetMove(2.5f, false), down, c, divi);

			damages.Add(go);
		}

		/// <summary>
		/// ダメージ値非表示
		/// </summary>
		public void DelDamage()
		{
			//ダメージフォント
			if (damages.Count != 0)
			{				
				foreach (GameObject go in damages)
				{
					// Entries may already be destroyed elsewhere; those are only logged.
					if (go != null)
					{
						Debug.Log(string.Format("[{0}組 - {1}番]  ダメージ数値消去 = {2}", divi, unit, go.name));
						go.GetComponent<DamageView>().Delete();
					}
					else
					{
						Debug.Log(string.Format("[{0}組 - {1}番]  ダメージ数値消去済み", divi, unit));
					}
				}

				damages.Clear();
			}
		}

		/// <summary>
		/// lPにviewModeの数だけプレート表示
		/// </summary>
		/// <param name="plate">List<string></param>
		/// <param name="viewMode">1=デバフ</param>
		public void ViewPlate(List<string> plate, Camera cam, GameObject obj, int viewMode)
		{
			// start always equals plates.Count, so i − start indexes the new strings: with 2
			// plates shown and 3 added, i runs 2–4 over plate[0..2], and that index is passed to
			// Play as the position.
			int c = plates.Count + plate.Count;

			int start = plates.Count == 0 ? 0 : plates.Count;

			for (int i = plates.Count; i < c; i++)
			{
				plates.Add(Instantiate(platePrefab[viewMode]) as GameObject);
				plates[i].gameObject.SetActive(false);

				PlateView PV0 = plates[i].GetComponent<PlateView>();
				PV0.Init(cam, obj, transform, Vector2.zero);
				PV0.name = string.Format("No.{2} [{0}組-{1}番] {3}", divi, unit, 0 + i + 1, plate[0 + (i - start)]);
				PV0.SetPlate(plate[0 + (i - start)]);

				plates[i].gameObject.SetActive(true);

				PV0.Play(BV.SetMove(2.5f), divi, unit, 0 + (i - start), viewMode);
			}
		}

		/// <summary>
		/// 各種プレート表示を消去
		/// </summary>
		public void DelPlate()
		{
			if (plates == null) return;

			Debug.Log("各種パネル消去=" + plates.Count);

			for (int i = 0; i < plates.Count; i++)
			{
				// Each plate gets its index; the list is emptied afterwards, but Delete is left to
				// destroy the plate.
				plates[i].GetComponent<PlateView>().Delete(i);
			}

			//削除するのはMain側で実行
			plates.Clear();
		}

		//wordをセリフパネルに表示
		public void ViewScript(List<string> script, Camera cam, GameObject obj)
		{
			// Replaces any earlier panel reference, so HideScript only reaches the most recent
			// one; script needs at least one line for the name.
			scriptPanel = Instantiate(scriptPrefab) as GameObject;
			scriptPanel.gameObject.SetActive(false);

			scriptPanel.GetComponent<AttackScript>().Init(cam, obj, transform, new Vector2(0, -20));
			scriptPanel.GetComponent<AttackScript>().name = string.Format("AS :" + script[0]);

			// When result[1] equals PLAYER.WIN, the panel is moved to the first sibling position.
			if (GameDatas.Instance.userData.gameData.result[1] == (int)PLAYER.WIN)
			{
				scriptPanel.transform.SetSiblingIndex(0);
			}

			scriptPanel.gameObject.SetActive(true);

			StartCoroutine(scriptPanel.GetComponent<AttackScript>().View(script));
		}

		//セリフパネル非表示
		public void HideScript()
		{			
			if (scriptPanel == null) return;

			scriptPanel.GetComponent<AttackScript>().Hide();

			Debug.Log("セリフパネル消去");
		}
		
		/// <summary>
		/// モンスターとの戦闘で、倒したらUnitを非表示にする対応
		/// </summary>
		/// <param name="sw"></param>
		public void SetUnitActive(bool sw)
		{
			// Only the image child is toggled; this object, its tweens and the shadow are left as
			// they are.
			image.SetActive(sw);
		}
	}
}
