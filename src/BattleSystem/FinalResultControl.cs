/*
 * Drives the end-of-battle result screen. Init clears the shown numbers and texts and picks the
 * music. ViewDiviList slides the two panels in and spawns one row per division. ViewReward counts
 * the figures up with tweens, and GetItemView and a ResultLog method fill the item line and the
 * log. HideResult slides the panels out and destroys the rows. The count-up works because each
 * property setter both stores the number and writes it to its Text, and Start must have run before
 * ViewDiviList or HideResult because it creates the row list they use.
 */
using System.Collections.Generic;
using DataSet;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem {
	public class FinalResultControl : MonoBehaviour {

		public GameObject paramsPanel;
		public GameObject logPanel;

		public List<Text> reward;
		public List<Text> totals;

		/// <summary>
		/// Backing values for the four reward properties and the two totals properties; the public
		/// reward and totals lists must hold at least four and two Texts at these indexes.
		/// </summary>
		private int[] _reward = new int[4];
		private int[] _totals = new int[2];

		/// <summary>
		/// Each setter stores the value and at once rewrites the matching Text, so a tween driving
		/// the property shows every intermediate count.
		/// </summary>
		public int 食料{ get{ return _reward[0];} set{ _reward[0] = value; reward[0].GetComponent<Text>().text = _reward[0].ToString(); }}
		public int 魔力{ get{ return _reward[1];} set{ _reward[1] = value; reward[1].GetComponent<Text>().text = _reward[1].ToString(); }}
		public int 資源{ get{ return _reward[2];} set{ _reward[2] = value; reward[2].GetComponent<Text>().text = _reward[2].ToString(); }}
		public int 資金{ get{ return _reward[3];} set{ _reward[3] = value; reward[3].GetComponent<Text>().text = _reward[3].ToString(); }}

		/// <summary>
		/// TDM0 and TDM1 follow the same store-and-display pattern over _totals and totals[0] and
		/// totals[1].
		/// </summary>
		public int TDM0{ get{ return _totals[0];} set{ _totals[0] = value; totals[0].GetComponent<Text>().text = _totals[0].ToString(); }}
		public int TDM1{ get{ return _totals[1];} set{ _totals[1] = value; totals[1].GetComponent<Text>().text = _totals[1].ToString(); }}

		public GameObject diviPrefab;
		public GameObject diviListParent;
		public GameObject getItemText;
		public GameObject resultLog;

		/// <summary>
		/// Rows spawned by ViewDiviList; created in Start, emptied at the next ViewDiviList and
		/// their objects destroyed by Clear.
		/// </summary>
		private List<GameObject> division;

		/// <summary>
		/// Turns true when the log panel finishes sliding in and false when the params panel
		/// finishes sliding out.
		/// </summary>
		public bool isStart;
		/// <summary>
		/// Rebuilt by ViewDiviList with one false entry per division, in the same order as the
		/// rows.
		/// </summary>
		public List< bool> isEnd;
		private bool isClick;

		public void Init() {

			// The prefab stays inactive as a template; each instantiated copy is activated on its
			// own.
			diviPrefab.SetActive(false);

			// The music follows the same check that adds the victory line at the end of the result
			// logs.
			if( GameDatas.Instance.userData.fieldMap.IsEnamyToBaseHq() ) {
				CoreSystem.SoundManager5.Instance.PlayBgm( "bgm/td13_bgm42" );
			}else{
				CoreSystem.SoundManager5.Instance.PlayBgm( "bgm/td13_bgm11" );
			}

			// One loop resets both groups: n runs over the four reward texts and the first two
			// passes also reset the two totals texts; only the displayed text is reset, the stored
			// values stay as they were.
			for (int n= 0;n<4;n++) {
				reward[n].GetComponent<Text>().text = "0";
				if( n < 2) {
					totals[n].GetComponent<Text>().text = "0";
				}
			}

			getItemText.GetComponent<Text>().text = string.Empty;
			resultLog.GetComponent<Text>().text = string.Empty;
		}

		/// <summary>
		/// 各部隊の戦闘結果を表示する。
		/// </summary>
		/// <param name="_div">Div.</param>
		public void ViewDiviList(List<ResultDivisionListCode> _div) {

			// Flags are reset before the slide, so isStart only turns true once this slide-in
			// completes.
			isStart = false;
			isEnd = new List<bool>();

			paramsPanel.GetComponent<RectTransform>().DOAnchorPosX(-268, 1.0f, false);
			logPanel.GetComponent<RectTransform>().DOAnchorPosX(373, 1.0f, false).OnComplete(() => { isStart = true; } );

			// Clear destroys the old row objects but leaves their entries in the list, so the list
			// is emptied here before new rows are added.
			division.Clear();
			for( int n = 0; n<_div.Count;n++) {
				isEnd.Add(false);
				division.Add( Instantiate( diviPrefab) );
				division[n].SetActive(true);
				division[n].transform.SetParent( diviListParent.transform );
				// Names carry a two-digit index, e.g. Divi00, Divi01.
				division[n].name = string.Format("Divi{0:00}",n);
				division[n].GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
				// Rows stack downward 35 units apart from y=145: row 0 at 145, row 2 at 75, row 5
				// at -30.
				division[n].GetComponent<RectTransform>().localPosition = new Vector3(0,145-35*n,0);
				Debug.Log( "division["+n+"]=" + division[n].name );
				division[n].GetComponent<UnitListControl>().Init();
				// Each row gets its own data and index and fills itself in a separate coroutine,
				// so the rows fill concurrently rather than one after another.
				StartCoroutine( division[n].GetComponent<UnitListControl>().ShowList( _div[n],n ) );
			}
		}

		/// <summary>
		/// 報酬集計画面を表示する。
		/// </summary>
		/// <param name="_fin">Fin.</param>
		public void ViewReward( FinalResultCode _fin ) {

			// Each figure tweens from its current property value to the target over one second,
			// with starts staggered by 0.1 seconds, so TDM1 starts at 0.5s and ends at 1.5s.
			DOTween.To( ()=>食料 ,(n)=> 食料= n,_fin.reward[0],1.0f).SetEase( Ease.OutSine );
			DOTween.To( ()=>魔力 ,(n)=> 魔力 = n,_fin.reward[1],1.0f).SetEase( Ease.OutSine ).SetDelay(0.1f);
			DOTween.To( ()=>資源 ,(n)=> 資源 = n,_fin.reward[2],1.0f).SetEase( Ease.OutSine ).SetDelay(0.2f);
			DOTween.To( ()=>資金 ,(n)=> 資金 = n,_fin.reward[3],1.0f).SetEase( Ease.OutSine ).SetDelay(0.3f);

			DOTween.To( ()=>TDM0,(n)=> TDM0 = n,_fin.totals[0],1.0f).SetEase( Ease.OutSine ).SetDelay(0.4f);
			DOTween.To( ()=>TDM1,(n)=> TDM1 = n,_fin.totals[1],1.0f).SetEase( Ease.OutSine ).SetDelay(0.5f);
		}

		/// <summary> ゲット報酬（メダル）
		/// </summary>
		/// <param name="_get">Get.</param>
		public void GetItemView(GetItemCode _get) {
			// With no entries the item text keeps what it held, which after Init is empty.
			if( _get.gets.Count > 0 ) {
				List<string> array = new List<string>();
				foreach( KeyValuePair<string,int> t in _get.gets) {
					// Null or empty keys are skipped; the rest lose their first two characters
					// before the item lookup.
					if( t.Key == null || t.Key == string.Empty ) continue;
					// A count of 1 adds only a comma, any other count adds x and the count: items
					// A with 1 and B with 3 give "A," and "Bx3,".
					array.Add ( MakeMedallion ( t.Key.Substring(2) ) + (t.Value==1? ",":"x"+(t.Value).ToString()+","));
				}
				string gt = string.Join("　",array.ToArray() );
				getItemText.GetComponent<Text>().text = gt.TrimEnd( new char[]{','} );
				getItemText.GetComponent<TypefaceAnimator>().Play();
			}
		}

		/// <summary>
		/// Looks up the item by id in the user's item list and builds its display name; the id is
		/// expected to be present, since its name is read directly.
		/// </summary>
		private string MakeMedallion(string s) {
			ItemDataSet di = GameDatas.Instance.userData.itemDatas.Find( (a) => { return a.id == s; } );
					string name = di.name;
					// These two ids get a gold color tag around the name.
					if( di.id == "E12-09" || di.id == "E12-10") {
						name = string.Format("<color=#ffd700>{0}</color>",di.name );
					}
					Debug.Log( s.Substring(0,3) );
					// Ids starting with E13 get the localized medallion word appended, joined with
					// の in jp and cn modes and with a space in us mode; other modes leave the name
					// as is, and s needs at least three characters here.
					if( s.Substring(0,3) == "E13" ) {
						switch(CoreSystem.TextResource.mode) {
							case "jp":
							case "cn":
								name = name + "の" + CoreSystem.TextResource.Get("scene_battle", "メダリオン", false);
							break;
							case "us":
								name = name + " " + CoreSystem.TextResource.Get("scene_battle", "メダリオン", false);
								break;
						}
					}
					return name;
		}

		/// <summary>
		/// 戦闘結果ログ。
		/// </summary>
		/// <param name="_div">Div.</param>
		public void ResultLogJP(List<ResultDivisionListCode> _div) {

			// The log is a list of pieces: a headline, one block per division and, when the battle
			// is won, a closing line.
			List<string> rlog = new List<string>();
			
			//result log 先頭の記述
			string turnStr;
			// The turn number is red when missionData.goal is at least missions, e.g. goal 10 and
			// missions 8, and white otherwise; the tag is closed in the headline below.
			if( GameDatas.Instance.userData.gameData.missionData.goal >= GameDatas.Instance.userData.gameData.missions) {
				turnStr = "<color=red>"+ GameDatas.Instance.userData.gameData.missions ;
			}else {
				turnStr = "<color=white>"+ GameDatas.Instance.userData.gameData.missions;
			}

			string attacks;
			// The kill count turns red once killing reaches missionData.attacks; the headline only
			// shows this text when killing is above zero.
			if( GameDatas.Instance.userData.gameData.missionData.attacks <= GameDatas.Instance.userData.forceData.killing ) {
				attacks = "敵 <color=red>"+ GameDatas.Instance.userData.forceData.killing + "</color> 師団撃破中!!";
			}else {
				attacks = "敵 <color=white>"+ GameDatas.Instance.userData.forceData.killing + "</color> 師団撃破中!!";
			}

			// [第 XX ターンの戦闘記録　敵xx師団撃破中]
			rlog.Add("　　　　　　　　　第 " + turnStr + "</color> ターンの戦闘記録 　" + ( GameDatas.Instance.userData.forceData.killing > 0 ? attacks : string.Empty ) + "\n\n");
			
			foreach( ResultDivisionListCode rd in _div ) {
				string baseLost = string.Empty;

				// resultLog[2] is shown as the place, [0] as the first side and [1] as the side it
				// fought, so each entry needs at least three elements.
				string bc = string.Format("<color=orange>{0}</color>",rd.resultLog[2]);
				string f1 = string.Format("<color=cyan>{0}</color>",rd.resultLog[0]);
				string f2 = string.Format("<color=magenta>{0}</color>",rd.resultLog[1]);
				
				Debug.Log( f1 + "の戦闘結果：" + rd.basesResult );
				// Only the three listed outcomes add a result line; any other basesResult leaves
				// baseLost empty and the block ends after the engagement line.
				switch( rd.basesResult ) {
					case "占領":
					case "防衛":
						// Both outcomes put the basesResult word itself into the sentence.
						baseLost = "　⇨" + bc + "を<color=lightblue>" + rd.basesResult + "</color>した！\n";
						break;
					case "陥落":
						baseLost = "　⇨" + bc + "が<color=red>" + rd.basesResult + "した...</color>\n";
						break;
				}


				rlog.Add(bc + "で、\n　" + f1 + "が" + f2 + "と交戦！！\n" + baseLost );
			}

			if( GameDatas.Instance.userData.fieldMap.IsEnamyToBaseHq() ) {
				rlog.Add("\n　　　　<b>作戦目標を達成！　我が軍の勝利です！</b>\n");
			}		

			// Pieces already end with their own line breaks, so they are joined with no separator
			// before the typing animation plays.
			resultLog.GetComponent<Text>().text = string.Join(string.Empty, rlog.ToArray() );
			resultLog.GetComponent<TypefaceAnimator>().Play();
		}

		public void ResultLogUS(List<ResultDivisionListCode> _div) {

			List<string> rlog = new List<string>();

			//result log 先頭の記述
			string turnStr;
			// Same red and white rules as ResultLogJP, but the color name is picked first and the
			// tag is closed here, so the headline needs no closing tag.
			if( GameDatas.Instance.userData.gameData.missionData.goal >= GameDatas.Instance.userData.gameData.missions) {
				turnStr = "red";
			}else {
				turnStr = "white";
			}
			turnStr = "<color="+turnStr+">"+ GameDatas.Instance.userData.gameData.missions + "</color>";

			int killed = GameDatas.Instance.userData.forceData.killing;
			string attacks;
			// The plural suffix appears only for more than one kill: 1 gives Division, 3 gives
			// Divisions.
			string s = killed > 1 ? "s" : string.Empty;
			if( GameDatas.Instance.userData.gameData.missionData.attacks <= killed ) {
				attacks = "red";
			}else {
				attacks = "white";
			}
			attacks = "<color="+attacks+">"+ killed + "</color> Enemy Division" + s + " neutralized!!";

			// [第 XX ターンの戦闘記録　敵xx師団撃破中]
			rlog.Add("　　Battle Report – Turn " + turnStr + ". " + ( killed > 0 ? attacks : string.Empty ) + "\n\n");

			foreach( ResultDivisionListCode rd in _div ) {
				string baseLost = string.Empty;

				string bc = string.Format("<color=orange>{0}</color>",rd.resultLog[2]);
				string f1 = string.Format("<color=cyan>{0}</color>",rd.resultLog[0]);
				string f2 = string.Format("<color=magenta>{0}</color>",rd.resultLog[1]);

				Debug.Log( f1 + "の戦闘結果：" + rd.basesResult );
				// The Japanese outcome values map to separate English phrases instead of being
				// inserted as they are.
				switch( rd.basesResult ) {
					case "占領":
						baseLost = "　-> " + bc + " has been <color=lightblue>captured !</color>\n";
						break;
					case "防衛":
						baseLost = "　-> " + bc + " has been <color=lightblue>successfully defended !</color>\n";
						break;
					case "陥落":
						baseLost = "　-> " + bc + " has <color=red>fallen !</color>\n";
						break;
				}

				//	["At point x of base a,\nWe (attacker) engaged with \n(defender unit:base b)\n"]+[line1]
				rlog.Add( "At " + bc + "\n　The " + f1 + " engaged with the " + f2 + " !!\n" + baseLost );
			}

			if( GameDatas.Instance.userData.fieldMap.IsEnamyToBaseHq() ) {
				rlog.Add("\n　　　　<b>Mission objective achieved !　Victory is ours !!</b>\n");
			}		

			resultLog.GetComponent<Text>().text = string.Join(string.Empty, rlog.ToArray() );
			resultLog.GetComponent<TypefaceAnimator>().Play();
		}

		/// <summary>
		/// Builds the same text as ResultLogJP for the same input.
		/// </summary>
		public void ResultLogCN(List<ResultDivisionListCode> _div) {
			
			List<string> rlog = new List<string>();
			
			//result log 先頭の記述
			string turnStr = string.Empty;
			if( GameDatas.Instance.userData.gameData.missionData.goal >= GameDatas.Instance.userData.gameData.missions) {
				turnStr = "<color=red>"+ GameDatas.Instance.userData.gameData.missions ;
			}else {
				turnStr = "<color=white>"+ GameDatas.Instance.userData.gameData.missions;
			}
			
			string attacks = string.Empty;
			if( GameDatas.Instance.userData.gameData.missionData.attacks <= GameDatas.Instance.userData.forceData.killing ) {
				attacks = "敵 <color=red>"+ GameDatas.Instance.userData.forceData.killing + "</color> 師団撃破中!!";
			}else {
				attacks = "敵 <color=white>"+ GameDatas.Instance.userData.forceData.killing + "</color> 師団撃破中!!";
			}
			
			// [第 XX ターンの戦闘記録　敵xx師団撃破中]
			rlog.Add("　　　　　　　　　第 " + turnStr + "</color> ターンの戦闘記録 　" + ( GameDatas.Instance.userData.forceData.killing > 0 ? attacks : string.Empty ) + "\n\n");
			
			foreach( ResultDivisionListCode rd in _div ) {
				string baseLost = string.Empty;
				
				string bc = string.Format("<color=orange>{0}</color>",rd.resultLog[2]);
				string f1 = string.Format("<color=cyan>{0}</color>",rd.resultLog[0]);
				string f2 = string.Format("<color=magenta>{0}</color>",rd.resultLog[1]);
				
				Debug.Log( f1 + "の戦闘結果：" + rd.basesResult );
				switch( rd.basesResult ) {
				case "占領":
				case "防衛":
					baseLost = "　⇨" + bc + "を<color=lightblue>" + rd.basesResult + "</color>した！\n";
					break;
				case "陥落":
					baseLost = "　⇨" + bc + "が<color=red>" + rd.basesResult + "した...</color>\n";
					break;
				}
				
				
				rlog.Add(bc + "で、\n　" + f1 + "が" + f2 + "と交戦！！\n" + baseLost );
			}
			
			if( GameDatas.Instance.userData.fieldMap.IsEnamyToBaseHq() ) {
				rlog.Add("\n　　　　<b>作戦目標を達成！　我が軍の勝利です！</b>\n");
			}		
			
			resultLog.GetComponent<Text>().text = string.Join(string.Empty, rlog.ToArray() );
			resultLog.GetComponent<TypefaceAnimator>().Play();
		}

		/// <summary>
		/// Slides both panels off-screen over one second; isStart drops when the params panel
		/// arrives and the rows are destroyed when the log panel arrives, in two independent
		/// callbacks.
		/// </summary>
		public void HideResult() {
			paramsPanel.GetComponent<RectTransform>().DOAnchorPosX(-1012, 1.0f, false).OnComplete(() => {
				isStart = false;
			});
			logPanel.GetComponent<RectTransform>().DOAnchorPosX(908, 1.0f, false).OnComplete(() => {
				Clear();
			});

		}

		private void Clear() {
			foreach( GameObject divi in division) {
				Destroy(divi);
			}
		}

		// Use this for initialization
		void Start () {
			// The row list is made here, not in Init, so it exists for ViewDiviList and Clear once
			// Start has run.
			division = new List<GameObject>();
	    }
	   
	    // Update is called once per frame
		void Update () {
			
		}
	}
}
