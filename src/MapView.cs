/*
 * Drives the map screen: a look target that the camera follows, a fade overlay, a sun light, and
 * one UI button for each map pointer. OnExecCue turns string cues into coroutines that tween the
 * field of view, fade _Front and move or rotate LookTarget, and every one of them ends by calling
 * EndSynchronized. SetMainMapBase has to run first: it sets the view limits, builds the buttons
 * with AddBases, which also wires their directional navigation, and only then sets isStandBy. The
 * look position is written to gameData when the map closes and read back when it opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;
using CoreSystem;

public class MapView : ViewBase {
    /// <summary>
    /// Backing value for viewCamera; the setter places the camera 100 units back along z and turns
    /// it toward the point, so (10, 0, 50) puts the camera at (10, 0, -50).
    /// </summary>
    Vector3 m_viewCamera = Vector3.zero;
    public Vector3 viewCamera {
        get {
            return m_viewCamera;
        }
        set {
            m_viewCamera = value;
            // カメラの注視点を設定する
            Camera.main.transform.position= new Vector3( m_viewCamera.x, m_viewCamera.y, m_viewCamera.z-100);
            Camera.main.transform.LookAt(m_viewCamera);  
        }
    }

    /// <summary>
    /// Overlay image: the show cues set it to black and fade it out, and the close cues fade it
    /// back in.
    /// </summary>
    [SerializeField] Image _Front;
    /// <summary>
    /// Static, so one capture is shared by all instances; snapScreen destroys the previous texture
    /// before it makes a new one.
    /// </summary>
    public static Texture2D shot; // テクスチャの読み込み先

    [SerializeField]
    MainMapBase m_MainMapBase;
    public MainMapBase mainMapBase {
        get {
            return m_MainMapBase;
        }
    }

    Vector4 screenLimit;

    [SerializeField] 
    public UnityEvent viewcallback;

    [SerializeField][CheckPrefab("BaseButtonPrefab")]
    GameObject m_BaseButtonPrefab;

    /// <summary>
    /// Pan limits for SetViewPosiotion; viewLimitMin.y also scales the pan speed there, and
    /// viewLimitMax.y is the ZoomOutMotion height. SetViewLimit overwrites both.
    /// </summary>
    [SerializeField]Vector3 viewLimitMin;
    [SerializeField]Vector3 viewLimitMax;

	MapViewData savedData;
    
    public Transform LookTarget;
    [SerializeField]
    Transform m_TargetMark;

    [SerializeField][CheckPrefab("./Directional Light")]
    GameObject _SunLight;

    Vector3 cameraPosition = Vector3.zero;

    /// <summary>
    /// Sun pitch in degrees for day and for night.
    /// </summary>
    [SerializeField]float _SunLightDay = 90;
    [SerializeField]float _SunLightNight = 25;

    public override void ResetControlComponents() {
        SetControlComponents();
    }

    public override void SetControlComponents() {
    }

    // Awake is called when the script instance is being loaded.
    void Awake() {

        // Stays false until SetMainMapBase has finished building the map.
        isStandBy = false;
        
    }

    void Start()
    {
        // Only the sun angle depends on the day flag; intensity is set to 1 in both branches.
        if (_userData.gameData.Day) {
            _SunLight.transform.localEulerAngles = new Vector3( _SunLightDay, 0, 0 );
            _SunLight.GetComponent<Light>().intensity = 1f;
            
            } else {
            _SunLight.transform.localEulerAngles = new Vector3( _SunLightNight, 0, 0 );
            _SunLight.GetComponent<Light>().intensity = 1f;
        }
       
    }
    
    // Update is called once per frame
    void Update() {
    }

    public void StorViewPosision() {
		_userData.gameData.SetMapViewPosision( LookTarget.transform.localPosition );
	}
    
    /// <summary>
    /// An id of -1 restores the saved position; any other id centres on that pointer and keeps the
    /// saved height, raised to at least 100 (a saved y of 80 becomes 100). The 1 second wait
    /// matches the longer of the two tweens, the zoom from 150 to 70.
    /// </summary>
    IEnumerator ShowMotion(int id) {
        isShow = true;
        _Front.color = Color.black;
        if (id!=-1) {
            Transform t = mainMapBase.GetPointer( id );
            float Y=_userData.gameData.GetMapViewPosision().y;
            Y = (Y<100)?100:Y;
            LookTarget.position = new Vector3(t.position.x,Y,t.position.z);
        }
        else {
		    LookTarget.position = _userData.gameData.GetMapViewPosision();
        }
        
        Camera.main.fieldOfView = 150;
        Camera.main.DOFieldOfView(70, 1f).SetEase(Ease.OutQuint);
        _Front.DOFade(0, 0.5f).SetEase(Ease.Linear); 
        yield return new WaitForSeconds(1f);
        EndSynchronized();
		yield break;
    }

    /// <summary>
    /// Shorter version of the open cue: restores the saved position and zooms from 100 to 70 in 0.5
    /// seconds.
    /// </summary>
    IEnumerator ShowBattleMotion() {
        isShow = true;
        _Front.color = Color.black;
        LookTarget.position = _userData.gameData.GetMapViewPosision();
       
        Camera.main.fieldOfView = 100;
        Camera.main.DOFieldOfView(70, 0.5f).SetEase(Ease.OutQuint);
        _Front.DOFade(0, 0.3f).SetEase(Ease.Linear); 
        yield return new WaitForSeconds(0.5f);
        EndSynchronized();
		yield break;
    }

    /// <summary>
    /// Restores the saved position with no zoom tween, setting the field of view straight to 70.
    /// </summary>
    IEnumerator ShowStaticMotion() {
        isShow = true;
        _Front.color = Color.black;
        Transform t = mainMapBase.GetPointerStart();
        LookTarget.position = _userData.gameData.GetMapViewPosision();
       
        Camera.main.fieldOfView = 70;

        _Front.DOFade(0, 0.5f).SetEase(Ease.Linear); 
        yield return new WaitForSeconds(0.5f);
        EndSynchronized();
		yield break;
    }
        
    /// <summary>
    /// The position is saved before the fade starts, so the next open cue restores this view.
    /// </summary>
    IEnumerator CloseMotion() {
        isShow = false;
		_userData.gameData.SetMapViewPosision( LookTarget.transform.localPosition );
        _Front.DOFade(1, 0.2f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.2f);
        EndSynchronized();
		yield break;
    }
    
    /// <summary>
    /// The fade waits 0.3 seconds and then runs for 0.7, so it ends at 1 second, together with the
    /// widening from 70 to 140.
    /// </summary>
    IEnumerator CloseBattleMotion() {
        isShow = false;
		_userData.gameData.SetMapViewPosision( LookTarget.transform.localPosition );
        _Front.DOFade(1, 0.7f).SetDelay(0.3f).SetEase(Ease.Linear);
        Camera.main.fieldOfView = 70;
        Camera.main.DOFieldOfView(140, 1).SetEase(Ease.InQuad);
        yield return new WaitForSeconds(1f);
        EndSynchronized();
		yield break;
    }

    IEnumerator ShowLoopMotion() {
        isShow = true;
		_userData.gameData.SetMapViewPosision( LookTarget.transform.localPosition );
        // Puts the camera 500 units up, pitched down 50 degrees.
        Camera.main.transform.localPosition = new Vector3(0, 500f, 0);
        Camera.main.transform.localEulerAngles = new Vector3(50, 0, 0);
        yield return new WaitForSeconds(1f);
        EndSynchronized();
		yield break;
    }
    
    /// <summary>
    /// Moves the camera below and pitches it up. It waits for the end of the frame before
    /// snapScreen because ReadPixels has to read a frame that has finished rendering.
    /// </summary>
    IEnumerator CloseLoopMotion() {
        isShow = false;
		_userData.gameData.SetMapViewPosision( LookTarget.transform.localPosition );
        Camera.main.transform.localPosition = new Vector3(0, -300f, 0);
        Camera.main.transform.localEulerAngles = new Vector3(-50, 0, 0);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForEndOfFrame ();
        snapScreen();
        EndSynchronized();
		yield break;
    }

    /// <summary>
    /// The second and third values trade places: y becomes the depth axis and z the height. Cue
    /// values 10, 20, 150, 60 move the target to local (10, 150, 20) with a pitch of 60.
    /// viewcallback fires after the tween ends.
    /// </summary>
    IEnumerator FocusMotion(float x,float y,float z,float r) {
        LookTarget.DOLocalMove(new Vector3(x, z, y), 0.5f).SetEase(Ease.OutCubic);
        LookTarget.DOLocalRotate(new Vector3(r, 0f, 0f), 0.5f, RotateMode.Fast).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(0.5f);
        if(viewcallback!=null)viewcallback.Invoke();
        EndSynchronized();
		yield break;
    }
    
    /// <summary>
    /// Raises the target to viewLimitMax.y and pitches it to 65 degrees; x and z stay where they
    /// are.
    /// </summary>
    IEnumerator ZoomOutMotion() {
        LookTarget.DOLocalMoveY(viewLimitMax.y, 1f).SetEase(Ease.OutCubic);
        LookTarget.DOLocalRotate(new Vector3(65f, 0f, 0f), 1f, RotateMode.Fast).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(1f);
        if(viewcallback!=null)viewcallback.Invoke();
        EndSynchronized();
		yield break;
    }

    /// <summary>
    /// The height is fixed at 100, and y gives the depth coordinate.
    /// </summary>
    IEnumerator ZoomInMotion(float x,float y) {
        LookTarget.DOLocalMove(new Vector3(x, 100f, y), 1f).SetEase(Ease.OutCubic);
        LookTarget.DOLocalRotate(new Vector3(65f, 0f, 0f), 1f, RotateMode.Fast).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(1f);
        if(viewcallback!=null)viewcallback.Invoke();
        EndSynchronized();
		yield break;
    }

    /// <summary>
    /// tag[0] picks the cue, and any tag it does not know does nothing. The open, focus and zoomin
    /// cues parse extra elements, so a missing or non-numeric element throws. float.Parse uses the
    /// current culture.
    /// </summary>
    public override void OnExecCue(string[] tag) {
        switch (tag[0]) {
			case ("open"):      StartCoroutine( ShowMotion(int.Parse(tag[1])));  break;
			case ("openmenu"):  StartCoroutine( ShowStaticMotion());  break;
			case ("openbattle"):StartCoroutine( ShowBattleMotion());  break;
			case ("close"):     StartCoroutine( CloseMotion());  break;
			case ("closebattle"):StartCoroutine( CloseBattleMotion());  break;
			case ("openloop"):  StartCoroutine( ShowLoopMotion());  break;
			case ("closeloop"): StartCoroutine( CloseLoopMotion());  break;
			case ("focus"):     StartCoroutine( FocusMotion(float.Parse(tag[1]),float.Parse(tag[2]),float.Parse(tag[3]),float.Parse(tag[4])) );  break;
			case ("zoomout"):   StartCoroutine( ZoomOutMotion());  break;
			case ("zoomin"):    StartCoroutine( ZoomInMotion(float.Parse(tag[1]),float.Parse(tag[2])));  break;
		}
    }

    public override void SetInitialize (object obj) {

    }

    public override void DrawUpdate() {

    }

    public Vector3 GetViewPosiotion() {
		return Camera.main.transform.localPosition;
    }
    /// <summary>
    /// True when the camera is below 110, close to the lowest height of 100 allowed for the target.
    /// </summary>
    public bool GetCameraY() {
		return Camera.main.transform.position.y < 110f;
    }

    /// <summary>
    /// The x/z pan delta is scaled by height: pp = l.y / viewLimitMin.y + 1, so at y 200 with a min
    /// y of 100, pp is 3 and a delta of 5 moves 15. p.y is added unscaled. The lower height bound
    /// is 100 rather than viewLimitMin.y, and viewLimitMin.y must not be zero.
    /// </summary>
    public void SetViewPosiotion(Vector3 p) {
        
        Vector3 l= LookTarget.position;
        float pp = l.y/viewLimitMin.y +1;
        p.x = p.x *pp;
        p.z = p.z*pp;
		l += p;

		l.x = Mathf.Clamp( l.x, viewLimitMin.x, viewLimitMax.x );
        l.y = Mathf.Clamp( l.y, 100,            viewLimitMax.y );
		l.z = Mathf.Clamp( l.z, viewLimitMin.z, viewLimitMax.z );

        LookTarget.position = l;
		
        
    }

    /// <summary>
    /// Mathf.Lerp clamps p to 0..1; p 0 gives an offset of 100 back along z, p 1 gives none, and p
    /// 0.25 gives 75.
    /// </summary>
    public Vector3 SetCameraPosition(Vector3 v,float p) {
        float n = Mathf.Lerp(100, 0, p);
        return new Vector3( v.x, v.y, v.z-n );
    }

    /// <summary>
    /// Maps p from 0..1 to a pitch of 50..55 degrees.
    /// </summary>
    public Vector3 SetAnglePar(float p) {
        float n = Mathf.Lerp( 50, 55, p);
        return new Vector3( n, 0,  0 );
    }

    public void SetTargetMark(Vector3 v) {
        m_TargetMark.position = v;
    }

    /// <summary>
    /// Captures the whole screen into the static shot as RGB24 with no mipmaps. Apply(true, true)
    /// uploads the texture and makes it unreadable on the CPU afterwards.
    /// </summary>
    void snapScreen() {
        if (shot != null) {
            Destroy(shot); shot = null;
        }
        // Size follows the current Screen size, so the whole frame is captured.
        shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false); // バッファの作成とバッファのサイズの決定
        shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0); // テクスチャに画面の内容を書き込む
        shot.Apply(true, true); // テクスチャを適用する
    }

    /// <summary>
    /// Buttons are named by their pointer id, so this returns null when no button has that id.
    /// </summary>
    public GameObject GetButtonPointer( int n ) {
        GameObject t= BaseButtons.Find(a => a.name == n.ToString() );
        Debug.Log( "GetButtonPointer[" + n + "]= " + t );
        return t;
    }

    /// <summary>
    /// One button for each pointer, named with the id string; every lookup by id goes through these
    /// names.
    /// </summary>
    public List<GameObject> BaseButtons = new List<GameObject>();

    /// <summary>
    /// Each call adds a new set of buttons and does not clear the list. Pointers are sorted by z
    /// from high to low, and z is scaled by 1000 and truncated, so gaps below 0.001 count as ties.
    /// Buttons are parented in that order, so higher-z buttons come first and are drawn under
    /// lower-z ones.
    /// </summary>
    public void AddBases() {

        List<Transform> ts = new List<Transform>( m_MainMapBase.Pointers );
        ts.Sort( (a,b) => {
            return (int)(b.position.z*1000)-(int)(a.position.z*1000);
        });

        Transform root= this.transform.Find("Pointers");
        foreach( Transform t in ts ) {
            MapBaseHandler handler= t.GetComponent<MapBaseHandler>();

            GameObject go = Instantiate(m_BaseButtonPrefab) as GameObject;
            go.transform.SetParent( root );
            go.name = handler.data.id.ToString();

            go.SetActive( true );
            SetUpdateBases( go, handler );
            coreButtonExpander bt= go.GetComponent<coreButtonExpander>();
            bt.buttonIndex = handler.data.id;

            coreSelectedEventReciever r= go.GetComponent<coreSelectedEventReciever>();
            r.SetReciever( root.GetComponent<coreSelectedEventExpander>() );
            BaseButtons.Add( go );
        }
        ObjectPositionCheck();
    }

    /// <summary>
    /// True when |y| &lt; |x| * n; with n 1 this is the 90 degree wedge around the x axis, so (3,
    /// 2) is inside and (1, 2) is not.
    /// </summary>
    public bool IsTriInner( float x,float y,float n ) {
        float f = Mathf.Abs(x) *n;
        return ( -f < y && y < f );
    }

    /// <summary>
    /// Squared length times 0.1, used only for comparing, so (3, 4) gives 2.5.
    /// </summary>
    public float GetDistance( Vector2 p ) {
        float d = (p.x * p.x)+(p.y * p.y);        
        return (d) *0.1f;
    } 

    /// <summary>
    /// Direction i owns two slots. Slot 2i keeps the nearest linked target inside the wedge (p1
    /// true), and slot 2i+1 keeps the nearest target of any kind in that half-plane, with no wedge
    /// test. b gives the half-plane side.
    /// </summary>
    public void CheckTriInners(bool b,float x,float y, float ds,Selectable ta,int i,Selectable[] tar,float[] dis,bool p1 ) {
        i = i*2;
         if (b) {
            if( p1 &&IsTriInner(  x,  y, 1 ) && ds < dis[i] ) {
                dis[i] = ds; tar[i] = ta;
            }
			if (!p1 && ds < dis[i+1]) { dis[i+1] = ds; tar[i+1] = ta; }
        }
    }
    
    /// <summary>
    /// Prefers the linked wedge slot and falls back to the nearest-any slot; returns null when both
    /// are empty.
    /// </summary>
    public Selectable GetTriInners(int i,Selectable[] tar) {
        i *= 2;
        if (tar[i] != null) {
            return tar[i];
        } else {
            return tar[i+1];
        }
    }

    public List<MapBaseHandler> GetTransformToMapBaseHandler(Transform[] tr) {
        List<MapBaseHandler> list = new List<MapBaseHandler>();
        foreach(Transform t in tr) {
            MapBaseHandler handler= t.GetComponent<MapBaseHandler>();
            if (handler != null) {
                list.Add( handler );
            }
        }
        return list;
    }

    /// <summary>
    /// For each pointer, the first pass looks only at targets linked through GetMapHandleTartget,
    /// and the second looks at every other pointer. Directions 0 to 3 are +x, -x, +z and -z; for
    /// the last two the axes are swapped, so the wedge lies around z. A neighbour at (10, 3) can
    /// fill slot 0 when it is linked, while the second pass offers it to slots 1 and 5.
    /// </summary>
    public void ObjectPositionCheck() {
        List<MapBaseHandler> handlers = GetTransformToMapBaseHandler( m_MainMapBase.Pointers );
        int i;
        foreach( MapBaseHandler go in handlers ) {
            // Four directions times two slots. The start value 100000000 means a target with a
            // larger distance is never chosen.
            float[] Distance = new float [ 4*2 ];
            for (i = 0; i < 8; ++i )  Distance[i] = 100000000;
            Selectable[] targ= new Selectable[4*2];
            Vector2 pos = new Vector2( go.transform.position.x,go.transform.position.z );

            List<int> list = _userData.fieldMap.GetMapHandleTartget( go.id );
            foreach( int idx in list ) {
 				MapBaseHandler tgo = handlers.Find(  a=> a.id == idx);
				if (tgo != null) {
                    Vector2 tarpos = new Vector2( tgo.transform.position.x,tgo.transform.position.z );
                    Vector2 v = tarpos-pos;
                    float d = GetDistance( v );
                    GameObject bbb = BaseButtons.Find(  a=> a.name == tgo.id.ToString());
                    Selectable sb = (bbb!=null)?bbb.GetComponent<Selectable>() : null;
                    CheckTriInners( 0<v.x, v.x,v.y, d,sb, 0,targ,Distance,true );
                    CheckTriInners( 0>v.x, v.x,v.y, d,sb, 1,targ,Distance,true );
                    CheckTriInners( 0<v.y, v.y,v.x, d,sb, 2,targ,Distance,true );
                    CheckTriInners( 0>v.y, v.y,v.x, d,sb, 3,targ,Distance,true );
                }
            }
            foreach( MapBaseHandler to in handlers ) {
                if (go == to) continue;
                Vector2 tarpos = new Vector2( to.transform.position.x,to.transform.position.z );
                Vector2 v = tarpos-pos;
                float d = GetDistance( v );
                GameObject bbb = BaseButtons.Find(  a=> a.name == to.data.id.ToString());
                Selectable sb = (bbb!=null)?bbb.GetComponent<Selectable>() : null;
                CheckTriInners( 0<v.x, v.x,v.y, d,sb, 0,targ,Distance,false );
                CheckTriInners( 0>v.x, v.x,v.y, d,sb, 1,targ,Distance,false );
                CheckTriInners( 0<v.y, v.y,v.x, d,sb, 2,targ,Distance,false );
                CheckTriInners( 0>v.y, v.y,v.x, d,sb, 3,targ,Distance,false );
            }

            GameObject b= BaseButtons.Find(  a=> a.name == go.data.id.ToString());
            // Navigation is a struct, so the copy is edited and then assigned back.
            Navigation n = b.GetComponent<Selectable>().navigation;
            // 右
            n.selectOnRight = GetTriInners( 0,targ );
            // 左
            n.selectOnLeft = GetTriInners( 1,targ );
            n.selectOnUp = GetTriInners( 2,targ );
            n.selectOnDown = GetTriInners( 3,targ );
            b.GetComponent<Selectable>().navigation = n;
        }
    }

    /// <summary>
    /// Hands the map and this pointer's data to the button's input handler.
    /// </summary>
    public void SetUpdateBases(GameObject obj, MapBaseHandler m) {
        obj.GetComponent<MapBaseInputHander>().Set( m_MainMapBase, m.data );
    }

    /// <summary>
    /// Refreshes the data of buttons that already exist; pointers without a button are skipped.
    /// </summary>
    public void UpdateBases() {
        // GameObject.FindGameObjectsWithTag と同様に、名前でオブジェクトを検索する
        List<Transform> ts = new List<Transform>( m_MainMapBase.Pointers );
        foreach( Transform t in ts ) {
            MapBaseHandler m= t.GetComponent<MapBaseHandler>();
            GameObject o= BaseButtons.Find(  a=> a.name == m.data.id.ToString());
            if (o != null)
                SetUpdateBases( o, m );
        }
    }

    public void SetViewLimit(Vector3 min,Vector3 max) {
        viewLimitMin = min;
        viewLimitMax = max;
    }


    /// <summary>
    /// The limits come before the buttons, the player turn-in happens only outside attack maps, and
    /// isStandBy is set last.
    /// </summary>
    public void SetMainMapBase( MainMapBase m ) {
        m_MainMapBase = m;
        SetViewLimit( m.viewLimitMin, m.viewLimitMax );
        AddBases();
        if (!_userData.fieldMap.IsAttackMap) {
            _userData.fieldMap.TurninPlayerToBase();
        }
        // マップに伸びるラインの調整
        m.SetLinesColor( _userData.fieldMap.playerConnectsMap );
        isStandBy = true;
    }

    /// <summary>
    /// Map screen positions are on a 1280x720 reference and are scaled to the real screen, so x 640
    /// on a 1920-wide screen becomes 960. Size shrinks with depth: z 75 or less gives full size, z
    /// 187.5 gives 0.5 (75x100), and the scale stops at 0.2. A button whose position comes out
    /// exactly (0, 0) is hidden.
    /// </summary>
    public void OnUpdatePositionInput() {
        foreach (GameObject  n in BaseButtons) {
            Vector3 v = m_MainMapBase.GetScreenPosition( n.GetComponent<coreButtonExpander>().buttonIndex );
            v.x = Screen.width*(v.x/1280);
            v.y = Screen.height*(v.y/720);
            float lerp = Mathf.Clamp(Mathf.InverseLerp(300.0f, 75.0f,v.z), 0.2f, 1f);
            n.transform.position = v;
            n.GetComponent<RectTransform>().sizeDelta = new Vector3(150.0f * lerp, 200.0f * lerp);
            CanvasGroup  cg   = n.transform.Find( "Image" ).GetComponent<CanvasGroup>();
            n.SetActive( !(n.transform.position.x == 0 && n.transform.position.y == 0) );
        }
    }

}
